/*
 * Carries the data for one level being played: the level content, its world, stage and level
 * indices, the number shown to the player and the background. Both public constructors pass
 * through the private one, which sets every property once. The setters are private, so the values
 * stay as they were constructed.
 */
using Renrebex.ColorSwitch.GameLogic.Board;

namespace Renrebex.ColorSwitch.GameLogic
{
    public class GameData
    {
        public GameData(CSLevelData levelData, int worldIndex, int stageIndex, int levelIndex, int displayLevel, BackgroundTextureType backgroundTextureType)
            : this(levelData, worldIndex, stageIndex, levelIndex, false, displayLevel, backgroundTextureType)
        {
        }

        /// <summary>
        /// A custom level gets -1 for all three indices, so LevelStatsManager builds the same key,
        /// "w-1_s-1_l-1", for every custom level.
        /// </summary>
        public GameData(CSLevelData levelData)
            : this(levelData, -1, -1, -1, true, 999, BackgroundTextureType.A)
        {
        }

        private GameData(CSLevelData levelData, int worldIndex, int stageIndex, int levelIndex, bool customLevel, int displayLevel, BackgroundTextureType backgroundTextureType)
        {
            LevelData = levelData;
            WorldIndex = worldIndex;
            StageIndex = stageIndex;
            LevelIndex = levelIndex;
            CustomLevel = customLevel;
            DisplayLevel = displayLevel;
            BackgroundTextureType = backgroundTextureType;
        }

        /// <summary>
        /// Reports the runtime type name, so a subclass would show its own name in ToString.
        /// </summary>
        public string Tag { get { return GetType().Name; } }

        public CSLevelData LevelData { get; private set; }

        public int WorldIndex { get; private set; }

        public int StageIndex { get; private set; }

        public int LevelIndex { get; private set; }

        public bool CustomLevel { get; private set; }

        public int DisplayLevel { get; private set; }

        public BackgroundTextureType BackgroundTextureType { get; private set; }

        public override string ToString()
        {
            return string.Format("[{6}: LevelData={0}, WorldIndex={1}, StageIndex={2}, LevelIndex={3}, CustomLevel={4}, DisplayLevel={5}]",
                LevelData, WorldIndex, StageIndex, LevelIndex, CustomLevel, DisplayLevel, Tag);
        }
    }
}
