using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Folder;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;
using Vallavan.Syntax.PrismPath;
using PrismStep = Vallavan.Syntax.PrismPath.PrismPath;

namespace Vallavan.Semantics.PrismPath;

public static partial class PrismPathResolution
{
    /// <summary>
    /// Calls f with the path of every node of the object that has one (declarations, properties,
    /// controls, actions, data items, ...), in the order the fold reaches them. Code bodies are not
    /// walked: no path step lies inside them.
    /// </summary>
    internal static void iterNodePath(FSharpList<SystemField> systemFields, FSharpFunc<NodePath, Unit> f, AlObject alObject, Guid moduleId, int objectSymbol)
    {
        var options = new NodePathContextBuilder.NodePathContextBuilderOptions(false, false, false, false, null, FSharpOption<FSharpFunc<NodePath, Unit>>.Some(f));
        NodePath top = NodePath.NewTop(new ObjectMetadataStep(moduleId, objectSymbol));
        Folder.Folder.fold(alObject, top, NodePathContextBuilder.enm(options), RecursionControlModule.NoAl, systemFields, (Unit)null, SuperCombiner.ContextUnitCombiners(top));
    }

    /// <summary>The prism path of a node: the steps of every step of its path, from the object down.</summary>
    internal static PrismStep nodePathToPrismPath(NodePath nodePath, QNaming qnaming, WorkspaceSymbolIndex symbols)
    {
        var subpaths = new List<NodePath>();
        for (FSharpValueOption<NodePath> p = FSharpValueOption<NodePath>.NewValueSome(nodePath); p.IsSome; p = p.Value.TryUp)
            subpaths.Add(p.Value);
        subpaths.Reverse();
        return new PrismStep(ListModule.OfSeq(subpaths.SelectMany(subpath => new SubpathStepSequence(nodePath, qnaming, symbols, subpath, null, 0, default))));
    }

    /// <summary>
    /// Whether the candidate's path, made local to its object and without its first overload (as
    /// PathMatchesTarget compares), is the target; names may differ in case (AL names ignore case).
    /// </summary>
    internal static bool prismPathsEqual(PrismStep targetPath, PrismStep candidate)
    {
        if (PathMatchesTarget(targetPath, candidate))
            return true;
        PrismStep local = PrismPathModule.withoutFirstOverload(candidate.Localize);
        return string.Equals(targetPath.ToUriString(false), local.ToUriString(false), StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>Parses the URI (syntax errors become SyntaxError), then resolves it as ResolvePrismBody does.</summary>
    [Serializable]
    internal sealed class ResolveUriComputation : FSharpFunc<Unit, FSharpAsync<FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>>>
    {
        public Uri link;
        public WorkspaceSymbolIndex symbols;

        internal ResolveUriComputation(Uri link, WorkspaceSymbolIndex symbols)
        {
            this.link = link;
            this.symbols = symbols;
        }

        public override FSharpAsync<FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>> Invoke(Unit unitVar)
        {
            PrismStep path;
            try { path = PrismPathModule.parseUri(link, false); }
            catch (PrismPathParseException e) { return AsyncPrimitives.MakeAsync(new ReturnValidationError(FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>.NewError(PrismPathResolutionError.NewSyntaxError(e)))); }
            return new ResolvePrismBody(path, symbols).Invoke(unitVar);
        }
    }

    /// <summary>As ResolveUriComputation, from the link's text.</summary>
    [Serializable]
    internal sealed class ResolveStringComputation : FSharpFunc<Unit, FSharpAsync<FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>>>
    {
        public string link;
        public WorkspaceSymbolIndex symbols;

        internal ResolveStringComputation(string link, WorkspaceSymbolIndex symbols)
        {
            this.link = link;
            this.symbols = symbols;
        }

        public override FSharpAsync<FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>> Invoke(Unit unitVar)
        {
            PrismStep path;
            try { path = PrismPathModule.parseUriString(link, false); }
            catch (PrismPathParseException e) { return AsyncPrimitives.MakeAsync(new ReturnValidationError(FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>.NewError(PrismPathResolutionError.NewSyntaxError(e)))); }
            return new ResolvePrismBody(path, symbols).Invoke(unitVar);
        }
    }

    /// <summary>Completes with the given (error) result.</summary>
    [Serializable]
    internal sealed class ReturnValidationError : FSharpFunc<AsyncActivation<FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>>, AsyncReturn>
    {
        public FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError> value;

        internal ReturnValidationError(FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError> value) => this.value = value;

        public override AsyncReturn Invoke(AsyncActivation<FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>> ctxt) =>
            AsyncActivation<FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>>.Success(ctxt, value);
    }

    /// <summary>Completes with the result of resolving the local path.</summary>
    [Serializable]
    internal sealed class ReturnResolvedLocalPath : FSharpFunc<AsyncActivation<FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>>, AsyncReturn>
    {
        public FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError> value;

        internal ReturnResolvedLocalPath(FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError> value) => this.value = value;

        public override AsyncReturn Invoke(AsyncActivation<FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>> ctxt) =>
            AsyncActivation<FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>>.Success(ctxt, value);
    }
}
