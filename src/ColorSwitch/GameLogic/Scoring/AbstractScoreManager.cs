/*
 * Base for score managers that holds the running score, the moves made and the level limits, and
 * raises OnScoreUpdate or OnMoveMade when its public methods change them. Init stores the goal
 * scores, move budget and configs without touching the counters. Reset zeroes the counters and
 * pushes fresh values to listeners. Subclasses supply the per-event scoring and the power bar
 * handling through the abstract methods, and they add points through AddScore.
 */
using System;
using Renrebex.ColorSwitch.GameLogic.Block.Data;
using Renrebex.ColorSwitch.GameLogic.Board;
using Renrebex.ColorSwitch.GameLogic.Data;
using UnityEngine;

// ReSharper disable TooManyArguments

namespace Renrebex.ColorSwitch.GameLogic.Scoring
{
    public abstract class AbstractScoreManager
    {
        public string Tag { get { return GetType().Name; } }

        public int Score { get; private set; }
        public int ScoreAtEnd { get; set; }
        public int MovesMade { get; private set; }

        public int[] GoalScore { get; protected set; }
        public int AvailableMoves { get; protected set; }
        public int DisplayLevel { get; protected set; }

        public ScoreConfigs ScoreConfigs { get; protected set; }
        public CSLevelData LevelData { get; protected set; }
        public PowerBarPointsConfigs PowerBarPointsConfigs { get; protected set; }

        /// <summary>
        /// Derived on each read: with 30 available and 28 made it is 2, and after AddMoves(5) it is
        /// 7. DidMove increments without a limit, so this can fall below zero, and CanMakeMove is
        /// then false just as at zero.
        /// </summary>
        public int MovesLeft { get { return AvailableMoves - MovesMade; } }
        public bool CanMakeMove { get { return MovesLeft > 0; } }

        /// <summary>
        /// Invoked with the current score and the whole GoalScore array. A null handler is skipped.
        /// </summary>
        public Action<int, int[]> OnScoreUpdate;
        public Action<int> OnMoveMade;

        public Action<int> PowerBarProgressUpdateEventHandler;
        public Action<int> PowerBarProgressUiUpdateEventHandler;

        public abstract void IncreaseIgnitionCounter ();

        public abstract void ResetIgnitionCounter ();
        
        public abstract void ApplyPowerBarProgress (ResolveData resolveData, PowerUpManager PowerUpManager, LevelManager.TestVariant selectedVariant, bool gameOver = false);
        
        public abstract void ApplyMatchTriggerScore(MatchInfo matchInfo);
        
        public abstract void ApplyAditionalBlockScore(MatchInfo matchInfo);
        
        public abstract void ApplyBurstBlockScore(MatchInfo matchInfo, ResolveData resolveData);
        
        public abstract void ApplyUndertileScore(MatchInfo matchInfo);
        
        public abstract void ApplyPinScore(MatchInfo matchInfo);
        
        public abstract void ApplyBoxScore(MatchInfo matchInfo);
        
        public abstract void ApplyInkScore(MatchInfo matchInfo);
        
        public abstract void ApplyShifterScore(MatchInfo matchInfo);
        
        public abstract void ApplyAutoTriggerScore(MatchInfo matchInfo);
        
        public abstract void ApplyPowerUpScore(GameBlockData blockData, MatchInfo matchInfo, BlockData undertileData, BlockData shifterBlockData, PowerUpType powerUpType);
        
        public abstract void ApplyPowerUpPinScore(GameBlockData blockData, MatchInfo matchInfo);
        
        public abstract void ApplyRockScore(MatchInfo matchInfo);
        
        /// <summary>
        /// Sets limits and configs only. It leaves Score and MovesMade as they are and notifies no
        /// one; Reset is what zeroes those and informs listeners.
        /// </summary>
        public void Init (int[] goalScore, int availableMoves, ScoreConfigs scoreConfigs, PowerBarPointsConfigs powerBarPointsConfigs, int displayLevel)
        {
            GoalScore = goalScore;
            AvailableMoves = availableMoves;

            ScoreConfigs = scoreConfigs;
            PowerBarPointsConfigs = powerBarPointsConfigs;

            DisplayLevel = displayLevel;
        }

        /// <summary>
        /// Virtual so subclasses can clear their own state. An override that skips base.Reset
        /// leaves the score and move counters unchanged and sends no notifications.
        /// </summary>
        public virtual void Reset ()
        {
            Score = 0;
            ScoreAtEnd = 0;
            MovesMade = 0;

            UpdateScore ();
            UpdateMoves ();
        }

        /// <summary>
        /// Each call uses one move and reports the new MovesLeft, so after the last allowed move
        /// listeners see 0.
        /// </summary>
        public void DidMove()
        {
            MovesMade++;
            UpdateMoves();
        }

        /// <summary>
        /// Accepts any value with no clamping, so a negative argument lowers the score.
        /// </summary>
        public void AddScore (int score)
        {
            Score += score;
            UpdateScore ();
        }
        
        private void UpdateScore ()
        {
            if (OnScoreUpdate != null)
            {
                OnScoreUpdate(Score, GoalScore);
            }
        }

        private void UpdateMoves ()
        {
            if (OnMoveMade != null)
            {
                OnMoveMade(MovesLeft);
            }
        }

        #region Debug

        /// <summary>
        /// Raises the score to at least the first goal without lowering it: with GoalScore[0] at
        /// 1000, a score of 1200 stays 1200 and a score of 500 becomes 1000. This throws if
        /// GoalScore is null or empty.
        /// </summary>
        public void DebugSetScoreToScoreGoal ()
        {
            Score = Math.Max (Score, GoalScore [0]);
            UpdateScore ();
        }

        /// <summary>
        /// Sets MovesLeft to zero so CanMakeMove turns false. Unlike DidMove, it sends no
        /// OnMoveMade notification.
        /// </summary>
        public void DebugUseAvailableMoves ()
        {
            MovesMade = AvailableMoves;
        }

        public void DebugAddMoves (int extraMoves)
        {
            AvailableMoves += extraMoves;
            UpdateMoves ();
        }

        #endregion

        /// <summary>
        /// Raises the budget rather than lowering MovesMade, then notifies listeners with the new
        /// MovesLeft.
        /// </summary>
        public void AddMoves(int extraMoves)
        {
            AvailableMoves += extraMoves;
            UpdateMoves();
        }
    }
}
