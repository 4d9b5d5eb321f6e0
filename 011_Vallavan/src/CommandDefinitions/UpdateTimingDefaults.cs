/*
 * Fixed update-check timings: a thirty-second timeout per check and a one-day interval between
 * checks.
 */
using System;

namespace CommandDefinitions
{
    internal static class UpdateTimingDefaults
    {
        internal static readonly TimeSpan CheckTimeout = TimeSpan.FromSeconds(30d);

        internal static readonly TimeSpan CheckInterval = TimeSpan.FromDays(1d);
    }
}
