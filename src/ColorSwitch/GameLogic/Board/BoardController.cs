using System;
using Renrebex.ColorSwitch.GameLogic.Board.Events;
using Starlite.Raven;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Renrebex.ColorSwitch.GameLogic.Board
{
	/// <summary>
	/// The board in the game scene: takes the touches, plays the board sequences and knows until
	/// when block animations run.
	/// </summary>
	public partial class BoardController : MonoBehaviour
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
		/// Raised with the events of each change of the board, in the order they play, so that the
		/// blocks can show them.
		/// </summary>
		public Action<BoardEvents> OnBoardEvents;

		private const float HintDelay = 5f;
		private bool Hinting;
		private float IdleTime;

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
		/// Finishes the running block animations at once.
		/// </summary>
		public void FastForward()
		{
			AnimEndTimestamp = Time.time;
		}

		/// <summary>
		/// Hints are shown only while hinting is on; turning it on or off restarts the pause.
		/// </summary>
		public void SetHinting(bool hinting)
		{
			Hinting = hinting;
			IdleTime = 0f;
		}

		/// <summary>
		/// Called every frame of the game state to show a hint after a pause: the goals wobble
		/// after HintDelay seconds without a touch.
		/// </summary>
		public void HintUpdate()
		{
			if (!Hinting)
			{
				return;
			}
			IdleTime += Time.deltaTime;
			if (IdleTime >= HintDelay)
			{
				IdleTime = 0f;
				PlayGoalsUIWobbleSequence();
			}
		}

		/// <summary>
		/// Places the bucket's block in the touched column. The level's columns are one world
		/// unit wide and centred on the board; touches beside them do nothing.
		/// </summary>
		public void OnTouch(PointerEventData eventData)
		{
			GameManager game = GameManager.Instance;
			float x = Camera.main.ScreenPointToRay(eventData.position).origin.x - transform.position.x;
			int column = (int)Math.Floor(x + game.LevelData.Columns / 2f);
			if (column < 0 || column >= game.LevelData.Columns)
			{
				return;
			}
			IdleTime = 0f;
			game.Touch(column);
		}
	}
}
