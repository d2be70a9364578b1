/*
 * Moves a block each frame from MoveData.SrcPosition toward DstPosition, following the distance
 * curve in the block timing config, then lands it and invokes the caller's end callback. MoveBlock
 * sets up the move state. OnPreUpdate advances MoveTime and interpolates the position. OnMoveEnd
 * hands off to LandBlock, and OnLandingEnd or OnEnd turn off the vertex spring and run the
 * callback. FastForward collapses whichever phase is active, moving or landing. IsOnBoard limits
 * frame updates to the span between pool pop and pool push.
 */
using Renrebex.ColorSwitch.GameLogic.Block.Data;
using Renrebex.ColorSwitch.GameLogic.Board.Events;
using Renrebex.ColorSwitch.Pool;
using Renrebex.Graphics;
using Renrebex.Util;
using System;
using Starlite.Raven;
using Renrebex.Logic;
using Renrebex.Audio;

namespace Renrebex.ColorSwitch.GameLogic.Block.Controllers {
	public abstract class MoveableBlockController : FlyOutableBlockController, IMoveable {
		[UnityEngine.Header("Sounds")]
		[UnityEngine.SerializeField]
		AudioEventData MoveStartSoundData;
		[UnityEngine.SerializeField]
		AudioEventData MoveEndSoundData;
		[UnityEngine.Header("VFX")]
		[UnityEngine.SerializeField]
		public VertexSpring VertexSpring;

		public MoveEventData MoveEventData;
		bool IsOnBoard;
		protected bool IsLanding;
		float Distance;
		Action OnEndAction;

		public float MoveTime { get; private set; }
		public MoveData MoveData { get; protected set; }
		public bool IsMoving { get; private set; }

		/// <summary>
		/// Position is a lerp by distance/Distance. For example, with Distance 2 and a curve
		/// distance of 0.5, the block is 25% of the way. Once the curve reaches the total, the
		/// block snaps to the destination, so a zero-length move ends on its first update.
		/// IsOnBoard is true here, so the move ends without fast-forward and landing may animate.
		/// </summary>
		public override void OnPreUpdate(float deltaTime) {
			base.OnPreUpdate(deltaTime);
			if (!IsMoving)
				return;
			if (!IsOnBoard)
				return;

			MoveTime += deltaTime;
			float distance = Universe.BlockTimingConfigs.DistanceAtTimeWithTopSpeed(MoveTime);
			if (distance < Distance) {
				transform.localPosition = UnityEngine.Vector3.Lerp(MoveData.SrcPosition, MoveData.DstPosition, distance / Distance);
			} else {
				transform.localPosition = MoveData.DstPosition;
				OnMoveEnd(!IsOnBoard);
			}
		}

		/// <summary>
		/// Ignored while a fly-out sequence is active. A move still in progress is fast-forwarded
		/// first, which runs its callback before OnEndAction is replaced. startTime lets the move
		/// begin partway along the curve. The board's animation end time is set from the top-speed
		/// time for the whole distance.
		/// </summary>
		public virtual void MoveBlock(MoveData moveData, PositionIndex newPosition, Action onEnd = null, float startTime = 0) {
			if (IsSequenceActive(SequenceType.FlyOut))
				return;
			if (IsSequenceActive(SequenceType.FlyOutColor))
				return;

			FinishPlayingSequence(SequenceType.InkSpread);
            FastForward();

			OnEndAction = onEnd;
			MoveData = moveData;
			IsMoving = true;
			Distance = UnityEngine.Vector2.Distance(moveData.DstPosition, moveData.SrcPosition);
			MoveTime = startTime;
            if (VertexSpring != null) {
				VertexSpring.enabled = true;
			}

			Manager<AudioEventManager>.Instance.PlayOneShot(MoveStartSoundData);

			Board.SetAnimEndTimestamp(Universe.BlockTimingConfigs.TimeForDistanceWithTopSpeed(Distance));
		}


		void OnMoveEnd(bool fastForward) {
			IsMoving = false;
			Manager<AudioEventManager>.Instance.PlayOneShot(MoveEndSoundData);
			LandBlock(fastForward);
		}

		/// <summary>
		/// Landing is skipped when MoveData disables it, on fast-forward, or while any listed rock,
		/// pin or matching-area sequence is active; the callback then runs at once. Only rocks
		/// bounce.
		/// </summary>
		protected virtual void LandBlock(bool fastForward) {
			bool skipLanding = !MoveData.AnimateLanding || fastForward ||
				ActiveSequences.ContainsKey(SequenceType.RockStopLanding) ||
				ActiveSequences.ContainsKey(SequenceType.ButtonPinInking) ||
				ActiveSequences.ContainsKey(SequenceType.ButtonEnterMatchingArea) ||
				ActiveSequences.ContainsKey(SequenceType.AirBlocksEnterMatchingArea) ||
				ActiveSequences.ContainsKey(SequenceType.AirBlocksPinInking) ||
				ActiveSequences.ContainsKey(SequenceType.IceCubeEnterMatchingArea) ||
				ActiveSequences.ContainsKey(SequenceType.IceCubePinInking) ||
				ActiveSequences.ContainsKey(SequenceType.PinInking);
            if (skipLanding) {
				OnEnd();
				return;
			}

			bool shouldPlayBouncingAnimation = BlockType == BlockType.Rock;
			IsLanding = true;
			Starlite.Raven.RavenSequence landSequence = PopSequence(SequenceType.MoveLanding);
			SetLandingActor(landSequence);
			landSequence.SetBoolParameter("Bounce", shouldPlayBouncingAnimation);

			PlaySequence(landSequence, OnLandingEnd);
		}

		protected virtual void SetLandingActor(Starlite.Raven.RavenSequence sequence) {
			sequence.SetActorParameter(BlockRendererActorName, BlockRenderer.gameObject);
		}

		void OnLandingEnd(Starlite.Raven.RavenSequence sequence) {
			IsLanding = false;
			OnEnd();
		}

		void OnEnd() {
			if (VertexSpring != null) {
				VertexSpring.enabled = false;
			}

			OnEndAction?.Invoke();
		}

		void SetLandSequence(Starlite.Raven.RavenSequence landSequence, float factor) {
			UnityEngine.Vector4 stretchVectorUp = new UnityEngine.Vector4(1.15f, 0.9f, 1.0f, 1.0f);
			UnityEngine.Vector4 stretchVectorDown = new UnityEngine.Vector4(0.85f, 1.1f, 1.0f, 1.0f);
			UnityEngine.Vector4 moveVectorDown = new UnityEngine.Vector4(0.0f, -0.15f, 0.0f, 0.0f);

			landSequence.TimeScale = 1;

			stretchVectorUp.y -= factor;
			stretchVectorUp.x += factor;
			stretchVectorDown.y += factor;
			stretchVectorDown.x -= factor;
			moveVectorDown.y -= factor;

			landSequence.SetVectorParameter("StretchVectorUp", stretchVectorUp);
			landSequence.SetVectorParameter("StretchVectorDown", stretchVectorDown);
			landSequence.SetVectorParameter("MoveVectorDown", moveVectorDown);

			landSequence.TimeScale += factor;
		}

		/// <summary>
		/// While moving, the move ends with fastForward true, so landing is skipped and the
		/// callback runs. While landing, the landing sequence is pushed back. The asserts check
		/// that the move and landing flags agree with the active sequences.
		/// </summary>
		protected void FastForward() {
			if (IsMoving) {
				Assert.IsTrue(
				!ActiveSequences.ContainsKey(SequenceType.MoveLanding),
				"Landing sequence shouldn't be playing at this point (block is moving, not landing)! gameObject={0}",
					gameObject.name);

				OnMoveEnd(true);
			} else if (IsLanding) {
				Assert.IsTrue(
				ActiveSequences.ContainsKey(SequenceType.MoveLanding),
				"Landing sequence should exist, if block is in landing state! gameObject={0}",
					gameObject.name);

				PushSequence(ActiveSequences[SequenceType.MoveLanding].Sequence);
			}
		}

		/// <summary>
		/// Clears leftover move state so a reused controller starts idle, on the board and with no
		/// callback.
		/// </summary>
		internal override void OnPoolPop() {
			base.OnPoolPop();
			IsOnBoard = true;
			IsMoving = false;
			IsLanding = false;
			OnEndAction = null;
		}

		/// <summary>
		/// IsOnBoard is cleared before FastForward so no further frame updates move the block while
		/// it is settled and returned.
		/// </summary>
		internal override void OnPoolPush() {
			IsOnBoard = false;
			FastForward();

			base.OnPoolPush();
		}

	}
}
