using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Syntax;
using SearchResults = System.Collections.Generic.IEnumerable<Vallavan.Index.Symbol.ObjectIndexSearchResult<Vallavan.Index.Symbol.SymbolContext>>;

namespace Vallavan.Index.Symbol;

public static partial class ObjectSymbolIndexer
{
    /// <summary>The property nodes among folded results, in order.</summary>
    internal static FSharpList<PropertySymbolNode<SymbolContext>> FoldedProperties(SearchResults results) =>
        ListModule.OfSeq(results.OfType<ObjectIndexSearchResult<SymbolContext>.PropertyIndex>().Select(static p => p.item1));

    /// <summary>The page action slot of index: the action's entry and its nested triggers (PageRealActionSequence).</summary>
    internal sealed class IdentifierPropertySearchFunction : OptimizedClosures.FSharpFunc<ContainerLevel, Identifier, Folded<Property, SearchResults>, SearchResults>
    {
        internal readonly Options options;
        internal readonly FSharpTypeFunc findTriggersWithRanges;

        internal IdentifierPropertySearchFunction(Options options, FSharpTypeFunc findTriggersWithRanges)
        {
            this.options = options;
            this.findTriggersWithRanges = findTriggersWithRanges;
        }

        public override SearchResults Invoke(ContainerLevel ctx, Identifier actionId, Folded<Property, SearchResults> pacc) =>
            new PageRealActionSequence(options, findTriggersWithRanges, actionId, pacc, null, null, 0, null);
    }

    /// <summary>The control modify-change slot of index: the concrete control change and its nested triggers (findControlChanges).</summary>
    internal sealed class ControlAddChangeSearch : OptimizedClosures.FSharpFunc<ContainerLevel, Folded<Identifier, SearchResults>, Folded<Property, SearchResults>, SearchResults>
    {
        internal readonly Options options;
        internal readonly FSharpTypeFunc findTriggersWithRanges;

        internal ControlAddChangeSearch(Options options, FSharpTypeFunc findTriggersWithRanges)
        {
            this.options = options;
            this.findTriggersWithRanges = findTriggersWithRanges;
        }

        public override SearchResults Invoke(ContainerLevel ctx, Folded<Identifier, SearchResults> idacc, Folded<Property, SearchResults> pacc) =>
            findControlChanges(options, findTriggersWithRanges, ctx, idacc, pacc);
    }

    /// <summary>
    /// The data item modify-change slot of index: the concrete data item change (the data item it
    /// modifies, with the triggers folded from its properties), then one nested entry per trigger.
    /// </summary>
    internal sealed class DataSetChangeSearch : OptimizedClosures.FSharpFunc<ContainerLevel, Folded<Identifier, SearchResults>, Folded<Property, SearchResults>, SearchResults>
    {
        internal readonly Options options;
        internal readonly FSharpTypeFunc findTriggersWithRanges;

        internal DataSetChangeSearch(Options options, FSharpTypeFunc findTriggersWithRanges)
        {
            this.options = options;
            this.findTriggersWithRanges = findTriggersWithRanges;
        }

        public override SearchResults Invoke(ContainerLevel ctx, Folded<Identifier, SearchResults> idacc, Folded<Property, SearchResults> pacc)
        {
            var triggersWithRanges = CollectTriggerSpans<SymbolContext>(pacc.Result);
            yield return ObjectIndexSearchResult<SymbolContext>.NewConcreteModifyReportDataItemIndex(new ModifyReportDataItemSymbolNode<SymbolContext>(
                FSharpOption<SymbolContext>.Some(options.Context), idacc.Source, FSharpList<PropertySymbolNode<SymbolContext>>.Empty,
                ListModule.OfSeq(triggersWithRanges.Select(static t => t.Item1))));
            foreach (var trigger in triggersWithRanges)
                yield return ObjectIndexSearchResult<SymbolContext>.NewNestedTriggerIndex(trigger.Item1, trigger.Item2);
        }
    }

    /// <summary>The report layout slot of index: the layout's entry with the properties folded below it.</summary>
    internal sealed class ReportLayoutResultFunc : OptimizedClosures.FSharpFunc<ContainerLevel, Identifier, Folded<Property, SearchResults>, SearchResults>
    {
        internal readonly Options options;

        internal ReportLayoutResultFunc(Options options) => this.options = options;

        public override SearchResults Invoke(ContainerLevel ctx, Identifier name, Folded<Property, SearchResults> pacc)
        {
            yield return ObjectIndexSearchResult<SymbolContext>.NewReportLayoutIndex(new ReportLayoutSymbolNode<SymbolContext>(
                FSharpOption<SymbolContext>.Some(options.Context), name, FoldedProperties(pacc.Result)));
        }
    }

    /// <summary>
    /// The .NET type declaration slot of index: the type's entry (its name, the assembly that
    /// declares it, found in the identifier lookup, its type expression, alias and properties) with
    /// the declaration span.
    /// </summary>
    internal sealed class ContainerIndexFactory : OptimizedClosures.FSharpFunc<ContainerLevel, Identifier, Expression, FSharpOption<Identifier>, Folded<Property, SearchResults>, FSharpFunc<ImmutableArray<Position>, SearchResults>>
    {
        internal readonly Options options;
        internal readonly Dictionary<Identifier, Identifier> identifierLookup;

        internal ContainerIndexFactory(Options options, Dictionary<Identifier, Identifier> identifierLookup)
        {
            this.options = options;
            this.identifierLookup = identifierLookup;
        }

        public override FSharpFunc<ImmutableArray<Position>, SearchResults> Invoke(ContainerLevel ctx, Identifier name, Expression typeExpression, FSharpOption<Identifier> alias, Folded<Property, SearchResults> pacc)
        {
            var node = new DotNetTypeSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), name, FoldedProperties(pacc.Result), identifierLookup[name], typeExpression, alias);
            return FSharpFunc<ImmutableArray<Position>, SearchResults>.FromConverter(p =>
                new[] { ObjectIndexSearchResult<SymbolContext>.NewDotNetTypeIndex(node, GetPositionsSpan(name, p)) });
        }
    }

    /// <summary>
    /// Fills the identifier lookup of a .NET object: each type declaration's identifier maps to
    /// the identifier of the assembly that declares it.
    /// </summary>
    internal static void listConversion(Dictionary<Identifier, Identifier> identifierLookup, AlObject sourceObject, Unit unitVar)
    {
        if (sourceObject is AlObject.DotNet dotNet)
            AddAssemblies(identifierLookup, dotNet.Item2.Item2);
    }

    static void AddAssemblies(Dictionary<Identifier, Identifier> identifierLookup, DotNetAssembly assemblies)
    {
        switch (assemblies)
        {
            case DotNetAssembly.DotNetAssemblySequence sequence:
                AddAssemblies(identifierLookup, sequence.item1);
                AddAssemblies(identifierLookup, sequence.item2);
                break;
            case DotNetAssembly._DotNetAssembly assembly:
                AddTypes(identifierLookup, assembly.item1, assembly.item3);
                break;
        }
    }

    static void AddTypes(Dictionary<Identifier, Identifier> identifierLookup, Identifier assembly, DotNetTypeDeclaration types)
    {
        switch (types)
        {
            case DotNetTypeDeclaration.DotNetTypeDeclarationSequence sequence:
                AddTypes(identifierLookup, assembly, sequence.item1);
                AddTypes(identifierLookup, assembly, sequence.item2);
                break;
            case DotNetTypeDeclaration._DotNetTypeDeclaration type:
                identifierLookup[type.item1] = assembly;
                break;
        }
    }

    /// <summary>
    /// The last step of index, over every result: concrete entries that no enclosing element gave
    /// a declaration span (page controls, actions, control, action and data item changes) get the
    /// span of their identifier; the others pass unchanged.
    /// </summary>
    internal sealed class ObjectResultMapper : FSharpFunc<ObjectIndexSearchResult<SymbolContext>, ObjectIndexSearchResult<SymbolContext>>
    {
        internal static readonly ObjectResultMapper Instance = new ObjectResultMapper();

        public override ObjectIndexSearchResult<SymbolContext> Invoke(ObjectIndexSearchResult<SymbolContext> x) =>
            x switch
            {
                ObjectIndexSearchResult<SymbolContext>.ConcretePageControlIndex c => ObjectIndexSearchResult<SymbolContext>.NewPageControlIndex(c.item, GetAidSpan(c.item.Identifier)),
                ObjectIndexSearchResult<SymbolContext>.ConcreteModifyControlIndex c => ObjectIndexSearchResult<SymbolContext>.NewModifyControlIndex(c.item, GetAidSpan(c.item.Identifier)),
                ObjectIndexSearchResult<SymbolContext>.ConcretePageActionIndex c => ObjectIndexSearchResult<SymbolContext>.NewPageActionIndex(c.item, GetAidSpan(c.item.Identifier)),
                ObjectIndexSearchResult<SymbolContext>.ConcreteModifyActionIndex c => ObjectIndexSearchResult<SymbolContext>.NewModifyActionIndex(c.item, GetAidSpan(c.item.Identifier)),
                ObjectIndexSearchResult<SymbolContext>.ConcreteModifyReportDataItemIndex c => ObjectIndexSearchResult<SymbolContext>.NewModifyReportDataItemIndex(c.item, GetAidSpan(c.item.Identifier)),
                _ => x,
            };
    }
}
