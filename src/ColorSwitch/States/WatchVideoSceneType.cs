/*
 * Single-member enum, so LevelTree is 0 and also the default.
 */
namespace Renrebex.ColorSwitch.States
{
    public enum WatchVideoSceneType
    {
        LevelTree,
    }
}
