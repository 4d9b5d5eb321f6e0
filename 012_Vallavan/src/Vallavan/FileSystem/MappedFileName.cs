using System;
using Microsoft.FSharp.Core;

namespace Vallavan.FileSystem;

/// <summary>
/// Where an outer name lands in a wrapped provider: its root, a name under it (Sub), or nowhere
/// (Void).
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
internal abstract class MappedFileName
{
    internal MappedFileName() { }

    public abstract int Tag { get; }

    public static MappedFileName Root { get; } = new RootCase();
    public static MappedFileName Void { get; } = new VoidCase();
    public static MappedFileName NewSub(FileName item) => new Sub(item);

    public bool IsRoot => Tag == 0;
    public bool IsVoid => Tag == 2;

    internal sealed class RootCase : MappedFileName { public override int Tag => 0; }

    internal sealed class Sub : MappedFileName
    {
        internal readonly FileName item;
        internal Sub(FileName item) { this.item = item; }
        public override int Tag => 1;
    }

    internal sealed class VoidCase : MappedFileName { public override int Tag => 2; }
}
