using System;
using System.Diagnostics;
using System.Text.Json;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.SymbolReference.Parser;

/// <summary>
/// An object of a symbol reference document, not yet turned into syntax: its namespace, its type,
/// a reference to it by name (when the options ask for one) and its JSON element.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class SymbolReferenceObject
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpValueOption<NamespaceName> @namespace;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly ObjectType objectType;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpValueOption<Reference> nameReference;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly JsonElement element;

    public SymbolReferenceObject(FSharpValueOption<NamespaceName> @namespace, ObjectType objectType, FSharpValueOption<Reference> nameReference, JsonElement element)
    {
        this.@namespace = @namespace;
        this.objectType = objectType;
        this.nameReference = nameReference;
        this.element = element;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public FSharpValueOption<NamespaceName> Namespace => @namespace;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public ObjectType ObjectType => objectType;

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpValueOption<Reference> NameReference => nameReference;

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public JsonElement Element => element;
}
