/*
 * Shows the power bar from BottomPanelData, which Update polls every frame. SetData must run
 * before the first Update, because PanelData is read there without a null check. The object hides
 * while the max progress is zero or less. Each progress change sets the fill percentage and plays
 * the fill sequence; reaching max chains a POWERBAR_FULL play when the fill ends. A separate info
 * popup toggles between its Show and Hide sequences.
 */
using System;
using UnityEngine;
using Renrebex.Logic;
using Renrebex.Logic.Observer;
using Renrebex.Text;
using Renrebex.ColorSwitch.Utils;

using Starlite.Raven;

using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Renrebex.ColorSwitch.UI
{
	using UnityEngine.UI;
	public class PowerBarUiController : MonoBehaviour
	{
		public static PowerBarUiController Instance;
		
		[SerializeField] private RavenSequence SeqPowerBarFill;
		[SerializeField] private RavenSequence InfoPopupSequence;
		[SerializeField] private Text MessageText;
		
		private BottomPanelData PanelData;

		private Vector3 scale;
		private Vector3 distance;
		private Vector4 texOffset;
		private int ProgressValue;

		[SerializeField] private float RussianLineSpacing = 0.8f;
		[SerializeField] private float DefaultLineSpacing = 1f;

		public bool IsInfoPopupOpen { get; private set; }

		private void Awake()
		{
			// Each Awake overwrites the static Instance, so the last one awakened is the one
			// reached through it.
			Instance = this;
		}

		private void Update()
		{

			if (PanelData.PowerBarMaxProgress <= 0)
			{
				if (gameObject.activeSelf)
				{
					gameObject.SetActive(false);
					return;
				}
			}
			else if (!gameObject.activeSelf)
			{
				gameObject.SetActive(true);
			}

			if (ProgressValue != PanelData.PowerBarProgress)
			{
				ProgressValue = PanelData.PowerBarProgress;

				// For example, progress 30 of max 120 gives 25 percent.
				float progressPercent = 100f * ProgressValue / PanelData.PowerBarMaxProgress;
				SeqPowerBarFill.SetFloatParameter("Progress", progressPercent);

				// Partial progress restarts the fill. Reaching or passing max plays it and hooks
				// OnPowerBarFullEnd for its end. Zero plays the fill only if it is not already
				// playing.
				if (ProgressValue > 0 && ProgressValue < PanelData.PowerBarMaxProgress)
				{
					if (SeqPowerBarFill.Playing)
					{
						SeqPowerBarFill.Stop();
					}

					SeqPowerBarFill.Play(true, false);
				}
				else if (ProgressValue >= PanelData.PowerBarMaxProgress)
				{
					SeqPowerBarFill.e_OnEndDelegate = OnPowerBarFullEnd;
					SeqPowerBarFill.Play(true, false);
				}
				else if (ProgressValue == 0 && !SeqPowerBarFill.Playing)
				{
					SeqPowerBarFill.Play(true, false);
				}

			}
		}
		
		private void OnPowerBarFullEnd(RavenSequence sequence)
		{
			SeqPowerBarFill.Play("POWERBAR_FULL", false);
		}

		public void PlayPowerBarDrainAnimation()
		{
			// The end callback is unhooked first, so OnPowerBarFullEnd does not start
			// POWERBAR_FULL again.
			SeqPowerBarFill.e_OnEndDelegate = null;
			SeqPowerBarFill.Play("POWERBAR_FULL_END", false);
		}

		public void SetData(BottomPanelData panelData)
		{
			PanelData = panelData;
		}

		public void TogglePopup()
		{
			// With no popup sequence the open flag never changes.
			if (InfoPopupSequence != null)
			{
				if (IsInfoPopupOpen)
				{
					InfoPopupSequence.Play("Hide", false);
				}
				else
				{
					InfoPopupSequence.Play("Show", false);
					// Line spacing is chosen on each show: RussianLineSpacing when the language is
					// "ru", DefaultLineSpacing otherwise.
					MessageText.lineSpacing = Renrebex.Text.Localization.L10n.Language == "ru" ? RussianLineSpacing : DefaultLineSpacing;
				}

				IsInfoPopupOpen = !IsInfoPopupOpen;
			}
		}


	}
}
