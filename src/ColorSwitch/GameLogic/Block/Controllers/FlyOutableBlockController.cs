using System;
using Renrebex.ColorSwitch.Pool;
using Starlite.Raven;
using UnityEngine;

namespace Renrebex.ColorSwitch.GameLogic.Block.Controllers {
	/// <summary>
	/// A block that can fly out of the board, for example to its goal in the top panel.
	/// </summary>
	public abstract class FlyOutableBlockController : AbstractBlockController {
		private const string TargetActorName = "Target";

		/// <summary>
		/// Flies the block to target (or its sequence's own end point when null). When it lands,
		/// OnFlyOutLandedSEQ and onLanded are called and the block goes back to its pool.
		/// </summary>
		public void FlyOut(BlockType blockType, Transform target, Action onLanded) {
			RavenSequence sequence = PopSequence(blockType == BlockType.Color ? SequenceType.FlyOutColor : SequenceType.FlyOut);
			sequence.SetActorParameter(RootActorName, gameObject);
			if (target != null) {
				sequence.SetActorParameter(TargetActorName, target.gameObject);
			}
			PlaySequence(sequence, ended => {
				OnFlyOutLandedSEQ();
				onLanded?.Invoke();
				OnDisappearSequenceEnd(ended);
			});
		}

		/// <summary>
		/// Called when the fly-out lands.
		/// </summary>
		public virtual void OnFlyOutLandedSEQ() {
		}
	}
}
