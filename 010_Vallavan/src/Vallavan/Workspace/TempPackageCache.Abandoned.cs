/*
 * Removes temporary package cache folders reported as abandoned, writing a debug log entry naming
 * each folder and its process before deleting it.
 */
using Serilog;
using Vallavan.Basis;

namespace Vallavan.Workspace
{
    public static partial class TempPackageCache
    {
        /// <summary>
        /// Deletes the temporary package cache folders whose process no longer runs.
        /// </summary>
        public static void RemoveAbandonedTempPackageCacheDirectories(ILogger logger)
        {
            foreach (TempPackageCacheDirectoryInfo info in FindAbandonedTempPackageCacheDirectories())
            {
                // Serilog fills the {path} and {pid} template properties in order from the two
                // arguments that follow.
                logger.Debug("Removing abandoned temporary package cache directory {path} of process {pid}", info.DirectoryPath, info.ProcessId);
                Typex_IO_Types.DeleteDirectoryIfExists(info.DirectoryPath, true);
            }
        }
    }
}
