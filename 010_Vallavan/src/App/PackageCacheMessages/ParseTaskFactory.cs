/*
 * Wraps the start of a file parse in a Lazy, so the parse task is created only when the value is
 * first read. Every later reader of that Lazy gets the same task.
 */
using System;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using PackageCacheAsync;
using Vallavan.Workspace;

namespace App.PackageCacheMessages;

internal static class ParseTaskFactory
{
    /// Creates the deferred parse of a file; the parse starts when the value is first read.
    internal static Lazy<Task<T>> CreateParseTask<T>(FileParserCache<T> cache, string path, Unit unit)
    {
        return LazyExtensions.Create<Task<T>>(new FileParserCacheAsync.ParseFileTask<T>(cache, path));
    }
}
