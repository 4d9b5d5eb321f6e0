using System;
using Microsoft.FSharp.Core;

namespace Vallavan.FileSystem;

/// <summary>Which names a provider exposes: those the function returns true for.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class FileNameFilter
{
    internal readonly FSharpFunc<FileName, bool> item;

    internal FileNameFilter(FSharpFunc<FileName, bool> item) { this.item = item; }

    public static FileNameFilter NewFilter(FSharpFunc<FileName, bool> item) => new FileNameFilter(item);

    /// <summary>Exposes every name.</summary>
    public static FileNameFilter Accept { get; } = new FileNameFilter(FuncConvert.FromFunc<FileName, bool>(_ => true));

    public FSharpFunc<FileName, bool> Item => item;

    public int Tag => 0;
}
