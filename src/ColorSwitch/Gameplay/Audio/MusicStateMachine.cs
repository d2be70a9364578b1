/*
 * Keeps integer music parameters in a dictionary keyed by parameter id: SetIntTriggerParameter
 * stores a value and GetIntParameter reads it back. The enums and constant classes below give
 * other code names for the same integer ids and values, so all of them reach the same dictionary
 * entries.
 */
using System.Collections.Generic;

namespace Renrebex.ColorSwitch.Gameplay.Audio
{
    /// <summary>
    /// Picks the music from int parameters that the screens set.
    /// </summary>
    public class MusicStateMachine
    {
        public enum IntParameter
        {
            Universe,
            MusicType,
            LevelEnd,
            GameState
        }

        /// <summary>
        /// Keyed by the int value of IntParameter. Setting a parameter again overwrites its earlier
        /// value.
        /// </summary>
        private readonly Dictionary<int, int> Parameters = new Dictionary<int, int>();

        public void SetIntTriggerParameter(int parameter, int value, object userData)
        {
            Parameters[parameter] = value;
        }

        /// <summary>
        /// The last value set for the parameter, or 0.
        /// </summary>
        public int GetIntParameter(int parameter)
        {
            // A parameter set to 0 and one never set read back the same.
            int value;
            Parameters.TryGetValue(parameter, out value);
            return value;
        }
    }

    /// <summary>
    /// Values equal IntParameter's, so casting either one to int addresses the same parameter.
    /// </summary>
    public enum MusicTriggerParameterType
    {
        MusicType = MusicStateMachine.IntParameter.MusicType,
        LevelEnd = MusicStateMachine.IntParameter.LevelEnd
    }

    public enum MusicType
    {
        Normal
    }

    /// <summary>
    /// Values of the game state music parameter.
    /// </summary>
    public static class GameMusicState
    {
        /// <summary>
        /// Equals IntParameter.GameState, which is 3 by declaration order.
        /// </summary>
        public const int ParameterId = (int)MusicStateMachine.IntParameter.GameState;

        public static class Id
        {
            public const int LevelList = 1;
            public const int Lost = 2;
            public const int EnterLevel = 3;
        }
    }

    public class MusicManager
    {
        public static class Enum
        {
            public const int ParamNameEnum = GameMusicState.ParameterId;

            public enum PARAM_VALUES
            {
                ENTER_LEVEL = GameMusicState.Id.EnterLevel
            }
        }
    }
}
