// Stands in for the maker framework's Renrebex.Logic.StateSequencerUiBehaviour: a state UI that
// plays its sequence on enter, animated or at once.
using System;
using Starlite.Raven;
using UnityEngine;

namespace Renrebex.Logic
{
	public class StateSequencerUiBehaviour : StateControllerUiBehaviour
	{
		public enum SequenceMode
		{
			Transition,
			Instant
		}

		public CanvasGroup[] CanvasGroups = new CanvasGroup[0];

		public RavenSequence UiSequence;

		/// <summary>
		/// The exit mode GetExitSequenceMode returns unless overridden.
		/// </summary>
		public SequenceMode TransitionType;

		public virtual SequenceMode GetEnterSequenceMode (Type previousStateType)
		{
			return SequenceMode.Transition;
		}

		public virtual SequenceMode GetExitSequenceMode (Type nextStateType)
		{
			return TransitionType;
		}

		/// <summary>
		/// Plays UiSequence from the start; Instant skips it to its end.
		/// </summary>
		public override void OnStateEnter (Type previousStateType, object userData)
		{
			if (UiSequence != null) {
				UiSequence.Play (true, GetEnterSequenceMode (previousStateType) == SequenceMode.Instant);
			}
		}

		/// <summary>
		/// Instant stops UiSequence at once; Transition lets it play on while its object is active.
		/// </summary>
		public override void OnStateExit (Type nextStateType)
		{
			if (UiSequence != null && GetExitSequenceMode (nextStateType) == SequenceMode.Instant) {
				UiSequence.Stop ();
			}
		}
	}
}
