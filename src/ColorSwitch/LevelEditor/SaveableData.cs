using UnityEngine;

namespace Renrebex.ColorSwitch.LevelEditor
{
	/// <summary>
	/// Level editor data kept as an asset; AssetName is the asset it was loaded from or is saved
	/// to.
	/// </summary>
	[System.Serializable]
	public class SaveableData : ScriptableObject
	{
		public string AssetName;
	}
}
