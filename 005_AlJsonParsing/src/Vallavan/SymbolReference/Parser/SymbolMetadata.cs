/*
 * Holds one fact about the app a symbol reference document describes, as an F#-style union. The
 * tag says which fact it is, and the matching nested class carries it: a Guid for the id, or a
 * string for the name, publisher or version. The constructors are internal, so values come only
 * from the New factories. Callers test Tag or an Is property before casting to read Item.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.SymbolReference.Parser;

/// <summary>The app a symbol reference document describes: its id, name, publisher and version.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class SymbolMetadata
{
    public static class Tags
    {
        public const int AppId = 0;
        public const int Name = 1;
        public const int Publisher = 2;
        public const int Version = 3;
    }

    /// <summary>
    /// Each case's constructor sets this once and nothing changes it, so Tag and the Is properties
    /// always agree with the runtime class.
    /// </summary>
    internal readonly int _tag;

    internal SymbolMetadata(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    public static SymbolMetadata NewAppId(Guid item) => new AppId(item);

    public static SymbolMetadata NewName(string item) => new Name(item);

    public static SymbolMetadata NewPublisher(string item) => new Publisher(item);

    /// <summary>
    /// The version is kept as the string given; nothing here parses or checks it.
    /// </summary>
    public static SymbolMetadata NewVersion(string item) => new Version(item);

    public bool IsAppId => _tag == Tags.AppId;

    public bool IsName => _tag == Tags.Name;

    public bool IsPublisher => _tag == Tags.Publisher;

    public bool IsVersion => _tag == Tags.Version;

    [Serializable]
    public sealed class AppId : SymbolMetadata
    {
        internal readonly Guid item;

        internal AppId(Guid item) : base(Tags.AppId)
        {
            this.item = item;
        }

        /// <summary>
        /// Marks Item for F# reflection as field 0 of case 0; each other case gives its own case
        /// number.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public Guid Item => item;
    }

    [Serializable]
    public sealed class Name : SymbolMetadata
    {
        internal readonly string item;

        internal Name(string item) : base(Tags.Name)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public string Item => item;
    }

    [Serializable]
    public sealed class Publisher : SymbolMetadata
    {
        internal readonly string item;

        internal Publisher(string item) : base(Tags.Publisher)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public string Item => item;
    }

    [Serializable]
    public sealed class Version : SymbolMetadata
    {
        internal readonly string item;

        internal Version(string item) : base(Tags.Version)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
        public string Item => item;
    }
}
