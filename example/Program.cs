using System;

namespace Renrebex.ColorSwitch.Host
{
    /// <summary>
    /// Plays Unity's part: builds the scene, then turns each line of standard input into a tap and
    /// prints what the screen shows.
    /// </summary>
    public static class Program
    {
        public static void Main ()
        {
            SceneSetup.Build ();
            Console.WriteLine (Commands.Run ("frames 1"));
            string line;
            while ((line = Console.ReadLine ()) != null) {
                if (line.Trim ().Length == 0) {
                    continue;
                }
                try {
                    Console.WriteLine (Commands.Run (line));
                } catch (Exception e) {
                    Console.WriteLine ("error: " + e.Message);
                }
            }
        }
    }
}
