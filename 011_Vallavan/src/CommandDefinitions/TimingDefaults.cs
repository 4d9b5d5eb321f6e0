using System;

namespace CommandDefinitions
{
    ///<summary>
    ///Timing defaults for the MCP licence heartbeat.
    ///</summary>
    internal static class TimingDefaults
    {
        /// <summary>The bound on a single heartbeat's licence check.</summary>
        internal static readonly TimeSpan VerifyTimeout = TimeSpan.FromSeconds(5.0);

        /// <summary>How often the heartbeat is verified: once a day.</summary>
        internal static readonly TimeSpan CheckInterval = TimeSpan.FromDays(1.0);
    }
}
