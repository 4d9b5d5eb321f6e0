using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;

namespace Comparisons;

/// <summary>Loads a provider's directory, with everything below it, into memory.</summary>
internal static class MemoryDirectoryLoader
{
    /// <summary>The directory at the path, loaded when the async runs.</summary>
    internal static FSharpAsync<MemoryDirectory> LoadDirectoryAsync(IFileProvider provider, FilePath path) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new FileQueries.AsyncClosureHost.LoadDirectoryAsyncFunc(provider, path));
}
