using System;
using Starlite.Raven;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Renrebex.ColorSwitch.GameLogic.Board
{
	/// <summary>
	/// The board in the game scene: takes the touches, plays the board sequences and knows until
	/// when block animations run.
	/// </summary>
	public class BoardController : MonoBehaviour
	{
		[SerializeField]
		private RavenSequence UndertileShineSequence;
		[SerializeField]
		private RavenSequence GlassShineSequence;
		[SerializeField]
		private RavenSequence GoalsUIWobbleSequence;

		/// <summary>
		/// True while blocks fly in from the bucket.
		/// </summary>
		public bool FlyInFromBucket { get; private set; }
		public bool FlyInFromBucketFast { get; private set; }

		/// <summary>
		/// Time at which the last started block animation ends.
		/// </summary>
		public float AnimEndTimestamp { get; private set; }

		/// <summary>
		/// An animation of the given duration starts now; the board waits for the latest end.
		/// </summary>
		public void SetAnimEndTimestamp(float duration)
		{
			AnimEndTimestamp = Mathf.Max(AnimEndTimestamp, Time.time + duration);
		}

		public void PlayUndertileShineSequence()
		{
			UndertileShineSequence.Play();
		}

		public void PlayGlassShineSequence()
		{
			GlassShineSequence.Play();
		}

		public void PlayGoalsUIWobbleSequence()
		{
			GoalsUIWobbleSequence.Play();
		}

		/// <summary>
		/// Called every frame of the game state to show a hint after a pause.
		/// </summary>
		public void HintUpdate()
		{
			throw new NotImplementedException("issue 4");
		}

		/// <summary>
		/// Places the bucket's block in the touched column.
		/// </summary>
		public void OnTouch(PointerEventData eventData)
		{
			throw new NotImplementedException("issue 4");
		}
	}
}
