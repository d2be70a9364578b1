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
		}

		public void ToggleMusic(bool on)
		{
			Manager<GameAudioManager>.Instance.UserMusicMute = !on;
		}

		/// <summary>
		/// Only the toggle shows the sound setting; no game sound is switched.
		/// </summary>
		public void ToggleSFX(bool on)
		{
			SfxToggle.IsToggleActive = on;
		}

		public void EnableTouchCatcher()
		{
			TouchCatcher.SetActive(true);
		}
	}
}
