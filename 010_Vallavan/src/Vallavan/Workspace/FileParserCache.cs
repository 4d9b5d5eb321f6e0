using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using PackageCacheAsync;
using Vallavan.Basis.Cleanup;

namespace Vallavan.Workspace;

/// <summary>
/// Parses files on demand and keeps the result per path until the file's last write time or
/// length changes; a changed file is parsed again on the next request.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public sealed class FileParserCache<T>
{
    internal readonly ResourceTracker<FileParserCache<T>> usage;
    internal readonly IDictionary<string, FileParserCacheEntry<T>> cache;
    internal readonly FSharpFunc<string, FSharpAsync<T>> parser;

    public FileParserCache(FSharpFunc<string, FSharpAsync<T>> parser)
    {
        this.usage = new ResourceTracker<FileParserCache<T>>();
        this.cache = new ConcurrentDictionary<string, FileParserCacheEntry<T>>(StringComparer.Ordinal);
        this.parser = parser;
    }

    /// <summary>The parsed file, telling whether it came from the cache (Hit) or was parsed (Miss).</summary>
    public FSharpAsync<CacheResult<T>> GetOrAddToCacheAsync(string path) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new FileParserCacheAsync.GetOrAddCacheAction<T>(this, path));

    public FSharpAsync<T> GetOrAddAsync(string path) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new FileParserCacheAsync.GetParsedFileAsync<T> { @this = this, path = path });

    public void Clear() => new FileParserCacheAsync.ClearCacheAction<T> { @this = this }.Invoke(null);
}

/// <summary>
/// One cached parse: the file's last write time and length when it was parsed, the parse task, and
/// a version that grows each time the file is parsed again.
/// </summary>
[Serializable]
public sealed class FileParserCacheEntry<T>
{
    public FileParserCacheEntry(Lock @lock, int version, DateTime fileLastWrite, long fileLength, Lazy<Task<T>> task)
    {
        Lock = @lock;
        Version = version;
        FileLastWrite = fileLastWrite;
        FileLength = fileLength;
        Task = task;
    }

    public Lock Lock { get; }
    public int Version { get; set; }
    public DateTime FileLastWrite { get; set; }
    public long FileLength { get; set; }
    public Lazy<Task<T>> Task { get; set; }
}

/// <summary>A parsed value that was already in the cache (Hit) or had to be parsed (Miss).</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class CacheResult<T>
{
    internal readonly int _tag;

    internal CacheResult(int tag) { _tag = tag; }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static CacheResult<T> NewHit(T item) => new Hit(item);

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static CacheResult<T> NewMiss(T item) => new Miss(item);

    public bool IsHit => _tag == 0;
    public bool IsMiss => _tag == 1;

    public T Value => this is Hit h ? h.Item : ((Miss)this).Item;

    [Serializable]
    public sealed class Hit : CacheResult<T>
    {
        internal Hit(T item) : base(0) { Item = item; }
        public T Item { get; }
    }

    [Serializable]
    public sealed class Miss : CacheResult<T>
    {
        internal Miss(T item) : base(1) { Item = item; }
        public T Item { get; }
    }
}

/// <summary>An event handler that runs synchronously (Sync) or as an async computation (Async).</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class EventHandlerChoice<T>
{
    internal readonly int _tag;

    internal EventHandlerChoice(int tag) { _tag = tag; }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static EventHandlerChoice<T> NewSync(FSharpFunc<T, Unit> item) => new Sync(item);

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static EventHandlerChoice<T> NewAsync(FSharpFunc<T, FSharpAsync<Unit>> item) => new Async(item);

    public bool IsSync => _tag == 0;
    public bool IsAsync => _tag == 1;

    [Serializable]
    public sealed class Sync : EventHandlerChoice<T>
    {
        internal Sync(FSharpFunc<T, Unit> item) : base(0) { Item = item; }
        public FSharpFunc<T, Unit> Item { get; }
    }

    [Serializable]
    public sealed class Async : EventHandlerChoice<T>
    {
        internal Async(FSharpFunc<T, FSharpAsync<Unit>> item) : base(1) { Item = item; }
        public FSharpFunc<T, FSharpAsync<Unit>> Item { get; }
    }
}
