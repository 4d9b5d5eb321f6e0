namespace Vallavan.Semantics.Xliff
{
    using Microsoft.FSharp.Core;
    using Vallavan.Semantics;
    using Vallavan.Syntax;
    using Vallavan.Syntax.Xliff;

    public static partial class XliffId
    {
        /// <summary>
        /// The translation node (kind and name hash, as trans-unit ids write it) of the last step
        /// of a path, when that step names a node ids have: a field, method, property, enum value,
        /// report column, report label or page view. ValueNone for every other step.
        /// </summary>
        internal static FSharpValueOption<TranslationNodeId> dkz(NodePath path) => path switch
        {
            NodePath.FieldStep s => Node(TranslationNodeKind.Field, s.Item.Node.Item2),
            NodePath.ProcedureStep s => Node(TranslationNodeKind.Method, Vallavan.Syntax.Extensions.ProcedureSignature(s.Item.Node).Item3),
            NodePath.PropertyStep s => Node(TranslationNodeKind.Property, Vallavan.Syntax.Extensions.PropertyName(s.Item.Node)),
            NodePath.RootPropertyStep s => Node(TranslationNodeKind.Property, Vallavan.Syntax.Extensions.PropertyName(s.Item.Node)),
            NodePath.EnumValueStep s => Node(TranslationNodeKind.EnumValue, s.Item.Node),
            NodePath.ReportColumnStep s => Node(TranslationNodeKind.ReportColumn, s.Item.Node),
            NodePath.ReportLabelStep s => Node(TranslationNodeKind.Label, s.Item.Node),
            NodePath.PageViewStep s => Node(TranslationNodeKind.View, s.Item.Node),
            _ => FSharpValueOption<TranslationNodeId>.ValueNone,
        };

        static FSharpValueOption<TranslationNodeId> Node(TranslationNodeKind kind, FSharpValueOption<Identifier> name) =>
            name.IsSome ? Node(kind, name.Value) : FSharpValueOption<TranslationNodeId>.ValueNone;

        static FSharpValueOption<TranslationNodeId> Node(TranslationNodeKind kind, Identifier name) =>
            name == null ? FSharpValueOption<TranslationNodeId>.ValueNone : FSharpValueOption<TranslationNodeId>.NewValueSome(new TranslationNodeId(kind, TranslationNodeHash.ofSpan(name.Name.AsSpan())));
    }
}
