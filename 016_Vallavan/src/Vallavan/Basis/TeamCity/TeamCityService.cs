using System;

namespace Vallavan.Basis.TeamCity
{
    /// <summary>
    /// TeamCity service messages for progress reporting.
    /// Uses Console.Out.Flush() to ensure messages are delivered immediately.
    /// </summary>
    public static class TeamCityService
    {
        /// <summary>
        /// Escape special characters in TeamCity service messages.
        /// Characters that need escaping: ' → |', | → ||, newline → |n, carriage return → |r
        /// </summary>
        internal static string escape(string text) => text.Replace("|", "||").Replace("'", "|'").Replace("\n", "|n").Replace("\r", "|r");

        /// <summary>
        /// Send a raw TeamCity service message and flush immediately.
        /// </summary>
        internal static void send(string msg)
        {
            // Each message is written on its own line because the CI server only parses service
            // messages that start a line.
            System.Console.WriteLine(msg);
            // Flushing makes the message reach the CI log before the next step runs, rather than
            // sitting in the console buffer.
            System.Console.Out.Flush();
        }

        /// <summary>
        /// Convert a 0.0–1.0 fraction to an integer percentage, clamped to [0, 100].
        /// </summary>
        internal static int toPercent(double fraction) => (int)(100.0 * Math.Min(1.0, Math.Max(0.0, fraction)));

        /// <summary>
        /// Emit a neutral progress status message.
        /// Format: ##teamcity[progressMessage text='...']
        /// </summary>
        public static void progressStatus(string status)
        {
            // The text is escaped so a quote or newline in the status cannot end the message
            // early.
            var text = escape(status);
            var msg = $"##teamcity[progressMessage text='{text}']";
            System.Console.WriteLine(msg);
            System.Console.Out.Flush();
        }

        /// <summary>
        /// Emit a percentage-based progress message.
        /// The fraction is clamped to the range [0.0, 1.0].
        /// Format: ##teamcity[progressMessage text='42% complete']
        /// </summary>
        public static void progressPercentage(double fraction)
        {
            // The fraction is clamped and truncated, so 0.427 gives 42 and 1.5 gives 100.
            var pct = toPercent(fraction);
            var msg = $"##teamcity[progressMessage text='{pct}% complete']";
            System.Console.WriteLine(msg);
            System.Console.Out.Flush();
        }
    }
}
