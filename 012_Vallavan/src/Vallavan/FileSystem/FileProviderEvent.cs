/*
 * Models a file-system change as a closed set of four cases, each an immutable object holding the
 * names it is about, so consumers tell events apart by their class or by Tag. Every case reports
 * one FileName, which is the second name for a rename. Map rebuilds an event of the same case with
 * each name passed through a function, and a rename maps both of its names, so a function that
 * puts p/ in front turns Renamed(a, b) into Renamed(p/a, p/b).
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.FileSystem;

/// <summary>A change seen under an observed path: a name created, changed, deleted or renamed.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class FileProviderEvent
{
    /// <summary>
    /// Internal, so only this assembly can derive from it, and outside code gets events only
    /// through the New factories below.
    /// </summary>
    internal FileProviderEvent() { }

    /// <summary>
    /// Case numbers follow declaration order: Created 0, Changed 1, Deleted 2, Renamed 3. Code that
    /// switches on them depends on these numbers staying fixed.
    /// </summary>
    public abstract int Tag { get; }

    /// <summary>The name the event is about (for a rename, the new name).</summary>
    public abstract FileName FileName { get; }

    /// <summary>The same event with its names mapped.</summary>
    public FileProviderEvent Map(Func<FileName, FileName> mapping) => this switch
    {
        Created e => NewCreated(mapping(e.item)),
        Changed e => NewChanged(mapping(e.item)),
        Deleted e => NewDeleted(mapping(e.item)),
        Renamed e => NewRenamed(mapping(e.item1), mapping(e.item2)),
        _ => this
    };

    /// <summary>
    /// The factories are the only public way to build an event, and each one is typed as the base
    /// class.
    /// </summary>
    public static FileProviderEvent NewCreated(FileName item) => new Created(item);
    public static FileProviderEvent NewChanged(FileName item) => new Changed(item);
    public static FileProviderEvent NewDeleted(FileName item) => new Deleted(item);
    /// <summary>
    /// The first argument is stored as item1 and the second as item2, and both FileName and Map
    /// rely on that order.
    /// </summary>
    public static FileProviderEvent NewRenamed(FileName item1, FileName item2) => new Renamed(item1, item2);

    [Serializable]
    public sealed class Created : FileProviderEvent
    {
        internal readonly FileName item;
        internal Created(FileName item) { this.item = item; }
        public FileName Item => item;
        public override int Tag => 0;
        public override FileName FileName => item;
    }

    [Serializable]
    public sealed class Changed : FileProviderEvent
    {
        internal readonly FileName item;
        internal Changed(FileName item) { this.item = item; }
        public FileName Item => item;
        public override int Tag => 1;
        public override FileName FileName => item;
    }

    [Serializable]
    public sealed class Deleted : FileProviderEvent
    {
        internal readonly FileName item;
        internal Deleted(FileName item) { this.item = item; }
        public FileName Item => item;
        public override int Tag => 2;
        public override FileName FileName => item;
    }

    [Serializable]
    public sealed class Renamed : FileProviderEvent
    {
        internal readonly FileName item1;
        internal readonly FileName item2;
        internal Renamed(FileName item1, FileName item2) { this.item1 = item1; this.item2 = item2; }
        public FileName Item1 => item1;
        public FileName Item2 => item2;
        public override int Tag => 3;
        /// <summary>
        /// A rename reports its second name, so code that reads only FileName never sees the first
        /// one.
        /// </summary>
        public override FileName FileName => item2;
    }
}
