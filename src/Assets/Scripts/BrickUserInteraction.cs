/*
 * Drives one brick in a physics puzzle. In the "play" state a click breaks, explodes or pushes the
 * brick and adds score; in the "editor" state a drag snaps the brick to a grid and keys rotate,
 * copy, delete or resize it. Collisions set the static victory flags on MainController: the DJ
 * brick touching the base raises possibleVictory, leaving it clears the flag, and touching
 * Base_Panel marks a loss. Start must run first because it looks up the camera, death plane,
 * controller and audio objects that the other methods use. FreezeMe and UnfreezeMe work as a pair
 * through the stored velocities.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using Holoville.HOTween;


[System.Serializable] public class BrickUserInteraction : MonoBehaviour
{    
	public float 	scaleStep = 0.8f;
	public Vector3 	mousePosition;
	public Transform cameraPosition;
	public string brickType = "normal";
	
	private Collider deathPlaneCollider;
	
	//freeze management
	private Vector3 brickVelocity;
	private Vector3 brickAngularVelocity;
	public bool		iAmSleeping;
	public MainController mainControllerComp;
	
	public float velocityMagnitude;
	
	public float thresordActivationSound = 0.5f;
	
	public AudioFxController fx;
	
	//BreakScore FX
	public GameObject  SparkleFX;
	public GameObject []  FireFX;
	public GameObject  BreakScorePanel;
	public GameObject  BreakScoreText;
	
	public Texture2D NormalExplosion;
	public Texture2D ExplodeExplosion;
	
	
	// Use this for initialization
	public void Start () 
	{
		// Takes the first object tagged MainCamera; OnMouseDrag reads this camera's z position.
		cameraPosition = GameObject.FindGameObjectsWithTag("MainCamera")[0].transform;
		deathPlaneCollider = GameObject.Find("Ground_Death").collider;
		
		mainControllerComp = GameObject.Find("MainController").GetComponent("MainController") as MainController;
		fx = (AudioFxController)GameObject.Find("Audio_FX").GetComponent(typeof(AudioFxController));
		
		
		this.HideFireFX();	
		
		// Only Normal and Explode bricks get a break texture, and the Normal panel is made half
		// transparent (alpha 0.5).
		if (this.gameObject.name == "Brick_Normal") {
			BreakScorePanel.renderer.enabled = true;
			BreakScorePanel.renderer.material.mainTexture = NormalExplosion;
			
			Color tempColor = BreakScorePanel.renderer.material.color;
			tempColor.a = 0.5f;
			BreakScorePanel.renderer.material.color = tempColor;
		}
		else if (this.gameObject.name == "Brick_Explode") {
			BreakScorePanel.renderer.enabled = true;
			BreakScorePanel.renderer.material.mainTexture = ExplodeExplosion;
		}
		
		// Divides the panel width by the brick's x/y aspect ratio. For example, a panel 1 wide on
		// a 4×1 brick gets a width of 0.25.
		float brickRatio = BreakScorePanel.transform.localScale.x / (this.gameObject.transform.localScale.x / this.gameObject.transform.localScale.y);
		Vector3 tempScale = BreakScorePanel.transform.localScale;
		tempScale.x = brickRatio;				
		BreakScorePanel.transform.localScale = tempScale;
	}
	
	// Update is called once per frame
	public void Update () 
	{
		mousePosition = Input.mousePosition;
		
		//freeze management
		if (this.gameObject.rigidbody && this.gameObject.name != "Brick_Base")
		{
			if (!this.gameObject.rigidbody.IsSleeping())
				iAmSleeping = false;
			else
				iAmSleeping = true;
		}
		else if (this.gameObject.name == "Brick_Base" || this.gameObject.name == "Brick_Eternal")
			iAmSleeping = true;
		
		if (this.gameObject.rigidbody) velocityMagnitude = this.gameObject.rigidbody.velocity.magnitude;
		
		
		//BreakScore Text
		BreakScoreText.transform.eulerAngles = new Vector3(0,0,360f-this.gameObject.transform.rotation.z);
		
	}
	
	
	public IEnumerator OnMouseDown () {
		
		// Clicks do nothing outside the "play" state. The sound plays for every brick name, even
		// names with no branch below.
		if (MainController.gameState == "play") {
		
			string gameObjectName = this.gameObject.name;		
			
			fx.PlayFX(gameObjectName);
			
		
			if (gameObjectName == "Brick_Twin1" || gameObjectName == "Brick_Twin2")
			{
				//Normal flavor elimination
				if (!MainController.push) {
					// Clicking either twin removes both of them.
					Destroy(GameObject.Find("Brick_Twin1"));
					Destroy(GameObject.Find("Brick_Twin2"));
				}
				//Push flavor elimination
				else {
					// Assigning constraints replaces any earlier ones, so Z rotation is left free
					// while the twins are pushed along +z.
					GameObject.Find("Brick_Twin1").rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY; 
					GameObject.Find("Brick_Twin1").rigidbody.AddForce(0,0,1000);
					GameObject.Find("Brick_Twin2").rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
					GameObject.Find("Brick_Twin2").rigidbody.AddForce(0,0,1000);
				}
			}
			
			else if (gameObjectName == "Brick_Normal" || gameObjectName == "Brick_Slippery")
			{
				// In push mode, Normal and Slippery bricks only play their sound.
				if (!MainController.push) {
				
					this.gameObject.renderer.enabled = false;
					
					Destroy(this.gameObject.rigidbody);		
					this.gameObject.collider.enabled = false;
					
					// ToArray copies the children before the loop starts yielding. Each piece
					// plays its animation and is destroyed 0.2 s later, so three pieces take about
					// 0.6 s, plus the final 0.2 s wait.
					foreach (Transform PlanesPieces in transform.Cast<Transform>().ToArray())
					{
						if (PlanesPieces.gameObject.tag == "PlanePiece")
						{
							PlanesPieces.Translate(new Vector3(0,this.gameObject.transform.localScale.z,0));
							
							//trick for animation
							((Animator)PlanesPieces.GetComponent(typeof(Animator))).Play("BreakBricsAnimation");

							BreakScorePanel.SetActive(true);
							yield return new WaitForSeconds(0.2f);
							Destroy(PlanesPieces.gameObject);
						}				
					}
					
					HOTween.To(BreakScorePanel.renderer.material, 0.5f, new TweenParms().Prop("color", new Color(1f,1f,1f,0f)));
					HOTween.To(BreakScoreText.renderer.material, 1.25f, new TweenParms().Prop("color", new Color(1f,1f,1f,0f)));
					
					// The score is added before the final wait and destroy.
					MainController.scoreLevel += 100;
					
					yield return new WaitForSeconds(0.2f);
					Destroy(this.gameObject);
				}
			}
			
			else if (gameObjectName == "Brick_Explode")
			{
				Explode(this.gameObject);				
				Destroy(this.gameObject.rigidbody);			
				this.gameObject.collider.enabled = false;
				
				this.gameObject.renderer.enabled = false;
				
				BreakScorePanel.SetActive(true);
					
				HOTween.To(BreakScorePanel.renderer.material, 0.5f, new TweenParms().Prop("color", new Color(1f,1f,1f,0f)));
				HOTween.To(BreakScoreText.renderer.material, 1.25f, new TweenParms().Prop("color", new Color(1f,1f,1f,0f)));
				
				// Waits for the 1.25 s text fade to finish. Destroy takes effect at the end of the
				// frame, so the score line after it still runs.
				yield return new WaitForSeconds(1.25f);
				Destroy(this.gameObject);
				
				MainController.scoreLevel += 100;
			}
			
		}
	}
	
	public void OnMouseDrag () {
		if (MainController.gameState == "editor") {
			
			float mouseX = Input.mousePosition.x;
			float mouseY = Input.mousePosition.y;			
			
			Vector3 cPos = cameraPosition.position;
			// Uses the negated camera z as the depth. With the camera at z = -10, the point lands
			// on the z = 0 plane.
			Vector3 mousePos = new Vector3(mouseX,mouseY,-cPos.z);
			
			Vector3 objPos = Camera.main.ScreenToWorldPoint(mousePos);
		 	
			// Snaps x and y to multiples of the translation step. With a step of 0.5, an x of 1.3
			// becomes round(2.6) × 0.5 = 1.5.
			Vector3 discretePos = new Vector3(Mathf.Round(objPos.x*(1/MainController.discreteTraslationBricks)) * MainController.discreteTraslationBricks,
													Mathf.Round(objPos.y*(1/MainController.discreteTraslationBricks)) * MainController.discreteTraslationBricks,
													objPos.z); 
		 	//rotate
			this.transform.position = discretePos; 
		
			if (Input.GetKeyDown(KeyCode.R)) {
				this.transform.Rotate(0,0,-MainController.discreteRotationBricks);
			}
			//change
			if (Input.GetKeyDown(KeyCode.C)) {
				
				if (this.name != "Brick_DJ") {
					// The length in units is the x scale divided by the z scale, truncated. For
					// example, 2.4 / 0.8 gives 3. The copy is placed one z-scale to the right,
					// with the same y and rotation.
					int newTypeOfBrick = (int)(this.transform.localScale.x/this.transform.localScale.z);
					mainControllerComp.AddBrick(this.brickType,newTypeOfBrick,this.transform.position.x+this.transform.localScale.z,this.transform.position.y,this.transform.eulerAngles.z);
				}
			}
			//Transform 90
			if (Input.GetKeyDown(KeyCode.T)) {
				this.transform.Rotate(0,0,90);
			}
			//Destroy
			if (Input.GetKeyDown(KeyCode.D)) {
				if (this.gameObject.name == "Brick_Twin1" || this.gameObject.name == "Brick_Twin2") {
					Destroy(GameObject.Find("Brick_Twin1"));
					Destroy(GameObject.Find("Brick_Twin2"));
				}
				else {
					Destroy(this.gameObject);
				}
			}				
			//scale
			if (Input.GetKeyDown(KeyCode.KeypadPlus) || Input.GetKeyDown(KeyCode.Plus)) {				
				Vector3 tempScaleVec = this.gameObject.transform.localScale;
					tempScaleVec.x += scaleStep;					
					this.gameObject.transform.localScale = tempScaleVec;
			}			
			if (Input.GetKeyDown(KeyCode.Minus) || Input.GetKeyDown(KeyCode.KeypadMinus)) {
				// The strict comparison stops shrinking once x is no longer above the step. With a
				// step of 0.8, a width of 1.6 drops to 0.8 and then stays there.
				if (this.gameObject.transform.localScale.x > scaleStep) {		
					Vector3 tempScaleVec1 = this.gameObject.transform.localScale;
						tempScaleVec1.x -= scaleStep;					
						this.gameObject.transform.localScale = tempScaleVec1;
				}
			}
		}
	}
	
	public void OnTriggerEnter(Collider col) {
		// A brick falling into the death plane is removed only while playing.
		if (	MainController.gameState == "play" 
			&&  col == deathPlaneCollider) 
				Destroy(this.gameObject);
	}
	
	public void OnCollisionEnter(Collision collision) 
	{
		 if (	MainController.gameState == "play" 
			 || MainController.gameState == "solveGame")
		 {
			
			if (MainController.soundsFX == true) {
				// The fall sound plays only for impacts faster than the threshold.
				if (this.gameObject.rigidbody.velocity.magnitude > thresordActivationSound) {
					StartCoroutine(fx.PlayFallFX());
				}
			}
			
			Vector3 contactNormal = collision.contacts[0].normal;

			if ( 	this.gameObject.name == "Brick_Slippery" 
					 && collision.gameObject.name != "Brick_Base"
					 && collision.gameObject.name != "Base_Panel"
				) 
			{				
				// When the first contact's normal points down, the other body gets a sideways
				// impulse of 3 to the left or right. Random.Range excludes its upper bound, so the
				// index is 0 or 1.
				if (contactNormal.y < 0) {
					int[] decisionX = new int[] {-3, 3}; 
					int randomIndexX = Random.Range(0, decisionX.Length);			
					int translationX = decisionX[randomIndexX]; 
						
					collision.gameObject.rigidbody.AddForce(new Vector3(translationX,0,0), ForceMode.Impulse);			
				}
			}
			else if ( 	this.gameObject.name == "Brick_Base"
						  && collision.gameObject.name == "Brick_DJ"
					)
			{
				// The sparkle stays active; only the flag is cleared when the DJ leaves the base.
				MainController.possibleVictory = true;
				SparkleFX.SetActive(true);
			}
			else if (		this.gameObject.name == "Brick_DJ"
						 && collision.gameObject.name == "Base_Panel"
					)
			{
				// A DJ touching Base_Panel sets victoryStatus to -1 and clears possibleVictory.
				MainController.possibleVictory = false;
				MainController.victoryStatus = -1;
			}
		}
			
	}
	
	public void OnCollisionExit(Collision collision) 
	{
		if (	MainController.gameState == "play" 
			 || MainController.gameState == "solveGame"
		   )
		{
			if (		!MainController.inPause  		//bugfix: prima della pausa si attiva di nuovo il flag possibleVictory
					 && this.gameObject.name == "Brick_DJ"
					 && collision.gameObject.name == "Brick_Base"
				)
			{
				MainController.possibleVictory = false;
			}
		}
	}
	
	public void Explode(GameObject go)
	{
		// Pushes every body within 0.8 units except the base, eternal and panel objects.
		Collider[] hitColliders = Physics.OverlapSphere(go.transform.position, 0.8f);
		foreach (Collider hitCollider in hitColliders)
		{
		    if( 	hitCollider.gameObject.name != "Brick_Base" 
		    		&& hitCollider.gameObject.name != "Brick_Eternal"
		    		&& hitCollider.gameObject.name != "Base_Panel"
		    		&& hitCollider.gameObject.rigidbody)
		    {
		    	Vector3 direction = hitCollider.transform.position - go.transform.position;
		    	// The offset is not normalized, so farther bodies are pushed harder. A body 0.4
		    	// away gets an impulse of 2; one 0.8 away gets 4.
		    	hitCollider.rigidbody.AddForce(direction*5, ForceMode.Impulse);
		    }
		}
	}
	
	
	public void FreezeMe () {		
			
		if (this.gameObject.rigidbody) {
				
			// The body is woken before its velocities are saved. Making it kinematic then stops
			// the simulation until UnfreezeMe runs.
			this.gameObject.rigidbody.WakeUp();
			
			brickVelocity = this.gameObject.rigidbody.velocity;
			brickAngularVelocity = this.gameObject.rigidbody.angularVelocity;
				
			this.gameObject.rigidbody.isKinematic = true;
		}
		 
	}
	
	public void UnfreezeMe () {
		
		if (this.gameObject.rigidbody) {
		
			this.gameObject.rigidbody.WakeUp();
				
			this.gameObject.rigidbody.isKinematic = false;
			// Restores the values saved by FreezeMe. If FreezeMe was never called, both fields are
			// still zero vectors.
			this.gameObject.rigidbody.velocity = brickVelocity;
			this.gameObject.rigidbody.angularVelocity = brickAngularVelocity;
		}
		
	}
	
	
	//--FIRE FX BrickScore-------------
	public void ShowFireFX () {
	
		// Assumes every FireFX entry is assigned; Start hides them all through HideFireFX.
		foreach (GameObject fireFx in FireFX) {				
			fireFx.SetActive(true);
		}
	}
	public void HideFireFX () {
		
		foreach (GameObject fireFx in FireFX) {				
			fireFx.SetActive(false);
		}
	}
	
	public void SpinFireFX () {				
		// Only Y movement and Y rotation stay free, so the brick can spin in place while the tween
		// runs.
		this.rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
		
		// Rotates the brick 720 degrees about Y, relative to its current rotation, over 1.8 s,
		// which is two full turns.
		HOTween.To(this.transform, 1.8f, 
						"rotation", new Vector3(0,720.0f,0), 
						true);  //isRelative
						
	}
	
	public void StopSpinFireFX () {
		// Freezes all rotation but leaves Y movement free.
		this.rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
	}
	
	public IEnumerator SelfDestroy (object t) {
		
			
		// Converts the argument to seconds, so any value System.Convert can turn into a float is
		// accepted.
		yield return new WaitForSeconds( System.Convert.ToSingle(t) );
		
		fx.PlayFX(this.gameObject.name);
				
		
		if (this.gameObject.name == "Brick_Normal") {
			
			// A Normal brick breaks its pieces 0.3 s apart but is destroyed only after the last
			// one. Unlike a click, it shows no score panel and adds no score.
			this.renderer.enabled = false;
			
			foreach (Transform PlanesPieces in transform)
			{
				if (PlanesPieces.gameObject.tag == "PlanePiece")
				{
					PlanesPieces.Translate(new Vector3(0,this.gameObject.transform.localScale.z,0));
					
					//trick for animation
					((Animator)PlanesPieces.GetComponent(typeof(Animator))).Play("BreakBricsAnimation");

					yield return new WaitForSeconds(0.3f);							
				}				
			}
			
			Destroy(this.gameObject);
		}
		
		else if (this.gameObject.name == "Brick_Explode") {
			
			Explode(this.gameObject);
			
			this.renderer.enabled = false;
				
			BreakScorePanel.SetActive(true);
			// The score text is hidden and only the panel fades, over 0.5 s, before the brick is
			// removed.
			BreakScoreText.SetActive(false);		
				
			HOTween.To(BreakScorePanel.renderer.material, 0.5f, new TweenParms().Prop("color", new Color(1f,1f,1f,0f)));
			
			yield return new WaitForSeconds(0.5f);
			BreakScorePanel.SetActive(false);
			Destroy(this.gameObject);
		}
		
		else if (this.gameObject.name =="Brick_Fixed") {
			
			// Fixed bricks are removed right after the delay. Bricks with other names only play
			// their sound.
			Destroy(this.gameObject);
		}
	}
	
}
