/*
 * Enum of sequence kinds with implicit integer values counting up from 0 in declaration order, so
 * inserting a member renumbers every member after it.
 */
namespace Renrebex.ColorSwitch.Pool
{
    public enum SequenceType
    {
        /// <summary>
        /// Shake is 0, which makes it the default value of any unassigned SequenceType field.
        /// </summary>
        Shake,
        Hint,
        Pop,
        Burst,
        RainbowBurst,
        Unpin,
        FlyIn,
        FlyOut,
        FireTouched,
        MoveLanding,
        LineBurstSecondary,
        LineBurstMain,
        MorphInOut,
        InkSpread,
        InkBurst,
        ConstructionBurstSecondary,
        ConstructionBurstMain,
        RockBurst,
        ComboBurstMain,
        Disappear,
        FlyInPowerbar,
        BucketFlyIn,
        BucketFlyInFast,
        BoosterPop,
        BlockDissolve,
        RainbowStarBurst,
        MultilineBurst,
        TrashDump,
        FlyInColorRemover,
        BombPowerUp,
        MultilineRainbowBurst,
        PopLineBlock,
        /// <summary>
        /// This value is separate from the like-named BurstType flag and does not match it
        /// numerically.
        /// </summary>
        BigComboBurst,
        FlyOutColor,
        RockStopLanding,
        ButtonPinInking,
        ButtonEnterMatchingArea,
        AirBlocksEnterMatchingArea,
        AirBlocksPinInking,
        IceCubeEnterMatchingArea,
        IceCubePinInking,
        /// <summary>
        /// As the last member, PinInking has value 41.
        /// </summary>
        PinInking,
    }
}
