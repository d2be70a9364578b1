using System;
using Renrebex.ColorSwitch.Pool;
using Starlite.Raven;
using UnityEngine;

namespace Renrebex.ColorSwitch.GameLogic.Block.Controllers {
	/// <summary>
	/// Pooled pin drawn on a pinned block. It turns idly while shown; each unpin removes one pin.
	/// </summary>
	public class PinController : CSPoolObject {
		private const string GraphicsHolderActorName = "GraphicsHolder";
		private const string BlockRendererActorName = "BlockRenderer";

		[SerializeField]
		private BlockRenderer PinRenderer;
		[SerializeField]
		private RavenSequence IdleSequence;
		[SerializeField]
		private RavenSequence UnpinSequence;

		private int Pin;
		private Action<RavenSequence> OnUnpinEnd;

		public BlockRenderer CurrentPinRenderer => PinRenderer;

		/// <summary>
		/// Shows the current pin count and starts the idle rotation of the block's graphics.
		/// </summary>
		public void InitPin(int pin, GameObject graphicsHolder, GameObject blockRendererGo) {
			Pin = pin;
			PinRenderer.RenderPin(pin);
			IdleSequence.SetActorParameter(GraphicsHolderActorName, graphicsHolder);
			IdleSequence.SetActorParameter(BlockRendererActorName, blockRendererGo);
			PlayIdleSequence();
		}

		public void PlayIdleSequence() {
			IdleSequence.Play(true, false);
		}

		public void DisableIdleRotation() {
			IdleSequence.Stop();
		}

		public void ShowPin() {
			PinRenderer.gameObject.SetActive(true);
		}

		/// <summary>
		/// Plays the removal of one pin; onEnd is called when it ends.
		/// </summary>
		public void Unpin(Action<RavenSequence> onEnd) {
			Pin--;
			OnUnpinEnd = onEnd;
			UnpinSequence.e_OnEndDelegate = OnUnpinSequenceEnd;
			UnpinSequence.Play(true, false);
		}

		/// <summary>
		/// Ends a running unpin at once, calling its end callback.
		/// </summary>
		public void FastForwardUnpinSequence() {
			if (!UnpinSequence.Playing)
				return;
			UnpinSequence.Stop();
			OnUnpinSequenceEnd(UnpinSequence);
		}

		private void OnUnpinSequenceEnd(RavenSequence sequence) {
			if (Pin > 0) {
				PinRenderer.RenderPin(Pin);
			}
			Action<RavenSequence> onEnd = OnUnpinEnd;
			OnUnpinEnd = null;
			onEnd?.Invoke(sequence);
		}
	}
}
