/*
 * A serializable placement for one level button: the display level it shows, its 2D position and
 * its scale. After deserialization, Label is rebuilt from DisplayLevel, so DisplayLevel 3 gives
 * "Display Level: 3".
 */
using UnityEngine;

namespace Renrebex.ColorSwitch.GameLogic.Data
{
	[System.Serializable]
	public class LevelButtonConfig : ISerializationCallbackReceiver
	{
		[HideInInspector]
		public string Label;
		public int DisplayLevel;
		public Vector2 Position = Vector2.zero;
		public Vector3 Scale = Vector3.one;

		public LevelButtonConfig()
		{
		}

		public LevelButtonConfig(int displayLevel, Vector2 position, Vector3 scale)
		{
			DisplayLevel = displayLevel;
			Position = position;
			Scale = scale;
		}

		public LevelButtonConfig(LevelButtonConfig copy)
		{
			DisplayLevel = copy.DisplayLevel;
			Position = copy.Position;
			Scale = copy.Scale;
		}

		/// <summary>
		/// Copies only DisplayLevel, Position and Scale; Label is not updated here.
		/// </summary>
		public void Set(LevelButtonConfig copy)
		{
			DisplayLevel = copy.DisplayLevel;
			Position = copy.Position;
			Scale = copy.Scale;
		}

		public void OnBeforeSerialize()
		{
		}

		public void OnAfterDeserialize()
		{
			Label = string.Format("Display Level: {0}", DisplayLevel);
		}
	}
}
