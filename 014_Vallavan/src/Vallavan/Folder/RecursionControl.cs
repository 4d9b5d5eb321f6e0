using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Folder;

/// <summary>
/// How deep the fold goes. With <see cref="IncludeAl"/> off the statements of procedure, trigger
/// and event bodies are not visited: their results are the fold's zero value, while the
/// declarations around them (parameters, local variables, return types) are still folded.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class RecursionControl
{
    public bool IncludeAl { get; }

    public RecursionControl(bool includeAl)
    {
        IncludeAl = includeAl;
    }
}

[CompilationMapping(SourceConstructFlags.Module)]
public static class RecursionControlModule
{
    /// <summary>Declarations only: code bodies are skipped.</summary>
    public static RecursionControl NoAl { get; } = new RecursionControl(false);

    /// <summary>Every node, code bodies included.</summary>
    public static RecursionControl FullyRecursive { get; } = new RecursionControl(true);
}
