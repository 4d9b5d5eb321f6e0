using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Index;

/// <summary>
/// The namespace of a graph node's object: unknown when the node is a reference the index did not
/// resolve, global when the object declares none, else the namespace (tag 2, the only case with
/// an item).
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class NamespaceLookupResult<T>
{
    public static class Tags
    {
        public const int Unknown = 0;
        public const int Global = 1;
        public const int Namespace = 2;
    }

    internal NamespaceLookupResult(int tag) { Tag = tag; }

    public int Tag { get; }

    public static NamespaceLookupResult<T> Unknown { get; } = new _Unknown();
    public static NamespaceLookupResult<T> Global { get; } = new _Global();
    public static NamespaceLookupResult<T> NewNamespace(T item) => new Namespace(item);

    public bool IsUnknown => Tag == Tags.Unknown;
    public bool IsGlobal => Tag == Tags.Global;
    public bool IsNamespace => Tag == Tags.Namespace;

    /// <summary>The namespace; only the Namespace case has one.</summary>
    public T Item => ((Namespace)this).item;

    internal sealed class _Unknown : NamespaceLookupResult<T> { internal _Unknown() : base(Tags.Unknown) { } }

    internal sealed class _Global : NamespaceLookupResult<T> { internal _Global() : base(Tags.Global) { } }

    public sealed class Namespace : NamespaceLookupResult<T>
    {
        internal readonly T item;

        internal Namespace(T item) : base(Tags.Namespace) { this.item = item; }
    }
}
