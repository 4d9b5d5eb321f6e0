using System;
using System.Collections;
using System.Collections.Frozen;
using System.Diagnostics;
using App.Comparison;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Graph;

/// <summary>
/// What a translation of the workspace leaves behind besides the graph itself: the node id of each
/// module, object, type, built-in function, declaration and .NET member, the dispatch maps, and the
/// objects whose translation failed. Equality and hashing are structural (WorkspaceIndexHelpers).
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class WorkspaceCodeGraphIndex : IEquatable<WorkspaceCodeGraphIndex>, IStructuralEquatable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FrozenDictionary<Guid, int> guidMap;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FrozenDictionary<int, int> idMap;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FrozenDictionary<int, int> secondaryIdMap;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FrozenDictionary<TypeId, int> typeMap;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal DispatchIndex dispatchIndex;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FrozenDictionary<TypeId, FrozenDictionary<string, int>> typeMemberMap;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FrozenDictionary<int, FrozenDictionary<int, int>> nestedIdMap;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FrozenDictionary<int, FrozenDictionary<string, int>> nestedNameMap;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FrozenDictionary<int, Exception> errorMap;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FrozenDictionary<int, Exception> secondaryErrorMap;

    public WorkspaceCodeGraphIndex(
        FrozenDictionary<Guid, int> moduleIndex,
        FrozenDictionary<int, int> objectIndex,
        FrozenDictionary<int, int> reverseObjectIndex,
        FrozenDictionary<TypeId, int> typeIndex,
        DispatchIndex dispatchIndex,
        FrozenDictionary<TypeId, FrozenDictionary<string, int>> builtInFunctionIndex,
        FrozenDictionary<int, FrozenDictionary<int, int>> declarationIndices,
        FrozenDictionary<int, FrozenDictionary<string, int>> dotNetIndex,
        FrozenDictionary<int, Exception> syntaxTranslationErrors,
        FrozenDictionary<int, Exception> nameResolutionTranslationErrors)
    {
        guidMap = moduleIndex;
        idMap = objectIndex;
        secondaryIdMap = reverseObjectIndex;
        typeMap = typeIndex;
        this.dispatchIndex = dispatchIndex;
        typeMemberMap = builtInFunctionIndex;
        nestedIdMap = declarationIndices;
        nestedNameMap = dotNetIndex;
        errorMap = syntaxTranslationErrors;
        secondaryErrorMap = nameResolutionTranslationErrors;
    }

    /// <summary>Module id to the module's node.</summary>
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public FrozenDictionary<Guid, int> ModuleIndex => guidMap;

    /// <summary>Object symbol to the object's node.</summary>
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FrozenDictionary<int, int> ObjectIndex => idMap;

    /// <summary>Object node back to its object symbol.</summary>
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FrozenDictionary<int, int> ReverseObjectIndex => secondaryIdMap;

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public FrozenDictionary<TypeId, int> TypeIndex => typeMap;

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public DispatchIndex DispatchIndex => dispatchIndex;

    /// <summary>Type to its built-in functions by name, each with its node.</summary>
    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public FrozenDictionary<TypeId, FrozenDictionary<string, int>> BuiltInFunctionIndex => typeMemberMap;

    /// <summary>Object symbol to its declarations by local key, each with its node.</summary>
    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public FrozenDictionary<int, FrozenDictionary<int, int>> DeclarationIndices => nestedIdMap;

    /// <summary>Object symbol (a .NET type) to its members by name, each with its node.</summary>
    [CompilationMapping(SourceConstructFlags.Field, 7)]
    public FrozenDictionary<int, FrozenDictionary<string, int>> DotNetIndex => nestedNameMap;

    [CompilationMapping(SourceConstructFlags.Field, 8)]
    public FrozenDictionary<int, Exception> SyntaxTranslationErrors => errorMap;

    [CompilationMapping(SourceConstructFlags.Field, 9)]
    public FrozenDictionary<int, Exception> NameResolutionTranslationErrors => secondaryErrorMap;

    /// <summary>The objects whose name resolution failed, by object symbol.</summary>
    public FrozenDictionary<int, Exception> ObjectSemanticErrors => secondaryErrorMap;

    /// <summary>The objects whose syntax translation failed, by object symbol (the service facade's name).</summary>
    public FrozenDictionary<int, Exception> ObjectSyntaxErrors => errorMap;

    /// <summary>The built-in function index under the facade's name: data type, then member name, to node.</summary>
    public FrozenDictionary<TypeId, FrozenDictionary<string, int>> BuiltInDeclarations => typeMemberMap;

    /// <summary>The dispatch index under the facade's name.</summary>
    public DispatchIndex Dispatch => dispatchIndex;

    /// <summary>The declaration indices under the facade's name: object symbol, then local key, to node.</summary>
    public FrozenDictionary<int, FrozenDictionary<int, int>> LocalDeclarations => nestedIdMap;

    /// <summary>The object index under the name the insight dump reads it by.</summary>
    public FrozenDictionary<int, int> bwu => idMap;

    /// <summary>The reverse object index under the name the node path helper reads it by.</summary>
    public FrozenDictionary<int, int> bwv => secondaryIdMap;

    public bool Equals(WorkspaceCodeGraphIndex obj) =>
        obj is not null && WorkspaceIndexHelpers.AreWorkspaceIndexesStrictlyEqual(this, obj, null);

    public override bool Equals(object obj) => obj is WorkspaceCodeGraphIndex other && Equals(other);

    public bool Equals(object obj, IEqualityComparer comp) =>
        obj is WorkspaceCodeGraphIndex other && WorkspaceIndexHelpers.AreWorkspaceIndexesEqual(this, other, comp, null);

    public int GetHashCode(IEqualityComparer comp) => WorkspaceIndexHelpers.GetWorkspaceIndexHashCode(comp, this, null);

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
}
