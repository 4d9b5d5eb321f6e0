using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Index;
using Vallavan.Index.Symbol;
using Vallavan.Semantics;
using Vallavan.Syntax.PrismPath;
using Vallavan.Workspace;

namespace Vallavan.Services.WorkspaceQuery {
    public static partial class SourceQuery {
        /// <summary>A declaration whose object the index does not know has no source to read.</summary>
        internal static ObjectSymbolIndexNode throwNoIndexedObject(DeclarationReference declRef, Unit unitVar0) =>
            throw new InvalidOperationException("The declaration " + declRef + " belongs to no indexed object, so it has no source.");

        /// <summary>
        /// The result of a read: the declaration's text and its range in the file, the module, and,
        /// when metadata is asked for, the file offset and the compilation unit that holds the object.
        /// </summary>
        internal static SourceQueryResult sourceReadResult(WorkspaceSymbolIndex symbols, bool includeMetadata, int objectSymbol, SourceFileInfo sourceInfo, string source, (int, int) range) =>
            new SourceQueryResult(
                source,
                includeMetadata ? FSharpOption<int>.Some(sourceInfo.Offset) : null,
                sourceInfo.ModuleId,
                range,
                includeMetadata && symbols.TryAlObject(objectSymbol) is { Value: var found } ? FSharpOption<CompilationUnitInfo>.Some(found.Item1) : null);

        internal sealed partial class LookUpSourceWorkflow {
            /// <summary>
            /// Resolves the path in the index, then reads the object's source (its slice of the file)
            /// whole for an object-level path, or the declaration's span of it. A path that does not
            /// resolve, a runtime node and a declaration without a recorded span are Error results.
            /// </summary>
            public override FSharpAsync<FSharpResult<SourceQueryResult, string>> Invoke(Unit unitVar) {
                FSharpResult<PrismPathLookupResult, string> found = PrismPathIndexLookup.lookupPrismPath(path, symbols, null);
                if (found.IsError)
                    return AsyncPrimitives.MakeAsync(new ReadyResultA(FSharpResult<SourceQueryResult, string>.NewError(found.ErrorValue)));
                if (found.ResultValue is not PrismPathLookupResult.Declaration declaration)
                    return AsyncPrimitives.MakeAsync(new ReadyResultB(FSharpResult<SourceQueryResult, string>.NewError(
                        "The path " + path.ToUriString(false) + " names a runtime node, which has no AL source.")));
                DeclarationReference declRef = declaration.Item;
                if (path.Length == 1) {
                    // The whole object: its source is the object's slice of the file.
                    ObjectSymbolIndexNode objectNode = ResolveObjectNode(symbols, declRef, null);
                    return AsyncPrimitives.MakeAsync(new SourceFileBindStep(symbols, includeMetadata, objectNode,
                        Typex_WorkspaceSymbolIndex.LoadObjectSourceAsync(symbols, objectNode.Symbol)));
                }
                // A member: the range the index keeps for it, which counts from the object's start.
                var objectSymbol = symbols.TryContextFreeObjectSymbol(path.TryObjectReference.Value);
                ObjectSymbolIndexNode owner = objectSymbol.Tag == Ambiguity<int>.Tags.One ? symbols.Object(objectSymbol.Item) : ResolveObjectNode(symbols, declRef, null);
                FSharpOption<Vallavan.Syntax.Identifier> identifier = declRef.TryGetIdentifier;
                FSharpValueOption<(int, int)> declared = FSharpValueOption<(int, int)>.ValueNone;
                if (identifier != null && owner.data.declarationSymbolIds.TryGetValue(identifier.Value.Position.StartIndex, out int symbolId))
                    declared = owner.TryDeclarationRange(symbolId);
                // A local variable or parameter has no span in the index: it is read with its procedure or trigger.
                if (declared.IsNone && declRef.Localize is DeclarationReference.VariableDeclarationReference { Item2.IsLocal: true } or DeclarationReference.ParameterDeclarationReference)
                    return new LookUpSourceWorkflow(new PrismPath(ListModule.Take(path.Length - 1, path.Steps)), symbols, includeMetadata).Invoke(null);
                if (declared.IsNone)
                    return AsyncPrimitives.MakeAsync(new ReadyResultC(FSharpResult<SourceQueryResult, string>.NewError(
                        "The index records no source span for " + path.ToUriString(false) + ".")));
                // The index's stop is the start of the declaration's last character; the read's stop is exclusive.
                return AsyncPrimitives.MakeAsync(new RangeSourceFileBindStep(symbols, includeMetadata, owner, (declared.Value.Item1, declared.Value.Item2 + 1),
                    Typex_WorkspaceSymbolIndex.LoadObjectSourceAsync(symbols, owner.Symbol)));
            }
        }
    }
}
