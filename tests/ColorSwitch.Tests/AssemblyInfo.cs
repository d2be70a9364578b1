using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

// The game runs on one engine stand-in with static managers: tests take turns.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace Renrebex.ColorSwitch.Tests
{
    static class TestSetup
    {
        /// <summary>
        /// Tests keep their user prefs in a file of their own.
        /// </summary>
        [ModuleInitializer]
        internal static void Init ()
        {
            Environment.SetEnvironmentVariable ("COLORSWITCH_PREFS", Path.Combine (Path.GetTempPath (), "colorswitch-test-prefs.json"));
        }
    }
}
