// Stands in for Starlite Raven's RavenSequence, a third-party animation sequence component: it
// plays for a short fixed time, advanced by frames, then ends and calls e_OnEndDelegate. It plays
// only while its GameObject is active: Play does nothing on an inactive object, and deactivating
// the object stops the sequence.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Starlite.Raven
{
	public class RavenSequence : MonoBehaviour
	{
		/// <summary>
		/// Called once each time the sequence reaches its end.
		/// </summary>
		public Action<RavenSequence> e_OnEndDelegate;

		/// <summary>
		/// Seconds one run lasts at time scale 1.
		/// </summary>
		public float Duration = 0.5f;

		public float TimeScale = 1f;

		public bool Playing { get; private set; }

		float Elapsed;
		readonly List<string> ParameterNames = new List<string> ();
		readonly List<object> ParameterValues = new List<object> ();

		public void Play ()
		{
			Play (true, false);
		}

		/// <summary>
		/// Plays from the start (or from where it stopped); with skipToEnd the sequence ends on the
		/// next frame.
		/// </summary>
		public void Play (bool fromStart, bool skipToEnd)
		{
			if (!gameObject.activeInHierarchy) {
				return;
			}
			if (fromStart || !Playing) {
				Elapsed = 0f;
			}
			if (skipToEnd) {
				Elapsed = Duration;
			}
			Playing = true;
		}

		/// <summary>
		/// Plays the named part of the sequence.
		/// </summary>
		public void Play (string name, bool skipToEnd)
		{
			Play (true, skipToEnd);
		}

		public void Stop ()
		{
			Playing = false;
		}

		void OnDisable ()
		{
			Playing = false;
		}

		void Update ()
		{
			if (!Playing) {
				return;
			}
			Elapsed += Time.deltaTime * TimeScale;
			if (Elapsed >= Duration) {
				Playing = false;
				if (e_OnEndDelegate != null) {
					e_OnEndDelegate (this);
				}
			}
		}

		public int FindParameterIndexByName (string name)
		{
			int index = ParameterNames.IndexOf (name);
			if (index < 0) {
				ParameterNames.Add (name);
				ParameterValues.Add (null);
				index = ParameterNames.Count - 1;
			}
			return index;
		}

		void SetParameter (int index, object value)
		{
			while (ParameterValues.Count <= index) {
				ParameterNames.Add (null);
				ParameterValues.Add (null);
			}
			ParameterValues[index] = value;
		}

		public void SetIntParameter (string name, int value)
		{
			SetParameter (FindParameterIndexByName (name), value);
		}

		public void SetIntParameter (int index, int value)
		{
			SetParameter (index, value);
		}

		public void SetBoolParameter (string name, bool value)
		{
			SetParameter (FindParameterIndexByName (name), value);
		}

		public void SetBoolParameter (int index, bool value)
		{
			SetParameter (index, value);
		}

		public void SetFloatParameter (string name, float value)
		{
			SetParameter (FindParameterIndexByName (name), value);
		}

		public void SetVectorParameter (string name, Vector4 value)
		{
			SetParameter (FindParameterIndexByName (name), value);
		}

		public void SetVectorParameter (int index, Vector4 value)
		{
			SetParameter (index, value);
		}

		public void SetActorParameter (string name, GameObject actor)
		{
			SetParameter (FindParameterIndexByName (name), actor);
		}
	}
}
