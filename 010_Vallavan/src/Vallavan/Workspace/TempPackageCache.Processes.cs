using System;
using System.Diagnostics;

namespace Vallavan.Workspace
{
    public static partial class TempPackageCache
    {
        /// <summary>
        /// True while a process with the id runs this same program (so its temporary folder is
        /// still in use); false when there is no such process or it runs something else.
        /// </summary>
        internal static bool IsAlivePrismProcess(int processId)
        {
            try
            {
                using Process process = Process.GetProcessById(processId);
                if (process.HasExited)
                {
                    return false;
                }
                using Process current = Process.GetCurrentProcess();
                return string.Equals(process.ProcessName, current.ProcessName, StringComparison.OrdinalIgnoreCase);
            }
            catch (ArgumentException)
            {
                return false;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }
    }
}
