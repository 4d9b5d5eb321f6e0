using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Syntax;
using SearchResults = System.Collections.Generic.IEnumerable<Vallavan.Index.Symbol.ObjectIndexSearchResult<Vallavan.Index.Symbol.SymbolContext>>;

namespace Vallavan.Index.Symbol;

public static partial class ObjectSymbolIndexer
{
    /// <summary>
    /// The property slots of index's PropertyCombiners: whatever the property's value (text, enum
    /// literal, number, flag, object reference, table relation, calc formula...), the property is
    /// indexed as itself through CreatePropertyIndexSearch (its key, node and span, at the accepted
    /// container levels); the folded value adds nothing, as in PermissionIndexDispatcher and
    /// ExpressionSearchClosure.
    /// </summary>
    internal abstract class PropertyValueIndexClosure<V> : OptimizedClosures.FSharpFunc<ContainerLevel, Property, Identifier, V, ImmutableArray<Position>, SearchResults>
    {
        internal readonly Options options;

        internal PropertyValueIndexClosure(Options options) => this.options = options;

        public override SearchResults Invoke(ContainerLevel ctx, Property node, Identifier k, V value, ImmutableArray<Position> p) =>
            CreatePropertyIndexSearch(options, ctx, node, k, p);
    }

    /// <summary>A property without a value (the property-variable filter of index).</summary>
    internal sealed class PropertyIndexSearchFunction : OptimizedClosures.FSharpFunc<ContainerLevel, Property, Identifier, ImmutableArray<Position>, SearchResults>
    {
        internal readonly Options options;

        internal PropertyIndexSearchFunction(Options options) => this.options = options;

        public override SearchResults Invoke(ContainerLevel ctx, Property node, Identifier k, ImmutableArray<Position> p) =>
            CreatePropertyIndexSearch(options, ctx, node, k, p);
    }

    /// <summary>A text-valued property.</summary>
    internal sealed class MethodIndexDispatcher(Options options) : PropertyValueIndexClosure<string>(options);

    /// <summary>An enum-literal property (FieldClass and the like).</summary>
    internal sealed class FieldClassIndexDispatcher(Options options) : PropertyValueIndexClosure<string>(options);

    /// <summary>A property holding a list of enum literals.</summary>
    internal sealed class DefaultIndexDispatcher(Options options) : PropertyValueIndexClosure<FSharpList<string>>(options);

    /// <summary>An option-values property.</summary>
    internal sealed class OptionMembersIndexDispatcher(Options options) : PropertyValueIndexClosure<Folded<FSharpList<FSharpOption<Identifier>>, SearchResults>>(options);

    /// <summary>A whole-number property.</summary>
    internal sealed class IntegerIndexDispatcher(Options options) : PropertyValueIndexClosure<int>(options);

    /// <summary>A boolean property.</summary>
    internal sealed class PropertyBoolSearch(Options options) : PropertyValueIndexClosure<bool>(options);

    /// <summary>A property naming one object.</summary>
    internal sealed class PropertyObjectReferenceSearch(Options options) : PropertyValueIndexClosure<ObjectReference>(options);

    /// <summary>A TableRelation property.</summary>
    internal sealed class TableRelationIndexDispatcher(Options options) : PropertyValueIndexClosure<Folded<FSharpList<TableRelation>, SearchResults>>(options);

    /// <summary>A CalcFormula property.</summary>
    internal sealed class CalcFormulaIndexDispatcher(Options options) : PropertyValueIndexClosure<Folded<CalcFormula, SearchResults>>(options);

    /// <summary>A label property (text and its attributes); the positions come in the last call.</summary>
    internal sealed class AttributesClosureFactory : OptimizedClosures.FSharpFunc<ContainerLevel, Property, Identifier, string, FSharpOption<LabelAttributes>, FSharpFunc<ImmutableArray<Position>, SearchResults>>
    {
        internal readonly Options options;

        internal AttributesClosureFactory(Options options) => this.options = options;

        public override FSharpFunc<ImmutableArray<Position>, SearchResults> Invoke(ContainerLevel ctx, Property node, Identifier k, string text, FSharpOption<LabelAttributes> attributes)
        {
            Options captured = options;
            return FSharpFunc<ImmutableArray<Position>, SearchResults>.FromConverter(p => CreatePropertyIndexSearch(captured, ctx, node, k, p));
        }
    }

    /// <summary>A literal-or-enum-literal property (an expression and its position); the positions come in the last call.</summary>
    internal sealed class PositionClosureFactory : OptimizedClosures.FSharpFunc<ContainerLevel, Property, Identifier, Folded<Expression, SearchResults>, Position, FSharpFunc<ImmutableArray<Position>, SearchResults>>
    {
        internal readonly Options options;

        internal PositionClosureFactory(Options options) => this.options = options;

        public override FSharpFunc<ImmutableArray<Position>, SearchResults> Invoke(ContainerLevel ctx, Property node, Identifier k, Folded<Expression, SearchResults> eacc, Position epos)
        {
            Options captured = options;
            return FSharpFunc<ImmutableArray<Position>, SearchResults>.FromConverter(p => CreatePropertyIndexSearch(captured, ctx, node, k, p));
        }
    }
}
