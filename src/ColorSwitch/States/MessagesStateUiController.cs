/*
 * Renders the message list in a scroll view and runs the per-cell accept and send animations.
 * AnimatingCellCount goes up when an animation starts on a found cell and down when that cell's
 * completion callback removes it. The state controller reads this count through AreCellsAnimating
 * to postpone list rebuilds. StopUpdatingEnergyText and UpdateLivesCount form a pair that pauses
 * and then resumes the live lives display around an accept.
 */
using Renrebex.ColorSwitch.UI.Controller.Energy;
using Renrebex.ColorSwitch.Ui.Cell;
using Renrebex.UI;
using Renrebex.Util;
using Starlite.Raven;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MsgCell = Renrebex.ColorSwitch.Ui.Cell.MessagesCellData;
using Renrebex.ColorSwitch.Messaging;
using MsgCellController = Renrebex.ColorSwitch.Ui.Cell.MessagesCellController;

namespace Renrebex.ColorSwitch.States
{
	public class MessagesStateUiController : StateControllerUiBehaviour
	{
		public enum AnimationType
		{
			Accept,
			Send,
		}

		[SerializeField]
		ScrollViewController ScrollViewController;
		[SerializeField]
		GameObject NoMessagesGameObject;
		[SerializeField]
		EnergyTextController EnergyTextController;

		[SerializeField]
		GameObject EnergyHeart;
		[SerializeField]
		RavenSequence WobbleHeartSequence;

		public bool AreCellsAnimating
		{
			get
			{
				return AnimatingCellCount > 0;
			}
		}

		int AnimatingCellCount = 0;

		/// <summary>
		/// Clears the view before adding cells, so each call replaces the whole list. Every cell
		/// gets the same full-lives flag.
		/// </summary>
		public void ShowMessages(List<CsMessage> messages, bool areLivesFull)
		{
			ScrollViewController.Clear();
			for (int i = 0; i < messages.Count; i++)
			{
				MsgCell data = new MsgCell(messages[i], areLivesFull);
				ScrollViewController.Add(data);
			}
			ScrollViewController.RefreshView();
		}

		public void PlayAcceptAnimation(object cellData, bool instant = false)
		{
			PlayAnimation(cellData, AnimationType.Accept, instant);
		}

		public void WobbleHeart()
		{
			WobbleHeartSequence.Play();
		}

		public void PlaySendAnimation(object cellData, bool instant = false)
		{
			PlayAnimation(cellData, AnimationType.Send, instant);
		}

		void PlayAnimation(object cellData, AnimationType animationType, bool instant = false)
		{
			// The counter is raised only for a cell that is found, whose animation's end lowers it
			// again.
			MsgCell cd = (MsgCell) cellData;
			for(int i = 0; i < ScrollViewController.Count; i++)
			{
				// Cells are matched by reference, so only the cell data currently in the view can
				// be animated.
				if(ScrollViewController[i] == cd)
				{
					this.AnimatingCellCount++;
					MsgCellController ctrl = (MsgCellController) cd.CellControllerRef;
					// The energy heart and this object are handed to the cell as the animation's
					// actors.
					ctrl.SetAnimationActors(EnergyHeart, this.gameObject);
					// Interactivity is switched off so the cell cannot be pressed again while its
					// animation runs.
					ctrl.SetCellInteractivity(false);
					switch(animationType)
					{
						case AnimationType.Accept:
							// The cell is removed, the counter lowered and the lives count shown
							// again only when its animation completes.
							ctrl.PlayAcceptAnimation((RavenSequence seq) => { RemoveMessageWithCellData(cd); UpdateLivesCount(); }, instant);
							break;
						case AnimationType.Send:
							ctrl.PlaySendAnimation((RavenSequence seq) => RemoveMessageWithCellData(cd), instant);
							break;
					}
					break;
				}
			}
		}

		/// <summary>
		/// Every started animation ends here, which lowers the counter that AreCellsAnimating
		/// reads.
		/// </summary>
		void RemoveMessageWithCellData(MsgCell cellData)
		{
			ScrollViewController.Remove(cellData);
			this.AnimatingCellCount--;
		}

		/// <summary>
		/// The placeholder and the scroll view are always shown opposite to each other.
		/// </summary>
		public void SetNoMessagesVisibility(bool visible)
		{
			NoMessagesGameObject.SetActive(visible);
			ScrollViewController.gameObject.SetActive(!visible);
		}

		public void StopUpdatingEnergyText()
		{
			EnergyTextController.ShouldUpdateNumberOfLivesInRuntime = false;
			EnergyTextController.RemoveEvents();
		}

		/// <summary>
		/// Undoes StopUpdatingEnergyText and then refreshes the displayed lives at once.
		/// </summary>
		public void UpdateLivesCount()
		{
			EnergyTextController.ShouldUpdateNumberOfLivesInRuntime = true;
			EnergyTextController.AddEvents();
			EnergyTextController.OnLivesUpdated();
		}

	}
}
