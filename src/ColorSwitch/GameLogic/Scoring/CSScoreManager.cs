/*
 * Turns each scoring event of a match into points and fills the power bar. Every Apply* method
 * picks a base value from ScoreConfigs and passes it to Apply, which scales it by the combo
 * multiplier for the match's ComboSequence. Apply then adds the result both to MatchInfo.Score
 * and, through AddScore, to the total score. ApplyPowerBarProgress works separately: it sums
 * points from PowerBarPointsConfigs for the bursts of a resolve and hands them to the
 * PowerUpManager. IgnitionCounter is plain state that the caller increments and resets.
 */
using System;
using Renrebex.ColorSwitch.GameLogic.Block.Data;
using Renrebex.ColorSwitch.GameLogic.Board;

namespace Renrebex.ColorSwitch.GameLogic.Scoring
{
    /// <summary>
    /// Scores each burst part with its ScoreConfigs value, multiplied by the combo multiplier of
    /// the match's combo step, and adds it to the match and to the total score.
    /// </summary>
    public class CSScoreManager : AbstractScoreManager
    {
        /// <summary>
        /// Counts IncreaseIgnitionCounter calls since the last ResetIgnitionCounter. This class
        /// never reads the counter itself.
        /// </summary>
        public int IgnitionCounter { get; private set; }

        public override void IncreaseIgnitionCounter ()
        {
            IgnitionCounter++;
        }

        public override void ResetIgnitionCounter ()
        {
            IgnitionCounter = 0;
        }

        /// <summary>
        /// Each burst of the resolve fills the power bar by its size's SizeOfBurst points, and each
        /// burst after the first (a combo) adds its ComboTwines points; nothing fills once the game
        /// is over.
        /// </summary>
        public override void ApplyPowerBarProgress (ResolveData resolveData, PowerUpManager PowerUpManager, LevelManager.TestVariant selectedVariant, bool gameOver = false)
        {
            if (gameOver)
            {
                return;
            }
            int points = 0;
            // Burst sizes and combo positions past the end of their tables use the last entry. For
            // example, with BurstSizes [3, 5] and a four-entry SizeOfBurst, points = sizes[3] +
            // sizes[3] + combos[0].
            for (int i = 0; i < resolveData.BurstSizes.Count; i++)
            {
                int[] sizes = PowerBarPointsConfigs.SizeOfBurst;
                points += sizes[Math.Min (resolveData.BurstSizes[i], sizes.Length - 1)];
                if (i > 0)
                {
                    int[] combos = PowerBarPointsConfigs.ComboTwines;
                    points += combos[Math.Min (i - 1, combos.Length - 1)];
                }
            }
            // The progress is applied first, so the UI callback receives PowerBarProgress after
            // this resolve's points are included.
            PowerUpManager.OnPowerBarProgressUpdateCallback (points);
            PowerUpManager.OnPowerBarProgressUiUpdateCallback (PowerUpManager.PowerBarProgress);
        }

        public override void ApplyMatchTriggerScore (MatchInfo matchInfo)
        {
            Apply (matchInfo, ScoreConfigs.BasicBurstScore);
        }

        public override void ApplyAditionalBlockScore (MatchInfo matchInfo)
        {
            Apply (matchInfo, ScoreConfigs.AditionalPatchScore);
        }

        public override void ApplyBurstBlockScore (MatchInfo matchInfo, ResolveData resolveData)
        {
            Apply (matchInfo, ScoreConfigs.BasicBurstScore);
        }

        public override void ApplyUndertileScore (MatchInfo matchInfo)
        {
            Apply (matchInfo, ScoreConfigs.UndertileScore);
        }

        public override void ApplyPinScore (MatchInfo matchInfo)
        {
            Apply (matchInfo, ScoreConfigs.PinnedBurstScore);
        }

        public override void ApplyBoxScore (MatchInfo matchInfo)
        {
            Apply (matchInfo, ScoreConfigs.BoxStageBurstScore);
        }

        public override void ApplyInkScore (MatchInfo matchInfo)
        {
            Apply (matchInfo, ScoreConfigs.InkBurstScore);
        }

        public override void ApplyShifterScore (MatchInfo matchInfo)
        {
            Apply (matchInfo, ScoreConfigs.ShifterBurstScore);
        }

        public override void ApplyAutoTriggerScore (MatchInfo matchInfo)
        {
            Apply (matchInfo, ScoreConfigs.DirectionalBurstPatchScore);
        }

        /// <summary>
        /// A power-up burst scores the block plus the undertile and shifter it clears.
        /// </summary>
        public override void ApplyPowerUpScore (GameBlockData blockData, MatchInfo matchInfo, BlockData undertileData, BlockData shifterBlockData, PowerUpType powerUpType)
        {
            // The combo multiplier scales the summed score, not each part. For example, base 10 +
            // undertile 5 at multiplier 2 gives 30.
            int score = ScoreConfigs.BasicBurstScore;
            if (undertileData != null)
            {
                score += ScoreConfigs.UndertileScore;
            }
            if (shifterBlockData != null)
            {
                score += ScoreConfigs.ShifterBurstScore;
            }
            Apply (matchInfo, score);
        }

        public override void ApplyPowerUpPinScore (GameBlockData blockData, MatchInfo matchInfo)
        {
            Apply (matchInfo, ScoreConfigs.PinnedBurstScore);
        }

        public override void ApplyRockScore (MatchInfo matchInfo)
        {
            Apply (matchInfo, ScoreConfigs.RockBurstScore);
        }

        private void Apply (MatchInfo matchInfo, int baseScore)
        {
            float[] multipliers = ScoreConfigs.ComboMultiplier;
            // The combo index is clamped to the last multiplier, and the cast truncates. For
            // example, base 10 with ComboSequence 5 and three multipliers uses multipliers[2]; a
            // value of 1.25 there gives 12.5, stored as 12.
            int score = (int)(baseScore * multipliers[Math.Min (matchInfo.ComboSequence, multipliers.Length - 1)]);
            matchInfo.Score += score;
            AddScore (score);
        }
    }
}
