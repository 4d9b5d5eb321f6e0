/*
 * Classifies a trans-unit found for a translation id into one of five outcomes: tag 0 for the
 * winning unit, and 1 to 4 for the kinds of duplicate. Each outcome is a shared instance. Equality
 * and hashing read only the tag. LogDescription and ToString map the tag to a log phrase and to
 * the case name.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Index.Xliff;

/// <summary>
/// How a trans-unit found for a translation id stands against the other units with the same id:
/// the winning unit is Match; later ones are flagged by where the duplicate lives.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class TranslationUnitMatch : IEquatable<TranslationUnitMatch>
{
    public static class Tags
    {
        public const int Match = 0;
        public const int DuplicateTranslationIdInSameFile = 1;
        public const int DuplicateTranslationIdInDifferentFilesInSameModule = 2;
        public const int DuplicateTranslationIdInOtherModule = 3;
        public const int DuplicateTranslationIdInOtherModuleWithLowerTopologicalOrder = 4;
    }

    internal readonly int _tag;

    /// <summary>
    /// The constructor is internal rather than private, so code in this assembly can make further
    /// instances. Because Equals compares tags, such an instance still equals the shared one with
    /// the same tag.
    /// </summary>
    internal TranslationUnitMatch(int tag) => _tag = tag;

    public int Tag => _tag;

    /// <summary>
    /// Each property is created once when the type initializes and returns that same instance on
    /// every read.
    /// </summary>
    public static TranslationUnitMatch Match { get; } = new(Tags.Match);
    public static TranslationUnitMatch DuplicateTranslationIdInSameFile { get; } = new(Tags.DuplicateTranslationIdInSameFile);
    public static TranslationUnitMatch DuplicateTranslationIdInDifferentFilesInSameModule { get; } = new(Tags.DuplicateTranslationIdInDifferentFilesInSameModule);
    public static TranslationUnitMatch DuplicateTranslationIdInOtherModule { get; } = new(Tags.DuplicateTranslationIdInOtherModule);
    public static TranslationUnitMatch DuplicateTranslationIdInOtherModuleWithLowerTopologicalOrder { get; } = new(Tags.DuplicateTranslationIdInOtherModuleWithLowerTopologicalOrder);

    public bool IsMatch => _tag == Tags.Match;
    public bool IsDuplicateTranslationIdInSameFile => _tag == Tags.DuplicateTranslationIdInSameFile;
    public bool IsDuplicateTranslationIdInDifferentFilesInSameModule => _tag == Tags.DuplicateTranslationIdInDifferentFilesInSameModule;
    public bool IsDuplicateTranslationIdInOtherModule => _tag == Tags.DuplicateTranslationIdInOtherModule;
    public bool IsDuplicateTranslationIdInOtherModuleWithLowerTopologicalOrder => _tag == Tags.DuplicateTranslationIdInOtherModuleWithLowerTopologicalOrder;

    /// <summary>The short reason printed in front of a unit that did not win.</summary>
    public string LogDescription() => _tag switch
    {
        Tags.Match => "match",
        Tags.DuplicateTranslationIdInSameFile => "duplicate id in the same file",
        Tags.DuplicateTranslationIdInDifferentFilesInSameModule => "duplicate id in another file of the module",
        Tags.DuplicateTranslationIdInOtherModule => "duplicate id in another module",
        _ => "duplicate id in a module lower in the topological order",
    };

    /// <summary>
    /// As in LogDescription, the default arm covers tag 4 and any other tag, so an unknown tag
    /// prints as the last case name.
    /// </summary>
    public override string ToString() => _tag switch
    {
        Tags.Match => "Match",
        Tags.DuplicateTranslationIdInSameFile => "DuplicateTranslationIdInSameFile",
        Tags.DuplicateTranslationIdInDifferentFilesInSameModule => "DuplicateTranslationIdInDifferentFilesInSameModule",
        Tags.DuplicateTranslationIdInOtherModule => "DuplicateTranslationIdInOtherModule",
        _ => "DuplicateTranslationIdInOtherModuleWithLowerTopologicalOrder",
    };

    /// <summary>
    /// Null is never equal. For example, Match.Equals(DuplicateTranslationIdInSameFile) compares 0
    /// with 1 and gives false.
    /// </summary>
    public bool Equals(TranslationUnitMatch obj) => obj is not null && _tag == obj._tag;

    public override bool Equals(object obj) => obj is TranslationUnitMatch other && Equals(other);

    /// <summary>
    /// Returns the tag, so values that are equal also hash equally, as Equals requires.
    /// </summary>
    public override int GetHashCode() => _tag;
}
