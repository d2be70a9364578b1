using UnityEngine;
using UnityEngine.EventSystems;
using Renrebex.ColorSwitch.GameLogic.Board;

namespace Renrebex.ColorSwitch.UI
{
	using UnityEngine.UI;

	/// <summary>
	/// Bottom bar: the bucket, the level number, the power-up buttons with their counts and the
	/// power bar.
	/// </summary>
	public class BottomPanelController : UIBehaviour
	{
		[SerializeField]
		private GameObject Panel;
		[SerializeField]
		private BucketController BucketController;
		[SerializeField]
		private Text LevelText;

		[SerializeField, Header("Power-ups")]
		private GameObject BombPowerUp;
		[SerializeField]
		private Text BombCountText;
		[SerializeField]
		private GameObject ColorRemoverPowerUp;
		[SerializeField]
		private Text ColorRemoverCountText;
		[SerializeField]
		private GameObject PowerUpActivatedHint;

		[SerializeField, Header("Power bar")]
		private PowerBarUiController PowerBar;

		private GameObject MeshGo;
		private BucketData BucketData;
		private BottomPanelData PanelData = new BottomPanelData();

		public bool PanelShown { get; private set; }

		protected override void Awake()
		{
			base.Awake();
			PowerBar.SetData(PanelData);
		}

		/// <summary>
		/// The board edge mesh is shown and hidden with the panel.
		/// </summary>
		public void SetMeshGo(GameObject meshGo)
		{
			MeshGo = meshGo;
		}

		public void ShowBottomPanel(bool show, bool instant)
		{
			PanelShown = show;
			Panel.SetActive(show);
			if (MeshGo != null)
			{
				MeshGo.SetActive(show);
			}
		}

		public void UpdateBucketBlock(BucketData bucketData)
		{
			BucketData = bucketData;
		}

		public void UpdateView()
		{
			BucketController.Refresh(BucketData);
		}

		public void UpdateLevel(int level)
		{
			LevelText.text = level.ToString();
		}

		public void UpdatePowerUpUsage(PowerUpType powerUpType, int usageLeft)
		{
			switch (powerUpType)
			{
			case PowerUpType.BlockRemover:
				BombCountText.text = usageLeft.ToString();
				break;
			case PowerUpType.ColorRemover:
				ColorRemoverCountText.text = usageLeft.ToString();
				break;
			}
		}

		/// <summary>
		/// The hint shows while a power-up is activated, and None hides it.
		/// </summary>
		public void ShowPowerUpActivatedHint(PowerUpType powerUpType)
		{
			PowerUpActivatedHint.SetActive(powerUpType != PowerUpType.None);
		}

		public void ShowBombPowerUp(bool show)
		{
			BombPowerUp.SetActive(show);
		}

		public void ShowColorRemoverPowerUp(bool show)
		{
			ColorRemoverPowerUp.SetActive(show);
		}

		public void ShowPowerBar(bool show)
		{
			PowerBar.gameObject.SetActive(show);
		}

		public void UpdatePowerBarProgress(PowerUpType powerUpType, int points, int maxProgress)
		{
			PanelData.PowerBarProgress = points;
			PanelData.PowerBarMaxProgress = maxProgress;
		}

		/// <summary>
		/// Clears the power bar and the activated hint for the next level.
		/// </summary>
		public void ResetUI()
		{
			PanelData.PowerBarProgress = 0;
			PanelData.PowerBarMaxProgress = 0;
			PowerUpActivatedHint.SetActive(false);
		}
	}
}
