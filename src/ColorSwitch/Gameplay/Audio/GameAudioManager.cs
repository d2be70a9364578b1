using Renrebex.Logic;

namespace Renrebex.ColorSwitch.Gameplay.Audio
{
    /// <summary>
    /// The game's music: the player's music and sound mute settings and the music state machine.
    /// </summary>
    public class GameAudioManager : Manager<GameAudioManager>
    {
        public bool UserMusicMute { get; set; }

        public bool UserSfxMute { get; set; }

        public MusicStateMachine MusicStateMachine { get; private set; } = new MusicStateMachine();
    }
}
