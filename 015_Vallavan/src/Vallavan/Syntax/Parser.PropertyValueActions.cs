/*
 * Builds syntax nodes for property assignments of the form name = value, plus a few small helper
 * rules. Each reducer is an F# function object over the FsLexYacc parse state. When the parser
 * reduces a rule, it calls Invoke, and the reducer reads the rule's symbol values with GetInput,
 * which counts positions from 1. The reducer then wraps the property name in an interned
 * Identifier located by its terminal, gathers the positions of the rule's symbols, and returns the
 * matching Property case boxed as object. The positions and terminal names given to the position
 * helpers must agree with the grammar rule each reducer serves.
 */
using System;
using FSharp.Text.Lexing;
using FSharp.Text.Parsing;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System.Collections.Immutable;
using Vallavan.Basis;
using Vallavan.ALParser.Common;
using Vallavan.Syntax;
namespace Vallavan.Syntax
{
  public static partial class Parser
  {
    internal sealed partial class IntegerExpressionPropertyReducer : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      /// <summary>
      /// Reduces an integer-expression property. It reads the name text at position 1 and the
      /// parsed expression at position 3, and builds an ExpressionProperty that carries the value's
      /// position separately as well as inside the full positions array. Position 2 is the equals
      /// sign; only its location is used, never its value.
      /// </summary>
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string) parseState.GetInput(1);
        // The value slot holds an already reduced Expression. It is unboxed to that type, so a
        // rule that put anything else at position 3 would fail here with a cast error.
        Expression item2 = (Expression) LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expression>(parseState.GetInput(3));
        // The name is stored as the one shared instance of its text. The token-kind string must match the terminal this rule consumes at
        // position 1.
        Identifier identifier = new Identifier(Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_INTEGEREXPRESSION", parseState));
        // The pairs are symbol index and symbol name, in rule order: name, equals sign, value. Any
        // change to the rule's shape must be reflected here, or the positions will point at the
        // wrong symbols.
        ImmutableArray<Position> immutableArray = global::ParserHelper.TokenPositions.Of(1, "PropertyName", 2, "T_EQUAL", 3, "PropertyValue", parseState);
        // Index 2 is the third entry, which matches the third pair passed above, (3,
        // "PropertyValue"). For a line like MinValue = 10, this is the span of 10 rather than of
        // the name or the equals sign.
        Position item3 = immutableArray[2];
        return Property.NewExpressionProperty(new global::System.ValueTuple<Identifier, Expression, Position, ImmutableArray<Position>>(identifier, item2, item3, immutableArray));
      }

      /// <summary>
      /// One shared object serves every reduction of this rule, so a reduction allocates no new
      /// reducer.
      /// </summary>
      internal static readonly IntegerExpressionPropertyReducer Instance = new IntegerExpressionPropertyReducer();
    }

    /// <summary>
    /// Reduces a label property without trailing options: name = text. It reads the name at
    /// position 1 and the label text at position 3.
    /// </summary>
    [Serializable]
    internal sealed class LabelPropertyReducer : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      /// <summary>
      /// The constructor is internal, so only this assembly can create instances, and the debugger
      /// steps over it.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal LabelPropertyReducer()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string) parseState.GetInput(1);
        // The label text is passed on as the token value gave it. Unlike the string-literal
        // reducer below, no double quotes are removed here.
        string item2 = (string) parseState.GetInput(3);
        Identifier identifier = new Identifier(Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_LABEL", parseState));
        ImmutableArray<Position> immutableArray = global::ParserHelper.TokenPositions.Of(1, "PropertyName", 2, "T_EQUAL", 3, "PropertyValue", parseState);
        // An empty list stands for "no comma-separated extras". Using the same helper as the list
        // form means that both spellings of a label yield the same kind of property.
        return global::ParserHelper.CreateLabelProperty(identifier, item2, FSharpList<Property>.Empty, immutableArray);
      }

      internal static readonly LabelPropertyReducer Instance = new LabelPropertyReducer();
    }

    [Serializable]
    internal sealed class LabelListPropertyReducer : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal LabelListPropertyReducer()
      {
      }

      /// <summary>
      /// Handles the longer label form, name = text, extra properties, with the extra properties
      /// parsed into a list at position 5. The comma at position 4 contributes only its location.
      /// </summary>
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string) parseState.GetInput(1);
        string item2 = (string) parseState.GetInput(3);
        // The trailing properties arrive as an F# list that was already built by the
        // PropertyCommaSepList rule, and they are passed on unchanged.
        FSharpList<Property> item3 = (FSharpList<Property>) LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Property>>(parseState.GetInput(5));
        Identifier identifier = new Identifier(Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_LABEL", parseState));
        // There are five pairs here instead of three, so the positions array has five entries.
        // Index 3 is the comma and index 4 is the list.
        ImmutableArray<Position> immutableArray = global::ParserHelper.TokenPositions.Of(1, "PropertyName", 2, "T_EQUAL", 3, "PropertyValue", 4, "T_COMMA", 5, "PropertyCommaSepList", parseState);
        return global::ParserHelper.CreateLabelProperty(identifier, item2, item3, immutableArray);
      }

      internal static readonly LabelListPropertyReducer Instance = new LabelListPropertyReducer();
    }

    [Serializable]
    internal sealed class LabelOrEnumLiteralPropertyReducer : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal LabelOrEnumLiteralPropertyReducer()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string) parseState.GetInput(1);
        string item2 = (string) parseState.GetInput(3);
        // This is the same shape as the plain label reducer. Only the terminal name used to locate
        // the property name differs, and it must match the token this rule consumes.
        Identifier identifier = new Identifier(Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_LABELORENUMLITERAL", parseState));
        ImmutableArray<Position> immutableArray = global::ParserHelper.TokenPositions.Of(1, "PropertyName", 2, "T_EQUAL", 3, "PropertyValue", parseState);
        // It goes through the shared label helper with an empty list, so its result has the same
        // kind as a label property.
        return global::ParserHelper.CreateLabelProperty(identifier, item2, FSharpList<Property>.Empty, immutableArray);
      }

      internal static readonly LabelOrEnumLiteralPropertyReducer Instance = new LabelOrEnumLiteralPropertyReducer();
    }

    [Serializable]
    internal sealed class LabelOrEnumLiteralListPropertyReducer : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal LabelOrEnumLiteralListPropertyReducer()
      {
      }

      /// <summary>
      /// This is the list form of the label-or-enum-literal rule, with the same five-symbol layout
      /// as the label list reducer above.
      /// </summary>
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string) parseState.GetInput(1);
        string item2 = (string) parseState.GetInput(3);
        // The list at position 5 is unboxed as a list of Property. The rule producing it must
        // yield that exact type.
        FSharpList<Property> item3 = (FSharpList<Property>) LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Property>>(parseState.GetInput(5));
        Identifier identifier = new Identifier(Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_LABELORENUMLITERAL", parseState));
        ImmutableArray<Position> immutableArray = global::ParserHelper.TokenPositions.Of(1, "PropertyName", 2, "T_EQUAL", 3, "PropertyValue", 4, "T_COMMA", 5, "PropertyCommaSepList", parseState);
        // Name, text and the five positions go to the shared label helper, just as in the label
        // list form.
        return global::ParserHelper.CreateLabelProperty(identifier, item2, item3, immutableArray);
      }

      internal static readonly LabelOrEnumLiteralListPropertyReducer Instance = new LabelOrEnumLiteralListPropertyReducer();
    }

    [Serializable]
    internal sealed class EnumLiteralPropertyReducer : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal EnumLiteralPropertyReducer()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // Reduces an enum-literal property, where the value at position 3 has already been parsed
        // as an Identifier rather than as raw text.
        string item = (string) parseState.GetInput(1);
        // Only this identifier's Name text is kept in the result. Its own position is not copied;
        // the value's location survives only as the third entry of the positions array.
        Identifier item2 = (Identifier) LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(3));
        Identifier identifier = new Identifier(Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_LABELORENUMLITERAL", parseState));
        ImmutableArray<Position> immutableArray = global::ParserHelper.TokenPositions.Of(1, "PropertyName", 2, "T_EQUAL", 3, "PropertyValue", parseState);
        // Both the property name and the enum value are stored as the shared instance of their text.
        return Property.NewEnumLiteralProperty(new global::System.ValueTuple<Identifier, string, ImmutableArray<Position>>(identifier, Typex_String.Intern(item2.Name), immutableArray));
      }

      internal static readonly EnumLiteralPropertyReducer Instance = new EnumLiteralPropertyReducer();
    }

    [Serializable]
    internal sealed class LiteralPropertyReducer : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal LiteralPropertyReducer()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string) parseState.GetInput(1);
        Expression item2 = (Expression) LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expression>(parseState.GetInput(3));
        // The literal expression and the positions are handed to PropertyFactory.Literal, so the
        // choice of Property case is made there rather than in this reducer.
        Identifier identifier = new Identifier(Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_LITERAL", parseState));
        ImmutableArray<Position> immutableArray = global::ParserHelper.TokenPositions.Of(1, "PropertyName", 2, "T_EQUAL", 3, "PropertyValue", parseState);
        return PropertyFactory.Literal(identifier, item2, immutableArray);
      }

      internal static readonly LiteralPropertyReducer Instance = new LiteralPropertyReducer();
    }

    [Serializable]
    internal sealed class LiteralOrEnumLiteralPropertyReducer : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal LiteralOrEnumLiteralPropertyReducer()
      {
      }

      /// <summary>
      /// Reduces a property whose value may be a literal or an enum literal. The value arrives as
      /// an Expression, and the choice between the two is not made here.
      /// </summary>
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string) parseState.GetInput(1);
        Expression item2 = (Expression) LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expression>(parseState.GetInput(3));
        Identifier identifier = new Identifier(Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_LITERAL", parseState));
        ImmutableArray<Position> immutableArray = global::ParserHelper.TokenPositions.Of(1, "PropertyName", 2, "T_EQUAL", 3, "PropertyValue", parseState);
        // As in the expression reducers, the value's span is pulled out separately from the
        // positions array (index 2, the third pair) and stored alongside it.
        Position item3 = immutableArray[2];
        // The result is a distinct LiteralOrEnumLiteralProperty case. This keeps it apart from the
        // plain literal property, so later stages can see that the value's kind is still open.
        return Property.NewLiteralOrEnumLiteralProperty(new global::System.ValueTuple<Identifier, Expression, Position, ImmutableArray<Position>>(identifier, item2, item3, immutableArray));
      }

      internal static readonly LiteralOrEnumLiteralPropertyReducer Instance = new LiteralOrEnumLiteralPropertyReducer();
    }

    [Serializable]
    internal sealed class MemberReferencePropertyReducer : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal MemberReferencePropertyReducer()
      {
      }

      /// <summary>
      /// Reduces a member-reference property. The referenced member arrives as an Identifier at
      /// position 3.
      /// </summary>
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string) parseState.GetInput(1);
        Identifier item2 = (Identifier) LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(3));
        Identifier identifier = new Identifier(Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_MEMBERREFERENCE", parseState));
        ImmutableArray<Position> immutableArray = global::ParserHelper.TokenPositions.Of(1, "PropertyName", 2, "T_EQUAL", 3, "PropertyValue", parseState);
        // The result is a plain StringProperty, the same case the string-literal reducer builds.
        // The member name is passed through WithoutDoubleQuotes first, so downstream code sees
        // text, not a separate reference case.
        return Property.NewStringProperty(new global::System.ValueTuple<Identifier, string, ImmutableArray<Position>>(identifier, Typex_String.WithoutDoubleQuotes(item2.Name), immutableArray));
      }

      internal static readonly MemberReferencePropertyReducer Instance = new MemberReferencePropertyReducer();
    }

    [Serializable]
    internal sealed class MultiLanguagePropertyReducer : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal MultiLanguagePropertyReducer()
      {
      }

      /// <summary>
      /// Reduces a multi-language property, whose value at position 3 is a list of
      /// identifier-equals-string entries.
      /// </summary>
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string) parseState.GetInput(1);
        FSharpList<IdentifierEqualsString> item2 = (FSharpList<IdentifierEqualsString>) LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<IdentifierEqualsString>>(parseState.GetInput(3));
        Identifier identifier = new Identifier(Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_MULTILANGUAGE", parseState));
        ImmutableArray<Position> immutableArray = global::ParserHelper.TokenPositions.Of(1, "PropertyName", 2, "T_EQUAL", 3, "PropertyValue", parseState);
        // The entry list is stored as parsed. No merging or duplicate check happens here, so a
        // repeated entry stays in the list.
        return Property.NewMultiLanguageProperty(new global::System.ValueTuple<Identifier, FSharpList<IdentifierEqualsString>, ImmutableArray<Position>>(identifier, item2, immutableArray));
      }

      internal static readonly MultiLanguagePropertyReducer Instance = new MultiLanguagePropertyReducer();
    }

    [Serializable]
    internal sealed class ReferencePropertyReducer : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ReferencePropertyReducer()
      {
      }

      /// <summary>
      /// Reduces a reference property. The value is a Reference, read with a direct cast rather
      /// than an unbox.
      /// </summary>
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string) parseState.GetInput(1);
        Reference item2 = (Reference) parseState.GetInput(3);
        Identifier identifier = new Identifier(Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_REFERENCE", parseState));
        ImmutableArray<Position> immutableArray = global::ParserHelper.TokenPositions.Of(1, "PropertyName", 2, "T_EQUAL", 3, "PropertyValue", parseState);
        // Construction is delegated to CommonTypes.CreateObjectReferenceProperty, whereas the
        // object-reference reducer further down builds its Property case directly.
        return CommonTypes.CreateObjectReferenceProperty(identifier, item2, immutableArray);
      }

      internal static readonly ReferencePropertyReducer Instance = new ReferencePropertyReducer();
    }

    [Serializable]
    internal sealed class OptionValuesPropertyReducer : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal OptionValuesPropertyReducer()
      {
      }

      /// <summary>
      /// Reduces an option-values property. The value is a list of optional identifiers.
      /// </summary>
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string) parseState.GetInput(1);
        // Each element is an FSharpOption, so an entry may be None, which appears as null from C#.
        // Code reading the list must check each entry before using its Value.
        FSharpList<FSharpOption<Identifier>> item2 = (FSharpList<FSharpOption<Identifier>>) LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<FSharpOption<Identifier>>>(parseState.GetInput(3));
        Identifier identifier = new Identifier(Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_OPTIONVALUES", parseState));
        ImmutableArray<Position> immutableArray = global::ParserHelper.TokenPositions.Of(1, "PropertyName", 2, "T_EQUAL", 3, "PropertyValue", parseState);
        return Property.NewOptionValuesProperty(new global::System.ValueTuple<Identifier, FSharpList<FSharpOption<Identifier>>, ImmutableArray<Position>>(identifier, item2, immutableArray));
      }

      internal static readonly OptionValuesPropertyReducer Instance = new OptionValuesPropertyReducer();
    }

    [Serializable]
    internal sealed class OrderByPropertyReducer : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal OrderByPropertyReducer()
      {
      }

      /// <summary>
      /// Reduces an order-by property. The list of order-by expressions at position 3 is stored
      /// unchanged, in source order.
      /// </summary>
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string) parseState.GetInput(1);
        FSharpList<OrderByExpression> item2 = (FSharpList<OrderByExpression>) LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<OrderByExpression>>(parseState.GetInput(3));
        Identifier identifier = new Identifier(Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_ORDERBY", parseState));
        ImmutableArray<Position> immutableArray = global::ParserHelper.TokenPositions.Of(1, "PropertyName", 2, "T_EQUAL", 3, "PropertyValue", parseState);
        return Property.NewOrderByProperty(new global::System.ValueTuple<Identifier, FSharpList<OrderByExpression>, ImmutableArray<Position>>(identifier, item2, immutableArray));
      }

      internal static readonly OrderByPropertyReducer Instance = new OrderByPropertyReducer();
    }

    [Serializable]
    internal sealed class PageFieldReferencePropertyReducer : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal PageFieldReferencePropertyReducer()
      {
      }

      /// <summary>
      /// Reduces a page-field-reference property. Unlike the enum-literal reducer, it keeps the
      /// whole value Identifier, including the identifier's own position.
      /// </summary>
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string) parseState.GetInput(1);
        Identifier item2 = (Identifier) LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(3));
        Identifier identifier = new Identifier(Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_PAGEFIELDREFERENCE", parseState));
        ImmutableArray<Position> immutableArray = global::ParserHelper.TokenPositions.Of(1, "PropertyName", 2, "T_EQUAL", 3, "PropertyValue", parseState);
        return Property.NewPageFieldReferenceProperty(new global::System.ValueTuple<Identifier, Identifier, ImmutableArray<Position>>(identifier, item2, immutableArray));
      }

      internal static readonly PageFieldReferencePropertyReducer Instance = new PageFieldReferencePropertyReducer();
    }

    [Serializable]
    internal sealed class PermissionPropertyReducer : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal PermissionPropertyReducer()
      {
      }

      /// <summary>
      /// Reduces a permission property whose value at position 3 is an already parsed Permission,
      /// which is stored as is.
      /// </summary>
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string) parseState.GetInput(1);
        Permission item2 = (Permission) LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Permission>(parseState.GetInput(3));
        Identifier identifier = new Identifier(Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_PERMISSION", parseState));
        ImmutableArray<Position> immutableArray = global::ParserHelper.TokenPositions.Of(1, "PropertyName", 2, "T_EQUAL", 3, "PropertyValue", parseState);
        return Property.NewPermissionProperty(new global::System.ValueTuple<Identifier, Permission, ImmutableArray<Position>>(identifier, item2, immutableArray));
      }

      internal static readonly PermissionPropertyReducer Instance = new PermissionPropertyReducer();
    }

    [Serializable]
    internal sealed class ObjectReferencePropertyReducer : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ObjectReferencePropertyReducer()
      {
      }

      /// <summary>
      /// Reduces an object-reference property. The ObjectReference is cast directly and wrapped in
      /// its own Property case without a helper.
      /// </summary>
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string) parseState.GetInput(1);
        ObjectReference item2 = (ObjectReference) parseState.GetInput(3);
        Identifier identifier = new Identifier(Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_OBJECTREFERENCE", parseState));
        ImmutableArray<Position> immutableArray = global::ParserHelper.TokenPositions.Of(1, "PropertyName", 2, "T_EQUAL", 3, "PropertyValue", parseState);
        return Property.NewObjectReferenceProperty(new global::System.ValueTuple<Identifier, ObjectReference, ImmutableArray<Position>>(identifier, item2, immutableArray));
      }

      internal static readonly ObjectReferencePropertyReducer Instance = new ObjectReferencePropertyReducer();
    }

    [Serializable]
    internal sealed class StringLiteralPropertyReducer : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal StringLiteralPropertyReducer()
      {
      }

      /// <summary>
      /// Reduces a string-literal property. The token value at position 3 is the literal's raw
      /// text.
      /// </summary>
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string) parseState.GetInput(1);
        string item2 = (string) parseState.GetInput(3);
        Identifier identifier = new Identifier(Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_STRINGLITERAL", parseState));
        ImmutableArray<Position> immutableArray = global::ParserHelper.TokenPositions.Of(1, "PropertyName", 2, "T_EQUAL", 3, "PropertyValue", parseState);
        // The text goes through WithoutDoubleQuotes before it is stored, the same treatment the
        // member-reference reducer gives identifier names.
        return Property.NewStringProperty(new global::System.ValueTuple<Identifier, string, ImmutableArray<Position>>(identifier, Typex_String.WithoutDoubleQuotes(item2), immutableArray));
      }

      internal static readonly StringLiteralPropertyReducer Instance = new StringLiteralPropertyReducer();
    }

    [Serializable]
    internal sealed class StyleExpressionPropertyReducer : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal StyleExpressionPropertyReducer()
      {
      }

      /// <summary>
      /// The integer, style and text expression reducers all build an ExpressionProperty with the
      /// same layout. Once built, the three are told apart only by the property name and the
      /// terminal used to locate it.
      /// </summary>
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string) parseState.GetInput(1);
        Expression item2 = (Expression) LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expression>(parseState.GetInput(3));
        Identifier identifier = new Identifier(Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_STYLEEXPRESSION", parseState));
        ImmutableArray<Position> immutableArray = global::ParserHelper.TokenPositions.Of(1, "PropertyName", 2, "T_EQUAL", 3, "PropertyValue", parseState);
        // Index 2 again selects the PropertyValue entry, which is stored as the expression's own
        // position.
        Position item3 = immutableArray[2];
        return Property.NewExpressionProperty(new global::System.ValueTuple<Identifier, Expression, Position, ImmutableArray<Position>>(identifier, item2, item3, immutableArray));
      }

      internal static readonly StyleExpressionPropertyReducer Instance = new StyleExpressionPropertyReducer();
    }

    [Serializable]
    internal sealed class TableFilterPropertyReducer : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal TableFilterPropertyReducer()
      {
      }

      /// <summary>
      /// Reduces a table-filter property. The list of conditions becomes a LinkProperty, so this
      /// case is named differently from the rule.
      /// </summary>
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string) parseState.GetInput(1);
        FSharpList<Condition> item2 = (FSharpList<Condition>) LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Condition>>(parseState.GetInput(3));
        Identifier identifier = new Identifier(Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_TABLEFILTER", parseState));
        ImmutableArray<Position> immutableArray = global::ParserHelper.TokenPositions.Of(1, "PropertyName", 2, "T_EQUAL", 3, "PropertyValue", parseState);
        return Property.NewLinkProperty(new global::System.ValueTuple<Identifier, FSharpList<Condition>, ImmutableArray<Position>>(identifier, item2, immutableArray));
      }

      internal static readonly TableFilterPropertyReducer Instance = new TableFilterPropertyReducer();
    }

    [Serializable]
    internal sealed class TableRelationPropertyReducer : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal TableRelationPropertyReducer()
      {
      }

      /// <summary>
      /// Reduces a table-relation property. The parsed list of relations at position 3 is stored in
      /// source order.
      /// </summary>
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string) parseState.GetInput(1);
        FSharpList<TableRelation> item2 = (FSharpList<TableRelation>) LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<TableRelation>>(parseState.GetInput(3));
        Identifier identifier = new Identifier(Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_TABLERELATION", parseState));
        ImmutableArray<Position> immutableArray = global::ParserHelper.TokenPositions.Of(1, "PropertyName", 2, "T_EQUAL", 3, "PropertyValue", parseState);
        return Property.NewTableRelationProperty(new global::System.ValueTuple<Identifier, FSharpList<TableRelation>, ImmutableArray<Position>>(identifier, item2, immutableArray));
      }

      internal static readonly TableRelationPropertyReducer Instance = new TableRelationPropertyReducer();
    }

    [Serializable]
    internal sealed class TableViewPropertyReducer : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal TableViewPropertyReducer()
      {
      }

      /// <summary>
      /// Reduces a table-view property. It stores the single ViewExpression parsed at position 3.
      /// </summary>
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string) parseState.GetInput(1);
        ViewExpression item2 = (ViewExpression) LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<ViewExpression>(parseState.GetInput(3));
        Identifier identifier = new Identifier(Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_TABLEVIEW", parseState));
        ImmutableArray<Position> immutableArray = global::ParserHelper.TokenPositions.Of(1, "PropertyName", 2, "T_EQUAL", 3, "PropertyValue", parseState);
        return Property.NewViewProperty(new global::System.ValueTuple<Identifier, ViewExpression, ImmutableArray<Position>>(identifier, item2, immutableArray));
      }

      internal static readonly TableViewPropertyReducer Instance = new TableViewPropertyReducer();
    }

    [Serializable]
    internal sealed class TextExpressionPropertyReducer : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal TextExpressionPropertyReducer()
      {
      }

      /// <summary>
      /// Reduces a text-expression property with the same steps and result case as the integer and
      /// style expression reducers.
      /// </summary>
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string) parseState.GetInput(1);
        Expression item2 = (Expression) LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expression>(parseState.GetInput(3));
        Identifier identifier = new Identifier(Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_TEXTEXPRESSION", parseState));
        ImmutableArray<Position> immutableArray = global::ParserHelper.TokenPositions.Of(1, "PropertyName", 2, "T_EQUAL", 3, "PropertyValue", parseState);
        Position item3 = immutableArray[2];
        // The value position and the full positions array are both stored, so the expression's
        // span can be read without indexing the array.
        return Property.NewExpressionProperty(new global::System.ValueTuple<Identifier, Expression, Position, ImmutableArray<Position>>(identifier, item2, item3, immutableArray));
      }

      internal static readonly TextExpressionPropertyReducer Instance = new TextExpressionPropertyReducer();
    }

    [Serializable]
    internal sealed class TrueResultReducer : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal TrueResultReducer()
      {
      }

      /// <summary>
      /// Yields a boxed bool true no matter what text the token carried. The grammar rule that uses
      /// this reducer decides the value, and the consumer of this symbol must unbox it as bool.
      /// </summary>
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string) parseState.GetInput(1);
        return true;
      }

      internal static readonly TrueResultReducer Instance = new TrueResultReducer();
    }

    [Serializable]
    internal sealed class FalseResultReducer : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal FalseResultReducer()
      {
      }

      /// <summary>
      /// This is the counterpart of the true reducer: it yields a boxed false, independent of the
      /// token text.
      /// </summary>
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string) parseState.GetInput(1);
        return false;
      }

      internal static readonly FalseResultReducer Instance = new FalseResultReducer();
    }

    [Serializable]
    internal sealed class SingleOrderByListReducer : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal SingleOrderByListReducer()
      {
      }

      /// <summary>
      /// Starts an order-by list from a single expression. Given one expression x, it returns the
      /// one-element list [x]. Lists with more elements are built by other rules.
      /// </summary>
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        OrderByExpression item = (OrderByExpression) LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<OrderByExpression>(parseState.GetInput(1));
        // Consing onto Empty makes a fresh F# list that holds only this item.
        return FSharpList<OrderByExpression>.Cons(item, FSharpList<OrderByExpression>.Empty);
      }

      internal static readonly SingleOrderByListReducer Instance = new SingleOrderByListReducer();
    }

    [Serializable]
    internal sealed partial class UnusedReducer : FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      /// <summary>
      /// Like the other reducers, it can be constructed only from within this assembly, and the
      /// debugger steps over the constructor.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal UnusedReducer()
      {
      }
    }
  }
}
