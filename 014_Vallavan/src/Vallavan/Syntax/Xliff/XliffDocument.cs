/*
 * Describes a parsed XLIFF document as immutable records. XliffDocument holds the version,
 * encoding and files. Each XliffFile holds its languages, datatype, the set of translatable object
 * ids and an XliffBody. A body is either Unknown or an array of translation units, and each unit
 * has its source, optional target and notes. XliffTranslationUnitParseResult pairs one unit with
 * the file it belongs to, so a unit handed out alone still carries its file's languages and
 * metadata. None of these types override Equals, so instances compare by reference.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Core;
using Vallavan.Basis;

namespace Vallavan.Syntax.Xliff;

/// <summary>A parsed XLIFF document: its version, its declared encoding and its accepted files.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class XliffDocument
{
    /// <summary>
    /// Stored as given; the constructor checks none of its arguments.
    /// </summary>
    internal readonly string version;
    internal readonly string encoding;
    /// <summary>
    /// A default ImmutableArray passed in is kept as is, and reading Length from it or enumerating
    /// it throws.
    /// </summary>
    internal readonly ImmutableArray<XliffFile> files;

    public XliffDocument(string version, string encoding, ImmutableArray<XliffFile> files)
    {
        this.version = version;
        this.encoding = encoding;
        this.files = files;
    }

    public string Version => version;
    public string Encoding => encoding;
    public ImmutableArray<XliffFile> Files => files;
}

/// <summary>
/// One &lt;file&gt; of an XLIFF document. <c>translatables</c> holds the ids of the objects whose
/// units are marked translate="yes"; the body is Unknown when only the metadata was read.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class XliffFile
{
    internal readonly string title;
    internal readonly LanguageTag sourceLanguage;
    internal readonly string datatype;
    /// <summary>
    /// A value option, so it is ValueNone when absent, whereas sourceLanguage is always supplied.
    /// </summary>
    internal readonly FSharpValueOption<LanguageTag> targetLanguage;
    /// <summary>
    /// Exposed through the property Objects.
    /// </summary>
    internal readonly SnapshotHashSet<TranslationNodeId> translatables;
    internal readonly XliffBody body;

    /// <summary>
    /// The first argument is stored in the field title, and Original returns that field, so
    /// Original always gives back what was passed as original.
    /// </summary>
    public XliffFile(string original, LanguageTag sourceLanguage, string datatype, FSharpValueOption<LanguageTag> targetLanguage, SnapshotHashSet<TranslationNodeId> translatables, XliffBody body)
    {
        this.title = original;
        this.sourceLanguage = sourceLanguage;
        this.datatype = datatype;
        this.targetLanguage = targetLanguage;
        this.translatables = translatables;
        this.body = body;
    }

    public string Original => title;
    public LanguageTag SourceLanguage => sourceLanguage;
    public string Datatype => datatype;
    public FSharpValueOption<LanguageTag> TargetLanguage => targetLanguage;
    public SnapshotHashSet<TranslationNodeId> Objects => translatables;
    public XliffBody Body => body;
}

/// <summary>The &lt;body&gt; of a file: its translation units, or Unknown when it was not read.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class XliffBody
{
    public static class Tags
    {
        public const int Unknown = 0;
        public const int TranslationUnits = 1;
    }

    internal XliffBody() { }

    /// <summary>
    /// Each case returns its own constant from Tags instead of storing a tag field, and IsUnknown
    /// and IsTranslationUnits both go through this override.
    /// </summary>
    public abstract int Tag { get; }

    /// <summary>
    /// Unknown always returns this one instance, so an unread body can be tested with IsUnknown.
    /// </summary>
    private static readonly XliffBody unknown = new _Unknown();

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static XliffBody Unknown => unknown;

    public bool IsUnknown => Tag == Tags.Unknown;

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static XliffBody NewTranslationUnits(ImmutableArray<XliffTranslationUnit> item) => new TranslationUnits(item);

    public bool IsTranslationUnits => Tag == Tags.TranslationUnits;

    [Serializable]
    internal sealed class _Unknown : XliffBody
    {
        public override int Tag => Tags.Unknown;
    }

    [Serializable]
    public sealed class TranslationUnits : XliffBody
    {
        /// <summary>
        /// An empty array is still a TranslationUnits body and differs from Unknown: Tag is 1 and
        /// IsUnknown is false.
        /// </summary>
        internal readonly ImmutableArray<XliffTranslationUnit> item;
        internal TranslationUnits(ImmutableArray<XliffTranslationUnit> item) { this.item = item; }
        public override int Tag => Tags.TranslationUnits;
        public ImmutableArray<XliffTranslationUnit> Item => item;
    }
}

/// <summary>A &lt;note&gt; of a translation unit.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class XliffNote
{
    internal readonly string text;
    internal readonly FSharpValueOption<string> lang;
    /// <summary>
    /// Kept as a value option rather than a default number, so a missing priority stays distinct
    /// from priority 0.
    /// </summary>
    internal readonly FSharpValueOption<int> priority;
    internal readonly FSharpValueOption<string> from;
    internal readonly FSharpValueOption<string> annotates;

    public XliffNote(string text, FSharpValueOption<string> lang, FSharpValueOption<int> priority, FSharpValueOption<string> from, FSharpValueOption<string> annotates)
    {
        this.text = text;
        this.lang = lang;
        this.priority = priority;
        this.from = from;
        this.annotates = annotates;
    }

    public string Text => text;
    public FSharpValueOption<string> Lang => lang;
    public FSharpValueOption<int> Priority => priority;
    public FSharpValueOption<string> From => from;
    public FSharpValueOption<string> Annotates => annotates;
}

/// <summary>A &lt;trans-unit&gt;: id, translate flag, source, optional target and notes.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class XliffTranslationUnit
{
    internal readonly string id;
    /// <summary>
    /// Three states are possible: ValueSome(true), ValueSome(false), or ValueNone when unset.
    /// Callers decide what ValueNone means.
    /// </summary>
    internal readonly FSharpValueOption<bool> translate;
    internal readonly XliffSource source;
    /// <summary>
    /// Unlike the value options elsewhere in these types, this is a reference F# option. Its None
    /// is a null reference, so test IsSome through the static FSharpOption helpers before reading
    /// Value.
    /// </summary>
    internal readonly FSharpOption<XliffTarget> target;
    internal readonly ImmutableArray<XliffNote> notes;

    public XliffTranslationUnit(string id, FSharpValueOption<bool> translate, XliffSource source, FSharpOption<XliffTarget> target, ImmutableArray<XliffNote> notes)
    {
        this.id = id;
        this.translate = translate;
        this.source = source;
        this.target = target;
        this.notes = notes;
    }

    public string Id => id;
    public FSharpValueOption<bool> Translate => translate;
    public XliffSource Source => source;
    public FSharpOption<XliffTarget> Target => target;
    public ImmutableArray<XliffNote> Notes => notes;
}

/// <summary>A translated unit streamed out of a file, with the file it came from.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class XliffTranslationUnitParseResult
{
    /// <summary>
    /// Holds the file record itself, so the unit's source and target languages are read from here.
    /// </summary>
    internal readonly XliffTranslationUnit translationUnit;
    internal readonly XliffFile file;

    public XliffTranslationUnitParseResult(XliffTranslationUnit translationUnit, XliffFile file)
    {
        this.translationUnit = translationUnit;
        this.file = file;
    }

    public XliffTranslationUnit TranslationUnit => translationUnit;
    public XliffFile File => file;
}

/// <summary>Thrown when a translation stream to parse is empty.</summary>
[Serializable]
public sealed class EmptyTranslationStreamException : Exception
{
    /// <summary>
    /// Carries a fixed message and no inner exception.
    /// </summary>
    public EmptyTranslationStreamException() : base("The translation stream is empty; it is not an XLIFF document.") { }
}
