/*
 * Keeps the catalogue of pre-game boosters and in-game power-ups as BoosterData entries and turns
 * their use or reward into currency changes. Each public call picks one of the two lists by
 * BoosterType, finds the entry by id with a linear search, and then acts on that entry's
 * CurrencyId or Amount. The lists are built once in the constructor and nothing here adds or
 * removes entries. LevelManager and CurrencyManager are injected through setters, and
 * CurrencyManager must be set before any use or reward call.
 */
using System;
using Renrebex.ColorSwitch.GameLogic;
using Renrebex.ColorSwitch.GameLogic.Board;
using Renrebex.ColorSwitch.Model;
using Renrebex.Purchase;
using Renrebex.Util;

namespace Renrebex.ColorSwitch
{
    public class BoosterManager
    {
        private const string Tag = "BoosterManager";

        public LevelManager LevelManager { private get; set; }
        public CSCurrencyManager CurrencyManager { private get; set; }

        /// <summary>
        /// Selects which list an id is looked up in. Ids come from separate enums (GameBoosterType
        /// and PowerUpType), so the same integer can name one entry in each list.
        /// </summary>
        public enum BoosterType
        {
            Booster,
            PowerUp
        }

        /// <summary>
        /// Both fields are readonly references, but their contents stay mutable, and
        /// GetBoosterDataList hands out these same list instances.
        /// </summary>
        public readonly System.Collections.Generic.List<BoosterData> PreGameBoosters;
        public readonly System.Collections.Generic.List<BoosterData> PowerUps;

        public const string BoosterTwoDirectionalRemoverTextureName = "BoosterDirectional";
        public const string BoosterCrossRemoverTextureName = "BoosterCross";
        public const string BoosterRainbowTextureName = "BoosterMultiColor";
        public const string PowerUpColorRemoverTextureName = "ColorRemover";
        public const string PowerUpBlockRemoverTextureName = "BlockRemover";


        public BoosterManager()
        {
            PreGameBoosters = new System.Collections.Generic.List<BoosterData>(3)
            {
                new BoosterData((int)GameBoosterType.RainbowBlock, BoosterType.Booster, CsProductIds.Booster3,
                    BoosterRainbowTextureName, CsAnalytics.OriginBooster3Purchase),
                new BoosterData((int)GameBoosterType.TwoDirectionalRemover, BoosterType.Booster, CsProductIds.Booster1,
                    BoosterTwoDirectionalRemoverTextureName, CsAnalytics.OriginBooster1Purchase),
                new BoosterData((int)GameBoosterType.CrossRemover, BoosterType.Booster, CsProductIds.Booster2,
                    BoosterCrossRemoverTextureName, CsAnalytics.OriginBooster2Purchase)
            };
            PowerUps = new System.Collections.Generic.List<BoosterData>(2)
            {
                new BoosterData((int)PowerUpType.BlockRemover, BoosterType.PowerUp, CsProductIds.PowerUp3, 
                    PowerUpBlockRemoverTextureName, CsAnalytics.OriginPowerUp1Purchase, 
                    // SpowerUps become boosters they are no longer locked
                    isLocked: false),
                new BoosterData((int)PowerUpType.ColorRemover, BoosterType.PowerUp, CsProductIds.PowerUp2,
                    PowerUpColorRemoverTextureName, CsAnalytics.OriginPowerUp2Purchase,
                    // SpowerUps become boosters they are no longer locked
                    isLocked: false)
            };
        }

        /// <summary>
        /// Spends amount units of the entry's CurrencyId through CurrencyManager, tagged with
        /// category "boosters" or "powerups" and reason "use". For example,
        /// UsedBoostersWithId((int)PowerUpType.ColorRemover, 1, BoosterType.PowerUp) takes one unit
        /// of the ColorRemover entry's currency under "powerups".
        /// </summary>
        public void UsedBoostersWithId(int id, int amount, BoosterType type)
        {
            BoosterData booster = GetBoosterWithId(id, type);
            Assert.NotNull(booster, Tag, "Booster with id {0} does not exist!", id);
            string category = type == BoosterType.Booster ?   "boosters":"powerups";
            CurrencyManager.TakeCurrency(booster.CurrencyId, amount,
                category: category, 
                reason: "use");
        }

        /// <summary>
        /// Grants free currency for the entry instead of spending it. The rewardType argument
        /// becomes the reason and defaults to "video".
        /// </summary>
        public void RewardedBoostersWithId(int id, int amount, BoosterType type, string rewardType = "video")
        {
            BoosterData booster = GetBoosterWithId(id, type);
            Assert.NotNull(booster, Tag, "Booster with id {0} does not exist!", id);
            string category = type == BoosterType.Booster ? "boosters":"powerups";
            CurrencyManager.GotFreeCurrency(booster.CurrencyId, amount, 
                category: category, reason: rewardType);
            
        }

        /// <summary>
        /// Returns the first entry whose Id matches, so with duplicate ids the later entries are
        /// never found. Returns null when nothing matches.
        /// </summary>
        private BoosterData GetBoosterWithId(int id, BoosterType type)
        {
            System.Collections.Generic.List<BoosterData> boosters = GetBoosterDataList(type);
            for (int i = 0; i < boosters.Count; i++)
            {
                if (boosters[i].Id == id)
                {
                    return boosters[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Expects an id present in the list for that type. The result is true only for a positive
        /// Amount, so zero or negative counts read as none.
        /// </summary>
        public bool HasAnyBoostersWithId(int id, BoosterType type)
        {
            BoosterData booster = GetBoosterWithId(id, type);
            return booster.Amount > 0;
        }

        public int GetBoosterAmount(int id, BoosterType type)
        {
            BoosterData booster = GetBoosterWithId(id, type);
            return booster.Amount;
        }

        /// <summary>
        /// Any value outside the two enum members, such as a cast integer, throws ArgumentException
        /// rather than falling back to a list.
        /// </summary>
        public System.Collections.Generic.List<BoosterData> GetBoosterDataList(BoosterType type)
        {
            switch (type)
            {
                case BoosterType.Booster:
                    return PreGameBoosters;
                case BoosterType.PowerUp:
                    return PowerUps;
                default:
                    throw new ArgumentException("Unknown booster type " + type);
            }
        }
    }
}
