using System;
using System.Collections.Generic;
using Renrebex.ColorSwitch.GameLogic.Block.Data;
using Renrebex.ColorSwitch.GameLogic.Board;
using Renrebex.ColorSwitch.GameLogic.Board.Events;
using Renrebex.ColorSwitch.Pool;
using Renrebex.Logic;
using Starlite.Raven;
using UnityEngine;

namespace Renrebex.ColorSwitch.GameLogic.Block.Controllers {
	/// <summary>
	/// Pooled view of one board block: shows Data through BlockRenderer and plays the block's
	/// sequences, which come from the sequence pools and go back to them when they end.
	/// </summary>
	public abstract class AbstractBlockController : CSPoolObject {
		/// <summary>
		/// Actor parameter names the block sequences use.
		/// </summary>
		protected const string BlockRendererActorName = "BlockRenderer";
		protected const string RootActorName = "Root";

		[SerializeField]
		public GameObject GraphicsHolder;
		[SerializeField]
		public BlockRenderer BlockRenderer;
		[SerializeField]
		private GameObject Particles;
		[SerializeField]
		private int OverlayLayer;

		public GameBlockData Data { get; set; }
		public BoardController Board { get; set; }
		public PositionIndex LastPositionIndex { get; private set; }

		protected readonly Dictionary<SequenceType, RavenSequenceHolder> ActiveSequences = new Dictionary<SequenceType, RavenSequenceHolder>();
		protected readonly List<GameObject> FireTouchActorList = new List<GameObject>();
		private readonly Dictionary<RavenSequence, Action<RavenSequence>> SequenceEndActions = new Dictionary<RavenSequence, Action<RavenSequence>>();

		public abstract BlockType BlockType { get; }

		protected CSUniverseData Universe => Manager<Main>.Instance.LevelManager.Universe;

		private SequencesPoolManager SequencesPool => Manager<Main>.Instance.Pools.SequencesPoolManager;

		public virtual void OnPreUpdate(float deltaTime) {
		}

		/// <summary>
		/// The framework's update bucket runs OnPreUpdate every frame.
		/// </summary>
		private void Update() {
			OnPreUpdate(Time.deltaTime);
		}

		/// <summary>
		/// Shows the current Data.
		/// </summary>
		public virtual void OnDataUpdate() {
			BlockRenderer.RenderBlock(Data);
		}

		/// <summary>
		/// Names the game object after the block and its cell, for the hierarchy and logs.
		/// </summary>
		public void UpdateName(PositionIndex index) {
			LastPositionIndex = index;
			gameObject.name = string.Format("{0} {1}", index, Data.AsciiArt());
		}

		protected void SetParticlesVisibility(bool visible) {
			if (Particles != null) {
				Particles.SetActive(visible);
			}
		}

		public bool IsSequenceActive(SequenceType type) {
			return ActiveSequences.ContainsKey(type);
		}

		/// <summary>
		/// Takes a sequence of the type from its pool; it counts as active until pushed back. A
		/// running sequence of the same type is finished first.
		/// </summary>
		public RavenSequence PopSequence(SequenceType type) {
			FinishPlayingSequence(type);
			RavenSequenceHolder holder = SequencesPool.Pop(type);
			ActiveSequences[type] = holder;
			return holder.Sequence;
		}

		/// <summary>
		/// Stops the sequence, returns it to its pool and calls the end callback it was played
		/// with, so pushing a running sequence completes it.
		/// </summary>
		public void PushSequence(RavenSequence sequence) {
			foreach (var entry in ActiveSequences) {
				if (entry.Value.Sequence != sequence)
					continue;
				ActiveSequences.Remove(entry.Key);
				sequence.e_OnEndDelegate = null;
				sequence.Stop();
				SequencesPool.Push(entry.Value);
				Action<RavenSequence> onEnd;
				if (SequenceEndActions.TryGetValue(sequence, out onEnd)) {
					SequenceEndActions.Remove(sequence);
					onEnd?.Invoke(sequence);
				}
				return;
			}
		}

		/// <summary>
		/// Plays the sequence; when it ends it goes back to its pool and onEnd is called. The label
		/// names the part to play ("NO_DELAY" skips the start delay).
		/// </summary>
		public void PlaySequence(RavenSequence sequence, Action<RavenSequence> onEnd, string label = null) {
			SequenceEndActions[sequence] = onEnd;
			sequence.e_OnEndDelegate = PushSequence;
			if (label == null) {
				sequence.Play(true, false);
			} else {
				sequence.Play(label, false);
			}
		}

		/// <summary>
		/// Ends a running sequence of the type at once, calling its end callback.
		/// </summary>
		public void FinishPlayingSequence(SequenceType type) {
			RavenSequenceHolder holder;
			if (ActiveSequences.TryGetValue(type, out holder)) {
				PushSequence(holder.Sequence);
			}
		}

		/// <summary>
		/// Bursts the block; it goes back to the block pool when the burst has played.
		/// </summary>
		public virtual void Burst(BurstEventData burstInfo, bool soundOn = false) {
			RavenSequence sequence = PopSequence(SequenceType.Burst);
			sequence.SetActorParameter(RootActorName, gameObject);
			PlaySequence(sequence, OnDisappearSequenceEnd);
		}

		protected virtual void OnDisappearSequenceEnd(RavenSequence sequence) {
			Manager<Main>.Instance.Pools.BlocksPoolManager.Push(this);
		}

		public virtual void Shake() {
			RavenSequence sequence = PopSequence(SequenceType.Shake);
			sequence.SetActorParameter(RootActorName, gameObject);
			PlaySequence(sequence, OnShakeSequenceEnd);
		}

		protected virtual void OnShakeSequenceEnd(RavenSequence sequence) {
		}

		/// <summary>
		/// Plays the block's appearance; the board waits duration seconds for it.
		/// </summary>
		public virtual void Pop(float duration, bool playWithDelay = false) {
			RavenSequence sequence = PopSequence(SequenceType.Pop);
			sequence.SetActorParameter(RootActorName, gameObject);
			PlaySequence(sequence, OnPopSequenceEnd);
			Board.SetAnimEndTimestamp(duration);
		}

		protected virtual void OnPopSequenceEnd(RavenSequence sequence) {
		}

		/// <summary>
		/// Shows what is attached to the block (pins) once it has appeared.
		/// </summary>
		public virtual void ShowAttachment() {
		}

		/// <summary>
		/// Collects the objects the fire-touched sequence animates.
		/// </summary>
		public virtual void SetFireTouchedSequenceActors() {
			FireTouchActorList.Clear();
			FireTouchActorList.Add(BlockRenderer.gameObject);
		}

		/// <summary>
		/// Draws the block above the board while it leaves it.
		/// </summary>
		protected void SetLayerToOverlay() {
			foreach (Transform child in GetComponentsInChildren<Transform>(true)) {
				child.gameObject.layer = OverlayLayer;
			}
		}

		/// <summary>
		/// A block taken back to the pool returns its running sequences without their end
		/// callbacks.
		/// </summary>
		internal override void OnPoolPush() {
			SequenceEndActions.Clear();
			foreach (var holder in new List<RavenSequenceHolder>(ActiveSequences.Values)) {
				PushSequence(holder.Sequence);
			}
			base.OnPoolPush();
		}
	}
}
