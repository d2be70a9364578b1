/*
 * Holds three flags recording whether finishing a level also advanced the level, stage or world.
 */
namespace Renrebex.ColorSwitch.GameLogic
{
	public class CompleteLevelInfo
	{
		public bool LevelUp;
		public bool StageUp;
		public bool WorldUp;

		public CompleteLevelInfo()
		{
		}

		public string Tag
		{
			get
			{
				return GetType().Name;
			}
		}

		/// <summary>
		/// Clears all three flags so one instance can be reused for the next completion.
		/// </summary>
		public void Reset()
		{
			LevelUp = false;
			StageUp = false;
			WorldUp = false;
		}

		public override string ToString()
		{
			return string.Format("[{0} LevelUp={1} StageUp={2} WorldUp={3}]", 
				Tag, 
				LevelUp, 
				StageUp,
				WorldUp
			);
		}
	}
}
