using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Renrebex.Util;
using Xunit;
using Xunit.Sdk;

// The game runs on one engine stand-in with static managers: tests take turns.
[assembly: CollectionBehavior (DisableTestParallelization = true)]
[assembly: Renrebex.ColorSwitch.Tests.EmptyPrefs]

namespace Renrebex.ColorSwitch.Tests
{
    static class TestSetup
    {
        /// <summary>
        /// Tests keep their user prefs in a file of their own, one for each run.
        /// </summary>
        [ModuleInitializer]
        internal static void Init ()
        {
            Environment.SetEnvironmentVariable ("COLORSWITCH_PREFS", Path.Combine (Path.GetTempPath (), "colorswitch-test-prefs-" + Environment.ProcessId + ".json"));
        }
    }

    /// <summary>
    /// Each test starts from empty user prefs (the host keeps what a player saved): a test
    /// forgets its prefs and deletes their file as it ends.
    /// </summary>
    [AttributeUsage (AttributeTargets.Assembly)]
    sealed class EmptyPrefsAttribute : BeforeAfterTestAttribute
    {
        public override void After (MethodInfo methodUnderTest)
        {
            UserPrefs.Clear ();
        }
    }
}
