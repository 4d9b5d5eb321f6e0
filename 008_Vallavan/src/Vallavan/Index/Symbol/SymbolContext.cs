/*
 * Models the context a symbol node was indexed in as an F# union with a single Object case, which
 * wraps the qualified reference of the declaring object. The base constructor is internal, so
 * NewObject is the way to build one, and Tag and IsObject are constant because no other case
 * exists. Equality and hashing look only at the wrapped reference, so two contexts built for the
 * same object compare equal.
 */
using System;
using Microsoft.FSharp.Core;
using Vallavan.Workspace;

namespace Vallavan.Index.Symbol;

/// <summary>The context a symbol node was indexed in: the object that declares it.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class SymbolContext : IEquatable<SymbolContext>
{
    public static class Tags
    {
        public const int Object = 0;
    }

    internal SymbolContext()
    {
    }

    public int Tag => Tags.Object;

    public static SymbolContext NewObject(QualifiedObjectReference qualifiedObjectRef) => new Object(qualifiedObjectRef);

    public bool IsObject => true;

    /// <summary>The object the symbol belongs to (the one case's field, read on the union).</summary>
    public QualifiedObjectReference QualifiedObjectRef => ((Object)this).qualifiedObjectRef;

    [Serializable]
    public sealed class Object : SymbolContext
    {
        internal readonly QualifiedObjectReference qualifiedObjectRef;

        internal Object(QualifiedObjectReference qualifiedObjectRef) => this.qualifiedObjectRef = qualifiedObjectRef;

    }

    public bool Equals(SymbolContext other) =>
        other is Object o && this is Object t && Equals(t.qualifiedObjectRef, o.qualifiedObjectRef);

    public override bool Equals(object obj) => Equals(obj as SymbolContext);

    /// <summary>
    /// A null reference hashes to 0, which agrees with Equals: the static object.Equals treats two
    /// null references as equal.
    /// </summary>
    public override int GetHashCode() => this is Object t ? t.qualifiedObjectRef?.GetHashCode() ?? 0 : 0;

    public override string ToString() => this is Object t ? $"Object {t.qualifiedObjectRef}" : "";
}
