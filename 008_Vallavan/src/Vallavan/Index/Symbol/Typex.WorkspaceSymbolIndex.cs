/*
 * Helper operations on a WorkspaceSymbolIndex passed in as @this. They compare optional references
 * and object graph nodes, take a node's symbol number or the last part of its qualified name, and
 * load and parse an object's source. The loaders are F# asyncs built with Delay and Bind:
 * LoadSourceFileAsync finds the object's compilation unit file and wraps it in a SourceFileInfo.
 * LoadModuleItemAsync and LookupObjectAsync bind on that result, parse the object with ParseObject
 * and pair it with the file's module id. None of the loaders looks anything up until its async is
 * run.
 */
using System;
using System.Collections.Immutable;
using System.IO;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Index.Symbol;

[AutoOpen]
public static partial class Typex_WorkspaceSymbolIndex
{
    public static bool SameOptionalReference(WorkspaceSymbolIndex @this, FSharpOption<QualifiedObjectReference> a, FSharpOption<QualifiedObjectReference> b)
    {
        // F# None is null, so these patterns match only when both options are Some, and only then
        // is equivalence asked of the index.
        if (a is FSharpOption<QualifiedObjectReference> { Value: var r1 } && b is FSharpOption<QualifiedObjectReference> { Value: var r2 }) {
            return @this.AreEquivalent(r1, r2);
        }
        // Two Nones count as the same, while Some paired with None does not.
        return a is null && b is null;
    }
    /// <summary>
    /// Symbolic nodes match by their symbol number. Syntactic nodes match by
    /// ObjectReferenceEqualityComparer only when strict is false, so two equal syntactic nodes give
    /// false under strict. A symbolic node never matches a syntactic one.
    /// </summary>
    public static bool SameGraphNode(WorkspaceSymbolIndex @this, ObjectGraphNode a, ObjectGraphNode b, bool strict)
    {
        switch (a, b) {
            case (ObjectGraphNode.Symbolic { item: var i1 }, ObjectGraphNode.Symbolic { item: var i2 }):
                return i1 == i2;
            case (ObjectGraphNode.Syntactic { item: var s1 }, ObjectGraphNode.Syntactic { item: var s2 }):
                return !strict && ObjectReferenceEqualityComparer.Instance.Equals(s1, s2);
            default:
                return false;
        }
    }
    public static FSharpValueOption<int> TryGetSymbolIndex(WorkspaceSymbolIndex @this, ObjectGraphNode node)
    {
        // Only symbolic nodes carry a symbol number; syntactic nodes give ValueNone.
        return node is ObjectGraphNode.Symbolic { item: var v } ? FSharpValueOption<int>.NewValueSome(v) : FSharpValueOption<int>.ValueNone;
    }
    public static FSharpValueOption<Identifier> TryGetLastIdentifier(WorkspaceSymbolIndex @this, ObjectGraphNode node)
    {
        FSharpValueOption<QualifiedName> qualified = TryGetQualifiedName(@this, node);
        if (qualified.IsNone) {
            return FSharpValueOption<Identifier>.ValueNone;
        }
        // Takes the final identifier, so for a name A.B.C the result is C; this relies on the
        // qualified name holding at least one identifier.
        var identifiers = qualified.Item.Identifiers;
        return FSharpValueOption<Identifier>.NewValueSome(identifiers[identifiers.Length - 1]);
    }
    public static FSharpValueOption<string> TryGetLastIdentifierName(WorkspaceSymbolIndex @this, ObjectGraphNode node)
    {
        FSharpValueOption<QualifiedName> qualified = TryGetQualifiedName(@this, node);
        if (qualified.IsNone) {
            return FSharpValueOption<string>.ValueNone;
        }
        // Same lookup as TryGetLastIdentifier, but returns only the identifier's Name string.
        var identifiers = qualified.Item.Identifiers;
        return FSharpValueOption<string>.NewValueSome(identifiers[identifiers.Length - 1].Name);
    }
    public static FSharpAsync<ModuleItem<AlObject>> LoadModuleItemAsync(WorkspaceSymbolIndex @this, int symbol)
    {
        // Delay defers the file read and the parse until the async is run, so each run reads the
        // file again.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<ModuleItem<AlObject>>>(_ =>
            ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(LoadSourceFileAsync(@this, symbol),
                FuncConvert.FromFunc<SourceFileInfo, FSharpAsync<ModuleItem<AlObject>>>(source =>
                    ExtraTopLevelOperators.DefaultAsyncBuilder.Return(new ModuleItem<AlObject>(source.ModuleId, ParseObject(@this, symbol, source)))))));
    }
    public static FSharpAsync<SourceFileInfo> LoadSourceFileAsync(WorkspaceSymbolIndex @this, int symbol)
    {
        // The whole compilation unit file of the object, read through the index's file provider
        // when the async runs.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<SourceFileInfo>>(_ =>
        {
            CompilationUnitFile unitFile = @this.compilationUnitFilesByObject[symbol];
            // The accessor is built from the index's FileProvider and the path in the unit file's
            // Filestamp.
            var accessor = new FileProviderFileAccessor(@this.FileProvider, unitFile.Filestamp.Path);
            // Offset 0 and no SymbolRef are given, so the source stands for the whole file rather
            // than a part of it.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(
                new SourceFileInfo(unitFile.Filestamp, Source.NewAccess(accessor), 0, FSharpValueOption<SymbolRef>.ValueNone, unitFile.ModuleId));
        }));
    }
    public static FSharpAsync<ObjectLookupResult> LookupObjectAsync(WorkspaceSymbolIndex @this, int symbol)
    {
        // The object info is read when the async runs; the body and the source come from one read.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<ObjectLookupResult>>(_ =>
            ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(LoadSourceFileAsync(@this, symbol),
                FuncConvert.FromFunc<SourceFileInfo, FSharpAsync<ObjectLookupResult>>(source =>
                    ExtraTopLevelOperators.DefaultAsyncBuilder.Return(new ObjectLookupResult(source.ModuleId, @this.objectInfoBySymbol[symbol],
                        FSharpValueOption<AlObject>.NewValueSome(ParseObject(@this, symbol, source)),
                        FSharpValueOption<SourceFileInfo>.NewValueSome(source)))))));
    }
}
