using System;
using Microsoft.FSharp.Core;
using Vallavan.Syntax.Xliff;

namespace Vallavan.Index.Xliff;

/// <summary>
/// What a translation file must satisfy to be matched: the module whose own translation files
/// are allowed, the nodes it must mention, and its source and target languages.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class TranslationFileCriteria
{
    public TranslationFileCriteria(Guid targetModuleId, AcceptedTranslationNodeIds acceptedNodes, AcceptedLanguages acceptedSource, AcceptedLanguages acceptedTarget)
    {
        TargetModuleId = targetModuleId;
        AcceptedNodes = acceptedNodes;
        AcceptedSource = acceptedSource;
        AcceptedTarget = acceptedTarget;
    }

    public Guid TargetModuleId { get; }
    public AcceptedTranslationNodeIds AcceptedNodes { get; }
    public AcceptedLanguages AcceptedSource { get; }
    public AcceptedLanguages AcceptedTarget { get; }

    /// <summary>
    /// Files applicable to a module, in any language. With onlyObjectsDefinedInModule (the default)
    /// a file must mention an object of that module; with false any file passes the object check.
    /// </summary>
    public static TranslationFileCriteria HasTargetModuleId(Guid targetModuleId, FSharpOption<bool> onlyObjectsDefinedInModule)
    {
        var nodes = onlyObjectsDefinedInModule is null || onlyObjectsDefinedInModule.Value
            ? AcceptedTranslationNodeIds.NewObjectsDefinedInModule(targetModuleId)
            : AcceptedTranslationNodeIds.All;
        return new TranslationFileCriteria(targetModuleId, nodes, AcceptedLanguages.All, AcceptedLanguages.All);
    }
}
