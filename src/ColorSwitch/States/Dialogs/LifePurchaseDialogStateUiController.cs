/*
 * Shows the life purchase dialog for LifePurchaseDialogStateController. It handles the price and
 * amount labels and chooses the level tree or game board refill layout. It sets the Facebook
 * connect and ask friends buttons, the panel height, and the animations played after a purchase.
 * On entry it pushes MaxLives into four purchase sequences and subscribes to the game logic's life
 * change so it can play the max lives sequence; exit unsubscribes. The controller calls
 * StopUpdatingEnergyText before a purchase attempt, StartUpdatingEnergyText if the attempt fails,
 * and OnLifePurchased if it succeeds.
 */
using UnityEngine;
using UnityEngine.UI;

using Starlite.Raven;

using Renrebex.UI;
using Renrebex.Logic;
using Renrebex.ColorSwitch.UI.Controller.Energy;
using Renrebex.ColorSwitch.GameLogic;
using System;
using Renrebex.ColorSwitch.Ui;

namespace Renrebex.ColorSwitch.States.Dialogs
{
	using UnityEngine.UI;
	/// <summary>
	/// UI controller.
	/// </summary>
	public class LifePurchaseDialogStateUiController : StateSequencerUiBehaviour
	{
		[SerializeField]
		private RavenSequence MaxLivesSequence;

		[SerializeField]
		private RavenSequence RefillLivesSequence;
		[SerializeField]
		private RavenSequence UnlimitedRefillLivesSequence;

		[SerializeField]
		private RavenSequence GameBoardRefillLivesSequence;
		[SerializeField]
		private RavenSequence GameBoardFriendsRefillLivesSequence;

		[SerializeField]
		private Text LifesLeft;

		[SerializeField]
		private Text RefillLabel;
		[SerializeField]
		private Text RefillLivesAmountLabel;

		[SerializeField]
		private Text GameBoardRefillLabel;
		[SerializeField]
		private Text GameBoardRefillLivesAmountLabel;

		[SerializeField]
		private Text UnlimitedRefillLabel;
		[SerializeField]
		private Localizer UnlimitedRefillLivesAmountLabel;

		[SerializeField]
		private GameObject LevelTreeRefill;
		[SerializeField]
		private GameObject GameBoardRefill;

		[SerializeField]
		private EnergyTextController EnergyTextController;

		[SerializeField]
		[Header("Ask friends stuff")]
		private RectTransform ContentPanel;

		[SerializeField]
		private GameObject GameBoardFriendsRefill;
		[SerializeField]
		private GameObject GameBoardRegularRefill;
		[SerializeField]
		private SequenceMessageEventActionButton AskFriendsButton;
		[SerializeField]
		private RectTransform ConnectToFacebookButton;


		[SerializeField]
		private float NormalHeight = 848f;
		[SerializeField]
		private float AskFriendsHeight = 1034.5f;

		/// <summary>
		/// Cached in OnStateEnter; AddEvents, OnCellRefilled and OnLifePurchased all rely on it
		/// being set first.
		/// </summary>
		private MainGameLogic MainGameLogic;

		/// <summary>
		/// Set by the controller, for example to Transition in CloseDialogAnimated, and returned as
		/// is by GetExitSequenceMode.
		/// </summary>
		public StateSequencerUiBehaviour.SequenceMode ExitSequenceMode;

		private int m_Lives;
		public int SetLivesText
		{
			get
			{
				return m_Lives;
			}
			set
			{
				m_Lives = value;
				// Prepending an empty string turns the number into label text, so 3 shows as "3".
				LifesLeft.text = "" + m_Lives;
			}
		}

		public bool IsLifePurchaseAnimating
		{
			get
			{
				// The controller checks this on SOCIAL_INVITE and ignores repeated clicks while
				// any of the five sequences is still playing.
				return MaxLivesSequence.Playing
					|| RefillLivesSequence.Playing
					|| UnlimitedRefillLivesSequence.Playing
					|| GameBoardRefillLivesSequence.Playing
					|| GameBoardFriendsRefillLivesSequence.Playing;
			}
		}

		public override void OnStateEnter(System.Type previousStateType, object userData)
		{
			base.OnStateEnter(previousStateType, userData);

			MainGameLogic = Manager<Main>.Instance.MainGameLogic;

			// Only the four purchase sequences get max_lives; MaxLivesSequence is played without
			// parameters.
			RefillLivesSequence.SetIntParameter("max_lives", MainGameLogic.MaxLives);
			UnlimitedRefillLivesSequence.SetIntParameter("max_lives", MainGameLogic.MaxLives);
			GameBoardRefillLivesSequence.SetIntParameter("max_lives", MainGameLogic.MaxLives);
			GameBoardFriendsRefillLivesSequence.SetIntParameter("max_lives", MainGameLogic.MaxLives);

			// Paired with RemoveEvents in OnStateExit so each entry adds exactly one OnLifeChange
			// handler.
			AddEvents();
		}

		public override void OnStateExit(System.Type nextStateType)
		{
			base.OnStateExit(nextStateType);
			RemoveEvents();
		}

		public void SetContentVisibility(bool visible)
		{
			// CanvasGroups comes from the base class; the controller hides the content while the
			// ask friends sequence plays and shows it again on entry and on IAP_REFRESH_STATE.
			for (int i = 0; i < CanvasGroups.Length; ++i)
			{
				CanvasGroups[i].gameObject.SetActive(visible);
			}
		}

		/// <summary>
		/// Example: opened from the game board (fromLevelTree false), logged in and with Facebook
		/// available. The friends refill and the ask friends button show, the connect button hides,
		/// and the panel grows to AskFriendsHeight.
		/// </summary>
		public void SetUi(bool fromLevelTree, bool connectedToFb, bool facebookAvailable)
		{
			LevelTreeRefill.SetActive(fromLevelTree);
			SetGameBoardRefillVisibility(!fromLevelTree, connectedToFb);

			ConnectToFacebookButton.gameObject.SetActive(!connectedToFb && facebookAvailable);
			AskFriendsButton.gameObject.SetActive(connectedToFb && facebookAvailable);

			// The height depends only on facebookAvailable: 1034.5 when true, 848 otherwise, using
			// the serialized defaults.
			ContentPanel.sizeDelta = new Vector2(ContentPanel.sizeDelta.x, facebookAvailable ? AskFriendsHeight : NormalHeight);
		}

		private void SetGameBoardRefillVisibility(bool visible, bool connectedToFb)
		{
			GameBoardRefill.SetActive(visible);
			GameBoardFriendsRefill.SetActive(visible && connectedToFb);
			GameBoardRegularRefill.SetActive(visible && !connectedToFb);

			// The connect button sits at y 205 only when the regular game board refill is shown;
			// every other layout uses 155.
			if (visible && !connectedToFb)
			{
				// Regular refill UI is smaller than the friend one, move the button down
				ConnectToFacebookButton.anchoredPosition = new Vector2(ConnectToFacebookButton.anchoredPosition.x, 205.0f);
			}
			else
			{
				ConnectToFacebookButton.anchoredPosition = new Vector2(ConnectToFacebookButton.anchoredPosition.x, 155.0f);
			}
		}

		public void SetLivesAndPrices(int refillPrice, int livesAmount, int unlimitedRefillPrice, TimeSpan unlimitedRefillDuration)
		{
			// The "[0]" after the price is literal text and is not a format argument.
			RefillLabel.text = string.Format("{0} [0]", refillPrice);
			RefillLivesAmountLabel.text = string.Format("{0}", livesAmount);

			GameBoardRefillLabel.text = string.Format("{0} [0]", refillPrice);
			GameBoardRefillLivesAmountLabel.text = string.Format("{0}", livesAmount);

			UnlimitedRefillLabel.text = string.Format("{0} [0]", unlimitedRefillPrice);
			// TimeSpan.Hours is the hours component only, so a 6 hour duration passes 6.
			UnlimitedRefillLivesAmountLabel.Localize("energy.6h", unlimitedRefillDuration.Hours);
		}

		#region Events

		private void AddEvents()
		{
			MainGameLogic.OnLifeChange += OnCellRefilled;
		}

		private void RemoveEvents()
		{
			MainGameLogic.OnLifeChange -= OnCellRefilled;
		}


		public void OnCellRefilled(int life)
		{
			// Lives changes that stay below the maximum play nothing here.
			if (MainGameLogic.HasMaxLives == true)
			{
				MaxLivesSequence.Play(true, false);
			}
		}
		
		public void OnLifePurchased(LifePurchaseDialogStateController.LifePurchaseOption option, int oldNumLives = 0)
		{
			// Parameter 0 of the dialog sequence receives the option index: 0 for Refill, 1 for
			// Unlimited6h.
			UiSequence.SetIntParameter(0, (int)option);

			if (option == LifePurchaseDialogStateController.LifePurchaseOption.Refill)
			{
				RefillLivesSequence.SetIntParameter("current_lives", oldNumLives);
				// Example: MaxLives 5 and oldNumLives 2 give refilled_lives 3.
				RefillLivesSequence.SetIntParameter("refilled_lives", MainGameLogic.MaxLives - oldNumLives);
				RefillLivesSequence.Play(true, false);

				GameBoardRefillLivesSequence.SetIntParameter("current_lives", oldNumLives);
				GameBoardRefillLivesSequence.Play(true, false);

				GameBoardFriendsRefillLivesSequence.SetIntParameter("current_lives", oldNumLives);
				GameBoardFriendsRefillLivesSequence.Play(true, false);
			}
			else if (option == LifePurchaseDialogStateController.LifePurchaseOption.Unlimited6h)
			{
				UnlimitedRefillLivesSequence.SetIntParameter("current_lives", oldNumLives);
				// The controller calls this overload without lives for the unlimited option, so
				// current_lives is 0 here.
				UnlimitedRefillLivesSequence.Play(true, false);
			}
		}

		public void StopUpdatingEnergyText()
		{
			EnergyTextController.ShouldUpdateNumberOfLivesInRuntime = false;
			EnergyTextController.RemoveEvents();

			// The ask friends button is locked along with the energy text so it can't be used
			// during a purchase; StartUpdatingEnergyText undoes all three steps.
			AskFriendsButton.interactable = false;
		}

		public void StartUpdatingEnergyText()
		{
			EnergyTextController.ShouldUpdateNumberOfLivesInRuntime = true;
			EnergyTextController.AddEvents();

			AskFriendsButton.interactable = true;
		}
		#endregion

		public void SeqEnd()
		{
		}

		#region StateSequencerUiBehaviour

		public override StateSequencerUiBehaviour.SequenceMode GetEnterSequenceMode(System.Type previousStateType)
		{
			// Entry always uses a transition, whatever the previous state.
			return StateSequencerUiBehaviour.SequenceMode.Transition;
		}

		public override StateSequencerUiBehaviour.SequenceMode GetExitSequenceMode(System.Type nextStateType)
		{
			return ExitSequenceMode;
		}

		#endregion
	}
}
