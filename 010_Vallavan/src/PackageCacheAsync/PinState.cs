/*
 * A static constructor runs once, on first use of PinState, and fixes the lock folder name, two
 * fresh ids and the owner description written into pins. CurrentPinOwner and PinFields are built
 * from the same process name, id, host and start time, so the two always agree.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Workspace;

namespace PackageCacheAsync
{
    internal static partial class PinState
    {
        /// <summary>
        /// This process's identity for locks and pins, fixed when first used: a fresh owner id (its
        /// pin files are named after it), and the fields that tell other processes who pins.
        /// </summary>
        static PinState()
        {
            LockName = ".locks";
            // Both ids are new random GUIDs each time a process starts, so each process gets its
            // own.
            PinScopeId = Guid.NewGuid();
            LockOwnerId = Guid.NewGuid();
            PinExpiry = null;
            using Process process = Process.GetCurrentProcess();
            // Fallback when the process start time cannot be read; the empty catches below leave
            // it as the current UTC time.
            DateTimeOffset started = DateTimeOffset.UtcNow;
            try
            {
                // StartTime is local time, so it is converted to UTC and given a zero offset.
                started = new DateTimeOffset(process.StartTime.ToUniversalTime(), TimeSpan.Zero);
            }
            catch (InvalidOperationException)
            {
            }
            catch (NotSupportedException)
            {
            }
            string host = Environment.MachineName;
            CurrentPinOwner = new PackageCacheLocks.PinOwner(
                $"{process.ProcessName} #{process.Id} {host}",
                FSharpOption<string>.Some(host),
                FSharpOption<string>.Some(process.ProcessName),
                FSharpOption<int>.Some(process.Id),
                null,
                null,
                null,
                FSharpOption<DateTimeOffset>.Some(started));
            // owner is written as the GUID's 32 hex digits without hyphens; started uses the
            // round-trip "O" format.
            PinFields = ListModule.OfArray(new[]
            {
                new PackageCacheLocks.PinField("owner", LockOwnerId.ToString("N")),
                new PackageCacheLocks.PinField("process", process.ProcessName),
                new PackageCacheLocks.PinField("pid", process.Id.ToString()),
                new PackageCacheLocks.PinField("host", host),
                new PackageCacheLocks.PinField("started", started.ToString("O")),
            });
        }
    }
}
