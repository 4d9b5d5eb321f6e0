/*
 * Bundles the four inputs that one object-language translation index agent is built from. The
 * record cannot change once it is constructed.
 */
using System;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Index.Symbol;
using Vallavan.Workspace;

namespace Vallavan.Index.Xliff;

/// <summary>What one object's translation index is built for: the language pair, the object and the workspace index.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ObjectLanguageTranslationIndexAgentOptions
{
    internal readonly LanguageToLanguage languageMapping;
    internal readonly QualifiedObjectReference qualifiedTarget;
    internal readonly WorkspaceSymbolIndex symbolIndex;
    internal readonly Serilog.ILogger logger;

    /// <summary>
    /// Stores each argument as given, with no null check. Unlike the workspace agent's constructor,
    /// it does not default the logger.
    /// </summary>
    public ObjectLanguageTranslationIndexAgentOptions(LanguageToLanguage languageMapping, QualifiedObjectReference qualifiedTarget, WorkspaceSymbolIndex symbolIndex, Serilog.ILogger logger)
    {
        this.languageMapping = languageMapping;
        this.qualifiedTarget = qualifiedTarget;
        this.symbolIndex = symbolIndex;
        this.logger = logger;
    }
}
