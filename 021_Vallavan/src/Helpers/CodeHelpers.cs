/*
 * Groups static helpers that decide whether a table reference points at a temporary table, walk
 * node paths upward, and build display labels. Each temporary check resolves an ObjectReference
 * through WorkspaceSymbolIndex.TryObjectSymbol, relative to the object that holds it, and treats
 * an unresolved reference as not temporary. IsReferencingTemporarySource switches on the current
 * object's type. For codeunits, XmlPorts and reports it defers to ReferencesBasisSourceTable,
 * which reads SourceTable and SourceTableTemporary from the basis object's request page using the
 * two Find* list scanners.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using Folding;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Index.Symbol;
using Vallavan.Semantics;
using Vallavan.Syntax;

namespace Helpers
{
    internal static class CodeHelpers
    {
        /// <summary>
        /// Resolves TableReference in the scope of owner. An unresolved reference gives false;
        /// otherwise the result is the resolved table's IsTableTypeTemporary flag, not any setting
        /// on the data item.
        /// </summary>
        internal static bool IsTemporaryReportDataItem(ReportDataItemStep @this, int owner, WorkspaceSymbolIndex index, Unit unitVar0)
        {
            FSharpValueOption<int> symbol = index.TryObjectSymbol(owner, @this.TableReference);
            if (symbol.IsNone)
                return false;
            return index.Object(symbol.Value).IsTableTypeTemporary;
        }

        /// <summary>
        /// Same resolution as IsTemporaryReportDataItem, but for an XmlPort element. It checks the
        /// table's declared type, while GetUseTemporaryFlag reads the element's own UseTemporary
        /// property.
        /// </summary>
        internal static bool IsTemporaryXmlPortTableElement(XmlPortTableElementStep @this, int owner, WorkspaceSymbolIndex index, Unit unitVar0)
        {
            FSharpValueOption<int> symbol = index.TryObjectSymbol(owner, @this.TableReference);
            if (symbol.IsNone)
                return false;
            return index.Object(symbol.Value).IsTableTypeTemporary;
        }

        /// <summary>
        /// A missing UseTemporary property counts as false; when the property is present, its value
        /// is returned.
        /// </summary>
        internal static bool GetUseTemporaryFlag(XmlPortTableElementStep @this, Unit unitVar0)
        {
            FSharpOption<bool> useTemporary = Extensions.TryFindBooleanProperty(@this.Properties, "UseTemporary");
            if (useTemporary == null)
                return false;
            return useTemporary.Value;
        }

        /// <summary>
        /// Counts the TryUp steps to the top with one recursive call per level. A root gives 0, and
        /// a node whose grandparent is the root gives 2.
        /// </summary>
        internal static int GetNodeDepth(NodePath node)
        {
            FSharpValueOption<NodePath> up = node.TryUp;
            if (up.IsNone)
                return 0;
            return 1 + GetNodeDepth(up.Value);
        }

        internal static IEnumerable<NodePath> GetAncestorPaths(NodePath cursor)
        {
            return new PathEnumerators.AncestorPathEnumerator(cursor, null, 0, null);
        }

        internal static IEnumerable<Identifier> GetPathIdentifiers(NodePath nodePath)
        {
            return new PathEnumerators.PathIdentifierEnumerator(nodePath, 0, null);
        }

        /// <summary>
        /// Without verbose, only label is returned. With verbose, IFormattable values use the
        /// invariant culture, so name 1.5 gives "Var(1.5)" under any current culture; null gives
        /// "Var()", and other values use ToString.
        /// </summary>
        internal static string Format<T>(bool verbose, string label, T name)
        {
            if (!verbose)
                return label;

            string text;
            object boxed = name;
            if (boxed is IFormattable formattable)
                text = formattable.ToString(null, CultureInfo.InvariantCulture);
            else if (boxed == null)
                text = "";
            else
                text = name.ToString();

            // The ?? turns a ToString that returns null into empty parentheses.
            return label + "(" + (text ?? "") + ")";
        }

        /// <summary>
        /// Returns label plus the identifier's Name in brackets, e.g. "Field[No]", only when
        /// verbose is set and an identifier is present; otherwise it returns label alone.
        /// </summary>
        internal static string FormatIdentifier(bool verbose, string label, FSharpValueOption<Identifier> idOpt)
        {
            if (verbose && idOpt.IsSome)
                return string.Concat(label, "[", idOpt.Value.Name, "]");
            return label;
        }

        internal static bool IsTemporaryObjectReference(ObjectReference oref, WorkspaceSymbolIndex symbols, int currentObject, Unit unitVar0)
        {
            FSharpValueOption<int> symbol = symbols.TryObjectSymbol(currentObject, oref);
            if (symbol.IsNone)
                return false;
            return symbols.Object(symbol.Value).IsTableTypeTemporary;
        }

        /// <summary>
        /// Scans head to tail and returns the first SourceTable reference, so an earlier node wins
        /// over later ones. An empty list or no match returns null, which is F# None.
        /// </summary>
        internal static FSharpOption<ObjectReference> FindSourceTableReference(FSharpList<PropertySymbolNode<SymbolContext>> list)
        {
            while (!list.IsEmpty)
            {
                FSharpOption<ObjectReference> sourceTable = Extensions.TryGetObjectReferenceProperty(list.Head.Node, "SourceTable");
                if (sourceTable != null)
                    return sourceTable;
                list = list.Tail;
            }
            return null;
        }

        internal static FSharpOption<bool> FindSourceTableTemporary(FSharpList<PropertySymbolNode<SymbolContext>> list)
        {
            while (!list.IsEmpty)
            {
                FSharpOption<bool> sourceTableTemporary = Extensions.TryFindBooleanProperty(list.Head.Node, "SourceTableTemporary");
                if (sourceTableTemporary != null)
                    return sourceTableTemporary;
                list = list.Tail;
            }
            return null;
        }

        /// <summary>
        /// Returns true only when every step holds: there is a basis object, it has a request page,
        /// the page sets SourceTableTemporary to true and names a SourceTable, and oref resolves to
        /// the same symbol as that SourceTable. A failure at any step gives false.
        /// </summary>
        internal static bool ReferencesBasisSourceTable(ObjectReference oref, int objectReferrer, WorkspaceSymbolIndex symbols, int currentObject, Unit unitVar)
        {
            FSharpValueOption<int> basis = symbols.TryBasisObjectSymbol(currentObject);
            if (basis.IsNone)
                return false;

            ObjectSymbolIndexNode basisObject = symbols.Object(basis.Value);
            FSharpOption<RequestPageSymbolNode<SymbolContext>> requestPage = basisObject.RequestPage;
            if (requestPage == null)
                return false;

            IPropertyContainerSymbolNode<SymbolContext> container = requestPage.Value;
            FSharpOption<ObjectReference> sourceTable = FindSourceTableReference(container.Properties);
            FSharpOption<bool> sourceTableTemporary = FindSourceTableTemporary(container.Properties);
            bool isTemporary = sourceTableTemporary != null && sourceTableTemporary.Value;

            if (sourceTable == null)
                return false;

            // The two references are resolved in different scopes, the basis object and the
            // referrer, and then compared as symbol ids.
            FSharpValueOption<int> sourceTableSymbol = symbols.TryObjectSymbol(basisObject.Symbol, sourceTable.Value);
            FSharpValueOption<int> referrerSymbol = symbols.TryObjectSymbol(objectReferrer, oref);
            if (isTemporary && referrerSymbol.IsSome && sourceTableSymbol.IsSome)
                return referrerSymbol.Value == sourceTableSymbol.Value;
            return false;
        }

        internal static bool IsReferencingTemporarySource(ObjectReference oref, int objectReferrer, WorkspaceSymbolIndex symbols, int currentObject, Unit unitVar)
        {
            switch (symbols.Object(currentObject).ObjectType)
            {
                case ObjectType.Page:
                {
                    // Pages read both properties directly from the basis object
                    // rather than from a request page.
                    FSharpValueOption<int> basis = symbols.TryBasisObjectSymbol(currentObject);
                    if (basis.IsNone)
                        return false;

                    ObjectSymbolIndexNode basisObject = symbols.Object(basis.Value);
                    FSharpOption<bool> sourceTableTemporary = basisObject.TryGetBooleanProperty("SourceTableTemporary");
                    // The temporary flag is checked before SourceTable, so a non-temporary basis
                    // never resolves a table.
                    if (sourceTableTemporary == null || !sourceTableTemporary.Value)
                        return false;

                    FSharpOption<ObjectReference> sourceTable = basisObject.TryGetObjectReferenceProperty("SourceTable");
                    if (sourceTable == null)
                        return false;

                    FSharpValueOption<int> sourceTableSymbol = symbols.TryObjectSymbol(basisObject.Symbol, sourceTable.Value);
                    FSharpValueOption<int> referrerSymbol = symbols.TryObjectSymbol(objectReferrer, oref);
                    if (referrerSymbol.IsSome && sourceTableSymbol.IsSome)
                        return referrerSymbol.Value == sourceTableSymbol.Value;
                    return false;
                }

                // Other object types declare the source table on the request page
                case ObjectType.Codeunit:
                case ObjectType.XmlPort:
                case ObjectType.Report:
                    return ReferencesBasisSourceTable(oref, objectReferrer, symbols, currentObject, null);

                default:
                    return false;
            }
        }

        /// <summary>
        /// declRef goes into the builder before the parent path continues with the same builder, so
        /// it comes ahead of anything the parent's DeclarationReferencesImpl adds.
        /// </summary>
        internal static void AddDeclarationReference(NodePath @this, ImmutableArray<DeclarationReference>.Builder acc, WorkspaceSymbolIndex index, DeclarationReference declRef)
        {
            acc.Add(declRef);
            @this.Up.DeclarationReferencesImpl(acc, index);
        }
    }
}
