using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>One step of resolution: the required modules after it, and what it did.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class WorkspaceResolutionStep
{
    public WorkspaceResolutionStep(FSharpMap<ModuleRef, RequiredModuleStatus> requiredModules, WorkspaceResolutionEvent @event)
    {
        RequiredModules = requiredModules;
        Event = @event;
    }

    public FSharpMap<ModuleRef, RequiredModuleStatus> RequiredModules { get; }

    public WorkspaceResolutionEvent Event { get; }
}
