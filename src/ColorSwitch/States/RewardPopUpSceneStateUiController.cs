/*
 * Drives the reward pop-up. Each SetUiFor method shows exactly one of the five serialized panels
 * through ShowPanel. The Facebook, IAP and coin variants also write the received amount into the
 * shared AmountText. Coin particles are switched separately, by currency id.
 */
using UnityEngine;
using Renrebex.ColorSwitch.Rewards;
using Renrebex.Purchase;

namespace Renrebex.ColorSwitch.States
{
	using UnityEngine.UI;

	/// <summary>
	/// Reward pop-up UI: one panel for each kind of reward, the amount received and coin
	/// particles.
	/// </summary>
	public class RewardPopUpSceneStateUiController : StateControllerUiBehaviour
	{
		[SerializeField]
		private GameObject VideoRewardPanel;
		[SerializeField]
		private GameObject FbRewardPanel;
		[SerializeField]
		private GameObject IapBundleRewardPanel;
		[SerializeField]
		private GameObject IapRewardPanel;
		[SerializeField]
		private GameObject CoinRewardPanel;
		[SerializeField]
		private Text AmountText;
		[SerializeField]
		private GameObject CoinParticles;

		/// <summary>
		/// Coin particles play only for coins ("gc").
		/// </summary>
		public void EnableParticleSystem(string currencyId)
		{
			// Any other currency id, null included, turns the particles off.
			CoinParticles.SetActive(currencyId == "gc");
		}

		public void SetUiForVideoReward(VideoRewardData reward)
		{
			ShowPanel(VideoRewardPanel);
		}

		public void SetUiForFbReward(int amount)
		{
			ShowPanel(FbRewardPanel);
			AmountText.text = amount.ToString();
		}

		public void SetUiForIapBundleReward()
		{
			ShowPanel(IapBundleRewardPanel);
		}

		public void SetUiForIapReward(IapPack pack, int amount)
		{
			ShowPanel(IapRewardPanel);
			AmountText.text = amount.ToString();
		}

		public void SetUiForCoinReward(int amount)
		{
			ShowPanel(CoinRewardPanel);
			AmountText.text = amount.ToString();
		}

		/// <summary>
		/// Each panel compares itself with the argument, so exactly one of the five becomes active.
		/// A GameObject that is none of them hides all five.
		/// </summary>
		private void ShowPanel(GameObject panel)
		{
			VideoRewardPanel.SetActive(panel == VideoRewardPanel);
			FbRewardPanel.SetActive(panel == FbRewardPanel);
			IapBundleRewardPanel.SetActive(panel == IapBundleRewardPanel);
			IapRewardPanel.SetActive(panel == IapRewardPanel);
			CoinRewardPanel.SetActive(panel == CoinRewardPanel);
		}
	}
}
