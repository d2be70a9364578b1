using System;
using UnityEngine;
using Renrebex.Logic;
using Renrebex.ColorSwitch.Gameplay.Audio;
using Renrebex.ColorSwitch.Ui;

namespace Renrebex.ColorSwitch.States.Dialogs
{
	/// <summary>
	/// Pause menu UI: the music and sound toggles, and a touch catcher that blocks taps while the
	/// dialog closes.
	/// </summary>
	public class MenuDialogStateUiController : StateSequencerUiBehaviour
	{
		[SerializeField]
		private SequenceMessageEventActionToggle MusicToggle;
		[SerializeField]
		private SequenceMessageEventActionToggle SfxToggle;
		[SerializeField]
		private GameObject TouchCatcher;

		public override void OnStateEnter(Type previousStateType, object userData)
		{
			base.OnStateEnter(previousStateType, userData);

			// The dialog closes animated unless a quit asks for an instant close.
			TransitionType = StateSequencerUiBehaviour.SequenceMode.Transition;
			TouchCatcher.SetActive(false);
			MusicToggle.IsToggleActive = !Manager<GameAudioManager>.Instance.UserMusicMute;
			SfxToggle.IsToggleActive = !Manager<GameAudioManager>.Instance.UserSfxMute;
		}

		public void ToggleMusic(bool on)
		{
			Manager<GameAudioManager>.Instance.UserMusicMute = !on;
			MusicToggle.IsToggleActive = on;
		}

		public void ToggleSFX(bool on)
		{
			Manager<GameAudioManager>.Instance.UserSfxMute = !on;
			SfxToggle.IsToggleActive = on;
		}

		public void EnableTouchCatcher()
		{
			TouchCatcher.SetActive(true);
		}
	}
}
