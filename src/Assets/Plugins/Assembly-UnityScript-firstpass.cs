using System;
using Boo.Lang.Runtime;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;
using System.IO;
using System.Xml;

/// <summary>
/// Each physics step sets the renderer's main texture offset to elapsed time multiplied by the
/// negated speeds, so a positive speed moves the offset toward negative values. The offset is
/// computed from Time.time, not added up step by step, so it depends only on the clock: Speed_X 0.5
/// at 4 seconds gives offsetX -2.
/// </summary>
[Serializable]
public class AnimationScrollTexture : MonoBehaviour
{
    /// <summary>
    /// Speeds are in texture units per second, one per axis; zero keeps that axis still.
    /// </summary>
    public float Speed_X = 0;
    public float Speed_Y = 0;

    public virtual void FixedUpdate()
    {
        var offsetX = Time.time*-Speed_X;
        var offsetY = Time.time*-Speed_Y;
        renderer.material.mainTextureOffset = new Vector2(offsetX, offsetY);
    }
    
    
}
/// <summary>
/// Shows one cell of a uvX by uvY sprite grid at a time by setting the material's _MainTex offset
/// and scale every frame, with the cell picked from elapsed time.
/// </summary>
[Serializable]
public class AnimationSpriteSheet : MonoBehaviour
{
    /// <summary>
    /// Columns and rows of the grid; both must be nonzero, because uvX*uvY is used as an integer
    /// modulus and both divide 1.0 for the cell size.
    /// </summary>
    public int uvX = 4;
    public int uvY = 2;
    public float fps = 24.0f;

    public virtual void Update()
    {
        // Frame index from the clock, wrapped to the cell count: at fps 24 and 1.3 seconds the
        // frame is 31, and 31 % 8 gives 7 for the default 4 by 2 grid.
        var frame = (int)(Time.time*fps);
        frame %= uvX*uvY;

        var size = new Vector2(1.0f/uvX, 1.0f/uvY);

        // Cells run left to right, then top to bottom: frame 7 with uvX 4 gives column 3, row 1.
        var column = frame%uvX;
        var row = frame/uvX;

        // Texture V starts at the bottom, so row 0 sits at 1 - size.y and each later row moves
        // down one cell: column 3, row 1 on a 4 by 2 grid gives (0.75, 0).
        var offset = new Vector2(column*size.x, 1.0f-size.y-row*size.y);

        renderer.material.SetTextureOffset("_MainTex", offset);
        // Scaling to one cell's size makes the material show only that cell instead of the whole
        // sheet.
        renderer.material.SetTextureScale("_MainTex", size);
    }
    
    
}
/// <summary>
/// Schedules its own game object for destruction deadTime seconds after Awake.
/// </summary>
[Serializable]
public class DeadTime : MonoBehaviour
{
    /// <summary>
    /// Lifetime in seconds, counted from Awake; zero schedules the object with no delay.
    /// </summary>
    public float deadTime;

    public virtual void Awake()
    {
        Destroy(gameObject,deadTime);
    }
    
    
}
/// <summary>
/// Draws an immediate-mode grid of thirty small buttons with no text, each spawning one effect
/// prefab, and shows the hovered button's tooltip at the bottom of the screen.
/// </summary>
[Serializable]
public class SampleSceneGUI : MonoBehaviour
{
    public GUISkin mySkin;
    /// <summary>
    /// Each field is the prefab for one button, in button order; a field must be assigned before
    /// its button is pressed.
    /// </summary>
    public GameObject effect01;
    public GameObject effect02;
    public GameObject effect03;
    public GameObject effect04;
    public GameObject effect05;
    public GameObject effect06;
    public GameObject effect07;
    public GameObject effect08;
    public GameObject effect09;
    public GameObject effect10;
    public GameObject effect11;
    public GameObject effect12;
    public GameObject effect13;
    public GameObject effect14;
    public GameObject effect15;
    public GameObject effect16;
    public GameObject effect17;
    public GameObject effect18;
    public GameObject effect19;
    public GameObject effect20;
    public GameObject effect21;
    public GameObject effect22;
    public GameObject effect23;
    public GameObject effect24;
    public GameObject effect25;
    public GameObject effect26;
    public GameObject effect27;
    public GameObject effect28;
    public GameObject effect29;
    public GameObject effect30;

    /// <summary>
    /// OnGUI can run several times a frame for different events, but GUI.Button returns true only
    /// for the click event, so one click spawns one instance.
    /// </summary>
    public virtual void OnGUI()
    {
        GUI.skin = mySkin;
        GUI.Label(new Rect(70, 10, 100, 20), "FT CartoonEffect Volume01");
        
        // Buttons are 20 by 20 on a 30 pixel pitch, seven per row at x 10 to 190, in rows at y 40,
        // 70, 100, 130 and 160; the label is empty, so the tooltip is the only text naming the
        // effect.
        if (GUI.Button(new Rect(10, 40, 20, 20), new GUIContent(string.Empty, "AuraStream --- With 4 color pattern")))
        {
            // Each spawn uses identity rotation at x 0, z 0, with y either 0.1 or 1.5 depending on
            // the button.
            Instantiate(effect01, new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
        }
        if (GUI.Button(new Rect(40, 40, 20, 20), new GUIContent(string.Empty, "AuraWave --- With 4 color pattern")))
        {
            Instantiate(effect02, new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
        }
        if (GUI.Button(new Rect(70, 40, 20, 20), new GUIContent(string.Empty, "ChargeEnd --- With 4 color pattern")))
        {
            Instantiate(effect03, new Vector3(0, 1.5f, 0), Quaternion.Euler(0, 0, 0));
        }
        if (GUI.Button(new Rect(100, 40, 20, 20), new GUIContent(string.Empty, "Coin")))
        {
            Instantiate(effect04, new Vector3(0, 1.5f, 0), Quaternion.Euler(0, 0, 0));
        }
        if (GUI.Button(new Rect(130, 40, 20, 20), new GUIContent(string.Empty, "DarkBall --- With 4 color pattern")))
        {
            Instantiate(effect05, new Vector3(0, 1.5f, 0), Quaternion.Euler(0, 0, 0));
        }
        if (GUI.Button(new Rect(160, 40, 20, 20), new GUIContent(string.Empty, "DarkDome --- With 4 color pattern")))
        {
            Instantiate(effect06, new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
        }
        if (GUI.Button(new Rect(190, 40, 20, 20), new GUIContent(string.Empty, "Dash01")))
        {
            Instantiate(effect07, new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
        }
        if (GUI.Button(new Rect(10, 70, 20, 20), new GUIContent(string.Empty, "EnergyBall --- With 4 color pattern")))
        {
            Instantiate(effect08, new Vector3(0, 1.5f, 0), Quaternion.Euler(0, 0, 0));
        }
        if (GUI.Button(new Rect(40, 70, 20, 20), new GUIContent(string.Empty, "FireCircle --- With 4 color pattern")))
        {
            Instantiate(effect09, new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
        }
        if (GUI.Button(new Rect(70, 70, 20, 20), new GUIContent(string.Empty, "FireCylinder --- With 4 color pattern")))
        {
            Instantiate(effect10, new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
        }
        if (GUI.Button(new Rect(100, 70, 20, 20), new GUIContent(string.Empty, "GroundBurst01 --- With 4 color pattern")))
        {
            Instantiate(effect11, new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
        }
        if (GUI.Button(new Rect(130, 70, 20, 20), new GUIContent(string.Empty, "GroundBurst02 --- With 4 color pattern")))
        {
            Instantiate(effect12, new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
        }
        if (GUI.Button(new Rect(160, 70, 20, 20), new GUIContent(string.Empty, "GroundFire01")))
        {
            Instantiate(effect13, new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
        }
        if (GUI.Button(new Rect(190, 70, 20, 20), new GUIContent(string.Empty, "Guard01 --- With 4 color pattern")))
        {
            Instantiate(effect14, new Vector3(0, 1.5f, 0), Quaternion.Euler(0, 0, 0));
        }
        if (GUI.Button(new Rect(10, 100, 20, 20), new GUIContent(string.Empty, "Guard02 --- With 4 color pattern")))
        {
            Instantiate(effect15, new Vector3(0, 1.5f, 0), Quaternion.Euler(0, 0, 0));
        }
        if (GUI.Button(new Rect(40, 100, 20, 20), new GUIContent(string.Empty, "Guard03 --- With 4 color pattern")))
        {
            Instantiate(effect16, new Vector3(0, 1.5f, 0), Quaternion.Euler(0, 0, 0));
        }
        if (GUI.Button(new Rect(70, 100, 20, 20), new GUIContent(string.Empty, "Hit01 --- With 4 color pattern")))
        {
            Instantiate(effect17, new Vector3(0, 1.5f, 0), Quaternion.Euler(0, 0, 0));
        }
        if (GUI.Button(new Rect(100, 100, 20, 20), new GUIContent(string.Empty, "Hit02 --- With 4 color pattern")))
        {
            Instantiate(effect18, new Vector3(0, 1.5f, 0), Quaternion.Euler(0, 0, 0));
        }
        if (GUI.Button(new Rect(130, 100, 20, 20), new GUIContent(string.Empty, "Hit03 --- With 4 color pattern")))
        {
            Instantiate(effect19, new Vector3(0, 1.5f, 0), Quaternion.Euler(0, 0, 0));
        }
        if (GUI.Button(new Rect(160, 100, 20, 20), new GUIContent(string.Empty, "Landing01")))
        {
            Instantiate(effect20, new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
        }
        if (GUI.Button(new Rect(190, 100, 20, 20), new GUIContent(string.Empty, "Landing02")))
        {
            Instantiate(effect21, new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
        }
        if (GUI.Button(new Rect(10, 130, 20, 20), new GUIContent(string.Empty, "Landing03")))
        {
            Instantiate(effect22, new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
        }
        if (GUI.Button(new Rect(40, 130, 20, 20), new GUIContent(string.Empty, "Lightning01 --- With 4 color pattern")))
        {
            Instantiate(effect23, new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
        }
        if (GUI.Button(new Rect(70, 130, 20, 20), new GUIContent(string.Empty, "MuzzleFlash01 --- With 4 color pattern")))
        {
            Instantiate(effect24, new Vector3(0, 1.5f, 0), Quaternion.Euler(0, 0, 0));
        }
        if (GUI.Button(new Rect(100, 130, 20, 20), new GUIContent(string.Empty, "Shot01 --- With 4 color pattern")))
        {
            Instantiate(effect25, new Vector3(0, 1.5f, 0), Quaternion.Euler(0, 0, 0));
        }
        if (GUI.Button(new Rect(130, 130, 20, 20), new GUIContent(string.Empty, "Shot02 --- With 4 color pattern")))
        {
            Instantiate(effect26, new Vector3(0, 1.5f, 0), Quaternion.Euler(0, 0, 0));
        }
        if (GUI.Button(new Rect(160, 130, 20, 20), new GUIContent(string.Empty, "Sonic01 --- With 4 color pattern")))
        {
            Instantiate(effect27, new Vector3(0, 1.5f, 0), Quaternion.Euler(0, 0, 0));
        }
        if (GUI.Button(new Rect(190, 130, 20, 20), new GUIContent(string.Empty, "StormAura --- With 4 color pattern")))
        {
            Instantiate(effect28, new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
        }
        if (GUI.Button(new Rect(10, 160, 20, 20), new GUIContent(string.Empty, "StormSphere --- With 4 color pattern")))
        {
            Instantiate(effect29, new Vector3(0, 1.5f, 0), Quaternion.Euler(0, 0, 0));
        }
        if (GUI.Button(new Rect(40, 160, 20, 20), new GUIContent(string.Empty, "TorchFire01")))
        {
            Instantiate(effect30, new Vector3(0, 1.5f, 0), Quaternion.Euler(0, 0, 0));
        }

        // Drawn after every button so GUI.tooltip holds the tooltip of whichever control is under
        // the mouse in this pass; it is empty when none is hovered.
        GUI.Label(new Rect(10, Screen.height - 30, 300, 20), GUI.tooltip);
        // End of the GUI.
    }
    
    
}
/// <summary>
/// Each mouse press on this object toggles camAnim between stopped and playing, tracking the
/// current state in myCheck.
/// </summary>
[Serializable]
public class StopCAM : MonoBehaviour
{
    public bool myCheck;
    public Animation camAnim;

    /// <summary>
    /// Sets the default state to playing; a value saved in the scene replaces it when the component
    /// is loaded.
    /// </summary>
    public StopCAM()
    {
        myCheck = true;
    }

    /// <summary>
    /// The first press stops the animation and returns false, the next plays it and returns true,
    /// so the result is always the new value of myCheck.
    /// </summary>
    public virtual bool OnMouseDown()
    {
        if (myCheck)
        {
            camAnim.animation.Stop();
            myCheck = false;
            return myCheck;
        }
        else
        {
            if (!(myCheck))
            {
                camAnim.animation.Play();
                myCheck = true;
                return myCheck;
            }
        }
        return false;
    }
    
    
}
/// <summary>
/// Each mouse press on this object toggles whether the BG object is active.
/// </summary>
[Serializable]
public class VisibleBG : MonoBehaviour
{
    public bool myCheck;
    public GameObject BG;

    /// <summary>
    /// Starts with BG treated as visible, so the first press hides it.
    /// </summary>
    public VisibleBG()
    {
        myCheck = true;
    }

    /// <summary>
    /// Returns the new state: false after hiding BG, true after showing it again.
    /// </summary>
    public virtual bool OnMouseDown()
    {
        if (myCheck)
        {
            BG.SetActive(false);
            myCheck = false;
            return myCheck;
        }
        else
        {
            if (!(myCheck))
            {
                BG.SetActive(true);
                myCheck = true;
            }
        }
        return myCheck;
    }
    
    
}
/// <summary>
/// Every time this object is enabled, its AudioSource is muted or unmuted from the static
/// MainController.soundsFX flag and then started, so re-enabling replays the clip from the start.
/// </summary>
[Serializable]
public class AudioFXMute : MonoBehaviour
{
    public virtual void OnEnable()
    {
        if (!(MainController.soundsFX)) gameObject.audio.mute = true;
        else gameObject.audio.mute = false;

        gameObject.audio.Play();
    }
    
    
}
/// <summary>
/// Plays interface and brick sounds through the required AudioSource. PlayFX and PlaySpinDj swap
/// the clip on that single source, so starting one cuts off whatever it was playing; the falling
/// sound instead uses a temporary source at this object's position and is rate-limited by a flag.
/// </summary>
[Serializable, RequireComponent(typeof(AudioSource))]
public class AudioFxController : MonoBehaviour
{
    public AudioClip clickNormalAudio;
    public AudioClip clickFixedAudio;
    public AudioClip clickExplodeAudio;
    public AudioClip clickAudio;
    public AudioClip fallingBoxAudio;
    /// <summary>
    /// True while a falling sound is inside its cooldown window; cleared in Start so the first call
    /// can play.
    /// </summary>
    bool fallingBoxAudioSemaphore;
    /// <summary>
    /// Cooldown in seconds during which further falling sounds are dropped.
    /// </summary>
    public float fallingBoxTimeThresold;
    public AudioClip spinningDJ;

    public virtual void Start()
    {
        fallingBoxAudioSemaphore = false;
    }

    public virtual void Update()
    {
    }
    
    /// <summary>
    /// Maps the brick type name to a clip through the Boo runtime equality helper; a name other
    /// than the three brick names plays clickAudio. Setting the clip and calling Play restarts the
    /// source on the new clip.
    /// </summary>
    public virtual void PlayFX(object name)
    {
        if (RuntimeServices.EqualityOperator(name, "Brick_Normal")) audio.clip = clickNormalAudio;
        else
        {
            if (RuntimeServices.EqualityOperator(name, "Brick_Fixed")) audio.clip = clickFixedAudio;
            else if (RuntimeServices.EqualityOperator(name, "Brick_Explode")) audio.clip = clickExplodeAudio;
            else audio.clip = clickAudio;
        }
        audio.Play();
    }
    /// <summary>
    /// This is an iterator, so it has to be run with StartCoroutine; calling it without that only
    /// builds the iterator and plays nothing. Calls during the cooldown are dropped, not queued:
    /// with a 0.2 second threshold, calls at 0, 0.1 and 0.25 seconds play at 0 and 0.25.
    /// </summary>
    public virtual IEnumerator PlayFallFX()
    {
        if (!(fallingBoxAudioSemaphore))
        {
            fallingBoxAudioSemaphore = true;
            // PlayClipAtPoint uses its own temporary source, so this sound can overlap the clips
            // on the component's AudioSource.
            AudioSource.PlayClipAtPoint(fallingBoxAudio, transform.position);
            yield return
            new WaitForSeconds(fallingBoxTimeThresold);
            fallingBoxAudioSemaphore = false;
        }
    }
    public virtual void PlaySpinDj()
    {
        audio.clip = spinningDJ;
        audio.Play();
    }
    
}
[Serializable]
public class BreakBrics : MonoBehaviour
{
    public GameObject P1;
    public GameObject P2;
    public GameObject P3;
    public GameObject P4;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }
    
    
}
/// <summary>
/// One brick as stored in XML: type name, length, 2D world position and rotation about Z.
/// </summary>
[Serializable]
public class Brick
{
    public string Type;
    /// <summary>
    /// Length is measured in scale steps, not world units; AddBrick divides localScale.x by
    /// scaleStep.
    /// </summary>
    public float Length;
    public float PositionX;
    public float PositionY;
    /// <summary>
    /// Degrees from Euler angles, in the range 0 to 360.
    /// </summary>
    public float RotateZ;
    
    
}
/// <summary>
/// Serializes to a BrickCollection root holding a Bricks element with one Brick child per entry.
/// AddBrick snapshots scene objects into the list, Save writes it to a file, and the static loaders
/// rebuild it from a file, a TextAsset or a string.
/// </summary>
[Serializable, XmlRoot("BrickCollection")]
public class BrickCollection
{
    [XmlArray("Bricks"), XmlArrayItem("Brick")]
    public List<Brick> Bricks;

    public BrickCollection()
    {
        // Starts with an empty list so AddBrick works on a new collection; XmlSerializer also
        // needs this public parameterless constructor.
        Bricks = new List<Brick>();
    }
    
    /// <summary>
    /// go must carry a BrickUserInteraction component. A localScale.x of 3 with a scaleStep of 0.5
    /// stores a Length of 6. Position is taken from world space, but scale from local space.
    /// </summary>
    public virtual void AddBrick(GameObject go)
    {
        var brick = new Brick();
        brick.Type = ((BrickUserInteraction)go.GetComponent(typeof(BrickUserInteraction))).brickType;
        brick.Length = go.transform.localScale.x/(((BrickUserInteraction)go.GetComponent(typeof(BrickUserInteraction))).scaleStep);
        brick.PositionX = go.transform.position.x;
        brick.PositionY = go.transform.position.y;
        brick.RotateZ = go.transform.rotation.eulerAngles.z;

        Bricks.Add(brick);
    }
    /// <summary>
    /// FileMode.Create replaces any existing file at path; the output is UTF-8 XML.
    /// </summary>
    public virtual void Save(string path)
    {
        var serializer = new XmlSerializer(typeof(BrickCollection));
        Stream stream = new FileStream(path, FileMode.Create);
        var writer = new XmlTextWriter(stream, System.Text.Encoding.UTF8);

        serializer.Serialize(writer, this);

        stream.Close();
    }
    /// <summary>
    /// FileMode.Open throws if no file exists at path, and XML that does not match the layout makes
    /// Deserialize throw.
    /// </summary>
    public static BrickCollection Load(string path)
    {
        var serializer = new XmlSerializer(typeof(BrickCollection));
        Stream stream = new FileStream(path, FileMode.Open);

        var collection = serializer.Deserialize(stream) as BrickCollection;

        stream.Close();
        return collection;
    }
    /// <summary>
    /// Parses the asset's whole text in the same layout that Save writes.
    /// </summary>
    public static BrickCollection LoadFromTextAsset(TextAsset data)
    {
        var serializer = new XmlSerializer(typeof(BrickCollection));
        var text = data.text;
        var reader = new StringReader(text);
        
        var collection = serializer.Deserialize(reader) as BrickCollection;

        return collection;
    }
    /// <summary>
    /// Returns a new array; changing the array leaves the list unchanged, but the Brick objects
    /// themselves are shared.
    /// </summary>
    public virtual Brick[] ToArray()
    {
        return Bricks.ToArray();
    }
    /// <summary>
    /// Same as LoadFromTextAsset for a string already in memory; malformed XML makes Deserialize
    /// throw.
    /// </summary>
    public static BrickCollection LoadFromText(string text)
    {
        var serializer = new XmlSerializer(typeof(BrickCollection));
        return serializer.Deserialize(new StringReader(text)) as BrickCollection;
    }
    
    
}
