/*
 * Gives a moveable block a pooled box overlay with Data.Power layers. A data update with nonzero
 * power takes a BoxController from BoxesPool, parents it under GraphicsHolder and hides the
 * particles. Each burst then removes one layer instead of bursting the block. When the burst
 * sequence ends at zero power, the box goes back to the pool and the particles return. The
 * cleared-boxes goal is refreshed after each layer is removed and after the block disappears.
 */
using Renrebex.ColorSwitch.GameLogic.Board;
using Renrebex.ColorSwitch.GameLogic.Board.Events;
using Renrebex.ColorSwitch.Pool;
using Renrebex.Logic;
using Renrebex.Util;

namespace Renrebex.ColorSwitch.GameLogic.Block.Controllers {
	public abstract class BoxableBlockController : MoveableBlockController {
		BoxesPool BoxesPool;
		protected BoxController BoxController;

		protected override void Awake() {
			base.Awake();
			BoxesPool = Manager<Main>.Instance.Pools.BoxesPool;
		}

		/// <summary>
		/// At zero power any existing box is left as it is. Otherwise the box is popped only on the
		/// first update and reused afterwards, and InitBox applies the current power each time.
		/// </summary>
		public override void OnDataUpdate() {
			base.OnDataUpdate();
			if (Data.Power == 0)
				return;
			if (BoxController == null) {
				BoxController = BoxesPool.Pop();
				BoxController.transform.SetParent(GraphicsHolder.transform, false);
				Assert.NotNull(BoxController, "BoxController");
			}
			SetParticlesVisibility(false);
			BoxController.InitBox(Data.Power, BlockRenderer.gameObject);
		}

		/// <summary>
		/// Returns false when no layer remains, so Burst falls through to the block's own burst. A
		/// running landing is fast-forwarded first. The burst sequence starts before power is
		/// decreased, and the name is then updated with the lowered power.
		/// </summary>
		protected bool BurstBox() {
			if (Data.Power == 0)
				return false;
			if (IsLanding)
				FastForward();

			BoxController.BurstBox(OnBurstBoxSequenceEnd);
			Data.DecreasePower();
			UpdateName(LastPositionIndex);

			GameManager.Instance.UpdateGoalDelayed(GoalType.ClearBoxes);
			return true;
		}

		public override void Burst(BurstEventData burstInfo, bool soundOn = false) {
			if (BurstBox())
				return;
			base.Burst(burstInfo, soundOn);
		}

		/// <summary>
		/// Earlier layers keep the box; it is released only after the last layer's burst finishes.
		/// </summary>
		protected void OnBurstBoxSequenceEnd(Starlite.Raven.RavenSequence sequence) {
			if (Data.Power == 0) {
				RemoveBoxPrefab();
				SetParticlesVisibility(true);
			}
		}

		/// <summary>
		/// While any layer remains, the landing animation acts on the box renderer instead of the
		/// block renderer.
		/// </summary>
		protected override void SetLandingActor(Starlite.Raven.RavenSequence sequence) {
			if (Data.Power > 0)
				sequence.SetActorParameter(BlockRendererActorName, BoxController.CurrentBoxRenderer.gameObject);
			else
				base.SetLandingActor(sequence);
		}

		public override void SetFireTouchedSequenceActors() {
			base.SetFireTouchedSequenceActors();
			if (BoxController != null) {
				FireTouchActorList.Add(BoxController.CurrentBoxRenderer.gameObject);
			}
		}

		internal override void OnPoolPop() {
			base.OnPoolPop();
			SetParticlesVisibility(true);
		}

		/// <summary>
		/// The box is returned before the base push so a pooled block never carries one, and the
		/// block renderer is reactivated for the next use.
		/// </summary>
		internal override void OnPoolPush() {
			RemoveBoxPrefab();
			if (BlockRenderer != null) {
				BlockRenderer.gameObject.SetActive(true);
			}

			base.OnPoolPush();
		}

		void RemoveBoxPrefab() {
			if (BoxController == null) {
				return;
			}
			BoxesPool.Push(BoxController);
			BoxController = null;
		}

		/// <summary>
		/// Drops every layer at once with no burst sequences, unlike BurstBox, which removes one
		/// animated layer per call.
		/// </summary>
		public void InstantlyRemoveBox() {
			while (Data.Power > 0) {
				Data.DecreasePower();
			}
			UpdateName(LastPositionIndex);

			RemoveBoxPrefab();
			SetParticlesVisibility(true);
			if (BlockRenderer != null) {
				BlockRenderer.gameObject.SetActive(true);
			}

			GameManager.Instance.UpdateGoalDelayed(GoalType.ClearBoxes);
		}

		protected override void OnDisappearSequenceEnd(Starlite.Raven.RavenSequence sequence) {
			base.OnDisappearSequenceEnd(sequence);
			GameManager.Instance.UpdateGoalDelayed(GoalType.ClearBoxes);
		}
	}
}
