using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using App.Comparison;
using App.NameResolution;

namespace Vallavan.Index.Snapshot
{
    public abstract partial class ObjectIndexSearchResult<c>
    {
        /// <summary>
        /// Gets the context of the wrapped node. Most cases read a context field directly. Some go
        /// through the IIndexNode interface, the change cases read their inner Node, and report
        /// changes read their Declaration.
        /// </summary>
        public FSharpOption<c> TryGetContext
        {
            get
            {
                switch (this)
                {
                    case ProcedureIndexCase it: return it.item.context;
                    case EventIndexCase it: return it.item.context;
                    case ReturnTypeIndexCase it: return it.item.context;
                    case AnnotationIndexCase it: return ((IIndexNode<c>)it.item).Context;
                    case TypeDefinitionIndexCase it: return it.item.context;
                    case VariableIndexCase it: return it.item.context;
                    case ParameterIndexCase it: return it.item.context;
                    case PropertyIndexCase it: return it.item.context;
                    case ConditionIndexCase it: return it.item.context;
                    case TableRelationIndexCase it: return it.item.context;
                    case TriggerIndexCase it: return it.item.context;
                    case FieldIndexCase it: return it.item.context;
                    case SystemFieldIndexCase it: return it.item.context;
                    case FieldModificationIndexCase it: return it.item.context;
                    case FieldGroupIndexCase it: return it.item.context;
                    case FieldGroupModificationIndexCase it: return it.item.context;
                    case KeyIndexCase it: return it.item.context;
                    case EnumValueIndexCase it: return it.item.context;
                    case DotNetAssemblyIndexCase it: return it.item.context;
                    case DotNetTypeIndexCase it: return it.item.context;
                    case PageControlIndexCase it: return ((IIndexNode<c>)it.item).Context;
                    case PageActionIndexCase it: return ((IIndexNode<c>)it.item).Context;
                    case PageControlChangeIndexCase it: return it.item.Node.Context;
                    case PageActionChangeIndexCase it: return it.item.Node.Context;
                    case PageViewIndexCase it: return it.item.context;
                    case PageViewChangeIndexCase it: return it.item.Node.Context;
                    case AnalysisViewIndexCase it: return it.item.context;
                    case AnalysisViewChangeIndexCase it: return it.item.Node.Context;
                    case RequestPageIndexCase it: return ((IIndexNode<c>)it.item).Context;
                    case ReportExtensionRequestPageIndexCase it: return it.item.context;
                    case ReportDataItemIndexCase it: return it.item.context;
                    case ReportLayoutIndexCase it: return it.item.context;
                    case ReportLabelIndexCase it: return it.item.context;
                    case ReportColumnIndexCase it: return it.item.context;
                    case ReportChangeIndexCase it: return it.item.Declaration.Context;
                    case QueryDataItemIndexCase it: return it.item.context;
                    case QueryColumnIndexCase it: return it.item.context;
                    case QueryFilterIndexCase it: return it.item.context;
                    case XmlPortTableElementIndexCase it: return it.item.context;
                    case XmlPortTextElementIndexCase it: return it.item.context;
                    case XmlPortFieldElementIndexCase it: return it.item.context;
                    case XmlPortTextAttributeIndexCase it: return it.item.context;
                    case XmlPortFieldAttributeIndexCase it: return it.item.context;
                    // In F#, None is represented as null. This branch therefore returns None for
                    // every case not listed, and callers must treat a null result as "no context".
                    default: return null;
                }
            }
        }

        /// <summary>
        /// Use this only where a context is required; when it may be absent, use TryGetContext to
        /// avoid the exception.
        /// </summary>
        public c Context
        {
            get
            {
                // A null option here means None, so only a Some value is unwrapped.
                FSharpOption<c> context = TryGetContext;
                if (context != null)
                {
                    return context.Value;
                }
                // This is reached only for cases that TryGetContext does not list. The message
                // embeds this value's ToString so the failing case can be identified.
                throw new Exception($"Context expected for: {this}");
            }
        }

        /// <summary>
        /// Only procedures, fields and variables can yield a type definition. Every other case
        /// returns None.
        /// </summary>
        public FSharpOption<Vallavan.Syntax.TypeDefinition> TryGetTypeDefinition
        {
            get
            {
                switch (this)
                {
                    case ProcedureIndexCase it:
                    {
                        // A procedure need not have a type definition, so the result is None when
                        // it has none.
                        FSharpOption<TypeDefinitionIndexNode<c>> typeDefinition = it.item.TryTypeDefinition;
                        if (typeDefinition == null)
                        {
                            return null;
                        }
                        return FSharpOption<Vallavan.Syntax.TypeDefinition>.Some(typeDefinition.Value.td);
                    }
                    // Fields and variables always yield Some, because their type definition node
                    // is read directly rather than through an option.
                    case FieldIndexCase fi:
                        return FSharpOption<Vallavan.Syntax.TypeDefinition>.Some(fi.item.TypeDefinitionNode.td);
                    case VariableIndexCase vi:
                        return FSharpOption<Vallavan.Syntax.TypeDefinition>.Some(vi.item.typ.td);
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Gets a readable label for the kind of node. The XmlPort cases are labelled without an
        /// XmlPort prefix.
        /// </summary>
        public string Construct
        {
            get
            {
                switch (this)
                {
                    case EventIndexCase _: return "Event";
                    case ReturnTypeIndexCase _: return "ReturnType";
                    case AnnotationIndexCase _: return "Annotation";
                    case TypeDefinitionIndexCase _: return "TypeDefinition";
                    case VariableIndexCase _: return "Variable";
                    case ParameterIndexCase _: return "Parameter";
                    case PropertyIndexCase _: return "Property";
                    case ConditionIndexCase _: return "Condition";
                    case TableRelationIndexCase _: return "Table Relation";
                    case TriggerIndexCase _: return "Trigger";
                    case FieldIndexCase _: return "Field";
                    case SystemFieldIndexCase _: return "System Field";
                    case FieldModificationIndexCase _: return "Field Modification";
                    case FieldGroupIndexCase _: return "Field Group";
                    case FieldGroupModificationIndexCase _: return "Field Group Modification";
                    case KeyIndexCase _: return "Key";
                    case EnumValueIndexCase _: return "Enum Value";
                    case DotNetAssemblyIndexCase _: return "Dotnet Assembly";
                    case DotNetTypeIndexCase _: return "Dotnet Type";
                    case PageControlIndexCase _: return "Page Control";
                    case PageControlChangeIndexCase _: return "Page Control Change";
                    case PageActionIndexCase _: return "Page Action";
                    case PageActionChangeIndexCase _: return "Page Action Change";
                    case PageViewIndexCase _: return "Page View";
                    case PageViewChangeIndexCase _: return "Page View Change";
                    case AnalysisViewIndexCase _: return "Analysis View";
                    case AnalysisViewChangeIndexCase _: return "Analysis View Change";
                    case RequestPageIndexCase _: return "Request Page";
                    case ReportExtensionRequestPageIndexCase _: return "Request Page Extension";
                    case ReportDataItemIndexCase _: return "Report Data Item";
                    case ReportLayoutIndexCase _: return "Report Layout";
                    case ReportLabelIndexCase _: return "Report Label";
                    case ReportColumnIndexCase _: return "Report Column";
                    case ReportChangeIndexCase _: return "Report Change";
                    case QueryDataItemIndexCase _: return "Query Data Item";
                    case QueryColumnIndexCase _: return "Query Column";
                    case QueryFilterIndexCase _: return "Query Filter";
                    case XmlPortTableElementIndexCase _: return "Table Element";
                    case XmlPortTextElementIndexCase _: return "Text Element";
                    case XmlPortFieldElementIndexCase _: return "Field Element";
                    case XmlPortTextAttributeIndexCase _: return "Text Attribute";
                    case XmlPortFieldAttributeIndexCase _: return "Field Attribute";
                    // The default branch also labels ProcedureIndexCase, so it has no branch of
                    // its own. Any case added to the union without a branch here is labelled
                    // "Procedure" rather than failing.
                    default: return "Procedure";
                }
            }
        }

        /// <summary>
        /// Returns true only when the search kind pairs with this node's case and its value agrees.
        /// Every other pairing falls through to false, including a known case given the wrong kind
        /// of search.
        /// </summary>
        public bool Matches(ObjectIndexSearch search)
        {
            switch (this)
            {
                case ProcedureIndexCase index when search is ObjectIndexSearch.ProcedureSearch item2:
                    // Name matches ignore case and compare ordinally, so they do not depend on the
                    // current culture.
                    return string.Equals(index.item.identifier.Name, item2.item1, StringComparison.OrdinalIgnoreCase);
                case VariableIndexCase index when search is ObjectIndexSearch.VariableSearch item2:
                    return string.Equals(((IDeclarationIndexNode<c>)index.item).Identifier.Name, item2.item, StringComparison.OrdinalIgnoreCase);
                case TriggerIndexCase index when search is ObjectIndexSearch.TriggerSearch item2:
                    return string.Equals(index.item.identifier.Name, item2.item, StringComparison.OrdinalIgnoreCase);
                case FieldIndexCase index when search is ObjectIndexSearch.FieldSearch item2:
                    return string.Equals(((IDeclarationIndexNode<c>)index.item).Identifier.Name, item2.item, StringComparison.OrdinalIgnoreCase);
                // This is the second FieldIndexCase branch. When the guard above fails because the
                // search is not a FieldSearch, the switch keeps going and tries this guard, so a
                // field matches by name or by number. The number must be exactly equal.
                case FieldIndexCase index when search is ObjectIndexSearch.FieldNumberSearch item2:
                    return index.item.index == item2.item;
                // A FieldSearch matches field modifications as well as fields, so a name search
                // can return both the field and changes made to it.
                case FieldModificationIndexCase index when search is ObjectIndexSearch.FieldSearch item2:
                    return string.Equals(((IDeclarationIndexNode<c>)index.item).Identifier.Name, item2.item, StringComparison.OrdinalIgnoreCase);
                // A key matches when its field names and the searched field names are equal as
                // lists under SnapshotComparers.ListsEqual. Both sides are reduced to identifier
                // names first, and the searched fields are passed as the first argument.
                case KeyIndexCase index when search is ObjectIndexSearch.KeySearch item2:
                {
                    FSharpFunc<Vallavan.Syntax.Identifier, string> selectName = SnapshotHelpers.IdentifierNameSelector.Instance;
                    FSharpList<string> indexFields = ListModule.Map<Vallavan.Syntax.Identifier, string>(selectName, index.item.fields);
                    FSharpList<string> keyFields = ListModule.Map<Vallavan.Syntax.Identifier, string>(selectName, item2.item);
                    return SnapshotComparers.ListsEqual<string>(keyFields, indexFields);
                }
                case PropertyIndexCase index when search is ObjectIndexSearch.PropertySearch item2:
                    return string.Equals(index.item.identifier.Name, item2.item, StringComparison.OrdinalIgnoreCase);
                case PageControlIndexCase index when search is ObjectIndexSearch.PageControlSearch item2:
                    return string.Equals(((IDeclarationIndexNode<c>)index.item).Identifier.Name, item2.item, StringComparison.OrdinalIgnoreCase);
                case PageControlChangeIndexCase index when search is ObjectIndexSearch.PageControlChangeSearch item2:
                    return string.Equals(((IDeclarationIndexNode<c>)index.item).Identifier.Name, item2.item, StringComparison.OrdinalIgnoreCase);
                case PageActionIndexCase index when search is ObjectIndexSearch.PageActionSearch item2:
                    return string.Equals(index.item.Identifier.Name, item2.item, StringComparison.OrdinalIgnoreCase);
                case PageActionChangeIndexCase index when search is ObjectIndexSearch.PageActionChangeSearch item2:
                    return string.Equals(((IDeclarationIndexNode<c>)index.item).Identifier.Name, item2.item, StringComparison.OrdinalIgnoreCase);
                // Any request-page search matches any request page; the search carries nothing
                // that is compared. A report extension request page is a different case and does
                // not match here.
                case RequestPageIndexCase _ when search.IsRequestPageSearch:
                    return true;
                case ReportDataItemIndexCase index when search is ObjectIndexSearch.ReportDataItemSearch item2:
                    return string.Equals(index.item.identifier.Name, item2.item, StringComparison.OrdinalIgnoreCase);
                case QueryColumnIndexCase index when search is ObjectIndexSearch.QueryColumnSearch item2:
                    return string.Equals(index.item.identifier.Name, item2.item, StringComparison.OrdinalIgnoreCase);
                case QueryFilterIndexCase index when search is ObjectIndexSearch.QueryFilterSearch item2:
                    return string.Equals(index.item.identifier.Name, item2.item, StringComparison.OrdinalIgnoreCase);
                case EnumValueIndexCase index when search is ObjectIndexSearch.EnumValueSearch item2:
                    return string.Equals(index.item.identifier.Name, item2.item, StringComparison.OrdinalIgnoreCase);
                default:
                    return false;
            }
        }
    }
}
