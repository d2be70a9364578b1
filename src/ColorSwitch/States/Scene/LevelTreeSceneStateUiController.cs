using System;
using System.Collections.Generic;
using UnityEngine;
using Renrebex.ColorSwitch.GameLogic;
using Renrebex.ColorSwitch.Social;
using Renrebex.ColorSwitch.UI.LevelTree;
using Renrebex.Logic;

namespace Renrebex.ColorSwitch.States.Scene
{
	using UnityEngine.UI;

	/// <summary>
	/// Level tree UI: the world shown, the level vote and the messages button.
	/// </summary>
	public class LevelTreeSceneStateUiController : StateControllerUiBehaviour
	{
		[SerializeField]
		private int WorldCount = 1;
		[SerializeField]
		private int DefaultVote = 0;

		[SerializeField, Header("Messages")]
		private GameObject MessagesButton;
		[SerializeField]
		private GameObject MessagesBadge;
		[SerializeField]
		private Text MessagesCountText;

		public LevelTreeSceneStateControllerData Data { get; set; }

		/// <summary>
		/// Index of the world shown, from 0 to WorldCount - 1.
		/// </summary>
		public int WorldIndex { get; private set; }

		public bool IsVoting { get; private set; }

		public int Vote { get; private set; }

		/// <summary>
		/// The highest level the player has unlocked; buttons up to it are playable.
		/// </summary>
		public int CurrentDisplayLevel
		{
			get { return Manager<Main>.Instance.LevelManager.GetDisplayCurrentLevel(); }
		}

		/// <summary>
		/// The data of the tree's level buttons, in display order from level 1.
		/// </summary>
		public List<LevelButtonData> LevelButtons { get; private set; }

		public override void OnStateEnter(Type previousStateType, object userData)
		{
			LevelButtons = new List<LevelButtonData>();
			CSUniverseData universe = Manager<Main>.Instance.LevelManager.Universe;
			for (int w = 0; w < universe.Worlds.Count; w++) {
				List<CSStageData> stages = universe.Worlds[w].Stages;
				for (int s = 0; s < stages.Count; s++) {
					for (int l = 0; l < stages[s].LevelCount; l++) {
						LevelButtons.Add(new LevelButtonData(w, s, l, null, new LevelTreeCellData(this), LevelButtons.Count + 1, l == stages[s].LevelCount - 1, stages[s].Levels[l].ScoreGoalsStar));
					}
				}
			}
		}

		public void Previous()
		{
			WorldIndex = Math.Max(WorldIndex - 1, 0);
		}

		public void Next()
		{
			WorldIndex = Math.Min(WorldIndex + 1, WorldCount - 1);
		}

		public void ToggleVoting(bool voting)
		{
			IsVoting = voting;
		}

		public void OnVoteChanged(int vote)
		{
			Vote = vote;
		}

		public void SetDefaultVote()
		{
			Vote = DefaultVote;
		}

		/// <summary>
		/// Friends shown on the map at the level they reached.
		/// </summary>
		public List<CsSocialUser> Friends { get; private set; }

		public void OnSocialUsersReload()
		{
			Friends = Manager<Main>.Instance.SocialUserManager.Friends;
		}

		/// <summary>
		/// The badge shows the count and is hidden when there are no messages.
		/// </summary>
		public void SetMessagesCount(int count)
		{
			MessagesCountText.text = count.ToString();
			MessagesBadge.SetActive(count > 0);
		}

		public void SetMessagesVisibility(bool visible)
		{
			MessagesButton.SetActive(visible);
		}
	}
}
