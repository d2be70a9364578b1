/*
 * Backs the menu scene's UI by setting the version label on entry and offering four link openers.
 * Each opener does nothing when no network is available.
 */
using System;
using Renrebex.Logging;
using Renrebex.Logic;
using Renrebex.UI;
using Renrebex.ColorSwitch.Utils;
using UnityEngine;
using UnityEngine.UI;
using Renrebex.ColorSwitch.GameLogic;
using Renrebex.ColorSwitch.Gameplay.Audio;
using com.renrebex.tomcs;
using Starlite.Raven;
using Renrebex.Common;
using Renrebex.Util;
using Renrebex.ColorSwitch.UI;
using Renrebex.ColorSwitch.States.Dialogs;
using Renrebex.ColorSwitch.Gameplay;
using Renrebex.ColorSwitch.Ui.Panel;
using Renrebex.Log;
using Renrebex.ColorSwitch.UI.Button;

namespace Renrebex.ColorSwitch.States.Scene
{
	using UnityEngine.UI;
	public class MenuSceneStateUiController : StateControllerUiBehaviour
	{
		public string Tag
		{
			get { return GetType().Name; } 
		}

		[SerializeField]
		private Text VersionText;

		/// <summary>
		/// The URL fields are set in the Unity inspector and default to empty.
		/// </summary>
		[SerializeField]
		private string EULAUrl = String.Empty;
		[SerializeField]
		private string PrivacyPolicyUrl = String.Empty;
		[SerializeField]
		private string RenrebexUrl = String.Empty;
		[SerializeField]
		private string OthersUrl = String.Empty;

		public override void OnStateEnter(System.Type previousStateType, object userData)
		{
			base.OnStateEnter(previousStateType,userData);

			VersionText.text = "1.0";
		}

		private bool HasInternetConnection()
		{
			return AppPlugin.IsNetworkAvailable;
		}

		/// <summary>
		/// With no network available, the call returns silently without any message to the player.
		/// </summary>
		public void OpenEULA()
		{
			if(HasInternetConnection())
			{
				Application.OpenURL (EULAUrl);
			}
		}

		public void OpenPrivacyPolicy()
		{
			if(HasInternetConnection())
			{
				Application.OpenURL (PrivacyPolicyUrl);
			}
		}

		public void OpenRenrebex()
		{
			if(HasInternetConnection())
			{
				Application.OpenURL (RenrebexUrl);
			}
		}

		public void OpenOthers()
		{
			if(HasInternetConnection())
			{
				Application.OpenURL (OthersUrl);
			}
		}

	}
}
