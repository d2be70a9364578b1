/*
 * Carries the result of a finished level, meaning score, stars, the level's GameData and the
 * level-tree context, into the post-game state, which reads it as userData.
 */
using System;
using Renrebex.ColorSwitch.States.Scene;
using Renrebex.ColorSwitch.GameLogic;

namespace Renrebex.ColorSwitch.States.Dialogs
{
	public class PostGameDialogStateData
	{
		/// <summary>
		/// Uses the runtime type name, so a subclass reports its own name.
		/// </summary>
		public string Tag
		{
			get { return GetType().Name; }
		}

		public int Score;
		public int Stars;
		public GameData GameData;
		public LevelTreeSceneStateControllerData LevelTreeData
		{
			get;
			private set;
		}

		public PostGameDialogStateData(GameData gameData, int score, int stars, LevelTreeSceneStateControllerData levelTreeData)
		{
			Score = score;
			Stars = stars;
			GameData = gameData;
			LevelTreeData = levelTreeData;
		}

		/// <summary>
		/// Tag fills the {8} slot at the front of the text. GameData must be non-null, or reading
		/// its indexes throws.
		/// </summary>
		public override string ToString()
		{
			return String.Format("[{8}: World={0}, Stage={1}, Level={2}, DisplayLevel={3}, GameData={4}, Score={5}, Stars={6}, LevelTreeData={7}]", 
				GameData.WorldIndex, GameData.StageIndex, GameData.LevelIndex, GameData.DisplayLevel, GameData, Score, Stars, LevelTreeData, Tag);
		}
	}
}
