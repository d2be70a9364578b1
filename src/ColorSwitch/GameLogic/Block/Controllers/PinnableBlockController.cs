/*
 * Adds pins on top of a boxable block. Data.Pin counts them, and while it is nonzero a
 * PinController from PinsPool is parented to the block's own transform. Each Unpin plays the pin's
 * unpin sequence and decrements the count. The pin returns to the pool when an unpin sequence ends
 * at zero pins, on InstantlyRemovePin, or on pool push. Shake stops the pin's idle rotation, and
 * the end of the shake restarts it.
 */
using Renrebex.ColorSwitch.Pool;
using Renrebex.Logic;
using Renrebex.Util;

namespace Renrebex.ColorSwitch.GameLogic.Block.Controllers {
	public abstract class PinnableBlockController : BoxableBlockController, IPinnable {
		PinsPool PinsPool;
		PinController PinController;

		public PinController GetPin { get { return PinController; } }

		protected override void Awake() {
			base.Awake();
			PinsPool = Manager<Main>.Instance.Pools.PinsPool;
		}

		public override void OnDataUpdate() {
			base.OnDataUpdate();
			if (Data.Pin == 0)
				return;

			if (PinController == null) {
				PinController = PinsPool.Pop();
				PinController.transform.SetParent(gameObject.transform, false);
				Assert.NotNull(PinController, "PinController");
			}
			PinController.InitPin(Data.Pin, GraphicsHolder, BlockRenderer.gameObject);
		}

		public override void Shake() {
			if (PinController != null) {
				PinController.DisableIdleRotation();
			}
			base.Shake();
		}

		protected override void OnShakeSequenceEnd(Starlite.Raven.RavenSequence sequence) {
			if (PinController != null) {
				PinController.PlayIdleSequence();
			}
			base.OnShakeSequenceEnd(sequence);
		}

		/// <summary>
		/// Plays the pop sequence on the whole root object, passing "NO_DELAY" unless a delayed
		/// play is requested, and extends the board's animation end time by duration.
		/// </summary>
		public override void Pop(float duration, bool playWithDelay = false) {
			Starlite.Raven.RavenSequence popSequence = PopSequence(SequenceType.Pop);
			popSequence.SetActorParameter(RootActorName, gameObject);
			PlaySequence(popSequence, OnPopSequenceEnd, playWithDelay == false ? "NO_DELAY" : null);

			Board.SetAnimEndTimestamp(duration);
		}

		public override void ShowAttachment() {
			base.ShowAttachment();
			if (PinController != null) {
				PinController.ShowPin();
			}
		}

		/// <summary>
		/// pinCount is only checked to be positive; each call removes exactly one pin. A
		/// PinController must already exist, which OnDataUpdate ensures while Data.Pin is nonzero.
		/// </summary>
		public virtual void Unpin(int pinCount) {
			Assert.IsTrue(pinCount > 0, "Pin power {0} not supported!", pinCount);

			PinController.Unpin(OnUnpinSequenceEnd);
			Data.DecreasePin();
			UpdateName(LastPositionIndex);
		}

		/// <summary>
		/// Resets the graphics holder transform so rotation, offset or scale left from a previous
		/// use don't carry over.
		/// </summary>
		internal override void OnPoolPop() {
			base.OnPoolPop();
			GraphicsHolder.transform.localRotation = UnityEngine.Quaternion.identity;
			GraphicsHolder.transform.localPosition = UnityEngine.Vector3.zero;
			GraphicsHolder.transform.localScale = UnityEngine.Vector3.one;
		}

		/// <summary>
		/// While pins remain, the same pin object is kept.
		/// </summary>
		void OnUnpinSequenceEnd(Starlite.Raven.RavenSequence sequence) {
			if (Data.Pin != 0)
				return;

			RemovePinPrefab();
		}

		internal override void OnPoolPush() {
			RemovePinPrefab();
			base.OnPoolPush();
		}

		void RemovePinPrefab() {
			if (PinController == null) {
				return;
			}
			PinsPool.Push(PinController);
			PinController = null;
		}

		public void InstantlyRemovePin() {
			while (Data.Pin > 0) {
				Data.DecreasePin();
			}
			UpdateName(LastPositionIndex);

			RemovePinPrefab();
		}

		/// <summary>
		/// The unpin sequence is fast-forwarded before the pin renderer is added. PinController is
		/// checked again in case finishing that sequence released the pin.
		/// </summary>
		public override void SetFireTouchedSequenceActors() {
			base.SetFireTouchedSequenceActors();
			if (PinController != null) {
				PinController.FastForwardUnpinSequence();
				if (PinController != null) {
					FireTouchActorList.Add(PinController.CurrentPinRenderer.gameObject);
				}
			}
		}
	}
}
