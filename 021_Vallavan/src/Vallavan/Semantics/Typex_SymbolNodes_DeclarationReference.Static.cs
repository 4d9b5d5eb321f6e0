namespace Vallavan.Semantics;

using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;
using Vallavan.Workspace;
using System;
using System.Collections.Immutable;
using static Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Index.Symbol.SymbolKind>;

[AutoOpen]
public static partial class Typex_SymbolNodes_DeclarationReference
{
    extension<X_>(TriggerSymbolNode<X_> td)
    {
        /// <summary>
        /// Creates a <see cref="DeclarationReference"/> wrapping the name and identifier details.
        /// </summary>
        public DeclarationReference ToTriggerDeclarationReference() => DeclarationReference.NewTriggerDeclarationReference(TriggerType.OfName(td.Identifier.Name), td.Identifier);
    }
    extension<X_>(FieldSymbolNode<X_> fs)
    {
        /// <summary>
        /// Creates a <see cref="DeclarationReference"/> wrapping the field name details.
        /// </summary>
        public DeclarationReference ToFieldDeclarationReference() => DeclarationReference.NewFieldDeclarationReference(fs.NativeId);
    }
    extension<X_>(ModifyFieldSymbolNode<X_> fms)
    {
        /// <summary>
        /// Creates a <see cref="DeclarationReference"/> wrapping the name and identifier details.
        /// </summary>
        public DeclarationReference ToFieldModificationDeclarationReference() => DeclarationReference.NewFieldModificationDeclarationReference(fms.Identifier);
    }
    extension<X_>(SystemFieldSymbolNode<X_> sfs)
    {
        /// <summary>
        /// Creates a <see cref="DeclarationReference"/> wrapping the system field details.
        /// </summary>
        public DeclarationReference ToSystemFieldDeclarationReference() => DeclarationReference.NewSystemFieldDeclarationReference(sfs.SystemField);
    }
    extension<X_>(EnumValueSymbolNode<X_> es)
    {
        /// <summary>
        /// Creates a <see cref="DeclarationReference"/> wrapping the enum value details.
        /// </summary>
        public DeclarationReference ToEnumValueDeclarationReference() => DeclarationReference.NewEnumValueDeclarationReference(es.Identifier);
    }
    extension<X_>(DotNetTypeSymbolNode<X_> dns)
    {
        /// <summary>
        /// Creates a <see cref="DeclarationReference"/> wrapping the name and identifier details.
        /// </summary>
        public DeclarationReference ToDotNetTypeDeclarationReference() => DeclarationReference.NewDotNetTypeDeclarationReference(dns.Identifier, dns.Alias, dns.TryReferenceIdentifier);
    }
    extension<X_>(ProcedureSymbolNode<X_> ps)
    {
        /// <summary>
        /// Creates a <see cref="DeclarationReference"/> wrapping the procedure details.
        /// </summary>
        public DeclarationReference ToProcedureDeclarationReference() => DeclarationReference.NewProcedureDeclarationReference(ps.Header);
    }
    extension<X_>(EventSymbolNode<X_> es)
    {
        /// <summary>
        /// Creates a <see cref="DeclarationReference"/> wrapping the identifier details.
        /// </summary>
        public DeclarationReference ToEventDeclarationReference() => DeclarationReference.NewEventDeclarationReference(es.Identifier);
    }

    extension<T>(IPageControlSymbolNode<T> control)
    {
        /// <summary>
        /// Creates a <see cref="DeclarationReference"/> wrapping the page control details.
        /// </summary>
        public DeclarationReference ToPageControlDeclarationReference(NodePath nodePath, WorkspaceSymbolIndex index) => control.ToPageControlDeclarationReference(nodePath.ObjectSymbol, index);

        /// <summary>
        /// Creates a <see cref="DeclarationReference"/> wrapping the page control details.
        /// </summary>
        public DeclarationReference ToPageControlDeclarationReference(int declaringObject, WorkspaceSymbolIndex index)
        {
            Identifier identifier = control.Identifier;
            PageControlNode node;

            switch (control.TryGetContentObject)
            {
                // Only a control that names a content object gets a declaring reference; all
                // others carry none.
                case FSharpOption<ObjectReference> some:
                    var objectRef = some.Value;

                    // The content object is resolved relative to the declaring object, so the same
                    // reference can qualify differently under different owners.
                    var parentObject = NodePath.TryFindQualified(declaringObject, objectRef, index);
                    // An unresolved content object leaves the declaring reference as None rather
                    // than failing, which matches a control without content.
                    FSharpOption<QualifiedObjectReference> declaringReference = parentObject.IsSome ? FSharpOption<QualifiedObjectReference>.Some(parentObject.Item) : null;

                    PageControlNode node1 = new PageControlNode(identifier, declaringReference);
                    return DeclarationReference.NewPageControlDeclarationReference(node1);
                default:
                    node = new PageControlNode(
                        identifier,
                        null
                    );
                    return DeclarationReference.NewPageControlDeclarationReference(node);
            }
        }

        /// <summary>
        /// Creates a <see cref="DeclarationReference"/> wrapping the page control details.
        /// </summary>
        public DeclarationReference ToPageControlDeclarationReference() => DeclarationReference.NewPageControlDeclarationReference(new PageControlNode(control.Identifier, null));
    }

    extension<X_>(ModifyControlSymbolNode<X_> mcs)
    {
        /// <summary>
        /// Creates a <see cref="DeclarationReference"/> wrapping the control identifier and type details.
        /// </summary>
        public DeclarationReference ToControlChangeDeclarationReference() => DeclarationReference.NewPageControlChangeDeclarationReference(PageControlOrAreaNode.NewControl(mcs.Identifier));
    }
    extension<X_>(ModifyActionSymbolNode<X_> was)
    {
        /// <summary>
        /// Creates a <see cref="DeclarationReference"/> wrapping the action identifier details.
        /// </summary>
        public DeclarationReference ToActionChangeDeclarationReference() => DeclarationReference.NewPageActionChangeDeclarationReference(PageActionOrAreaNode.NewAction(was.Identifier));
    }

    extension<X_>(IPageActionSymbolNode<X_> par)
    {
        /// <summary>
        /// Creates a <see cref="DeclarationReference"/> wrapping the name and identifier details.
        /// </summary>
        public DeclarationReference ToPageActionDeclarationReference() => DeclarationReference.NewPageActionDeclarationReference(par.Identifier);
    }
    extension<X_>(PageViewSymbolNode<X_> pvs)
    {
        /// <summary>
        /// Creates a <see cref="DeclarationReference"/> wrapping the name and identifier details.
        /// </summary>
        public DeclarationReference ToPageViewDeclarationReference() => DeclarationReference.NewPageViewDeclarationReference(pvs.Identifier);
    }
    extension<X_>(ModifyPageViewSymbolNode<X_> wpvs)
    {
        /// <summary>
        /// Creates a <see cref="DeclarationReference"/> wrapping the name and identifier details.
        /// </summary>
        public DeclarationReference ToPageViewChangeDeclarationReference() => DeclarationReference.NewPageViewChangeDeclarationReference(wpvs.Identifier);
    }
    extension<X_>(AnalysisViewSymbolNode<X_> avs)
    {
        /// <summary>
        /// Creates a <see cref="DeclarationReference"/> wrapping the name and identifier details.
        /// </summary>
        public DeclarationReference ToAnalysisViewDeclarationReference() => DeclarationReference.NewAnalysisViewDeclarationReference(avs.Identifier);
    }
    extension<X_>(ModifyAnalysisViewSymbolNode<X_> wavs)
    {
        /// <summary>
        /// Creates a <see cref="DeclarationReference"/> wrapping the name and identifier details.
        /// </summary>
        public DeclarationReference ToAnalysisViewChangeDeclarationReference() => DeclarationReference.NewAnalysisViewChangeDeclarationReference(wavs.Identifier);
    }
    extension<X_>(RequestPageSymbolNode<X_> ras)
    {
        /// <summary>
        /// Creates a <see cref="DeclarationReference"/> wrapping the identifier details.
        /// </summary>
        public DeclarationReference ToRequestPageDeclarationReference() => DeclarationReference.NewRequestPageDeclarationReference(ras.KeywordId);
    }

    /// <summary>
    /// Reports whether the table behind a report data item is declared as a temporary table type;
    /// the unit argument carries no data.
    /// </summary>
    internal static bool IsTemporaryReportDataItem<T>(ReportDataItemSymbolNode<T> @this, WorkspaceSymbolIndex symbols, int ownerObject, Unit unit)
    {
        // When the referenced object cannot be resolved from the owner, the item counts as not
        // temporary instead of failing.
        var objectSymbol = symbols.TryObjectSymbol(ownerObject, @this.ObjectReference);

        if (objectSymbol.IsSome)
        {
            var obj = symbols.Object(objectSymbol.Item);
            return obj.IsTableTypeTemporary;
        }

        return false;
    }

    /// <summary>
    /// Walks the property list from the head and returns the first boolean "UseTemporary" value
    /// found, or None when no property sets it.
    /// </summary>
    /// <summary>The data item's own UseTemporary property is set to true.</summary>
    internal static bool HasUseTemporaryReportDataItem<T>(ReportDataItemSymbolNode<T> @this, Unit unit) => FindUseTemporaryProperty(@this.Properties) is { Value: true };

    /// <summary>The xmlport table element's own UseTemporary property is set to true.</summary>
    internal static bool HasUseTemporaryXmlPortTable<T>(XmlPortTableElementSymbolNode<T> @this, Unit unit) => FindUseTemporaryFlag(@this.Properties) is { Value: true };

    internal static FSharpOption<bool> FindUseTemporaryProperty<T>(FSharpList<PropertySymbolNode<T>> list)
    {
        FSharpList<PropertySymbolNode<T>> tail;

        while (true)
        {
            // The loop stops when TailOrNull is null, which in an F# list marks the empty list, so
            // an empty list yields None (returned as null).
            if (list.TailOrNull == null)
                return null;

            var head = list.HeadOrDefault;
            tail = list.TailOrNull;
            // Only the first property that carries a readable boolean "UseTemporary" value decides
            // the result; later ones are never looked at, so with duplicates the earliest wins.
            var result = head.Node.TryBooleanProperty("UseTemporary");

            if (result is not null)
            {
                return result;
            }

            list = tail;
        }
    }

    extension<T>(ReportDataItemSymbolNode<T> rds)
    {
        /// <summary>
        /// Creates a <see cref="DeclarationReference"/> wrapping the data item details.
        /// </summary>
        public DeclarationReference ToReportDataItemDeclarationReference(NodePath nodePath, WorkspaceSymbolIndex symbols) => rds.ToReportDataItemDeclarationReference(nodePath.ObjectSymbol, symbols);

        /// <summary>
        /// Creates a <see cref="DeclarationReference"/> wrapping the data item details.
        /// </summary>
        public DeclarationReference ToReportDataItemDeclarationReference(int ownerObject, WorkspaceSymbolIndex symbols)
        {
            TypeDefinition type;

            // The table's own temporary setting is checked first, and the data item's property is
            // consulted only when that is false, so either source alone makes the record
            // temporary.
            if (IsTemporaryReportDataItem(rds, symbols, ownerObject, null) || HasUseTemporaryReportDataItem(rds, null))
            {
                // Positions are left empty because the record type is built from the reference
                // alone, not from a parsed type expression.
                type = TypeDefinition.NewTypeTemporaryRecord(rds.ObjectReference.Reference, ImmutableArray<Position>.Empty);
            }
            else
            {
                type = TypeDefinition.NewTypeRecord(rds.ObjectReference.Reference, ImmutableArray<Position>.Empty);
            }

            TypedIdentifier typedIdentifier = new(rds.Identifier, type);
            return DeclarationReference.NewReportDataItemDeclarationReference(typedIdentifier);
        }
    }
    extension<X_>(ModifyReportDataItemSymbolNode<X_> rdis)
    {
        /// <summary>
        /// Creates a <see cref="DeclarationReference"/> wrapping the modify element details.
        /// </summary>
        public DeclarationReference ToReportElementModificationDeclarationReference() => DeclarationReference.NewReportModifyElementDeclarationReference(rdis.Identifier);
    }
    extension<X_>(ReportColumnSymbolNode<X_> rcs)
    {
        /// <summary>
        /// Creates a <see cref="DeclarationReference"/> wrapping the name and identifier details.
        /// </summary>
        public DeclarationReference ToReportColumnDeclarationReference() => DeclarationReference.NewReportColumnDeclarationReference(rcs.Identifier);
    }

    extension<T>(QueryDataItemSymbolNode<T> qds)
    {
        /// <summary>
        /// Creates a <see cref="DeclarationReference"/> wrapping the query data item details.
        /// </summary>
        public DeclarationReference ToQueryDataItemDeclarationReference(NodePath nodePath, WorkspaceSymbolIndex symbols)
        {
            // Unlike report data items and XML port tables, the record type here comes from the
            // node path, so no temporary check is made in this method.
            TypeDefinition type = nodePath.TypeDefinition(qds.ObjectReference, nodePath.ObjectSymbol, symbols);
            TypedIdentifier identifier = new(qds.Identifier, type);
            return DeclarationReference.NewQueryDataItemDeclarationReference(identifier);
        }
    }
    extension<T>(QueryColumnSymbolNode<T> qcs)
    {
        /// <summary>
        /// Creates a <see cref="DeclarationReference"/> wrapping the resolved table and referrer details.
        /// </summary>
        public DeclarationReference ToQueryColumnDeclarationReference(NodePath nodePath, WorkspaceSymbolIndex _symbols)
        {
            // The referrer is the object on the node path, so the data item table resolves
            // relative to that object; the symbol index is not used.
            var referrer = nodePath.ObjectSymbol;
            return DeclarationReference.NewQueryColumnDeclarationReference(
                            qcs.Identifier,
                            qcs.DataItemTable,
                            referrer,
                            qcs.Field,
                            qcs.TryMethod);
        }
        /// <summary>
        /// Creates a <see cref="DeclarationReference"/> wrapping the resolved table and referrer details.
        /// </summary>
        public DeclarationReference ToQueryColumnDeclarationReference(int dataItemTableReferrer)
            => DeclarationReference.NewQueryColumnDeclarationReference(qcs.Identifier, qcs.DataItemTable, dataItemTableReferrer, qcs.Field, qcs.TryMethod);
    }
    extension<T>(QueryFilterSymbolNode<T> qfs)
    {
        /// <summary>
        /// Creates a <see cref="DeclarationReference"/> wrapping the name and identifier details.
        /// </summary>
        public DeclarationReference ToQueryFilterDeclarationReference() => DeclarationReference.NewQueryFilterDeclarationReference(qfs.Identifier);
    }

    /// <summary>
    /// Reports whether the table behind an XML port table element is declared as a temporary table
    /// type; the unit argument carries no data.
    /// </summary>
    internal static bool IsTemporaryXmlPortTable<T>(XmlPortTableElementSymbolNode<T> @this, WorkspaceSymbolIndex symbols, int ownerObject, Unit unit)
    {
        // When the referenced table cannot be resolved from the owner, the element counts as not
        // temporary instead of failing.
        var objectSymbol = symbols.TryObjectSymbol(ownerObject, @this.Table);

        if (objectSymbol.IsSome)
        {
            var obj = symbols.Object(objectSymbol.Item);
            return obj.IsTableTypeTemporary;
        }

        return false;
    }

    /// <summary>
    /// Walks the property list from the head and returns the first boolean "UseTemporary" value
    /// found, or None when no property sets it.
    /// </summary>
    internal static FSharpOption<bool> FindUseTemporaryFlag<T>(FSharpList<PropertySymbolNode<T>> list)
    {
        FSharpList<PropertySymbolNode<T>> tail;

        while (true)
        {
            // The loop stops when TailOrNull is null, which in an F# list marks the empty list, so
            // an empty list yields None (returned as null).
            if (list.TailOrNull == null)
                return null;

            var head = list.HeadOrDefault;
            tail = list.TailOrNull;
            // Only the first property with a readable boolean "UseTemporary" value counts; later
            // duplicates are ignored.
            var result = head.Node.TryBooleanProperty("UseTemporary");

            if (result is not null)
            {
                return result;
            }

            list = tail;
        }
    }

    extension<T>(XmlPortTableElementSymbolNode<T> table)
    {
        /// <summary>
        /// Creates a <see cref="DeclarationReference"/> wrapping the name and table details.
        /// </summary>
        public DeclarationReference ToXmlPortTableElementDeclarationReference(NodePath nodePath, WorkspaceSymbolIndex symbols) => table.ToXmlPortTableElementDeclarationReference(nodePath.ObjectSymbol, symbols);

        /// <summary>
        /// Creates a <see cref="DeclarationReference"/> wrapping the name and table details.
        /// </summary>
        public DeclarationReference ToXmlPortTableElementDeclarationReference(int ownerObject, WorkspaceSymbolIndex symbols)
        {
            TypeDefinition type;

            // The table's own temporary setting is checked first, and the element's property is
            // consulted only when that is false, so either source alone makes the record
            // temporary.
            if (IsTemporaryXmlPortTable(table, symbols, ownerObject, null) || HasUseTemporaryXmlPortTable(table, null))
            {
                type = TypeDefinition.NewTypeTemporaryRecord(table.Table.Reference, ImmutableArray<Position>.Empty);
            }
            else
            {
                type = TypeDefinition.NewTypeRecord(table.Table.Reference, ImmutableArray<Position>.Empty);
            }


            TypedIdentifier typedIdentifier = new(table.Identifier, type);
            return DeclarationReference.NewXmlPortTableElementDeclarationReference(typedIdentifier);
        }
    }
    extension<X_>(XmlPortTextElementSymbolNode<X_> xts)
    {
        /// <summary>
        /// Creates a <see cref="DeclarationReference"/> wrapping the identifier details.
        /// </summary>
        public DeclarationReference ToXmlPortTextElementDeclarationReference() => DeclarationReference.NewXmlPortTextElementDeclarationReference(xts.Identifier);
    }
    extension<X_>(XmlPortTextAttributeSymbolNode<X_> xas)
    {
        /// <summary>
        /// Creates a <see cref="DeclarationReference"/> wrapping the name details.
        /// </summary>
        public DeclarationReference ToXmlPortTextAttributeDeclarationReference() => DeclarationReference.NewXmlPortTextAttributeDeclarationReference(xas.Identifier);
    }
    extension<X_>(XmlPortFieldElementSymbolNode<X_> xfs)
    {
        /// <summary>
        /// Creates a <see cref="DeclarationReference"/> wrapping the identifier details.
        /// </summary>
        public DeclarationReference ToXmlPortFieldElementDeclarationReference() => DeclarationReference.NewXmlPortFieldElementDeclarationReference(xfs.Identifier);
    }
    extension<X_>(XmlPortFieldAttributeSymbolNode<X_> xas)
    {
        /// <summary>
        /// Creates a <see cref="DeclarationReference"/> wrapping the identifier and name details.
        /// </summary>
        public DeclarationReference ToXmlPortFieldAttributeDeclarationReference() => DeclarationReference.NewXmlPortFieldAttributeDeclarationReference(xas.Identifier);
    }
    extension<X_>(KeySymbolNode<X_> xas)
    {
        /// <summary>
        /// Creates a <see cref="DeclarationReference"/> wrapping the identifier and name details.
        /// </summary>
        public DeclarationReference ToKeyDeclarationReference() => DeclarationReference.NewKeyDeclarationReference(xas.Identifier);
    }

    extension<X_>(VariableSymbolNode<X_> vs)
    {
        /// <summary>
        /// Creates a <see cref="DeclarationReference"/> wrapping the variable details.
        /// </summary>
        public DeclarationReference ToVariableDeclarationReference() => DeclarationReference.NewVariableDeclarationReference(vs.NativeId, vs.VariableScope);
    }
    extension<X_>(ParameterSymbolNode<X_> ps)
    {
        /// <summary>
        /// Creates a <see cref="DeclarationReference"/> wrapping the parameter details.
        /// </summary>
        public DeclarationReference ToParameterDeclarationReference() => DeclarationReference.NewParameterDeclarationReference(ps.NativeId, ps.Evaluation);
    }
    extension<X_>(ReturnTypeSymbolNode<X_> rs)
    {
        /// <summary>
        /// Creates a <see cref="DeclarationReference"/> wrapping the return details.
        /// </summary>
        public FSharpOption<DeclarationReference> ToReturnDeclarationReference()
        {
            // A return without a name produces no declaration reference, so callers get None for
            // an unnamed return value.
            switch (rs.Identifier)
            {
                case FSharpOption<Identifier> some:
                    TypedIdentifier typed = new(some.Value, rs.TypeDefinition.TypeDefinition);
                    // Every named return is marked as a procedure return.
                    return FSharpOption<DeclarationReference>.Some(DeclarationReference.NewReturnDeclarationReference(typed, ReturnKind.Procedure));
                default:
                    return null;
            }
        }
    }

    extension(DeclarationReference dr)
    {
        /// <summary>
        /// Attempts to determine the <see cref="SymbolKind"/> for the declaration.
        /// </summary>
        public FSharpValueOption<SymbolKind> GetSymbolKind()
        {
            switch (dr)
            {
                case DeclarationReference.ConstantReference: return NewValueSome(SymbolKind.Constant);
                case DeclarationReference.NativeConstantReference: return NewValueSome(SymbolKind.NativeConstant);
                case DeclarationReference.XmlPortTableElementDeclarationReference: return NewValueSome(SymbolKind.XmlPortTableElement);
                case DeclarationReference.XmlPortTextAttributeDeclarationReference: return NewValueSome(SymbolKind.XmlPortTextAttribute);
                case DeclarationReference.XmlPortTextElementDeclarationReference: return NewValueSome(SymbolKind.XmlPortTextElement);
                case DeclarationReference.XmlPortFieldAttributeDeclarationReference: return NewValueSome(SymbolKind.XmlPortFieldAttribute);
                case DeclarationReference.XmlPortFieldElementDeclarationReference: return NewValueSome(SymbolKind.XmlPortFieldElement);
                case DeclarationReference.TriggerDeclarationReference: return NewValueSome(SymbolKind.Trigger);
                case DeclarationReference.EventDeclarationReference: return NewValueSome(SymbolKind.Event);
                case DeclarationReference.FieldDeclarationReference: return NewValueSome(SymbolKind.Field);
                case DeclarationReference.SystemFieldDeclarationReference: return NewValueSome(SymbolKind.SystemField);
                case DeclarationReference.FieldModificationDeclarationReference: return NewValueSome(SymbolKind.ModifyField);
                case DeclarationReference.PageControlDeclarationReference: return NewValueSome(SymbolKind.PageControl);
                case DeclarationReference.PageControlChangeDeclarationReference: return NewValueSome(SymbolKind.PageControlChange);
                case DeclarationReference.PageActionDeclarationReference: return NewValueSome(SymbolKind.PageAction);
                case DeclarationReference.PageActionChangeDeclarationReference: return NewValueSome(SymbolKind.PageActionChange);
                case DeclarationReference.ReportModifyElementDeclarationReference: return NewValueSome(SymbolKind.ModifyElement);
                case DeclarationReference.ReportColumnDeclarationReference: return NewValueSome(SymbolKind.ReportColumn);
                case DeclarationReference.ReportDataItemDeclarationReference: return NewValueSome(SymbolKind.ReportDataItem);
                case DeclarationReference.PageViewDeclarationReference: return NewValueSome(SymbolKind.PageView);
                case DeclarationReference.PageViewChangeDeclarationReference: return NewValueSome(SymbolKind.PageViewChange);
                case DeclarationReference.AnalysisViewDeclarationReference: return NewValueSome(SymbolKind.AnalysisView);
                case DeclarationReference.AnalysisViewChangeDeclarationReference: return NewValueSome(SymbolKind.AnalysisViewChange);
                case DeclarationReference.QueryDataItemDeclarationReference: return NewValueSome(SymbolKind.QueryDataItem);
                case DeclarationReference.QueryColumnDeclarationReference: return NewValueSome(SymbolKind.QueryColumn);
                case DeclarationReference.QueryFilterDeclarationReference: return NewValueSome(SymbolKind.QueryFilter);
                case DeclarationReference.KeyDeclarationReference: return NewValueSome(SymbolKind.Key);
                case DeclarationReference.EnumValueDeclarationReference: return NewValueSome(SymbolKind.EnumValue);
                case DeclarationReference.ProcedureDeclarationReference: return NewValueSome(SymbolKind.Procedure);
                case DeclarationReference.DotNetTypeDeclarationReference: return NewValueSome(SymbolKind.DotNetType);
                case DeclarationReference.VariableDeclarationReference: return NewValueSome(SymbolKind.Variable);
                case DeclarationReference.ParameterDeclarationReference: return NewValueSome(SymbolKind.Parameter);
                case DeclarationReference.ReturnDeclarationReference: return NewValueSome(SymbolKind.Return);
                case DeclarationReference.RequestPageDeclarationReference: return NewValueSome(SymbolKind.RequestPage);
                // An external reference takes the kind of the reference it wraps, recursing until
                // a non-external case is reached.
                case DeclarationReference.ExternalReference external: return external.Item2.GetSymbolKind();
                case DeclarationReference.ErrorReference: return NewValueSome(SymbolKind.Error);
                case DeclarationReference.RootTypeContextReference: return NewValueSome(SymbolKind.RootTypeContext);
                case DeclarationReference.TypeContextReference: return NewValueSome(SymbolKind.TypeContext);
                case DeclarationReference.PageDataReference: return NewValueSome(SymbolKind.PageData);
                case DeclarationReference.InterfaceTypeReference: return NewValueSome(SymbolKind.InterfaceType);
                case DeclarationReference.ReportTypeReference: return NewValueSome(SymbolKind.ReportType);
                // New declaration reference cases fall through here to ValueNone until they are
                // added above.
                default: return ValueNone;
            }
        }
    }
}
