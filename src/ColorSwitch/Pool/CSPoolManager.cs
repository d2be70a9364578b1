using Renrebex.ColorSwitch.GameLogic.Block.Controllers;
using Renrebex.ColorSwitch.Pool;
using Renrebex.Graphics.Util.Pool;
using Renrebex.Logic;
using Renrebex.Util;
using UnityEngine;

namespace Renrebex.ColorSwitch.Pool
{
	public class CSPoolManager : MonoBehaviour
	{
		[SerializeField]
		private Camera RenderToTextureCamera;

		[Header("Pools")]
		public LevelButtonsPool LevelButtons;
		public BlocksPoolManager BlocksPoolManager;
		public SequencesPoolManager SequencesPoolManager;
		public BoardScoreEffectsPool BoardScoreEffects;
		public PinsPool PinsPool;
		public BoxesPool BoxesPool;

		private int UpdateCounts;

		public string Tag
		{
			get { return GetType().Name; }
		}

		/// <summary>
		/// Fills all pools while a camera renders into a small 32x23 texture with a 16-bit depth
		/// buffer. It then moves the pool parent and that camera to x = -999, away from the play
		/// area.
		/// </summary>
		public void Init()
		{
			RenderToTextureCamera.gameObject.SetActive(true);
			RenderToTextureCamera.targetTexture = new RenderTexture(32, 23, 16);

			// Preview pools
			LevelButtons.Init(-1);
			BlocksPoolManager.Init(-1);
			SequencesPoolManager.Init();
			BoardScoreEffects.Init(-1);
			PinsPool.Init(-1);
			BoxesPool.Init(-1);

			Vector3 parentPosition = new Vector3(-999f, 0f, 0f);
			Manager<Graphics.Util.Pool.PoolManager>.Instance.SetParentPosition(parentPosition);
			RenderToTextureCamera.transform.position = parentPosition;
		}

		/// <summary>
		/// Level buttons are not returned here.
		/// </summary>
		public void ReturnAllGamePlayBlocks()
		{
			SequencesPoolManager.PushAll();
			BlocksPoolManager.PushAll();
			BoardScoreEffects.PushAll();
			PinsPool.PushAll();
			BoxesPool.PushAll();
		}

		/// <summary>
		/// The counter stops at 3, so the branch below runs exactly once, on the second Update
		/// after enabling. At that point pooled objects are hidden, the camera is switched off and
		/// its texture released.
		/// </summary>
		public void Update()
		{
			if(UpdateCounts <= 2)
			{
				UpdateCounts++;
			}

			if(UpdateCounts == 2)
			{
				Manager<Graphics.Util.Pool.PoolManager>.Instance.ToggleObjects(false);

				RenderToTextureCamera.gameObject.SetActive(false);
				RenderToTextureCamera.targetTexture.Release();
			}
		}
	}
}
