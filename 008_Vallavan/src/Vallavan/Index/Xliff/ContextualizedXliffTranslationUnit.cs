using System;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;
using Vallavan.Syntax;
using Vallavan.Syntax.Xliff;
using Vallavan.Workspace;

namespace Vallavan.Index.Xliff;

/// <summary>
/// A trans-unit read from a translation file, with the file element and document it came from, the
/// module holding that document, the object it was loaded for, and whether it overrides the
/// translation of its container object.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ContextualizedXliffTranslationUnit
{
    internal readonly XliffTranslationUnit translationUnit;
    internal readonly XliffFile translationFile;
    internal readonly bool isContainerObjectTranslationOverride;
    internal readonly Guid moduleId;
    internal readonly FilePath componentFile;
    internal readonly FSharpOption<QualifiedObjectReference> targetObject;

    public ContextualizedXliffTranslationUnit(XliffTranslationUnit translationUnit, XliffFile file, bool isContainerObjectTranslationOverride, Guid moduleId, FilePath componentFile, FSharpOption<QualifiedObjectReference> targetObject)
    {
        this.translationUnit = translationUnit;
        this.translationFile = file;
        this.isContainerObjectTranslationOverride = isContainerObjectTranslationOverride;
        this.moduleId = moduleId;
        this.componentFile = componentFile;
        this.targetObject = targetObject;
    }

    public XliffTranslationUnit TransUnit => translationUnit;
    public XliffFile File => translationFile;
    public bool IsContainerObjectTranslationOverride => isContainerObjectTranslationOverride;
    public Guid TranslationModuleId => moduleId;
    public FilePath TranslationFilePath => componentFile;

    /// <summary>The object the unit was loaded for, with the module that declares it.</summary>
    public bool HasTargetObject(out Guid moduleId, out ObjectReference objectReference)
    {
        moduleId = targetObject is null ? Guid.Empty : targetObject.Value.Module;
        objectReference = targetObject?.Value.Object;
        return targetObject is not null;
    }

    /// <summary>
    /// Where the unit's text is used, as the generating tool writes it in its note (for example
    /// "Table Customer - Property Caption"); empty when the unit has no such note.
    /// </summary>
    public string LogContext()
    {
        foreach (var note in translationUnit.Notes)
        {
            if (note.From.IsSome && note.From.Value == "Xliff Generator")
                return note.Text;
        }
        return "";
    }
}
