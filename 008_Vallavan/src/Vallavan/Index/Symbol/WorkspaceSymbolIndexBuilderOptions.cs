using System;
using System.Threading;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Index.Symbol;

/// <summary>
/// What a WorkspaceSymbolIndexBuilder works from: the workspace being streamed in (its files,
/// modules and file provider), the optional per-object event and declaration indexer of the load
/// options, the logger and the cancellation of the load.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class WorkspaceSymbolIndexBuilderOptions
{
    internal IWorkspaceSnapshot workspaceFileScope;
    internal FSharpOption<FSharpEvent<Tuple<AlObject, AlObjectInfo, Guid>>> onObject;
    internal FSharpOption<FSharpFunc<ObjectSymbolIndexer.Options, ObjectSymbolIndexResult>> declarationIndexer;
    internal ILogger logger;
    internal CancellationToken cancellationToken;

    internal WorkspaceSymbolIndexBuilderOptions(IWorkspaceSnapshot workspaceFileScope,
                                                FSharpOption<FSharpEvent<Tuple<AlObject, AlObjectInfo, Guid>>> onObject,
                                                FSharpOption<FSharpFunc<ObjectSymbolIndexer.Options, ObjectSymbolIndexResult>> declarationIndexer,
                                                ILogger logger,
                                                CancellationToken cancellationToken)
    {
        this.workspaceFileScope = workspaceFileScope;
        this.onObject = onObject;
        this.declarationIndexer = declarationIndexer;
        this.logger = logger;
        this.cancellationToken = cancellationToken;
    }
}
