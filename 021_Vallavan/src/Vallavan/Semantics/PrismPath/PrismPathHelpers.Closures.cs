using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Syntax;

namespace Vallavan.Semantics.PrismPath;

using Found = FSharpValueOption<NodePath>;
using CodeAcc = Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, FSharpValueOption<NodePath>>;

/// <summary>
/// The final stages of the curried local-key lookups whose first stages are FieldsAndKeysFolder,
/// qf and PageGroupPageActions: each keeps the first path found, in the order its comments give.
/// </summary>
public static partial class PrismPathHelpers
{
    static Found firstOf(Found found, Found next) => found.IsSome ? found : next;

    /// <summary>A table's properties, then its fields, keys, field groups, then its code.</summary>
    [Serializable]
    internal sealed class vl : FSharpFunc<CodeAcc, Found>
    {
        public FieldsAndKeysFolder parent;
        public NodePath ctx;
        public Folded<Property, Found> pacc;
        public Folded<Fields, Found> facc;
        public Folded<Keys, Found> kacc;
        public FSharpOption<Folded<FieldGroups, Found>> gacc;

        internal vl(FieldsAndKeysFolder parent, NodePath ctx, Folded<Property, Found> pacc, Folded<Fields, Found> facc, Folded<Keys, Found> kacc, FSharpOption<Folded<FieldGroups, Found>> gacc)
        {
            this.parent = parent;
            this.ctx = ctx;
            this.pacc = pacc;
            this.facc = facc;
            this.kacc = kacc;
            this.gacc = gacc;
        }

        public override Found Invoke(CodeAcc cacc) =>
            firstOf(orElse(firstOf(firstOf(pacc.Result, facc.Result), kacc.Result), gacc), cacc.Result);
    }

    /// <summary>
    /// A page extension's folded parts until its keyword identifier and positions arrive:
    /// properties, then layout, then actions, then code (as qe does for a page).
    /// </summary>
    [Serializable]
    internal sealed class qg : OptimizedClosures.FSharpFunc<Identifier, ImmutableArray<Position>, Found>
    {
        public qf parent;
        public NodePath ctx;
        public Folded<Property, Found> pacc;
        public FSharpOption<Folded<PageExtensionLayout, Found>> pelacc;
        public FSharpOption<Folded<PageExtensionActions, Found>> peaacc;
        public CodeAcc cacc;

        internal qg(qf parent, NodePath ctx, Folded<Property, Found> pacc, FSharpOption<Folded<PageExtensionLayout, Found>> pelacc, FSharpOption<Folded<PageExtensionActions, Found>> peaacc, CodeAcc cacc)
        {
            this.parent = parent;
            this.ctx = ctx;
            this.pacc = pacc;
            this.pelacc = pelacc;
            this.peaacc = peaacc;
            this.cacc = cacc;
        }

        public override Found Invoke(Identifier keywordId, ImmutableArray<Position> p) =>
            firstOf(orElse(orElse(pacc.Result, pelacc), peaacc), cacc.Result);
    }

    /// <summary>The rest stage of PageGroupPageActions: the group's identifier, properties, controls, then actions.</summary>
    [Serializable]
    internal sealed class PageGroupPageActionsRest : FSharpFunc<Folded<PageAction, Found>, Found>
    {
        public int localKey;
        public PageGroupPageActions parent;
        public NodePath ctx;
        public PageGroupKind kind;
        public Identifier id;
        public Folded<Property, Found> pacc;
        public Folded<PageControl, Found> pcacc;

        internal PageGroupPageActionsRest(int localKey, PageGroupPageActions parent, NodePath ctx, PageGroupKind kind, Identifier id, Folded<Property, Found> pacc, Folded<PageControl, Found> pcacc)
        {
            this.localKey = localKey;
            this.parent = parent;
            this.ctx = ctx;
            this.kind = kind;
            this.id = id;
            this.pacc = pacc;
            this.pcacc = pcacc;
        }

        public override Found Invoke(Folded<PageAction, Found> paacc) =>
            firstOf(firstOf(firstOf(TestId(localKey, id, ctx), pacc.Result), pcacc.Result), paacc.Result);
    }

    internal sealed partial class IdentifierResolveFolder
    {
        public int localKey;

        internal IdentifierResolveFolder(int localKey) => this.localKey = localKey;
    }
}
