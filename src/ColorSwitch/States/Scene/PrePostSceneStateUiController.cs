using System;
using System.Collections.Generic;
using UnityEngine;
using Starlite.Raven;
using Renrebex.Audio;
using Renrebex.ColorSwitch.GameLogic;
using Renrebex.ColorSwitch.States.Dialogs;
using Renrebex.ColorSwitch.Social;
using Renrebex.ColorSwitch.UI.Controller.Boosters;

namespace Renrebex.ColorSwitch.States.Scene
{
	using UnityEngine.UI;

	/// <summary>
	/// UI shared by the pre-game, level won and level lost screens: level, score, stars, goals,
	/// boosters and the social panel. It is shown on state enter and hidden on exit.
	/// </summary>
	public class PrePostSceneStateUiController : StateControllerUiBehaviour
	{
		[SerializeField]
		private GameObject Content;
		[SerializeField]
		private RectTransform ContentPanel;
		[SerializeField]
		private float ContentOffset = 120f;

		[SerializeField, Header("Screens")]
		private GameObject PreGamePanel;
		[SerializeField]
		private GameObject GameWonPanel;
		[SerializeField]
		private GameObject GameLostPanel;

		[SerializeField, Header("Sequences")]
		private RavenSequence NormalEnterSequence;
		[SerializeField]
		private RavenSequence WinEnterSequence;
		[SerializeField]
		private RavenSequence PregameEnterSequence;
		[SerializeField]
		private RavenSequence BoosterPurchaseSequence;

		[SerializeField, Header("Level")]
		private Text LevelText;
		[SerializeField]
		private Text ScoreText;
		[SerializeField]
		private GameObject[] Stars;

		[SerializeField, Header("Goals")]
		private GameObject Goal1Panel;
		[SerializeField]
		private Text Goal1Text;
		[SerializeField]
		private GameObject Goal1Failed;
		[SerializeField]
		private GameObject Goal2Panel;
		[SerializeField]
		private Text Goal2Text;
		[SerializeField]
		private GameObject Goal2Failed;

		[SerializeField, Header("Boosters")]
		private BoosterController[] BoosterButtons;
		[SerializeField]
		private GameObject[] BoosterSelected;
		[SerializeField]
		private GameObject[] BoosterLocks;

		[SerializeField, Header("Social")]
		private GameObject GoldLabel;
		[SerializeField]
		private Text GoldLabelText;
		[SerializeField]
		private GameObject InviteFriendsButton;
		[SerializeField]
		private GameObject FbButton;
		[SerializeField]
		private GameObject FacebookPanel;
		[SerializeField]
		private GameObject Leaderboard;

		[SerializeField, Header("Sfx")]
		private AudioEventObject GameStartAudioEvent;

		private GameDialogSceneStateData Data;
		private bool HasContentOffset;

		/// <summary>
		/// The leaderboard cells last set, highest score first.
		/// </summary>
		public List<LeaderboardCellData> LeaderboardFriends { get; private set; }

		/// <summary>
		/// True from hiding the content for the booster purchase dialog until the content shows
		/// again.
		/// </summary>
		public bool TransitioningToBoosterPurchase { get; private set; }

		public bool IsBoosterPurchaseSequencePlaying
		{
			get { return BoosterPurchaseSequence.Playing; }
		}

		public override void OnStateEnter(Type previousStateType, object userData)
		{
			base.OnStateEnter(previousStateType, userData);

			gameObject.SetActive(true);
		}

		public override void OnStateExit(Type nextStateType)
		{
			base.OnStateExit(nextStateType);

			gameObject.SetActive(false);
		}

		/// <summary>
		/// Each screen plays its own enter sequence; the won screen sets its score on the sequence
		/// first.
		/// </summary>
		public void SetNormalEnterSequence()
		{
			NormalEnterSequence.Play(true, false);
		}

		public void SetWinEnterSequence()
		{
			WinEnterSequence.Play(true, false);
		}

		public void SetPregameEnterSequence()
		{
			PregameEnterSequence.Play(true, false);
		}

		public void Refresh(GameDialogSceneStateData data)
		{
			Data = data;

			LevelText.text = data.DisplayLevel.ToString();
			ScoreText.text = data.Score.ToString();
			for (int i = 0; i < Stars.Length; i++)
			{
				Stars[i].SetActive(i < data.Stars);
			}

			// Each button carries its booster, so a button handed to the purchase dialog tells
			// which booster to buy.
			for (int i = 0; data.BoosterData != null && i < BoosterButtons.Length; i++)
			{
				BoosterButtons[i].BoosterData = i < data.BoosterData.Count ? data.BoosterData[i] : null;
			}
		}

		public void DoPreGameSetup()
		{
			ShowScreen(PreGamePanel);
		}

		public void DoGameWonSetup()
		{
			ShowScreen(GameWonPanel);
		}

		public void DoGameLostSetup()
		{
			ShowScreen(GameLostPanel);
		}

		public void DoGameWonCleanup()
		{
			GameWonPanel.SetActive(false);
		}

		public void DoGameLostCleanup()
		{
			GameLostPanel.SetActive(false);
		}

		private void ShowScreen(GameObject screen)
		{
			PreGamePanel.SetActive(screen == PreGamePanel);
			GameWonPanel.SetActive(screen == GameWonPanel);
			GameLostPanel.SetActive(screen == GameLostPanel);
		}

		public void SetWinSequenceScore()
		{
			WinEnterSequence.SetIntParameter("score", Data.Score);
		}

		/// <summary>
		/// Shows the goals with their values; with showFailed a failed goal is marked.
		/// </summary>
		public void UpdateGoals(bool showFailed)
		{
			Goal1Panel.SetActive(Data.Goal1Stats != null);
			Goal2Panel.SetActive(Data.Goal2Stats != null);
			if (Data.Goal1Stats != null)
			{
				Goal1Text.text = Data.Goal1Stats.Second.ToString();
			}
			if (Data.Goal2Stats != null)
			{
				Goal2Text.text = Data.Goal2Stats.Second.ToString();
			}
			Goal1Failed.SetActive(showFailed && Data.IsGoal1Achieved == GoalStatus.Failed);
			Goal2Failed.SetActive(showFailed && Data.IsGoal2Achieved == GoalStatus.Failed);
		}

		/// <summary>
		/// Shows or hides the content, then calls onComplete. The stand-in UI changes at once, so
		/// the animation flags change nothing.
		/// </summary>
		public void SetContentVisibility(bool visible, bool instant = false, Action onComplete = null, bool withBoosters = false)
		{
			Content.SetActive(visible);
			TransitioningToBoosterPurchase = !visible && onComplete != null;
			if (onComplete != null)
			{
				onComplete();
			}
		}

		/// <summary>
		/// Booster i is locked while the current level is below unlockLevels[i].
		/// </summary>
		public void SetBoosterLockedState(int currentLevel, int[] unlockLevels)
		{
			for (int i = 0; i < BoosterLocks.Length; i++)
			{
				BoosterLocks[i].SetActive(currentLevel < unlockLevels[i]);
			}
		}

		/// <summary>
		/// Marks booster index as selected for the next game, both in its data and on its button.
		/// </summary>
		public void SetBoosterUsed(int index, bool used)
		{
			Data.BoosterData[index].IsBoosterUsed = used;
			BoosterSelected[index].SetActive(used);
		}

		public object GetBoosterButtonAtIndex(int index)
		{
			return BoosterButtons[index];
		}

		public void FastforwardBoostersSequences()
		{
			if (BoosterPurchaseSequence.Playing)
			{
				BoosterPurchaseSequence.Play(false, true);
			}
		}

		public void PlayGameStartSfx()
		{
			GameStartAudioEvent.Play();
		}

		public void SetGoldLabelVisibility(bool visible)
		{
			GoldLabel.SetActive(visible);
		}

		public void SetGoldLabelText(int amount)
		{
			GoldLabelText.text = amount.ToString();
		}

		public void SetVisibilityForInviteFriends(bool visible)
		{
			InviteFriendsButton.SetActive(visible);
		}

		public void SetVisibilityForFbButton(bool visible)
		{
			FbButton.SetActive(visible);
		}

		public void SetVisibilityForFacebookPanel(bool visible)
		{
			FacebookPanel.SetActive(visible);
		}

		public void SetVisibilityForLeaderboard(bool visible)
		{
			Leaderboard.SetActive(visible);
		}

		public void SetLeaderboardFriends(List<LeaderboardCellData> friends)
		{
			LeaderboardFriends = friends;
		}

		public void SetContentOffset(bool offset)
		{
			HasContentOffset = offset;
		}

		/// <summary>
		/// Moves the content up to make room for the social panel, only while that panel shows.
		/// </summary>
		public void ApplyContentOffset()
		{
			float y = HasContentOffset && FacebookPanel.activeSelf ? ContentOffset : 0f;
			ContentPanel.anchoredPosition = new Vector2(ContentPanel.anchoredPosition.x, y);
		}
	}
}
