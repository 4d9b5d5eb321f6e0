/*
 * Models one symbol-document entry as a closed union of three cases: Object wraps a
 * SymbolReferenceObject, Metadata a SymbolMetadata, and InternalsVisibleTo the raw JsonElement.
 * Each case constructor passes its fixed tag to the base, so Tag and the Is properties compare one
 * integer and do no type test. Outside the assembly, cases come only from the static New methods,
 * as the case constructors are internal.
 */
using System;
using System.Text.Json;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.SymbolReference.Parser;

/// <summary>
/// One entry of a symbol reference document as JsonSymbolStructureParser reads it: an object, a
/// piece of app metadata, or an app the document's internals are visible to.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class SymbolStructure
{
    /// <summary>
    /// The tag constants: 0 is Object, 1 is Metadata and 2 is InternalsVisibleTo.
    /// </summary>
    public static class Tags
    {
        public const int Object = 0;
        public const int Metadata = 1;
        public const int InternalsVisibleTo = 2;
    }

    /// <summary>
    /// Set once by the base constructor and never changed, so each case's tag always matches the
    /// constant its constructor passes.
    /// </summary>
    internal readonly int _tag;

    /// <summary>
    /// Internal, so no type outside this assembly can add a case to the union.
    /// </summary>
    internal SymbolStructure(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    public static SymbolStructure NewObject(SymbolReferenceObject item) => new Object(item);

    public static SymbolStructure NewMetadata(SymbolMetadata item) => new Metadata(item);

    public static SymbolStructure NewInternalsVisibleTo(JsonElement item) => new InternalsVisibleTo(item);

    public bool IsObject => _tag == Tags.Object;

    public bool IsMetadata => _tag == Tags.Metadata;

    public bool IsInternalsVisibleTo => _tag == Tags.InternalsVisibleTo;

    /// <summary>A reference to the object by type and name; none for other entries and for objects read without a name reference.</summary>
    public FSharpValueOption<ObjectReference> TryObjectReference =>
        this is Object o && o.item.NameReference.IsValueSome
            ? FSharpValueOption<ObjectReference>.NewValueSome(new ObjectReference(o.item.ObjectType, o.item.NameReference.Item))
            : FSharpValueOption<ObjectReference>.ValueNone;

    [Serializable]
    public sealed class Object : SymbolStructure
    {
        internal readonly SymbolReferenceObject item;

        internal Object(SymbolReferenceObject item) : base(Tags.Object)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public SymbolReferenceObject Item => item;
    }

    [Serializable]
    public sealed class Metadata : SymbolStructure
    {
        internal readonly SymbolMetadata item;

        internal Metadata(SymbolMetadata item) : base(Tags.Metadata)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public SymbolMetadata Item => item;
    }

    [Serializable]
    public sealed class InternalsVisibleTo : SymbolStructure
    {
        /// <summary>
        /// The element is kept as read from the document, with no parsing into syntax.
        /// </summary>
        internal readonly JsonElement item;

        internal InternalsVisibleTo(JsonElement item) : base(Tags.InternalsVisibleTo)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public JsonElement Item => item;
    }
}
