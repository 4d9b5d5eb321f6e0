/*
 * Adds read-only queries and search matching to the index entry union, where each case wraps an
 * `item` node and the code switches on the case to reach it. TryGetContext finds where a case
 * keeps its syntax context: a field, an interface property, a wrapped `Node` or a `Declaration`.
 * Context is the strict form of TryGetContext and throws when no context is found.
 * TryGetTypeDefinition and Construct also switch on the case, giving a type definition and a
 * display label. Matches pairs an index case with the search case of the same kind and compares
 * names without regard to case.
 */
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
        /// Gives the context as an F# option, where None is represented as null, so callers test
        /// for null rather than calling IsNone. A listed case passes on whatever option its item
        /// holds, so an item with no context also yields null. Any case not listed falls to the
        /// default branch and yields null as well.
        /// </summary>
        public FSharpOption<c> TryGetContext
        {
            get
            {
                switch (this)
                {
                    case ProcedureIndex it: return it.item.context;
                    case EventIndex it: return it.item.context;
                    case ReturnTypeIndex it: return it.item.context;
                    // These items are read through the IIndexNode<c> interface's Context property
                    // instead of a `context` field, so the cast is what reaches the value.
                    case AnnotationIndex it: return ((IIndexNode<c>)it.item).Context;
                    case TypeDefinitionIndex it: return it.item.context;
                    case VariableIndex it: return it.item.context;
                    case ParameterIndex it: return it.item.context;
                    case PropertyIndex it: return it.item.context;
                    case ConditionIndex it: return it.item.context;
                    case TableRelationIndex it: return it.item.context;
                    case TriggerIndex it: return it.item.context;
                    case FieldIndex it: return it.item.context;
                    case SystemFieldIndex it: return it.item.context;
                    case FieldModificationIndex it: return it.item.context;
                    case FieldGroupIndex it: return it.item.context;
                    case FieldGroupModificationIndex it: return it.item.context;
                    case KeyIndex it: return it.item.context;
                    case EnumValueIndex it: return it.item.context;
                    case DotNetAssemblyIndex it: return it.item.context;
                    case DotNetTypeIndex it: return it.item.context;
                    case PageControlIndex it: return ((IIndexNode<c>)it.item).Context;
                    case PageActionIndex it: return ((IIndexNode<c>)it.item).Context;
                    // Change entries wrap another node, and the context is taken from that wrapped
                    // `Node` rather than from the change item itself.
                    case PageControlChangeIndex it: return it.item.Node.Context;
                    case PageActionChangeIndex it: return it.item.Node.Context;
                    case PageViewIndex it: return it.item.context;
                    case PageViewChangeIndex it: return it.item.Node.Context;
                    case AnalysisViewIndex it: return it.item.context;
                    case AnalysisViewChangeIndex it: return it.item.Node.Context;
                    case RequestPageIndex it: return ((IIndexNode<c>)it.item).Context;
                    case ReportExtensionRequestPageIndex it: return it.item.context;
                    case ReportDataItemIndex it: return it.item.context;
                    case ReportLayoutIndex it: return it.item.context;
                    case ReportLabelIndex it: return it.item.context;
                    case ReportColumnIndex it: return it.item.context;
                    // A report change gets its context from its `Declaration`, unlike the other
                    // change cases, which read it from `Node`.
                    case ReportChangeIndex it: return it.item.Declaration.Context;
                    case QueryDataItemIndex it: return it.item.context;
                    case QueryColumnIndex it: return it.item.context;
                    case QueryFilterIndex it: return it.item.context;
                    case XmlPortTableElementIndex it: return it.item.context;
                    case XmlPortTextElementIndex it: return it.item.context;
                    case XmlPortFieldElementIndex it: return it.item.context;
                    case XmlPortTextAttributeIndex it: return it.item.context;
                    case XmlPortFieldAttributeIndex it: return it.item.context;
                    // Reached by ProcedureIndex-like cases only if they are not listed above. No
                    // listed case reaches it, but any case without a branch returns None here
                    // rather than throwing.
                    default: return null;
                }
            }
        }

        /// <summary>
        /// Use this when a context must exist. It unwraps TryGetContext and throws with the entry's
        /// ToString text in the message when the result is None.
        /// </summary>
        public c Context
        {
            get
            {
                FSharpOption<c> context = TryGetContext;
                // Null is None here, so the throw is reached both for cases with no branch in
                // TryGetContext and for items whose own context is None.
                if (context != null)
                {
                    return context.Value;
                }
                throw new Exception($"Context expected for: {this}");
            }
        }

        /// <summary>
        /// Only procedures, fields and variables can give a type definition. Every other case
        /// returns None, and so does a procedure whose own type definition is absent.
        /// </summary>
        public FSharpOption<Vallavan.Syntax.TypeDefinition> TryGetTypeDefinition
        {
            get
            {
                switch (this)
                {
                    case ProcedureIndex it:
                    {
                        // The procedure holds an optional index node rather than the definition
                        // itself, so the option is unpacked and rebuilt around the node's `td`.
                        FSharpOption<TypeDefinitionIndexNode<c>> typeDefinition = it.item.TryTypeDefinition;
                        if (typeDefinition == null)
                        {
                            return null;
                        }
                        return FSharpOption<Vallavan.Syntax.TypeDefinition>.Some(typeDefinition.Value.td);
                    }
                    case FieldIndex fi:
                        // Fields and variables always give Some, taken from their node's `td`. No
                        // option check is done on these paths.
                        return FSharpOption<Vallavan.Syntax.TypeDefinition>.Some(fi.item.TypeDefinitionNode.td);
                    case VariableIndex vi:
                        return FSharpOption<Vallavan.Syntax.TypeDefinition>.Some(vi.item.typ.td);
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Gives a readable name for the kind of entry, such as "Field Group" for FieldGroupIndex.
        /// It does not depend on the item's contents.
        /// </summary>
        public string Construct
        {
            get
            {
                switch (this)
                {
                    case EventIndex _: return "Event";
                    case ReturnTypeIndex _: return "ReturnType";
                    case AnnotationIndex _: return "Annotation";
                    case TypeDefinitionIndex _: return "TypeDefinition";
                    case VariableIndex _: return "Variable";
                    case ParameterIndex _: return "Parameter";
                    case PropertyIndex _: return "Property";
                    case ConditionIndex _: return "Condition";
                    case TableRelationIndex _: return "Table Relation";
                    case TriggerIndex _: return "Trigger";
                    case FieldIndex _: return "Field";
                    case SystemFieldIndex _: return "System Field";
                    case FieldModificationIndex _: return "Field Modification";
                    case FieldGroupIndex _: return "Field Group";
                    case FieldGroupModificationIndex _: return "Field Group Modification";
                    case KeyIndex _: return "Key";
                    case EnumValueIndex _: return "Enum Value";
                    case DotNetAssemblyIndex _: return "Dotnet Assembly";
                    case DotNetTypeIndex _: return "Dotnet Type";
                    case PageControlIndex _: return "Page Control";
                    case PageControlChangeIndex _: return "Page Control Change";
                    case PageActionIndex _: return "Page Action";
                    case PageActionChangeIndex _: return "Page Action Change";
                    case PageViewIndex _: return "Page View";
                    case PageViewChangeIndex _: return "Page View Change";
                    case AnalysisViewIndex _: return "Analysis View";
                    case AnalysisViewChangeIndex _: return "Analysis View Change";
                    case RequestPageIndex _: return "Request Page";
                    case ReportExtensionRequestPageIndex _: return "Request Page Extension";
                    case ReportDataItemIndex _: return "Report Data Item";
                    case ReportLayoutIndex _: return "Report Layout";
                    case ReportLabelIndex _: return "Report Label";
                    case ReportColumnIndex _: return "Report Column";
                    case ReportChangeIndex _: return "Report Change";
                    case QueryDataItemIndex _: return "Query Data Item";
                    case QueryColumnIndex _: return "Query Column";
                    case QueryFilterIndex _: return "Query Filter";
                    case XmlPortTableElementIndex _: return "Table Element";
                    case XmlPortTextElementIndex _: return "Text Element";
                    case XmlPortFieldElementIndex _: return "Field Element";
                    case XmlPortTextAttributeIndex _: return "Text Attribute";
                    case XmlPortFieldAttributeIndex _: return "Field Attribute";
                    // The default branch also labels ProcedureIndex, so it has no branch of
                    // its own. Any case added to the union without a branch here is labelled
                    // "Procedure" rather than failing.
                    default: return "Procedure";
                }
            }
        }

        /// <summary>
        /// Returns true only when the search case fits the entry's case and the key matches. A
        /// mismatched pair, such as a ProcedureIndex checked against a FieldSearch, fails every
        /// guard and reaches the default branch. Name comparisons use OrdinalIgnoreCase, so a
        /// search for "amount" matches an identifier named "Amount".
        /// </summary>
        public bool Matches(ObjectIndexSearch search)
        {
            switch (this)
            {
                // The procedure search keeps its name in `item1`, not `item` as the other searches
                // do. Only that name is compared here.
                case ProcedureIndex index when search is ObjectIndexSearch.ProcedureSearch item2:
                    return string.Equals(index.item.identifier.Name, item2.item1, StringComparison.OrdinalIgnoreCase);
                case VariableIndex index when search is ObjectIndexSearch.VariableSearch item2:
                    // Some cases read the name through the IDeclarationIndexNode<c> interface and
                    // others through an `identifier` field. Both compare the identifier's Name.
                    return string.Equals(((IDeclarationIndexNode<c>)index.item).Identifier.Name, item2.item, StringComparison.OrdinalIgnoreCase);
                case TriggerIndex index when search is ObjectIndexSearch.TriggerSearch item2:
                    return string.Equals(index.item.identifier.Name, item2.item, StringComparison.OrdinalIgnoreCase);
                case FieldIndex index when search is ObjectIndexSearch.FieldSearch item2:
                    return string.Equals(((IDeclarationIndexNode<c>)index.item).Identifier.Name, item2.item, StringComparison.OrdinalIgnoreCase);
                // This is the second FieldIndex branch. When the guard above fails because the
                // search is not a FieldSearch, the switch keeps going and tries this guard, so a
                // field matches by name or by number. The number must be exactly equal.
                case FieldIndex index when search is ObjectIndexSearch.FieldNumberSearch item2:
                    return index.item.index == item2.item;
                // A field modification matches only by name. A FieldNumberSearch against it falls
                // through to the default branch and fails.
                case FieldModificationIndex index when search is ObjectIndexSearch.FieldSearch item2:
                    return string.Equals(((IDeclarationIndexNode<c>)index.item).Identifier.Name, item2.item, StringComparison.OrdinalIgnoreCase);
                case KeyIndex index when search is ObjectIndexSearch.KeySearch item2:
                {
                    // Both the key's field list and the searched list hold identifiers, so each
                    // list is turned into a list of names before it is compared.
                    FSharpFunc<Vallavan.Syntax.Identifier, string> selectName = FuncConvert.FromFunc((Vallavan.Syntax.Identifier id) => id.Name);
                    FSharpList<string> indexFields = ListModule.Map<Vallavan.Syntax.Identifier, string>(selectName, index.item.fields);
                    FSharpList<string> keyFields = ListModule.Map<Vallavan.Syntax.Identifier, string>(selectName, item2.item);
                    // Unlike the other branches, this one does not use OrdinalIgnoreCase. Whether
                    // the lists match is decided wholly by SnapshotComparers.ListsEqual on the two
                    // name lists.
                    return SnapshotComparers.ListsEqual<string>(keyFields, indexFields);
                }
                case PropertyIndex index when search is ObjectIndexSearch.PropertySearch item2:
                    return string.Equals(index.item.identifier.Name, item2.item, StringComparison.OrdinalIgnoreCase);
                case PageControlIndex index when search is ObjectIndexSearch.PageControlSearch item2:
                    return string.Equals(((IDeclarationIndexNode<c>)index.item).Identifier.Name, item2.item, StringComparison.OrdinalIgnoreCase);
                case PageControlChangeIndex index when search is ObjectIndexSearch.PageControlChangeSearch item2:
                    return string.Equals(((IDeclarationIndexNode<c>)index.item).Identifier.Name, item2.item, StringComparison.OrdinalIgnoreCase);
                case PageActionIndex index when search is ObjectIndexSearch.PageActionSearch item2:
                    return string.Equals(index.item.Identifier.Name, item2.item, StringComparison.OrdinalIgnoreCase);
                case PageActionChangeIndex index when search is ObjectIndexSearch.PageActionChangeSearch item2:
                    return string.Equals(((IDeclarationIndexNode<c>)index.item).Identifier.Name, item2.item, StringComparison.OrdinalIgnoreCase);
                // Only the kind of search is checked here, with no name comparison. Any
                // RequestPageIndex matches any request page search.
                case RequestPageIndex _ when search.IsRequestPageSearch:
                    return true;
                case ReportDataItemIndex index when search is ObjectIndexSearch.ReportDataItemSearch item2:
                    return string.Equals(index.item.identifier.Name, item2.item, StringComparison.OrdinalIgnoreCase);
                case QueryColumnIndex index when search is ObjectIndexSearch.QueryColumnSearch item2:
                    return string.Equals(index.item.identifier.Name, item2.item, StringComparison.OrdinalIgnoreCase);
                case QueryFilterIndex index when search is ObjectIndexSearch.QueryFilterSearch item2:
                    return string.Equals(index.item.identifier.Name, item2.item, StringComparison.OrdinalIgnoreCase);
                case EnumValueIndex index when search is ObjectIndexSearch.EnumValueSearch item2:
                    return string.Equals(index.item.identifier.Name, item2.item, StringComparison.OrdinalIgnoreCase);
                // Reached by every pair not handled above, including index cases that have no
                // search counterpart at all, such as EventIndex, so they never match.
                default:
                    return false;
            }
        }
    }
}
