using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax
{
    /// <summary>
    /// Members other parts call: building and reading sequence trees, reading properties, annotations,
    /// identifiers and types, and the positions of declarations.
    /// </summary>
    public static partial class Extensions
    {
        // ------------------------------------------------------------ building sequence trees (005)

        public static ProcedureDeclaration ToProcedureDeclarationSequence(IEnumerable<ProcedureDeclaration> items) =>
            Chain(items, ProcedureDeclaration.ProcedureDeclarationEmpty, (a, b) => ProcedureDeclaration.NewProcedureDeclarationSequence((a, b)));

        public static EventDeclaration ToEventDeclarationSequence(IEnumerable<EventDeclaration> items) =>
            Chain(items, EventDeclaration.EventDeclarationEmpty, (a, b) => EventDeclaration.NewEventDeclarationSequence((a, b)));

        public static Key ToKeySequence(IEnumerable<Key> items) =>
            Chain(items, Key.KeyEmpty, (a, b) => Key.NewKeySequence((a, b)));

        public static FieldGroup ToFieldGroupSequence(IEnumerable<FieldGroup> items) =>
            Chain(items, FieldGroup.FieldGroupEmpty, (a, b) => FieldGroup.NewFieldGroupSequence((a, b)));

        public static Field ToFieldSequence(IEnumerable<Field> items) =>
            Chain(items, Field.FieldEmpty, (a, b) => Field.NewFieldSequence((a, b)));

        /// <summary>The data items as a ReportDataItems tree; empty (IsReportDataItemsEmpty) for none.</summary>
        public static ReportDataItems ToReportDataItemsSequence(IEnumerable<ReportDataItem> items) =>
            Chain(items.Select(ReportDataItems.NewReportDataItem), ReportDataItems.ReportDataItemsEmpty, (a, b) => ReportDataItems.NewReportDataItemsSequence((a, b)));

        public static ReportColumns ToReportColumnsSequence(IEnumerable<ReportColumn> items) =>
            Chain(items.Select(ReportColumns.NewReportColumn), ReportColumns.ReportColumnsEmpty, (a, b) => ReportColumns.NewReportColumnsSequence((a, b)));

        public static ReportLayout ToReportLayoutSequence(IEnumerable<ReportLayout> items) =>
            Chain(items, ReportLayout.ReportLayoutEmpty, (a, b) => ReportLayout.NewReportLayoutSequence((a, b)));

        public static ReportLabel ToReportLabelSequence(IEnumerable<ReportLabel> items) =>
            Chain(items, ReportLabel.ReportLabelEmpty, (a, b) => ReportLabel.NewReportLabelSequence((a, b)));

        public static ParameterDeclaration ToParameterDeclarationSequence(IEnumerable<ParameterDeclaration> items) =>
            Chain(items, ParameterDeclaration.ParameterDeclarationEmpty, (a, b) => ParameterDeclaration.NewParameterDeclarationSequence((a, b, ImmutableArray<Position>.Empty)));

        /// <summary>Annotation arguments as one argument tree.</summary>
        public static Expression ToExpressionSequence(IEnumerable<Expression> items) =>
            Chain(items, Expression.ExpressionEmpty, (a, b) => Expression.NewExpressionSequence((a, b, ImmutableArray<Position>.Empty)));

        public static Property ToPropertySequence(IEnumerable<Property> items) =>
            Chain(items, Property.PropertyEmpty, (a, b) => Property.NewPropertySequence((a, b, ImmutableArray<Position>.Empty)));

        public static Permission ToPermissionSequence(IEnumerable<Permission> items) =>
            Chain(items, Permission.PermissionEmpty, (a, b) => Permission.NewPermissionSequence((a, b, ImmutableArray<Position>.Empty)));

        public static VariableDeclaration ToVariableDeclarationSequence(IEnumerable<VariableDeclaration> items) =>
            Chain(items, VariableDeclaration.VariableDeclarationEmpty, (a, b) => VariableDeclaration.NewVariableDeclarationSequence((a, b)));

        public static EnumValue ToEnumValueSequence(IEnumerable<EnumValue> items) =>
            Chain(items, EnumValue.EnumValueEmpty, (a, b) => EnumValue.NewEnumValueSequence((a, b)));

        public static DotNetAssembly ToDotNetAssemblySequence(IEnumerable<DotNetAssembly> items) =>
            Chain(items, DotNetAssembly.DotNetAssemblyEmpty, DotNetAssembly.NewDotNetAssemblySequence);

        public static DotNetTypeDeclaration ToDotNetTypeDeclarationSequence(IEnumerable<DotNetTypeDeclaration> items) =>
            Chain(items, DotNetTypeDeclaration.DotNetTypeDeclarationEmpty, DotNetTypeDeclaration.NewDotNetTypeDeclarationSequence);

        /// <summary>The items as a list, in order (the elements of a data item).</summary>
        public static FSharpList<ReportDataItemElement> ToReportDataItemElementList(IEnumerable<ReportDataItemElement> items) =>
            ListModule.OfSeq(items);

        // ------------------------------------------------------------ reading sequence trees

        /// <summary>The columns of a ReportColumns tree, in order.</summary>
        public static IEnumerable<ReportColumn> EnumerateReportColumns(ReportColumns columns) =>
            Leaves(columns, c => c is ReportColumns.ReportColumnsSequence s ? (s.item.Item1, s.item.Item2) : null)
                .OfType<ReportColumns.ReportColumn>().Select(c => c.item);

        /// <summary>The data items of a ReportDataItems tree, in order.</summary>
        public static IEnumerable<ReportDataItem> EnumerateReportDataItems(ReportDataItems items) =>
            Leaves(items, c => c is ReportDataItems.ReportDataItemsSequence s ? (s.item.Item1, s.item.Item2) : null)
                .OfType<ReportDataItems.ReportDataItem>().Select(c => c.item);

        /// <summary>The arguments of an argument tree, in order (TryHead gives the first).</summary>
        public static IEnumerable<Expression> EnumerateArguments(Expression arguments) => arguments.EnumerateArguments();

        /// <summary>
        /// The identifiers of a dotted name (a.b.c gives a, b, c); a plain identifier gives itself.
        /// </summary>
        public static IEnumerable<Identifier> DottedNameIdentifiers(Expression e)
        {
            var parts = new List<Identifier>();
            var pending = new Stack<Expression>();
            pending.Push(e);
            while (pending.Count > 0)
            {
                switch (pending.Pop())
                {
                    case Expression.BinaryOp { item.Item2: BinaryOperator.MemberAccess } dot:
                        pending.Push(dot.item.Item3);
                        pending.Push(dot.item.Item1);
                        break;
                    case Expression.Identifier id:
                        parts.Add(id.item);
                        break;
                }
            }
            return parts;
        }

        // ------------------------------------------------------------ properties

        /// <summary>The named property, if the tree holds it.</summary>
        public static FSharpOption<Property> TryFindProperty(Property properties, string name) => properties.TryFind(name);

        /// <summary>The tree without the named property (every occurrence); the other properties keep their order.</summary>
        public static Property WithoutProperty(Property properties, string name) =>
            ToPropertySequence(
                Leaves(properties, p => p is Property.PropertySequence s ? (s.item.Item1, s.item.Item2) : null)
                    .Where(p => !p.IsPropertyEmpty && !(p.PropertyName is Identifier id && string.Equals(id.Name, name, StringComparison.OrdinalIgnoreCase))));

        /// <summary>The value of the named boolean property (Unique, SharedLayout).</summary>
        public static FSharpOption<bool> TryFindBooleanProperty(Property properties, string name)
        {
            switch (properties.TryFind(name)?.Value)
            {
                case Property.BooleanProperty p:
                    return FSharpOption<bool>.Some(p.item.Item2);
                case Property.ExpressionProperty { item.Item2: Expression e } when e.IsBoolean:
                    return FSharpOption<bool>.Some(e.IsTrueExpression);
                case Property.LiteralOrEnumLiteralProperty { item.Item2: Expression e } when e.IsBoolean:
                    return FSharpOption<bool>.Some(e.IsTrueExpression);
                default:
                    return null;
            }
        }

        /// <summary>The value of the named enum property (FieldClass, DataClassification).</summary>
        public static FSharpOption<string> TryFindEnumProperty(Property properties, string name) => properties.TryEnumValue(name);

        /// <summary>The value of the named enum property (a query column's Method).</summary>
        public static FSharpOption<string> TryFindEnumPropertyValue(Property properties, string name) => properties.TryEnumValue(name);

        /// <summary>The branches of the TableRelation property; empty when there is none.</summary>
        public static FSharpList<TableRelation> GetTableRelations(Property properties) => properties.TableRelations;

        /// <summary>The CalcFormula property of a FlowField, if any.</summary>
        public static FSharpOption<CalcFormula> GetCalcFormula(Property properties) => properties.CalcFormula;

        /// <summary>The members of the named option list property (OptionMembers).</summary>
        public static FSharpOption<FSharpList<FSharpOption<Identifier>>> TryFindIdentifierList(Property properties, string name) =>
            properties.TryIdentifierList(name);

        /// <summary>
        /// The value of the named property as an expression (ObsoleteState = Pending gives the
        /// identifier Pending).
        /// </summary>
        public static FSharpOption<Expression> TryFindValueAsExpression(Property properties, string name)
        {
            switch (properties.TryFind(name)?.Value)
            {
                case Property.ExpressionProperty p:
                    return FSharpOption<Expression>.Some(p.item.Item2);
                case Property.LiteralOrEnumLiteralProperty p:
                    return FSharpOption<Expression>.Some(p.item.Item2);
                case Property.EnumLiteralProperty p:
                    return FSharpOption<Expression>.Some(Expression.NewIdentifier(new Identifier(p.item.Item2, p.item.Item1.Position)));
                default:
                    return null;
            }
        }

        // ------------------------------------------------------------ annotations

        /// <summary>Whether the annotation publishes an event (IntegrationEvent, BusinessEvent, InternalEvent).</summary>
        public static bool PublishesEvent(Annotation a) => IsPublicEvent(a);

        /// <summary>What an EventSubscriber annotation subscribes to.</summary>
        public static FSharpOption<EventSubscriberReference> TrySubscribedEvent(Annotation a) => TryGetEventSubscriberReference(a);

        /// <summary>The annotations of a procedure; none for the empty and sequence cases.</summary>
        public static FSharpList<Annotation> ProcedureAnnotations(ProcedureDeclaration procedure) =>
            procedure is ProcedureDeclaration._ProcedureDeclaration d ? d.item.Item1.Item1 : FSharpList<Annotation>.Empty;

        // ------------------------------------------------------------ identifiers

        /// <summary>The name as written in AL source (quoted when it is not a plain identifier).</summary>
        public static string ToAlSourceName(Identifier identifier) => AlQuoting.quotedWhenRequired(identifier.Name);

        /// <summary>The name of the language identifier of a multi-language value (ENU).</summary>
        public static string IdentifierName(Identifier identifier) => identifier.Name;

        /// <summary>
        /// Whether a .NET type identifier can serve as a reference on its own: a non-empty name
        /// that is not a dotted path.
        /// </summary>
        public static bool IsUndottedName(Identifier identifier) =>
            !string.IsNullOrEmpty(identifier.Name) && identifier.Name.IndexOf('.') < 0;

        // ------------------------------------------------------------ types

        /// <summary>The type of a return value, named or not.</summary>
        public static TypeDefinition ReturnTypeDefinition(ReturnType returnType) => returnType switch
        {
            ReturnType.UnNamedReturn r => r.item.Item1,
            ReturnType.NamedReturn r => r.item.Item2,
            _ => throw new InvalidOperationException(),
        };

        /// <summary>The object a type names (Record X, Codeunit X, Page X, ...); None for other types.</summary>
        public static FSharpOption<ObjectReference> TryGetObjectReference(TypeDefinition type)
        {
            var reference = TryGetObjectReferenceValue(type);
            return reference.IsSome ? FSharpOption<ObjectReference>.Some(reference.Value) : null;
        }

        /// <summary>The object a type names, as a value option.</summary>
        public static FSharpValueOption<ObjectReference> TryGetObjectReferenceValue(TypeDefinition type)
        {
            (ObjectType, Reference)? target = type switch
            {
                TypeDefinition.TypeRecord t => (ObjectType.Table, t.item1),
                TypeDefinition.TypeTemporaryRecord t => (ObjectType.Table, t.item1),
                TypeDefinition.TypeCodeunit t => (ObjectType.Codeunit, t.item1),
                TypeDefinition.TypeInterface t => (ObjectType.Interface, t.item1),
                TypeDefinition.TypeControlAddIn t => (ObjectType.ControlAddIn, t.item1),
                TypeDefinition.TypePage t => (ObjectType.Page, t.item1),
                TypeDefinition.TypeTestPage t => (ObjectType.Page, t.item1),
                TypeDefinition.TypeTestRequestPage t => (ObjectType.Report, t.item1),
                TypeDefinition.TypeReport t => (ObjectType.Report, t.item1),
                TypeDefinition.TypeXMLport t => (ObjectType.XmlPort, t.item1),
                TypeDefinition.TypeQuery t => (ObjectType.Query, t.item1),
                TypeDefinition.TypeEnum t => (ObjectType.Enum, t.item1),
                _ => null,
            };
            return target is (ObjectType objectType, Reference reference)
                ? FSharpValueOption<ObjectReference>.NewValueSome(new ObjectReference(objectType, reference))
                : FSharpValueOption<ObjectReference>.ValueNone;
        }

        /// <summary>The .NET type name of a DotNet type; None for other types.</summary>
        public static FSharpOption<QualifiedName> TryGetDotNetTypeName(TypeDefinition type) =>
            type is TypeDefinition.TypeDotNet t ? FSharpOption<QualifiedName>.Some(t.item1) : null;

        /// <summary>
        /// The object of a permission entry (tabledata counts as the table); None when the entry
        /// names no object or its kind is unknown.
        /// </summary>
        public static FSharpOption<ObjectReference> TryGetPermissionObject(PermissionInfo permission)
        {
            if (permission.Reference == null)
                return null;
            var kind = permission.Identifier.Name;
            if (string.Equals(kind, "tabledata", StringComparison.OrdinalIgnoreCase))
                return FSharpOption<ObjectReference>.Some(new ObjectReference(ObjectType.Table, permission.Reference.Value));
            return Typex_ObjectReference.TryCreate(kind, permission.Reference.Value);
        }

        // ------------------------------------------------------------ positions

        /// <summary>The positions of an object declaration (its first and last give its extent).</summary>
        public static ImmutableArray<Position> ObjectPositions(AlObject o) => o switch
        {
            AlObject.Codeunit x => x.item5,
            AlObject.Table x => x.item4,
            AlObject.TableExtension x => x.item5,
            AlObject.Page x => x.item4,
            AlObject.PageExtension x => x.item5,
            AlObject.PageCustomization x => x.item4,
            AlObject.Report x => x.item4,
            AlObject.ReportExtension x => x.item5,
            AlObject.Query x => x.item4,
            AlObject.XmlPort x => x.item4,
            AlObject.Enum x => x.item5,
            AlObject.EnumExtension x => x.item5,
            AlObject.Profile x => x.item3,
            AlObject.ProfileExtension x => x.item4,
            AlObject.PermissionSet x => x.item4,
            AlObject.PermissionSetExtension x => x.item5,
            AlObject.DotNet x => x.item3,
            AlObject.ControlAddIn x => x.item3,
            AlObject.Entitlement x => x.item3,
            AlObject.Interface x => x.item4,
            _ => throw new InvalidOperationException(),
        };

        /// <summary>The positions of a procedure's access keyword; none for the default (global) scope.</summary>
        public static ImmutableArray<Position> ScopePositions(ProcedureScope scope) => scope switch
        {
            ProcedureScope.Local s => s.item,
            ProcedureScope.Internal s => s.item,
            ProcedureScope.Protected s => s.item,
            _ => ImmutableArray<Position>.Empty,
        };

        /// <summary>The positions of a return type.</summary>
        public static ImmutableArray<Position> ReturnTypePositions(ReturnType returnType) => returnType switch
        {
            ReturnType.UnNamedReturn r => r.item.Item2,
            ReturnType.NamedReturn r => r.item.Item3,
            _ => ImmutableArray<Position>.Empty,
        };
    }
}
