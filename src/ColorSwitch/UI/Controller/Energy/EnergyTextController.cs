using UnityEngine;
using Renrebex.Logic;

namespace Renrebex.ColorSwitch.UI.Controller.Energy
{
	using UnityEngine.UI;

	/// <summary>
	/// Shows the number of lives. While its events are added and the flag is set, every life
	/// change rewrites it.
	/// </summary>
	public class EnergyTextController : MonoBehaviour
	{
		[SerializeField]
		private Text LivesText;

		public bool ShouldUpdateNumberOfLivesInRuntime = true;

		private void OnEnable()
		{
			AddEvents();
			OnLivesUpdated();
		}

		private void OnDisable()
		{
			RemoveEvents();
		}

		/// <summary>
		/// Removing first keeps a single subscription.
		/// </summary>
		public void AddEvents()
		{
			Manager<Main>.Instance.MainGameLogic.OnLifeChange -= OnLifeChange;
			Manager<Main>.Instance.MainGameLogic.OnLifeChange += OnLifeChange;
		}

		public void RemoveEvents()
		{
			Manager<Main>.Instance.MainGameLogic.OnLifeChange -= OnLifeChange;
		}

		private void OnLifeChange(int lives)
		{
			if (ShouldUpdateNumberOfLivesInRuntime)
			{
				OnLivesUpdated();
			}
		}

		public void OnLivesUpdated()
		{
			LivesText.text = Manager<Main>.Instance.MainGameLogic.Lives.ToString();
		}
	}
}
