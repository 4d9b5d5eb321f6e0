using System;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;
using Vallavan.Syntax.Xliff;

namespace Vallavan.Index.Xliff;

/// <summary>
/// A file element of a translation document, with the document's path and the module that holds it.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ContextualizedXliffFile
{
    internal readonly XliffFile translationFile;
    internal readonly FilePath componentFile;
    internal readonly Guid translationModuleId;
    internal readonly string translationModuleName;

    public ContextualizedXliffFile(XliffFile translationFile, FilePath componentFile, Guid translationModuleId, string translationModuleName)
    {
        this.translationFile = translationFile;
        this.componentFile = componentFile;
        this.translationModuleId = translationModuleId;
        this.translationModuleName = translationModuleName;
    }

    public XliffFile XliffFile => translationFile;
    public FilePath ComponentFile => componentFile;
    public Guid TranslationModuleId => translationModuleId;

    /// <summary>
    /// The original a module's own generated translation file carries: the module's name.
    /// </summary>
    public string TranslationModuleOriginalTrsFile => translationModuleName;
}
