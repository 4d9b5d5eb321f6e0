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
    /// <summary>
    /// The xmlport node slot of index: each xmlport node entry folded below is re-tagged as the
    /// entry of its kind (table, text or field element, text or field attribute) carrying the
    /// node's declaration span; other entries pass through.
    /// </summary>
    internal sealed class PositionRangeMapper : OptimizedClosures.FSharpFunc<ContainerLevel, Folded<AbstractXmlPortNode, SearchResults>, ImmutableArray<Position>, SearchResults>
    {
        internal static readonly PositionRangeMapper Instance = new PositionRangeMapper();

        public override SearchResults Invoke(ContainerLevel ctx, Folded<AbstractXmlPortNode, SearchResults> acc, ImmutableArray<Position> p)
        {
            (int, int) range = ConcreteActionChangeMapper.GetPositionRange(p);
            return acc.Result.Select(x => x is ObjectIndexSearchResult<SymbolContext>.AbstractXmlPortNodeIndex node ? WithRange(node.item, range) : x);
        }

        static ObjectIndexSearchResult<SymbolContext> WithRange(IAbstractXmlPortSymbolNode<SymbolContext> node, (int, int) range) =>
            node.TableElement is { } table ? ObjectIndexSearchResult<SymbolContext>.NewXmlPortTableElementIndex(table.Value, range)
            : node.TextElement is { } text ? ObjectIndexSearchResult<SymbolContext>.NewXmlPortTextElementIndex(text.Value, range)
            : node.FieldElement is { } field ? ObjectIndexSearchResult<SymbolContext>.NewXmlPortFieldElementIndex(field.Value, range)
            : node.TextAttribute is { } textAttribute ? ObjectIndexSearchResult<SymbolContext>.NewXmlPortTextAttributeIndex(textAttribute.Value, range)
            : ObjectIndexSearchResult<SymbolContext>.NewXmlPortFieldAttributeIndex(node.FieldAttribute.Value, range);
    }

    /// <summary>
    /// The xmlport field attribute slot of index: the attribute's entry (its name, source
    /// expression and position, and the triggers folded from its properties), then one nested
    /// entry per trigger, as AttributeSearchSequence does for text attributes.
    /// </summary>
    internal sealed class IndexSearchFactory : OptimizedClosures.FSharpFunc<ContainerLevel, Identifier, Folded<Expression, SearchResults>, Folded<Property, SearchResults>, Position, SearchResults>
    {
        internal readonly Options options;
        internal readonly FSharpTypeFunc findTriggersWithRanges;

        internal IndexSearchFactory(Options options, FSharpTypeFunc findTriggersWithRanges)
        {
            this.options = options;
            this.findTriggersWithRanges = findTriggersWithRanges;
        }

        public override SearchResults Invoke(ContainerLevel ctx, Identifier name, Folded<Expression, SearchResults> eacc, Folded<Property, SearchResults> pacc, Position epos)
        {
            var triggersWithRanges = CollectTriggerSpans<SymbolContext>(pacc.Result);
            var triggers = ListModule.Map(TriggerNodeExtractor2.SharedInstance, triggersWithRanges);
            yield return ObjectIndexSearchResult<SymbolContext>.NewAbstractXmlPortNodeIndex(new XmlPortFieldAttributeSymbolNode<SymbolContext>(
                FSharpOption<SymbolContext>.Some(options.Context), FSharpList<PropertySymbolNode<SymbolContext>>.Empty, triggers, name, eacc.Source, epos));
            foreach (var trigger in triggersWithRanges)
                yield return ObjectIndexSearchResult<SymbolContext>.NewNestedTriggerIndex(trigger.Item1, trigger.Item2);
        }
    }
}
