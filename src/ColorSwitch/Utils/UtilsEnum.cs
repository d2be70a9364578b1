using System;

namespace Renrebex.ColorSwitch.Utils
{
    public static class UtilsEnum
    {
        /// <summary>
        /// Every value of the enum, in value order.
        /// </summary>
        public static T[] GetValues<T>()
        {
            return (T[])Enum.GetValues(typeof(T));
        }
    }
}
