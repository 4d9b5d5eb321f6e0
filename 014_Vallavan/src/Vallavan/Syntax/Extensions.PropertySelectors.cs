using Microsoft.FSharp.Core;

namespace Vallavan.Syntax
{
    /// <summary>
    /// Selectors over one property node, as the snapshot index keeps them: the ByName forms give
    /// the value only when the property carries that name (names compare without regard to case).
    /// </summary>
    public static partial class Extensions
    {
        /// <summary>The value of an integer property of the given name.</summary>
        public static FSharpOption<int> TryGetPropertyByName(Property property, string name) => TryFindIntegerProperty(property, name);

        /// <summary>The text of a string or label property of the given name.</summary>
        public static FSharpOption<string> TrySelectStringPropertyByName(Property property, string name) => property.TryStringValue(name);

        /// <summary>The object an object-reference property of the given name refers to.</summary>
        public static FSharpOption<ObjectReference> TrySelectObjectReferencePropertyByName(Property property, string name) =>
            TryFindObjectReferenceProperty(property, name);

        /// <summary>The identifier an enum-literal property of the given name holds, as its name.</summary>
        public static FSharpOption<string> TrySelectIdentifierPropertyNameByName(Property property, string name) => property.TryEnumValue(name);

        /// <summary>The expression of an expression or literal property of the given name.</summary>
        public static FSharpOption<Expression> TrySelectExpressionPropertyByName(Property property, string name) =>
            TryFindExpressionProperty(property, name);

        /// <summary>The formula of a CalcFormula property.</summary>
        public static FSharpOption<CalcFormula> TrySelectCalcFormulaProperty(Property property) => property.CalcFormula;

        /// <summary>The value of the property of the given name as an expression (an enum literal gives its identifier).</summary>
        public static FSharpOption<Expression> TrySelectNamedExpressionByName(Property property, string name) =>
            TryFindExpressionValue(property, name);

        /// <summary>The property itself when it carries the given name.</summary>
        public static FSharpOption<Property> TrySelectPropertyByName(Property property, string name) => property.TryFind(name);

        /// <summary>The text of a string or label property, whatever its name.</summary>
        public static FSharpOption<string> TrySelectStringValue(Property property) => property switch
        {
            Property.StringProperty p => FSharpOption<string>.Some(p.item.Item2),
            Property.LabelProperty p => FSharpOption<string>.Some(p.item.Item2),
            _ => null,
        };

        /// <summary>The value of an integer property, whatever its name.</summary>
        public static FSharpOption<int> TrySelectIntegerValue(Property property) =>
            property is Property.IntProperty p ? FSharpOption<int>.Some(p.item.Item2) : null;
    }
}
