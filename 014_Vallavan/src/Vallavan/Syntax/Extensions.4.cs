using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax
{
    /// <summary>
    /// Members other parts call under hashed names. Each does what its callers and their comments
    /// show; the names are kept as they are called.
    /// </summary>
    public static partial class Extensions
    {
        // ------------------------------------------------------------ building sequence trees (005)

        public static ProcedureDeclaration __na8187d816236619d23b179ad(IEnumerable<ProcedureDeclaration> items) =>
            Chain(items, ProcedureDeclaration.ProcedureDeclarationEmpty, (a, b) => ProcedureDeclaration.NewProcedureDeclarationSequence((a, b)));

        public static EventDeclaration __n0a20e494dd2cf6e8842ffd4e(IEnumerable<EventDeclaration> items) =>
            Chain(items, EventDeclaration.EventDeclarationEmpty, (a, b) => EventDeclaration.NewEventDeclarationSequence((a, b)));

        public static Key __na4c24b2c6b26f4505cf72727(IEnumerable<Key> items) =>
            Chain(items, Key.KeyEmpty, (a, b) => Key.NewKeySequence((a, b)));

        public static FieldGroup __n08a026034f45da3b52f58613(IEnumerable<FieldGroup> items) =>
            Chain(items, FieldGroup.FieldGroupEmpty, (a, b) => FieldGroup.NewFieldGroupSequence((a, b)));

        public static Field __n1cfb3ed3d0991e3cb02f9e9e(IEnumerable<Field> items) =>
            Chain(items, Field.FieldEmpty, (a, b) => Field.NewFieldSequence((a, b)));

        /// <summary>The data items as a ReportDataItems tree; empty (IsReportDataItemsEmpty) for none.</summary>
        public static ReportDataItems __na26690a5c3ce852987fc0d21(IEnumerable<ReportDataItem> items) =>
            Chain(items.Select(ReportDataItems.NewReportDataItem), ReportDataItems.ReportDataItemsEmpty, (a, b) => ReportDataItems.NewReportDataItemsSequence((a, b)));

        public static ReportColumns __nb7f69d54685797ff092277a9(IEnumerable<ReportColumn> items) =>
            Chain(items.Select(ReportColumns.NewReportColumn), ReportColumns.ReportColumnsEmpty, (a, b) => ReportColumns.NewReportColumnsSequence((a, b)));

        public static ReportLayout __n06a52cdc81fcbcc8d31c6922(IEnumerable<ReportLayout> items) =>
            Chain(items, ReportLayout.ReportLayoutEmpty, (a, b) => ReportLayout.NewReportLayoutSequence((a, b)));

        public static ReportLabel __nc45d24aa0cf6dd60656510fb(IEnumerable<ReportLabel> items) =>
            Chain(items, ReportLabel.ReportLabelEmpty, (a, b) => ReportLabel.NewReportLabelSequence((a, b)));

        public static ParameterDeclaration __n947a7c0028558f91c2e49236(IEnumerable<ParameterDeclaration> items) =>
            Chain(items, ParameterDeclaration.ParameterDeclarationEmpty, (a, b) => ParameterDeclaration.NewParameterDeclarationSequence((a, b, ImmutableArray<Position>.Empty)));

        /// <summary>Annotation arguments as one argument tree.</summary>
        public static Expression __n33b58a44e3c2127bae3c9f11(IEnumerable<Expression> items) =>
            Chain(items, Expression.ExpressionEmpty, (a, b) => Expression.NewExpressionSequence((a, b, ImmutableArray<Position>.Empty)));

        public static Property __n7ef4c9e2860e3284195ca891(IEnumerable<Property> items) =>
            Chain(items, Property.PropertyEmpty, (a, b) => Property.NewPropertySequence((a, b, ImmutableArray<Position>.Empty)));

        public static Permission __ne2e601cd67c8a4e500bc92a3(IEnumerable<Permission> items) =>
            Chain(items, Permission.PermissionEmpty, (a, b) => Permission.NewPermissionSequence((a, b, ImmutableArray<Position>.Empty)));

        public static VariableDeclaration __n55c20a072b8080d48e8ccf70(IEnumerable<VariableDeclaration> items) =>
            Chain(items, VariableDeclaration.VariableDeclarationEmpty, (a, b) => VariableDeclaration.NewVariableDeclarationSequence((a, b)));

        public static EnumValue __nb74becdbbd650aea6ad08f86(IEnumerable<EnumValue> items) =>
            Chain(items, EnumValue.EnumValueEmpty, (a, b) => EnumValue.NewEnumValueSequence((a, b)));

        public static DotNetAssembly __n3f6618847b140271e89f536d(IEnumerable<DotNetAssembly> items) =>
            Chain(items, DotNetAssembly.DotNetAssemblyEmpty, DotNetAssembly.NewDotNetAssemblySequence);

        public static DotNetTypeDeclaration __n563f7be8c930df3730383ade(IEnumerable<DotNetTypeDeclaration> items) =>
            Chain(items, DotNetTypeDeclaration.DotNetTypeDeclarationEmpty, DotNetTypeDeclaration.NewDotNetTypeDeclarationSequence);

        /// <summary>The items as a list, in order (the elements of a data item).</summary>
        public static FSharpList<ReportDataItemElement> __nfce453894b37af4fed64d46c(IEnumerable<ReportDataItemElement> items) =>
            ListModule.OfSeq(items);

        // ------------------------------------------------------------ reading sequence trees

        /// <summary>The columns of a ReportColumns tree, in order.</summary>
        public static IEnumerable<ReportColumn> __na65185e7c4f6889bd8840b73(ReportColumns columns) =>
            Leaves(columns, c => c is ReportColumns.ReportColumnsSequence s ? (s.item.Item1, s.item.Item2) : null)
                .OfType<ReportColumns.ReportColumn>().Select(c => c.item);

        /// <summary>The data items of a ReportDataItems tree, in order.</summary>
        public static IEnumerable<ReportDataItem> __n17659004619148ad70e35ed5(ReportDataItems items) =>
            Leaves(items, c => c is ReportDataItems.ReportDataItemsSequence s ? (s.item.Item1, s.item.Item2) : null)
                .OfType<ReportDataItems.ReportDataItem>().Select(c => c.item);

        /// <summary>The arguments of an argument tree, in order (TryHead gives the first).</summary>
        public static IEnumerable<Expression> __n27c33b4dd251be75ca02a0c0(Expression arguments) => arguments.EnumerateArguments();

        /// <summary>
        /// The identifiers of a dotted name (a.b.c gives a, b, c); a plain identifier gives itself.
        /// </summary>
        public static IEnumerable<Identifier> __nd67096347ce7947f8083ed45(Expression e)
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
        public static FSharpOption<Property> __nf4fa50e693c63775a186101f(Property properties, string name) => properties.TryFind(name);

        /// <summary>The tree without the named property (every occurrence); the other properties keep their order.</summary>
        public static Property __nf0c47a662a2eadbacb0f976d(Property properties, string name) =>
            __n7ef4c9e2860e3284195ca891(
                Leaves(properties, p => p is Property.PropertySequence s ? (s.item.Item1, s.item.Item2) : null)
                    .Where(p => !p.IsPropertyEmpty && !(p.PropertyName is Identifier id && string.Equals(id.Name, name, StringComparison.OrdinalIgnoreCase))));

        /// <summary>The value of the named boolean property (Unique, SharedLayout).</summary>
        public static FSharpOption<bool> __ndb21862ecd1aa51d11e9cf4a(Property properties, string name)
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
        public static FSharpOption<string> __n1992962e96c4c02e8d786bfe(Property properties, string name) => properties.TryEnumValue(name);

        /// <summary>The value of the named enum property (a query column's Method).</summary>
        public static FSharpOption<string> __n34e8c660112a3e6e41f46b9a(Property properties, string name) => properties.TryEnumValue(name);

        /// <summary>The branches of the TableRelation property; empty when there is none.</summary>
        public static FSharpList<TableRelation> __n975b432406972786cbac8c7c(Property properties) => properties.TableRelations;

        /// <summary>The CalcFormula property of a FlowField, if any.</summary>
        public static FSharpOption<CalcFormula> __n7f712263da14d2d6ac7492c5(Property properties) => properties.CalcFormula;

        /// <summary>The members of the named option list property (OptionMembers).</summary>
        public static FSharpOption<FSharpList<FSharpOption<Identifier>>> __neae6dbdc35c4894b13034db4(Property properties, string name) =>
            properties.TryIdentifierList(name);

        /// <summary>
        /// The value of the named property as an expression (ObsoleteState = Pending gives the
        /// identifier Pending).
        /// </summary>
        public static FSharpOption<Expression> __n39e55ca46a6151646cfe20a5(Property properties, string name)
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
        public static bool __nc800552ce54e35e86cc0d780(Annotation a) => IsPublicEvent(a);

        /// <summary>What an EventSubscriber annotation subscribes to.</summary>
        public static FSharpOption<EventSubscriberReference> __n1fe242fa0e9e2e7d129d0e5a(Annotation a) => TryGetEventSubscriberReference(a);

        /// <summary>The annotations of a procedure; none for the empty and sequence cases.</summary>
        public static FSharpList<Annotation> __nb4ec2b709a2768a0b2cbcf75(ProcedureDeclaration procedure) =>
            procedure is ProcedureDeclaration._ProcedureDeclaration d ? d.item.Item1.Item1 : FSharpList<Annotation>.Empty;

        // ------------------------------------------------------------ identifiers

        /// <summary>The name as written in AL source (quoted when it is not a plain identifier).</summary>
        public static string __n4305edfbd683f4cb216b66a6(Identifier identifier) => AlQuoting.quotedWhenRequired(identifier.Name);

        /// <summary>The name of the language identifier of a multi-language value (ENU).</summary>
        public static string __n0c7bdf5df355abbfa6547603(Identifier identifier) => identifier.Name;

        /// <summary>
        /// Whether a .NET type identifier can serve as a reference on its own: a non-empty name
        /// that is not a dotted path.
        /// </summary>
        public static bool __nbc38e0b8b16e41fba52db686(Identifier identifier) =>
            !string.IsNullOrEmpty(identifier.Name) && identifier.Name.IndexOf('.') < 0;

        // ------------------------------------------------------------ types

        /// <summary>The type of a return value, named or not.</summary>
        public static TypeDefinition __nf8233ba114ac1ba418c43d3d(ReturnType returnType) => returnType switch
        {
            ReturnType.UnNamedReturn r => r.item.Item1,
            ReturnType.NamedReturn r => r.item.Item2,
            _ => throw new InvalidOperationException(),
        };

        /// <summary>The object a type names (Record X, Codeunit X, Page X, ...); None for other types.</summary>
        public static FSharpOption<ObjectReference> __n5de0c8f12993e81d63a15dbc(TypeDefinition type)
        {
            var reference = __n4513c889cf724ffe3b16df8f(type);
            return reference.IsSome ? FSharpOption<ObjectReference>.Some(reference.Value) : null;
        }

        /// <summary>The object a type names, as a value option.</summary>
        public static FSharpValueOption<ObjectReference> __n4513c889cf724ffe3b16df8f(TypeDefinition type)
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
        public static FSharpOption<QualifiedName> __n907f0111a49c0858a2e2fb87(TypeDefinition type) =>
            type is TypeDefinition.TypeDotNet t ? FSharpOption<QualifiedName>.Some(t.item1) : null;

        /// <summary>
        /// The object of a permission entry (tabledata counts as the table); None when the entry
        /// names no object or its kind is unknown.
        /// </summary>
        public static FSharpOption<ObjectReference> __n5a1a2272f613571662b09afd(PermissionInfo permission)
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
        public static ImmutableArray<Position> __n20bc25f99bdcea3bf02f27ca(AlObject o) => o switch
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
        public static ImmutableArray<Position> __n03e39e5f83b2e07c2b30e2ca(ProcedureScope scope) => scope switch
        {
            ProcedureScope.Local s => s.item,
            ProcedureScope.Internal s => s.item,
            ProcedureScope.Protected s => s.item,
            _ => ImmutableArray<Position>.Empty,
        };

        /// <summary>The positions of a return type.</summary>
        public static ImmutableArray<Position> __n088cfca24ec0f7c1c625fd58(ReturnType returnType) => returnType switch
        {
            ReturnType.UnNamedReturn r => r.item.Item2,
            ReturnType.NamedReturn r => r.item.Item3,
            _ => ImmutableArray<Position>.Empty,
        };
    }
}
