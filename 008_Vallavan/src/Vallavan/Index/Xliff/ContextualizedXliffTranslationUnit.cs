using System;
using Microsoft.FSharp.Core;
using Vallavan.Syntax.Xliff;

namespace Vallavan.Index.Xliff;

/// <summary>
/// A trans-unit read from a translation file, with the file it came from and whether it overrides
/// the translation of its container object.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ContextualizedXliffTranslationUnit
{
    internal readonly XliffTranslationUnit translationUnit;
    internal readonly XliffFile file;
    internal readonly bool isContainerObjectTranslationOverride;

    public ContextualizedXliffTranslationUnit(XliffTranslationUnit translationUnit, XliffFile file, bool isContainerObjectTranslationOverride)
    {
        this.translationUnit = translationUnit;
        this.file = file;
        this.isContainerObjectTranslationOverride = isContainerObjectTranslationOverride;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public XliffTranslationUnit TransUnit => translationUnit;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public XliffFile File => file;

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public bool IsContainerObjectTranslationOverride => isContainerObjectTranslationOverride;
}
