/*
 * Holds the FileStream settings for graph output: one shared set opens files for asynchronous
 * read-write access, lets other handles read them, and uses a 100 KiB buffer. A builder copies
 * those settings for a given path, truncating the file if it exists and otherwise creating a new
 * one.
 */
using Microsoft.FSharp.Core;
using System.IO;

namespace Vallavan.Graph
{
    [RequireQualifiedAccess]
    public static partial class FileStreamOptions
    {
        public static System.IO.FileStreamOptions DefaultFileStreamOptions => GraphServerAsync.FileStreamDefaults.DefaultOptions;

        internal static System.IO.FileStreamOptions AsyncOptions => GraphServerAsync.FileStreamDefaults.AsyncReadWriteOptions;

        /// <summary>
        /// Fresh options (a copy of the defaults) for creating, or overwriting, the file at path.
        /// </summary>
        public static System.IO.FileStreamOptions defaultFileStreamOptionsForPath(string path) => new System.IO.FileStreamOptions
        {
            Mode = File.Exists(path) ? FileMode.Truncate : FileMode.CreateNew,
            Access = DefaultFileStreamOptions.Access,
            Share = DefaultFileStreamOptions.Share,
            Options = DefaultFileStreamOptions.Options,
            BufferSize = DefaultFileStreamOptions.BufferSize,
        };
    }
}

namespace GraphServerAsync
{
    internal static class FileStreamDefaults
    {
        internal static readonly System.IO.FileStreamOptions AsyncReadWriteOptions = new System.IO.FileStreamOptions{
            Access = FileAccess.Read | FileAccess.Write,
            Share = FileShare.Read,
            Options = FileOptions.Asynchronous,
            BufferSize = 100*1024
        };

        /// <summary>
        /// Both fields hold the same object, so a change made through either one is seen by every
        /// user of both. Callers that need to adjust settings should take the fresh copy from
        /// defaultFileStreamOptionsForPath.
        /// </summary>
        internal static readonly System.IO.FileStreamOptions DefaultOptions = AsyncReadWriteOptions;
    }
}
