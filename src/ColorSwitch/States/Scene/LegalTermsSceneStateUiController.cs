/*
 * Switches the legal terms screen between its options list and two sub-screens, one at a time
 * through ShowScreen. The user info panel is toggled on its own, whichever screen shows.
 */
using UnityEngine;

namespace Renrebex.ColorSwitch.States.Scene
{
	/// <summary>
	/// Legal terms UI: the list of legal options and its child-safety and e-privacy sub-screens.
	/// </summary>
	public class LegalTermsSceneStateUiController : StateControllerUiBehaviour
	{
		[SerializeField]
		private GameObject LegalOptionsScreen;
		[SerializeField]
		private GameObject PrivoScreen;
		[SerializeField]
		private GameObject EPrivacyScreen;
		[SerializeField]
		private GameObject UserInfo;

		/// <summary>
		/// True while either sub-screen is active; the options list itself does not count.
		/// </summary>
		public bool IsInSubScreen
		{
			get { return PrivoScreen.activeSelf || EPrivacyScreen.activeSelf; }
		}

		public void OpenLegalOptionsScreen()
		{
			ShowScreen(LegalOptionsScreen);
		}

		public void OpenPrivoScreen()
		{
			ShowScreen(PrivoScreen);
		}

		public void OpenEPrivacyScreen()
		{
			ShowScreen(EPrivacyScreen);
		}

		/// <summary>
		/// A screen stays active only if it is the argument, so after each call at most one of the
		/// three is visible.
		/// </summary>
		private void ShowScreen(GameObject screen)
		{
			LegalOptionsScreen.SetActive(screen == LegalOptionsScreen);
			PrivoScreen.SetActive(screen == PrivoScreen);
			EPrivacyScreen.SetActive(screen == EPrivacyScreen);
		}

		/// <summary>
		/// Flips the panel on each call, whatever its state before.
		/// </summary>
		public void ToggleUserInfo()
		{
			UserInfo.SetActive(!UserInfo.activeSelf);
		}
	}
}
