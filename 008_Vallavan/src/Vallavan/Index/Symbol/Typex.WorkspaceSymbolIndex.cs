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
        if (a is FSharpOption<QualifiedObjectReference> { Value: var r1 } && b is FSharpOption<QualifiedObjectReference> { Value: var r2 }) {
            return @this.AreEquivalent(r1, r2);
        }
        // An F# None option is null, so two Nones count as the same and a None never matches a
        // Some.
        return a is null && b is null;
    }
    public static bool SameGraphNode(WorkspaceSymbolIndex @this, ObjectGraphNode a, ObjectGraphNode b, bool strict)
    {
        switch (a, b) {
            // Only two nodes of the same kind can match. A symbolic node never equals a syntactic
            // one.
            case (ObjectGraphNode.Symbolic { item: var i1 }, ObjectGraphNode.Symbolic { item: var i2 }):
                return i1 == i2;
            case (ObjectGraphNode.Syntactic { item: var s1 }, ObjectGraphNode.Syntactic { item: var s2 }):
                // Syntactic nodes match only in non-strict mode. Strict comparison accepts nothing
                // but equal symbol ids.
                return !strict && ObjectReferenceEqualityComparer.Instance.Equals(s1, s2);
            default:
                return false;
        }
    }
    public static FSharpValueOption<int> TryGetSymbolIndex(WorkspaceSymbolIndex @this, ObjectGraphNode node)
    {
        return node is ObjectGraphNode.Symbolic { item: var v } ? FSharpValueOption<int>.NewValueSome(v) : FSharpValueOption<int>.ValueNone;
    }
    public static FSharpValueOption<Identifier> TryGetLastIdentifier(WorkspaceSymbolIndex @this, ObjectGraphNode node)
    {
        FSharpValueOption<QualifiedName> qualified = TryGetQualifiedName(@this, node);
        if (qualified.IsNone) {
            return FSharpValueOption<Identifier>.ValueNone;
        }
        var identifiers = qualified.Item.Identifiers;
        // The last identifier is the unqualified name, so for A.B.C this is C.
        return FSharpValueOption<Identifier>.NewValueSome(identifiers[identifiers.Length - 1]);
    }
    public static FSharpValueOption<string> TryGetLastIdentifierName(WorkspaceSymbolIndex @this, ObjectGraphNode node)
    {
        FSharpValueOption<QualifiedName> qualified = TryGetQualifiedName(@this, node);
        if (qualified.IsNone) {
            return FSharpValueOption<string>.ValueNone;
        }
        var identifiers = qualified.Item.Identifiers;
        return FSharpValueOption<string>.NewValueSome(identifiers[identifiers.Length - 1].Name);
    }
    public static FSharpAsync<ModuleItem<AlObject>> LoadModuleItemAsync(WorkspaceSymbolIndex @this, int symbol)
    {
        // Delay defers every lookup and the file read until the async is run, so each run reads
        // the maps and the file again.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<ModuleItem<AlObject>>>(_ => Start()));
        FSharpAsync<ModuleItem<AlObject>> Start() {
            // The module id from the qualified reference selects both the artifact and the file
            // provider, so all three must agree on the module.
            QualifiedObjectReference qualifiedObjectReference = @this.GetQualifiedReference(symbol).Value;
            var moduleId = qualifiedObjectReference.SourceModuleId;
            ArtifactInfo artifactInfo = @this._artifacts[moduleId];
            AlObjectInfo objectInfo = @this._objectMap[symbol];
            IFileProvider fileProvider = @this._fileProviders[moduleId];
            FSharpAsync<string> computation = fileProvider.ProvideFileAsync(artifactInfo.AbsolutePath);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(computation, FuncConvert.FromFunc<string, FSharpAsync<ModuleItem<AlObject>>>(OnContent));
            FSharpAsync<ModuleItem<AlObject>> OnContent(string content) {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(BuildItem());
                ModuleItem<AlObject> BuildItem() {
                    using WorkspaceSymbolIndex.WorkspaceASTScanner workspaceASTScanner = @this.CreateScannerCore(content, artifactInfo.ArtifactId, moduleId, @this.SymbolPool, @this.ObjectGraphNodeFactory, false);
                    // A null scan result is reported as FileNotFoundException carrying the
                    // symbol's display text.
                    AlProgram alProgram = workspaceASTScanner.Scan(objectInfo.CommitedRange) ?? throw new FileNotFoundException(@this.GetDisplayText(symbol));
                    ObjectReference reference = objectInfo.ObjectReference;
                    AlObject object_ = alProgram.ObjectMap[reference];
                    return new ModuleItem<AlObject>(moduleId, reference, object_);
                }
            }
        }
    }
    public static FSharpAsync<SourceFileInfo> LoadSourceFileAsync(WorkspaceSymbolIndex @this, int symbol)
    {
        // Delay defers the map lookups and the file read until the async is run, so nothing is
        // read when this method is called.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<SourceFileInfo>>(_ => Start()));
        FSharpAsync<SourceFileInfo> Start() {
            AlObjectInfo objectInfo = @this._objectMap[symbol];
            ArtifactInfo artifactInfo = @this._artifacts[objectInfo.SourceModuleId];
            IFileProvider fileProvider = @this._fileProviders[artifactInfo.SourceModuleId];
            FSharpAsync<string> computation = fileProvider.ProvideFileAsync(artifactInfo.AbsolutePath);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(computation, FuncConvert.FromFunc<string, FSharpAsync<SourceFileInfo>>(OnContent));
            FSharpAsync<SourceFileInfo> OnContent(string content) {
                // The first argument is the average characters per line. For example, 1200
                // characters over 40 lines gives 30.0. A line count of zero or less is clamped to
                // 1, so it yields the whole length and never divides by zero.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(new SourceFileInfo(content.Length / Math.Max(artifactInfo.SourceModuleLines, 1d), content.Length, @this.SymbolPool, @this.ObjectGraphNodeFactory, fileProvider) {
                    OwningModuleId = artifactInfo.SourceModuleId,
                    FileName = artifactInfo.AbsolutePath
                });
            }
        }
    }
    public static FSharpAsync<ObjectLookupResult> LookupObjectAsync(WorkspaceSymbolIndex @this, int symbol)
    {
        // Delay defers all work until the async is run. The compilation unit comes from whatever
        // epoch is current at that moment.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<ObjectLookupResult>>(_ => Start()));
        FSharpAsync<ObjectLookupResult> Start() {
            ArtifactInfo artifactInfo;
            Guid moduleId;
            FSharpValueOption<QualifiedObjectReference> value = @this._reverseRefMap[symbol];
            if (value.IsNone) {
                artifactInfo = null;
                moduleId = Guid.Empty;
            } else {
                var sourceModuleId = value.Value.SourceModuleId;
                artifactInfo = @this._artifacts[sourceModuleId];
                moduleId = sourceModuleId;
            }
            // The compilation unit is picked with the artifact's path inside the current epoch of
            // this workspace.
            CompilationUnitInfo compilationUnit = @this._cUnits[(StageKey)@this._epochManager[@this.WorkspaceName].CurrentEpoch][artifactInfo.CompilationUnitPath];
            AlObjectInfo objectInfo = @this._objectMap[symbol];
            // The compilation unit and object info are read before the source file loads, so the
            // result pairs them with that load.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(LoadSourceFileAsync(@this, symbol), FuncConvert.FromFunc<SourceFileInfo, FSharpAsync<ObjectLookupResult>>(OnSourceFile));
            FSharpAsync<ObjectLookupResult> OnSourceFile(SourceFileInfo sourceFile) {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(new ObjectLookupResult(moduleId, symbol, sourceFile, compilationUnit, objectInfo));
            }
        }
    }
}
