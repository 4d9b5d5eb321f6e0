using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;

namespace Vallavan.PrismCmd
{
    /// <summary>
    /// Finds the process that listens on a loopback TCP port, to name it when the MCP server
    /// cannot take that port: on Windows from the system's TCP table, on Linux from /proc.
    /// </summary>
    [RequireQualifiedAccess]
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class McpPortProbe
    {
        /// <summary>The range the desktop program's "find free port" searches (its text names it).</summary>
        const int DefaultLow = 47821, DefaultHigh = 47920;

        static readonly System.Collections.Concurrent.ConcurrentDictionary<int, (bool Available, DateTime At)> probed = new();

        /// <summary>Free when it can be reserved on the loopback addresses the server binds; the reservation is released at once.</summary>
        public static bool isAvailable(int port)
        {
            var reserved = McpServer.tryReserveLoopbackPort(port);
            if (reserved.IsOk)
                McpServer.stopAll(reserved.ResultValue);
            probed[port] = (reserved.IsOk, DateTime.UtcNow);
            return reserved.IsOk;
        }

        /// <summary>The last verdict for the port while it is younger than maxAge, else a fresh probe.</summary>
        public static bool isAvailableCached(int port, TimeSpan maxAge) =>
            probed.TryGetValue(port, out var last) && DateTime.UtcNow - last.At < maxAge ? last.Available : isAvailable(port);

        /// <summary>The first free port of the default range, or none.</summary>
        public static FSharpValueOption<int> tryFindAvailableInDefaultRange()
        {
            var found = McpServer.tryReserveFromRange(DefaultLow, DefaultHigh);
            if (found.IsError)
                return FSharpValueOption<int>.ValueNone;
            McpServer.stopAll(found.ResultValue.Item1);
            return FSharpValueOption<int>.NewValueSome(found.ResultValue.Item2);
        }

        /// <summary>The process id and name of the listener, or none when it cannot be found.</summary>
        public static FSharpValueOption<ValueTuple<int, string>> tryGetOwningProcess(int port)
        {
            try
            {
                int pid = OperatingSystem.IsWindows() ? windowsListenerPid(port) : OperatingSystem.IsLinux() ? linuxListenerPid(port) : 0;
                if (pid <= 0)
                    return FSharpValueOption<ValueTuple<int, string>>.ValueNone;
                string name;
                try { name = Process.GetProcessById(pid).ProcessName; }
                catch (Exception) { name = "?"; }
                return FSharpValueOption<ValueTuple<int, string>>.NewValueSome((pid, name));
            }
            catch (Exception)
            {
                return FSharpValueOption<ValueTuple<int, string>>.ValueNone;
            }
        }

        /// <summary>
        /// The socket inode of the listening entry (state 0A) for the port in /proc/net/tcp or
        /// tcp6, then the process whose file descriptors hold that socket.
        /// </summary>
        static int linuxListenerPid(int port)
        {
            var hexPort = ":" + port.ToString("X4", CultureInfo.InvariantCulture);
            string inode = null;
            foreach (var table in new[] { "/proc/net/tcp", "/proc/net/tcp6" })
            {
                if (!File.Exists(table)) continue;
                foreach (var line in File.ReadLines(table).Skip(1))
                {
                    var cols = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    if (cols.Length > 9 && cols[1].EndsWith(hexPort, StringComparison.Ordinal) && cols[3] == "0A")
                    {
                        inode = cols[9];
                        break;
                    }
                }
                if (inode != null) break;
            }
            if (inode == null || inode == "0")
                return 0;
            var socket = "socket:[" + inode + "]";
            foreach (var dir in Directory.EnumerateDirectories("/proc"))
            {
                if (!int.TryParse(Path.GetFileName(dir), out var pid)) continue;
                try
                {
                    foreach (var fd in Directory.EnumerateFileSystemEntries(Path.Combine(dir, "fd")))
                    {
                        if (new FileInfo(fd).LinkTarget == socket)
                            return pid;
                    }
                }
                catch (Exception)
                {
                    // Another user's process: its descriptors cannot be read.
                }
            }
            return 0;
        }

        const int AF_INET = 2;
        const int TCP_TABLE_OWNER_PID_LISTENER = 3;

        [DllImport("iphlpapi.dll", SetLastError = true)]
        static extern uint GetExtendedTcpTable(IntPtr table, ref int size, bool order, int af, int tableClass, uint reserved);

        /// <summary>The owning pid of the IPv4 listener row whose local port matches.</summary>
        static int windowsListenerPid(int port)
        {
            int size = 0;
            GetExtendedTcpTable(IntPtr.Zero, ref size, false, AF_INET, TCP_TABLE_OWNER_PID_LISTENER, 0);
            var buffer = Marshal.AllocHGlobal(size);
            try
            {
                if (GetExtendedTcpTable(buffer, ref size, false, AF_INET, TCP_TABLE_OWNER_PID_LISTENER, 0) != 0)
                    return 0;
                int rows = Marshal.ReadInt32(buffer);
                // Each MIB_TCPROW_OWNER_PID row: state, local address, local port, remote address,
                // remote port, owning pid (six 32-bit values); the port is in network byte order.
                for (int i = 0; i < rows; i++)
                {
                    var row = buffer + 4 + i * 24;
                    int rawPort = Marshal.ReadInt32(row + 8);
                    int localPort = ((rawPort & 0xFF) << 8) | ((rawPort >> 8) & 0xFF);
                    if (localPort == port)
                        return Marshal.ReadInt32(row + 20);
                }
                return 0;
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }
    }
}
