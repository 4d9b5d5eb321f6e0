using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Core;
using Vallavan.Basis;

namespace Vallavan.Syntax.Xliff;

/// <summary>Which languages a search accepts: all, or only the listed tags.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class AcceptedLanguages
{
    internal readonly FSharpValueOption<ImmutableArray<LanguageTag>> only;

    internal AcceptedLanguages(FSharpValueOption<ImmutableArray<LanguageTag>> only) { this.only = only; }

    public static AcceptedLanguages All { get; } = new AcceptedLanguages(FSharpValueOption<ImmutableArray<LanguageTag>>.ValueNone);

    public static AcceptedLanguages NewOnly(ImmutableArray<LanguageTag> languages) =>
        new AcceptedLanguages(FSharpValueOption<ImmutableArray<LanguageTag>>.NewValueSome(languages));

    public bool IsAll => only.IsNone;

    /// <summary>Tags compare without case (LanguageTag's equality).</summary>
    public bool Accepts(LanguageTag language) => only.IsNone || only.Value.Contains(language);

    /// <summary>A missing language is accepted only when every language is.</summary>
    public bool AcceptsOptional(FSharpValueOption<LanguageTag> language) =>
        language.IsSome ? Accepts(language.Value) : only.IsNone;
}

/// <summary>Which names (file originals, trans-unit id starts) a search accepts: all, or those with a prefix.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class AcceptedOriginals
{
    internal readonly string prefix;

    internal AcceptedOriginals(string prefix) { this.prefix = prefix; }

    public static AcceptedOriginals All { get; } = new AcceptedOriginals("");

    public static AcceptedOriginals NewPrefix(string prefix) => new AcceptedOriginals(prefix ?? "");

    /// <summary>The prefix an accepted name starts with; empty when all are accepted.</summary>
    public string PrefixString => prefix;

    /// <summary>The prefix comparison ignores case; a missing name is accepted only by All.</summary>
    public bool Accepts(ReadOnlySpan<char> name) =>
        prefix.Length == 0 || name.StartsWith(prefix.AsSpan(), StringComparison.OrdinalIgnoreCase);
}

/// <summary>The filters of a translation-unit search.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class TranslationSearchOptions
{
    internal readonly AcceptedOriginals originals;
    internal readonly AcceptedOriginals formats;
    internal readonly AcceptedLanguages sources;
    internal readonly AcceptedLanguages targets;

    public TranslationSearchOptions(AcceptedOriginals originals, AcceptedOriginals formats, AcceptedLanguages sources, AcceptedLanguages targets)
    {
        this.originals = originals;
        this.formats = formats;
        this.sources = sources;
        this.targets = targets;
    }

    /// <summary>Accepted trans-unit ids (by prefix).</summary>
    public AcceptedOriginals Originals => originals;
    /// <summary>Accepted files (by their original).</summary>
    public AcceptedOriginals Formats => formats;
    public AcceptedLanguages Sources => sources;
    public AcceptedLanguages Targets => targets;
}
