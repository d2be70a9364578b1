/*
 * Tracks a level's goals and decides when play ends. Init takes the board logic, score manager and
 * level data and seeds the remaining counts for buttons, gems, boxes, blocks and shifters, with
 * ink starting at zero. The board then reports progress through the Collect, Cleared and Add calls
 * and SetFirelineReached; the decrementing calls count down and stop at zero. IsGameOver combines
 * flags set from outside, the score manager's remaining moves and the two level goals.
 * GetGoalStats, GoalValue and GoalAchivedConditionValue expose the same counters for display.
 */
using Renrebex.AdsAndAnalytics;
using Renrebex.ColorSwitch.GameLogic.Block.Data;
using Renrebex.ColorSwitch.GameLogic.Board;
using Renrebex.ColorSwitch.GameLogic.Scoring;
using Renrebex.ColorSwitch.States.Dialogs;
using Renrebex.ColorSwitch.States.Scene;
using Renrebex.ColorSwitch.UI;
using Renrebex.Logic;
using Renrebex.Music;
using Renrebex.Util;
using Renrebex.Util.Perf;

namespace Renrebex.ColorSwitch.GameLogic.Scoring
{
    public class GoalManager
    {
        private const string Tag = "GoalManager";

        private AbstractBoardLogic BoardLogic;
        private AbstractScoreManager ScoreManager;
        /// <summary>
        /// Set from outside. When true, IsNonSaveableGameOver, and through it IsGameOver, report
        /// the end of play.
        /// </summary>
        public bool CantPlaceBlock;

        public int ButtonsToCollect { get; private set; }
        public int GemsToCollect { get; private set; }
        public int BoxesToClear { get; private set; }
        public int BlocksToClear { get; private set; }
        public int InkToClear { get; private set; }
        public int ShiftersToClear { get; private set; }
        public bool DidReachGameOverLine { get; private set; }

        private CSLevelData LevelData;

        /// <summary>
        /// When true, IsGameOver is always false, whatever the moves, flags or goals.
        /// </summary>
        public bool IgnoreGameOver;

        public GoalManager()
        {
        }

        /// <summary>
        /// Must run before any goal query, since those read LevelData and ScoreManager. Score
        /// thresholds are not stored here; they are read live from LevelData and the score manager.
        /// </summary>
        public void Init(AbstractBoardLogic boardLogic, AbstractScoreManager scoreManager, CSLevelData levelData)
        {
            BoardLogic = boardLogic;
            ScoreManager = scoreManager;
            LevelData = levelData;
            DidReachGameOverLine = false;
            InkToClear = 0;
            ButtonsToCollect = LevelData.ButtonsCount;
            GemsToCollect = LevelData.BlockData.UndertileLayer.Count;
            BlocksToClear = LevelData.ClearBlocksGoal;
            BoxesToClear = LevelData.ClearBoxesGoal;
            ShiftersToClear = LevelData.BlockData.ShifterLayer.Count;
        }

        /// <summary>
        /// Returns a pair of target and remaining. Star goals give the score target and the points
        /// still missing, which goes negative once passed: target 1000 with score 1200 gives (1000,
        /// -200). Ink and constructors report a target of zero, and constructors count blocks of
        /// that type in LevelData.BlockData. Glue returns null, so callers must handle that case,
        /// and an unlisted goal throws.
        /// </summary>
        public Pair<int, int> GetGoalStats(GoalType goal)
        {
            switch (goal)
            {
                case GoalType.None:
                    return new Pair<int, int>(0, 0);
                case GoalType.Star1:
                    return new Pair<int, int>(LevelData.ScoreGoalsStar[0],
                        LevelData.ScoreGoalsStar[0] - ScoreManager.Score);
                case GoalType.Star2:
                    return new Pair<int, int>(LevelData.ScoreGoalsStar[1],
                        LevelData.ScoreGoalsStar[1] - ScoreManager.Score);
                case GoalType.Star3:
                    return new Pair<int, int>(LevelData.ScoreGoalsStar[2],
                       LevelData.ScoreGoalsStar[2] - ScoreManager.Score);
                case GoalType.CleanInk:
                    return new Pair<int, int>(0, InkToClear);
                case GoalType.CollectConsutctors:
                    return new Pair<int, int>(0, LevelData.BlockData.GetNumberOfBlockType(BlockType.Constructor));
                case GoalType.RemoveShifters:
                    return new Pair<int, int>(LevelData.BlockData.ShifterLayer.Count, ShiftersToClear);
                case GoalType.ClearBoxes:
                    return new Pair<int, int>(LevelData.ClearBoxesGoal, BoxesToClear);
                case GoalType.CollectAll:
                    return new Pair<int, int>(LevelData.ClearBlocksGoal, BlocksToClear);
                case GoalType.Buttons:
                    return new Pair<int, int>(LevelData.ButtonsCount, ButtonsToCollect);
                case GoalType.Glue:
                    return null;
                case GoalType.Gems:
                    return new Pair<int, int>(LevelData.BlockData.UndertileLayer.Count, GemsToCollect);
            }

            throw new System.NotImplementedException ("Game mode not implemented: " + goal);
        }

        /// <summary>
        /// The order matters. The ignore flag wins first. Then a non-saveable end or having no
        /// moves left ends the game even with goals unmet. Only otherwise does reaching all goals
        /// end it early.
        /// </summary>
        public bool IsGameOver
        {
            get
            {
                if (IgnoreGameOver)
                {
                    return false;
                }

                if (IsNonSaveableGameOver || !ScoreManager.CanMakeMove)
                {
                    return true;
                }

                return AreAllGoalsAchieved;
            }
        }

        /// <summary>
        /// True when a block could not be placed, or when a Glue level has reached the game over
        /// line. Running out of moves is not counted here.
        /// </summary>
        public bool IsNonSaveableGameOver
        {
            get
            {
                if (CantPlaceBlock) return true;
                if (IsGluedToCeiling) return true;
                return false;
            }
        }

        public bool IsGluedToCeiling {
            get {
                return DidReachGameOverLine && LevelData.IsGoal (GoalType.Glue);
            }
        }

        /// <summary>
        /// Both level goals must be Achieved. A None goal always counts as achieved, so a level
        /// with one real goal depends on that goal alone. A Glue goal counts only after the moves
        /// run out without the line being reached.
        /// </summary>
        public bool AreAllGoalsAchieved {
            get {
                if (LevelData == null)
                    return false;
                
                return IsGoalAchived (LevelData.Goal1) == GoalStatus.Achieved 
                    && IsGoalAchived (LevelData.Goal2) == GoalStatus.Achieved;
            }
        }

        /// <summary>
        /// Maps a goal to Achieved or NONE. Glue is the exception: it returns IsTopGoalAchived
        /// directly and so can also yield Failed. CollectConsutctors always counts as achieved, and
        /// unlisted goals throw.
        /// </summary>
        public GoalStatus IsGoalAchived(GoalType type)
        {
            bool achived = true;
            switch (type)
            {
                case GoalType.None:
                    achived = true;
                    break;
                case GoalType.Star1:
                    achived = IsScore1GoalAchived;
                    break;
                case GoalType.Star2:
                    achived = IsScore2GoalAchived;
                    break;
                case GoalType.Star3:
                    achived = IsScore3GoalAchived;
                    break;
                case GoalType.CollectAll:
                    achived = IsClearboardGoalAchived;
                    break;
                case GoalType.Buttons:
                    achived = IsBringdownGoalAchived;
                    break;
                case GoalType.Glue:
                    return IsTopGoalAchived;
                case GoalType.Gems:
                    achived = IsUndertileGoalAchived;
                    break;
                case GoalType.CleanInk:
                    achived = IsClearInkGoalAchived;
                    break;
                case GoalType.ClearBoxes:
                    achived = IsClearBoxesGoalAchived;
                    break;
                case GoalType.CollectConsutctors:
                    achived = true;
                    break;
                case GoalType.RemoveShifters:
                    achived = IsClearShiftersGoalAchived;
                    break;
                default:
                    throw new System.NotImplementedException ("Game mode not implemented: " + type);
            }

            return achived ? GoalStatus.Achieved : GoalStatus.NONE;
        }

        /// <summary>
        /// Counter goals return their remaining count, and star goals return the score target read
        /// through the board logic's score manager. None and Glue return -1, and CollectConsutctors
        /// is not listed, so it throws.
        /// </summary>
        public int GoalValue(GoalType goalType)
        {
            switch (goalType)
            {
                case GoalType.None:
                case GoalType.Glue:
                    return -1;
                case GoalType.CollectAll:
                    return BlocksToClear;
                case GoalType.Gems:
                    return GemsToCollect;
                case GoalType.Buttons:
                    return ButtonsToCollect;
                case GoalType.ClearBoxes:
                    return BoxesToClear;
                case GoalType.CleanInk:
                    return InkToClear;
                case GoalType.RemoveShifters:
                    return ShiftersToClear;
                case GoalType.Star1:
                    return BoardLogic.ScoreManager.GoalScore[0];
                case GoalType.Star2:
                    return BoardLogic.ScoreManager.GoalScore[1];
                case GoalType.Star3:
                    return BoardLogic.ScoreManager.GoalScore[2];
                default:
                    throw new System.NotImplementedException(goalType + " not implemented");
            }
        }

        /// <summary>
        /// Pairs with GoalValue to give the value at which a goal counts: 0 for the counter goals,
        /// the star target for score goals, and -1 for None and Glue. CollectConsutctors throws
        /// here as well.
        /// </summary>
        public int GoalAchivedConditionValue(GoalType goalType)
        {
            switch (goalType)
            {
                case GoalType.None:
                case GoalType.Glue:
                    return -1;
                case GoalType.Gems:
                case GoalType.CollectAll: 
                case GoalType.Buttons: 
                case GoalType.ClearBoxes: 
                case GoalType.CleanInk: 
                case GoalType.RemoveShifters:
                    return 0;
                case GoalType.Star1:
                    return BoardLogic.ScoreManager.GoalScore[0];
                case GoalType.Star2:
                    return BoardLogic.ScoreManager.GoalScore[1];
                case GoalType.Star3:
                    return BoardLogic.ScoreManager.GoalScore[2];
                default:
                    throw new System.NotImplementedException(goalType + " not implemented");
            }
        }

        /// <summary>
        /// Compares against LevelData.ScoreGoalsStar rather than the score manager's GoalScore that
        /// GoalValue reads, so the two agree only if Init was given matching arrays.
        /// </summary>
        public bool IsScore1GoalAchived {
            get {
                return ScoreManager.Score >= LevelData.ScoreGoalsStar[0];
            }
        }

        public bool IsScore2GoalAchived {
            get {
                return ScoreManager.Score >= LevelData.ScoreGoalsStar[1];
            }
        }

        public bool IsScore3GoalAchived {
            get {
                return ScoreManager.Score >= LevelData.ScoreGoalsStar[2];
            }
        }

        /// <summary>
        /// The generic score goal means reaching the first star threshold.
        /// </summary>
        public bool IsScoreGoalAchived {
            get {
                return IsScore1GoalAchived;
            }
        }

        public bool IsUndertileGoalAchived {
            get {
                return GemsToCollect == 0;
            }
        }

        public bool IsClearBoxesGoalAchived {
            get {
                return BoxesToClear == 0;
            }
        }

        public bool IsClearInkGoalAchived
        {
            get
            {
                return InkToClear == 0;
            }
        }

        public bool IsClearShiftersGoalAchived
        {
            get
            {
                return ShiftersToClear == 0;
            }
        }

        public bool IsBringdownGoalAchived {
            get {
                return ButtonsToCollect == 0;
            }
        }

        public bool IsClearboardGoalAchived {
            get {
                return BlocksToClear == 0;
            }
        }

        /// <summary>
        /// Returns Failed as soon as the line is reached, NONE while moves remain, and Achieved
        /// once the moves are used up without reaching the line.
        /// </summary>
        public GoalStatus IsTopGoalAchived {
            get {
                if (DidReachGameOverLine) {
                    return GoalStatus.Failed;
                }
                
                if (ScoreManager.CanMakeMove) {
                    return GoalStatus.NONE;
                }
                return GoalStatus.Achieved;
            }
        }

        /// <summary>
        /// The decrementing methods stop at zero, so reports past the goal leave the count at 0
        /// instead of going negative.
        /// </summary>
        public void CollectGem()
        {
            if (GemsToCollect > 0)
                GemsToCollect--;
        }

        public void CollectButton()
        {
            if (ButtonsToCollect > 0)
                ButtonsToCollect--;
        }

        /// <summary>
        /// The Add methods raise a count with no upper limit, so a goal already met becomes unmet
        /// again: ButtonsToCollect at 0 becomes 1 after AddButton.
        /// </summary>
        public void AddButton()
        {
            ButtonsToCollect++;
        }

        public void ClearBlock()
        {
            if (BlocksToClear > 0)
                BlocksToClear--;
        }

        public void InkCleared()
        {
            if (InkToClear > 0)
                InkToClear--;
        }

        /// <summary>
        /// Ink starts at zero in Init, so the ink goal counts only ink reported through this method
        /// after that.
        /// </summary>
        public void AddInk()
        {
            InkToClear++;
        }

        public void BoxCleared()
        {
            if (BoxesToClear > 0)
                BoxesToClear--;
        }

        public void AddShifter()
        {
            ShiftersToClear++;
        }

        public void ShifterCleared()
        {
            if (ShiftersToClear > 0)
                ShiftersToClear--;
        }

        /// <summary>
        /// Only Init sets the flag back to false.
        /// </summary>
        public void SetFirelineReached ()
        {
            DidReachGameOverLine = true;
        }

        public void PrintGameOverGoals()
        {
        }

        /// <summary>
        /// Snapshots each goal check into the lost-game dialog data at call time. The Glue flag is
        /// true only when IsTopGoalAchived is Achieved, and the out-of-moves flag is the inverse of
        /// CanMakeMove. It also builds a moves pack through the purchase helper on Main.Instance.
        /// </summary>
        public GameLostDialogStateData GetGameLostStateData(GameData gameData, LevelTreeSceneStateControllerData levelTreeData)
        {
            return new GameLostDialogStateData(ScoreManager, gameData, AreAllGoalsAchieved, LevelData, IsScoreGoalAchived, 
                IsClearboardGoalAchived, IsBringdownGoalAchived, IsTopGoalAchived == GoalStatus.Achieved, IsUndertileGoalAchived, 
                !ScoreManager.CanMakeMove, CantPlaceBlock, levelTreeData, Main.Instance.PurchaseHelper.CreateMovesPack());
        }

        #region Debug
        /// <summary>
        /// Each debug setter zeroes a counter so its goal reads as achieved; the matching Add
        /// methods can raise the count again.
        /// </summary>
        public void DebugSetShiftersGoal()
        {
            ShiftersToClear = 0;
        }

        public void DebugSetClearboardGoal()
        {
            BlocksToClear = 0;
        }

        public void DebugSetButtonBlockCount()
        {
            ButtonsToCollect = 0;
        }

        public void DebugSetUndertileGoal()
        {
            GemsToCollect = 0;
        }

        public void DebugSetClearBoxesGoal()
        {
            BoxesToClear = 0;
        }

        /// <summary>
        /// Has the same effect as SetFirelineReached, so on a Glue level the game ends as
        /// non-saveable.
        /// </summary>
        public void DebugReachFireLine()
        {
            DidReachGameOverLine = true;
        }

        public void DebugSetCleanInkGoal()
        {
            InkToClear = 0;
        }
        #endregion
    }
}
