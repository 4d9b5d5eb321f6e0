/*
 * Builds FileStreamOptions for a single forward pass over an existing file, opened read-only while
 * other readers may share it.
 */
using System.IO;

namespace Vallavan.Workspace;

public static class StreamOptions
{
    /// Options for reading a file once from start to end, asynchronously when asked.
    public static FileStreamOptions SequentialReadOnlyFileStreamOptions(Synchronicity loading)
    {
        // FileMode.Open throws when the file is missing, and FileShare.Read blocks other writers
        // while the stream is open.
        FileStreamOptions options = new FileStreamOptions
        {
            Mode = FileMode.Open,
            Access = FileAccess.Read,
            Share = FileShare.Read,
            Options = FileOptions.SequentialScan,
        };

        // The Asynchronous flag is added only for asynchronous loading, so synchronous callers get
        // a plain handle.
        if (loading.IsAsynchronous)
        {
            options.Options |= FileOptions.Asynchronous;
        }

        return options;
    }
}
