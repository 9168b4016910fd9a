// Replacement for the HOTween tween library (Holoville.HOTween): tweens a property or field of an object
// (Vector3, Color, float; a Quaternion by its euler angles) to its end value over the duration, frame by frame.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
	public enum EaseType
	{
		Linear, EaseInOutQuad
	}

	public class TweenParms
	{
		internal string property;
		internal object endValue;
		internal bool isRelative;
		/// <summary>
		/// Left unset, this gives linear easing, unlike HOTween, whose default ease is EaseOutQuad.
		/// </summary>
		internal EaseType easeType;

		public TweenParms Prop(string p_propName, object p_endVal, bool p_isRelative = false)
		{
			property = p_propName;
			endValue = p_endVal;
			isRelative = p_isRelative;
			return this;
		}

		public TweenParms Ease(EaseType p_easeType)
		{
			easeType = p_easeType;
			return this;
		}
	}

	public static class HOTween
	{
		static Tweens tweens;

		/// <summary>
		/// Returns nothing in this stub, unlike HOTween, where To returns the new Tweener.
		/// </summary>
		public static void To(object p_target, float p_duration, string p_propName, object p_endVal, bool p_isRelative = false)
		{
			To(p_target, p_duration, new TweenParms().Prop(p_propName, p_endVal, p_isRelative));
		}

		public static void To(object p_target, float p_duration, TweenParms p_parms)
		{
			if (!tweens)
				tweens = new GameObject("HOTween").AddComponent<Tweens>();
			tweens.Add(new Tween(p_target, p_duration, p_parms));
		}
	}

	// The hidden behaviour that drives every tween once a frame
	class Tweens : MonoBehaviour
	{
		List<Tween> running = new List<Tween>();

		internal void Add(Tween tween)
		{
			running.Add(tween);
		}

		void Update()
		{
			foreach (Tween tween in running.ToArray())
				if (!tween.Step(Time.deltaTime))
					running.Remove(tween);
		}
	}

	class Tween
	{
		object target;
		float duration, elapsed;
		TweenParms parms;
		PropertyInfo property;
		FieldInfo field;
		object start, end;
		bool euler;

		public Tween(object target, float duration, TweenParms parms)
		{
			this.target = target;
			this.duration = duration;
			this.parms = parms;
			property = target.GetType().GetProperty(parms.property);
			field = target.GetType().GetField(parms.property);
			start = property != null ? property.GetValue(target) : field.GetValue(target);
			euler = start is Quaternion;
			if (euler)
				start = ((Quaternion)start).eulerAngles;
			end = parms.isRelative ? Add(start, parms.endValue) : parms.endValue;
		}

		static object Add(object a, object b)
		{
			return a is Vector3 ? (object)((Vector3)a + (Vector3)b) : Convert.ToSingle(a) + Convert.ToSingle(b);
		}

		// false once the tween is over or its target is gone
		public bool Step(float deltaTime)
		{
			if (target is UnityEngine.Object && !(UnityEngine.Object)target)
				return false;
			elapsed += deltaTime;
			float t = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
			if (parms.easeType == EaseType.EaseInOutQuad)
				t = t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
			object value = start is Vector3 ? Vector3.Lerp((Vector3)start, (Vector3)end, t)
				: start is Color ? Color.Lerp((Color)start, (Color)end, t)
				: (object)(Convert.ToSingle(start) + (Convert.ToSingle(end) - Convert.ToSingle(start)) * t);
			if (euler)
				value = Quaternion.Euler(((Vector3)value).x, ((Vector3)value).y, ((Vector3)value).z);
			if (property != null)
				property.SetValue(target, value);
			else
				field.SetValue(target, value);
			return elapsed < duration;
		}
	}
}
