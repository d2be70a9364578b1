namespace Renrebex.ColorSwitch.Storyboard
{
    /// <summary>
    /// The kind of move reward that the move reward animation shows (its "rewardState").
    /// </summary>
    public enum MoveRewardType
    {
        None,
        ExtraMoves
    }
}
