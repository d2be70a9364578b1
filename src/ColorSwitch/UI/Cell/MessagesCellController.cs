using System;
using Starlite.Raven;
using UnityEngine;

namespace Renrebex.ColorSwitch.Ui.Cell
{
	/// <summary>
	/// Shows one message cell and plays its accept and send animations; the callback runs when
	/// the animation ends.
	/// </summary>
	public class MessagesCellController : MonoBehaviour
	{
		private RavenSequence AcceptSequence;
		private RavenSequence SendSequence;

		public bool Interactable { get; private set; } = true;

		private void Awake()
		{
			AcceptSequence = gameObject.AddComponent<RavenSequence>();
			SendSequence = gameObject.AddComponent<RavenSequence>();
		}

		/// <summary>
		/// The heart flies between the cell and the energy heart, inside root.
		/// </summary>
		public void SetAnimationActors(GameObject energyHeart, GameObject root)
		{
			AcceptSequence.SetActorParameter("EnergyHeart", energyHeart);
			AcceptSequence.SetActorParameter("Root", root);
			SendSequence.SetActorParameter("EnergyHeart", energyHeart);
			SendSequence.SetActorParameter("Root", root);
		}

		public void SetCellInteractivity(bool interactable)
		{
			Interactable = interactable;
		}

		/// <summary>
		/// With instant the animation skips to its end on the next frame.
		/// </summary>
		public void PlayAcceptAnimation(Action<RavenSequence> onEnd, bool instant)
		{
			Play(AcceptSequence, onEnd, instant);
		}

		public void PlaySendAnimation(Action<RavenSequence> onEnd, bool instant)
		{
			Play(SendSequence, onEnd, instant);
		}

		private void Play(RavenSequence sequence, Action<RavenSequence> onEnd, bool instant)
		{
			sequence.e_OnEndDelegate = onEnd;
			sequence.Play(true, instant);
		}
	}
}
