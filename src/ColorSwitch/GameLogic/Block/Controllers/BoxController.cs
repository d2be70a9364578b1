using System;
using Renrebex.ColorSwitch.Pool;
using Starlite.Raven;
using UnityEngine;

namespace Renrebex.ColorSwitch.GameLogic.Block.Controllers {
	/// <summary>
	/// Pooled box drawn over a boxed block, one layer per power; the block's own renderer is
	/// hidden until the last layer is gone.
	/// </summary>
	public class BoxController : CSPoolObject {
		[SerializeField]
		private BlockRenderer BoxRenderer;
		[SerializeField]
		private RavenSequence BurstSequence;

		private int Power;
		private GameObject BlockRendererGo;

		public BlockRenderer CurrentBoxRenderer => BoxRenderer;

		/// <summary>
		/// Shows the box for the current power.
		/// </summary>
		public void InitBox(int power, GameObject blockRendererGo) {
			Power = power;
			BlockRendererGo = blockRendererGo;
			BoxRenderer.RenderBox(power);
			BlockRendererGo.SetActive(false);
		}

		/// <summary>
		/// Plays the removal of one layer; when it ends the box shows the layers left (or the block
		/// again) and onEnd is called.
		/// </summary>
		public void BurstBox(Action<RavenSequence> onEnd) {
			Power--;
			BurstSequence.e_OnEndDelegate = sequence => {
				if (Power > 0) {
					BoxRenderer.RenderBox(Power);
				} else {
					BlockRendererGo.SetActive(true);
				}
				onEnd(sequence);
			};
			BurstSequence.Play(true, false);
		}
	}
}
