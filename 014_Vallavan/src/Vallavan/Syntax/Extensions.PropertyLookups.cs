using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax
{
    /// <summary>
    /// Property and declaration lookups the symbol index calls on a property tree. Each reads the
    /// first property of the given name (names compare without regard to case).
    /// </summary>
    public static partial class Extensions
    {
        /// <summary>The value of the named integer property.</summary>
        public static FSharpOption<int> TryFindIntegerProperty(Property properties, string name) =>
            properties.TryFind(name)?.Value is Property.IntProperty p ? FSharpOption<int>.Some(p.item.Item2) : null;

        /// <summary>The text of the named string or label property.</summary>
        public static FSharpOption<string> TryFindStringProperty(Property properties, string name) => properties.TryStringValue(name);

        /// <summary>The object the named property refers to (SourceTable, LookupPageId).</summary>
        public static FSharpOption<ObjectReference> TryFindObjectReferenceProperty(Property properties, string name) =>
            properties.TryFind(name)?.Value is Property.ObjectReferenceProperty p ? FSharpOption<ObjectReference>.Some(p.item.Item2) : null;

        /// <summary>The expression of the named expression or literal property.</summary>
        public static FSharpOption<Expression> TryFindExpressionProperty(Property properties, string name) =>
            properties.TryFind(name)?.Value switch
            {
                Property.ExpressionProperty p => FSharpOption<Expression>.Some(p.item.Item2),
                Property.LiteralOrEnumLiteralProperty p => FSharpOption<Expression>.Some(p.item.Item2),
                _ => null,
            };

        /// <summary>
        /// The value of the named property as an expression; an enum literal gives its identifier
        /// (the form TryGetObsoleteState reads).
        /// </summary>
        public static FSharpOption<Expression> TryFindExpressionValue(Property properties, string name) =>
            TryFindValueAsExpression(properties, name);

        /// <summary>The value of the named literal-or-enum-literal property.</summary>
        public static FSharpOption<Expression> getValueExpression(Property properties, string name) =>
            properties.TryFind(name)?.Value is Property.LiteralOrEnumLiteralProperty p ? FSharpOption<Expression>.Some(p.item.Item2) : null;

        /// <summary>The CalcFormula property of a FlowField, if any.</summary>
        public static FSharpOption<CalcFormula> FindCalcFormulaProperty(Property properties) => properties.CalcFormula;

        /// <summary>The named property, if the tree holds it.</summary>
        public static FSharpOption<Property> FindProperty(Property properties, string name) => properties.TryFind(name);

        /// <summary>
        /// The object type name of the SourceTable reference ("Table"), which
        /// Typex_ObjectReference.New pairs with the source-table id.
        /// </summary>
        public static FSharpOption<string> FindSourceTableProperty(Property properties)
        {
            var sourceTable = TryFindObjectReferenceProperty(properties, "SourceTable");
            return sourceTable == null ? null : FSharpOption<string>.Some(Typex_ObjectReference.GetTypeName(sourceTable.Value));
        }

        /// <summary>The id of the SourceTable reference when it is given by id.</summary>
        public static FSharpOption<int> TryFindSourceTableIdProperty(Property properties)
        {
            var sourceTable = TryFindObjectReferenceProperty(properties, "SourceTable");
            if (sourceTable == null) return null;
            var id = Typex_Reference.TryGetId(sourceTable.Value.Reference);
            return id.IsSome ? FSharpOption<int>.Some(id.Item) : null;
        }

        /// <summary>The annotations of a procedure; none for the empty and sequence cases.</summary>
        public static FSharpList<Annotation> Annotations(ProcedureDeclaration procedure) => ProcedureAnnotations(procedure);
    }
}
