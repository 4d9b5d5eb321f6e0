/*
 * Builds syntax-tree Property values for the property rules of the grammar. Each nested class is
 * an FSharpFunc from FSharp.Text.Parsing's IParseState to a boxed object, the form that library's
 * parser tables use for reduction actions. Invoke reads the values of the reduced rule's
 * right-hand symbols by 1-based index through GetInput, casts them to the types the rule yields,
 * and returns a Property case. Most actions handle a name = value rule: symbol 1 is the name text,
 * symbol 3 the value, and ParserHelper collects positions for symbols 1 to 3. Sequence actions
 * pair two properties with the semicolon's position.
 */
#pragma warning disable 1182

namespace Vallavan.Syntax {

  public static partial class Parser {
    internal sealed partial class PropertyFirstValue: Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
      /// <summary>
      /// Returns the value of symbol 1 unchanged and boxed again as object. The UnboxGeneric to
      /// Property is there so that a value of another type fails here with an InvalidCastException,
      /// at the reduction itself, rather than further down the tree.
      /// </summary>
      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        return (object) Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Property>(parseState.GetInput((int) (((long) 1))));
      }
      /// <summary>
      /// One shared instance serves every reduction of this rule. Invoke reads nothing but its
      /// argument, so sharing the instance carries no state from one call to the next.
      /// </summary>
      internal static readonly PropertyFirstValue Instance = new PropertyFirstValue();
    }

    /// <summary>
    /// Joins two properties around a semicolon. Symbol 1 is the left property, symbol 2 the
    /// semicolon token and symbol 3 the right property.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PropertySequenceBoth: Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
      /// <summary>
      /// The result is a two-child PropertySequence node plus the positions ParserHelper returns
      /// for the semicolon. For input A ; B the node holds A, then B, then the semicolon's
      /// positions.
      /// </summary>
      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        // Indices 1 and 3 step over the semicolon at index 2. Both unboxes throw if either
        // position holds a value that is not a Property.
        Property _1 = Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Property>(parseState.GetInput((int) (((long) 1))));
        Property _3 = Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Property>(parseState.GetInput((int) (((long) 3))));
        // Only the semicolon's position is gathered here. Positions for the two children are not
        // collected again; each child keeps whatever it was built with.
        return (object) Property.NewPropertySequence(new System.ValueTuple<Property, Property, System.Collections.Immutable.ImmutableArray<Position>>(_1, _3, global::ParserHelper.TokenPositions.Of((int) (((long) 2)), "T_SEMICOLON", parseState)));
      }
      /// <summary>
      /// Stateless singleton, shared by all reductions of this rule.
      /// </summary>
      internal static readonly PropertySequenceBoth Instance = new PropertySequenceBoth();

      /// <summary>
      /// Empty constructor; the attribute makes the debugger step over it.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal PropertySequenceBoth() {
      }
    }

    /// <summary>
    /// Handles a rule that starts with a semicolon and has no property before it. Symbol 1 is the
    /// semicolon and symbol 2 the property.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PropertySequenceWithEmptyHead: Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        // The property now sits at index 2, one place earlier than in PropertySequenceBoth,
        // because nothing precedes the semicolon.
        Property _2 = Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Property>(parseState.GetInput((int) (((long) 2))));
        // The missing left side is filled with PropertyEmpty, so the result has the same two-child
        // PropertySequence shape as for A ; B. For input ; B the node is PropertyEmpty, B and the
        // semicolon's positions, with the semicolon looked up at index 1.
        return (object) Property.NewPropertySequence(new System.ValueTuple<Property, Property, System.Collections.Immutable.ImmutableArray<Position>>(Property.PropertyEmpty, _2, global::ParserHelper.TokenPositions.Of((int) (((long) 1)), "T_SEMICOLON", parseState)));
      }
      internal static readonly PropertySequenceWithEmptyHead Instance = new PropertySequenceWithEmptyHead();

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal PropertySequenceWithEmptyHead() {
      }
    }

    /// <summary>
    /// Same body as PropertyFirstValue: it hands the Property at symbol 1 upward unchanged, failing
    /// on any other type.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PropertyOnlyValue: Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        return (object) Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Property>(parseState.GetInput((int) (((long) 1))));
      }
      /// <summary>
      /// Shared stateless instance.
      /// </summary>
      internal static readonly PropertyOnlyValue Instance = new PropertyOnlyValue();

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal PropertyOnlyValue() {
      }
    }

    /// <summary>
    /// Handles name = identifier where the value is kept as an enum literal string. The name token
    /// is labelled T_TYPE when its position is taken.
    /// </summary>
    [global::System.Serializable]
    internal sealed class TypedEnumLiteralProperty: Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
      /// <summary>
      /// Symbol 1 arrives as plain string text and is cast, not unboxed through UnboxGeneric. A
      /// value of another type throws InvalidCastException at this cast.
      /// </summary>
      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string _1 = (string) (((object) parseState.GetInput((int) (((long) 1)))));
        // Only the Name of this Identifier is used below. Its own position is dropped, and the pos
        // array built from the symbol indices stands in for it.
        Identifier _3 = Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput((int) (((long) 3))));
        // The name text is interned before it becomes the new Identifier's name. Its position
        // comes from token 1 alone.
        Identifier localId = new Identifier(Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of((int) (((long) 1)), "T_TYPE", parseState));
        // Positions for the name, the equals sign and the value are gathered in one call, passed
        // as index and label pairs 1, 2 and 3.
        System.Collections.Immutable.ImmutableArray<Position> pos = global::ParserHelper.TokenPositions.Of((int) (((long) 1)), "PropertyName", (int) (((long) 2)), "T_EQUAL", (int) (((long) 3)), "PropertyValue", parseState);
        // Both the name and the literal text pass through Intern. For Kind = Value the result
        // holds Identifier Kind, the string Value and the three positions.
        return (object) Property.NewEnumLiteralProperty(new System.ValueTuple<Identifier, string, System.Collections.Immutable.ImmutableArray<Position>>(localId, Vallavan.Basis.Typex_String.Intern(_3.Name), pos));
      }
      internal static readonly TypedEnumLiteralProperty Instance = new TypedEnumLiteralProperty();

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal TypedEnumLiteralProperty() {
      }
    }

    /// <summary>
    /// Reduces to PropertyEmpty without reading parseState. The sequence actions fill an absent
    /// left side with the same value, so an empty rule and a missing head produce equal results.
    /// </summary>
    [global::System.Serializable]
    internal sealed class EmptyProperty: Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        return (object) Property.PropertyEmpty;
      }
      /// <summary>
      /// Shared instance; Invoke ignores its argument entirely.
      /// </summary>
      internal static readonly EmptyProperty Instance = new EmptyProperty();

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal EmptyProperty() {
      }
    }

    /// <summary>
    /// A third action with the PropertyFirstValue body: it returns the Property at symbol 1 as the
    /// rule's result.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PropertyPassThrough: Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        return (object) Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Property>(parseState.GetInput((int) (((long) 1))));
      }
      internal static readonly PropertyPassThrough Instance = new PropertyPassThrough();

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal PropertyPassThrough() {
      }
    }

    /// <summary>
    /// Builds the same node from the same symbol indices as PropertySequenceBoth. If one of the two
    /// is changed and the other is not, equal inputs reduced through different rules give
    /// differently shaped trees.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PropertySequenceRule: Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        Property _1 = Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Property>(parseState.GetInput((int) (((long) 1))));
        Property _3 = Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Property>(parseState.GetInput((int) (((long) 3))));
        // Again only the semicolon at index 2 contributes a position.
        return (object) Property.NewPropertySequence(new System.ValueTuple<Property, Property, System.Collections.Immutable.ImmutableArray<Position>>(_1, _3, global::ParserHelper.TokenPositions.Of((int) (((long) 2)), "T_SEMICOLON", parseState)));
      }
      internal static readonly PropertySequenceRule Instance = new PropertySequenceRule();

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal PropertySequenceRule() {
      }
    }

    /// <summary>
    /// Same body as PropertySequenceWithEmptyHead: a leading semicolon at symbol 1, the property at
    /// symbol 2, and PropertyEmpty on the left.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PropertySequenceTailRule: Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        Property _2 = Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Property>(parseState.GetInput((int) (((long) 2))));
        // For ; B this yields PropertyEmpty, B and the semicolon's positions.
        return (object) Property.NewPropertySequence(new System.ValueTuple<Property, Property, System.Collections.Immutable.ImmutableArray<Position>>(Property.PropertyEmpty, _2, global::ParserHelper.TokenPositions.Of((int) (((long) 1)), "T_SEMICOLON", parseState)));
      }
      internal static readonly PropertySequenceTailRule Instance = new PropertySequenceTailRule();

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal PropertySequenceTailRule() {
      }
    }

    /// <summary>
    /// Handles a boolean name = value rule. Unlike the other name = value actions, symbol 1 already
    /// arrives as an Identifier, so no new Identifier is built and no separate name position is
    /// looked up.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BooleanProperty: Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        Identifier _1 = Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput((int) (((long) 1))));
        // The (bool)(object) cast unboxes, so a null or non-bool value at symbol 3 throws rather
        // than defaulting to false.
        bool _3 = (bool) (((object) parseState.GetInput((int) (((long) 3)))));
        // Uses the same three labelled pairs as the other name = value actions, so every such
        // property carries positions for name, equals and value.
        System.Collections.Immutable.ImmutableArray<Position> _tup = global::ParserHelper.TokenPositions.Of((int) (((long) 1)), "PropertyName", (int) (((long) 2)), "T_EQUAL", (int) (((long) 3)), "PropertyValue", parseState);
        return (object) Property.NewBooleanProperty(new System.ValueTuple<Identifier, bool, System.Collections.Immutable.ImmutableArray<Position>>(_1, _3, _tup));
      }
      internal static readonly BooleanProperty Instance = new BooleanProperty();

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal BooleanProperty() {
      }
    }

    /// <summary>
    /// Handles name = calc formula. The CalcFormula at symbol 3 is stored as it is, without
    /// conversion.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CalcFormulaProperty: Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string _1 = (string) (((object) parseState.GetInput((int) (((long) 1)))));
        CalcFormula _3 = Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<CalcFormula>(parseState.GetInput((int) (((long) 3))));
        // The name token label is T_PROPERTYTYPE_CALCFORMULA; only that label differs from the
        // other single-value actions.
        Identifier localId = new Identifier(Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of((int) (((long) 1)), "T_PROPERTYTYPE_CALCFORMULA", parseState));
        System.Collections.Immutable.ImmutableArray<Position> pos = global::ParserHelper.TokenPositions.Of((int) (((long) 1)), "PropertyName", (int) (((long) 2)), "T_EQUAL", (int) (((long) 3)), "PropertyValue", parseState);
        return (object) Property.NewCalcFormulaProperty(new System.ValueTuple<Identifier, CalcFormula, System.Collections.Immutable.ImmutableArray<Position>>(localId, _3, pos));
      }
      internal static readonly CalcFormulaProperty Instance = new CalcFormulaProperty();

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal CalcFormulaProperty() {
      }
    }

    /// <summary>
    /// Handles name = expression for a name token labelled
    /// T_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION. Besides the array, it also records one position
    /// on its own.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ExpressionProperty: Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string _1 = (string) (((object) parseState.GetInput((int) (((long) 1)))));
        Expression _3 = Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Expression>(parseState.GetInput((int) (((long) 3))));
        Identifier localId = new Identifier(Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of((int) (((long) 1)), "T_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION", parseState));
        System.Collections.Immutable.ImmutableArray<Position> pos = global::ParserHelper.TokenPositions.Of((int) (((long) 1)), "PropertyName", (int) (((long) 2)), "T_EQUAL", (int) (((long) 3)), "PropertyValue", parseState);
        // Takes the entry at index 2 of pos, the third entry, and passes it both separately and
        // inside pos. The array must hold at least three entries, or the indexer throws.
        Position position = pos[(int) (((long) 2))];
        // This is the only case here built from a four-part tuple: name, expression, the single
        // position and the full array.
        return (object) Property.NewExpressionProperty(new System.ValueTuple<Identifier, Expression, Position, System.Collections.Immutable.ImmutableArray<Position>>(localId, _3, position, pos));
      }
      internal static readonly ExpressionProperty Instance = new ExpressionProperty();

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ExpressionProperty() {
      }
    }

    /// <summary>
    /// Handles a comma-separated list of enum literal expressions. Building the result is left to
    /// PropertyFactory.CommaSeparatedEnumLiterals, which receives the name Identifier, the list and
    /// the positions.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CommaSeparatedEnumLiteralsProperty: Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string _1 = (string) (((object) parseState.GetInput((int) (((long) 1)))));
        Microsoft.FSharp.Collections.FSharpList<Expression> _3 = Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Microsoft.FSharp.Collections.FSharpList<Expression>>(parseState.GetInput((int) (((long) 3))));
        Identifier localId = new Identifier(Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of((int) (((long) 1)), "T_PROPERTYTYPE_COMMASEPARATEDENUMLITERALS", parseState));
        System.Collections.Immutable.ImmutableArray<Position> pos = global::ParserHelper.TokenPositions.Of((int) (((long) 1)), "PropertyName", (int) (((long) 2)), "T_EQUAL", (int) (((long) 3)), "PropertyValue", parseState);
        // The parser receives whatever PropertyFactory returns, boxed as object, with no Property
        // case chosen here.
        return (object) Vallavan.ALParser.Common.PropertyFactory.CommaSeparatedEnumLiterals(localId, _3, pos);
      }
      internal static readonly CommaSeparatedEnumLiteralsProperty Instance = new CommaSeparatedEnumLiteralsProperty();

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal CommaSeparatedEnumLiteralsProperty() {
      }
    }

    /// <summary>
    /// Handles a comma-separated field list. The FSharpList of Identifier at symbol 3 goes into a
    /// FieldListProperty as the same list, so its order is kept.
    /// </summary>
    [global::System.Serializable]
    internal sealed class FieldListProperty: Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string _1 = (string) (((object) parseState.GetInput((int) (((long) 1)))));
        Microsoft.FSharp.Collections.FSharpList<Identifier> _3 = Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Microsoft.FSharp.Collections.FSharpList<Identifier>>(parseState.GetInput((int) (((long) 3))));
        Identifier localId = new Identifier(Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of((int) (((long) 1)), "T_PROPERTYTYPE_COMMASEPARATEDFIELDS", parseState));
        System.Collections.Immutable.ImmutableArray<Position> pos = global::ParserHelper.TokenPositions.Of((int) (((long) 1)), "PropertyName", (int) (((long) 2)), "T_EQUAL", (int) (((long) 3)), "PropertyValue", parseState);
        return (object) Property.NewFieldListProperty(new System.ValueTuple<Identifier, Microsoft.FSharp.Collections.FSharpList<Identifier>, System.Collections.Immutable.ImmutableArray<Position>>(localId, _3, pos));
      }
      internal static readonly FieldListProperty Instance = new FieldListProperty();

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal FieldListProperty() {
      }
    }

    /// <summary>
    /// Handles interface implementations. Symbol 3 is a list of QualifiedNameEqualsQualifiedName
    /// pairs, stored unchanged in an InterfaceImplementationsProperty.
    /// </summary>
    [global::System.Serializable]
    internal sealed class InterfaceImplementationsProperty: Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string _1 = (string) (((object) parseState.GetInput((int) (((long) 1)))));
        Microsoft.FSharp.Collections.FSharpList<QualifiedNameEqualsQualifiedName> _3 = Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Microsoft.FSharp.Collections.FSharpList<QualifiedNameEqualsQualifiedName>>(parseState.GetInput((int) (((long) 3))));
        Identifier localId = new Identifier(Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of((int) (((long) 1)), "T_PROPERTYTYPE_INTERFACEIMPLEMENTATIONS", parseState));
        System.Collections.Immutable.ImmutableArray<Position> pos = global::ParserHelper.TokenPositions.Of((int) (((long) 1)), "PropertyName", (int) (((long) 2)), "T_EQUAL", (int) (((long) 3)), "PropertyValue", parseState);
        return (object) Property.NewInterfaceImplementationsProperty(new System.ValueTuple<Identifier, Microsoft.FSharp.Collections.FSharpList<QualifiedNameEqualsQualifiedName>, System.Collections.Immutable.ImmutableArray<Position>>(localId, _3, pos));
      }
      internal static readonly InterfaceImplementationsProperty Instance = new InterfaceImplementationsProperty();

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal InterfaceImplementationsProperty() {
      }
    }

    /// <summary>
    /// Handles a comma-separated reference list. As with the enum literal list, the result comes
    /// from PropertyFactory, here CommaSeparatedReferences.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CommaSeparatedReferencesProperty: Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string _1 = (string) (((object) parseState.GetInput((int) (((long) 1)))));
        Microsoft.FSharp.Collections.FSharpList<Reference> _3 = Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Microsoft.FSharp.Collections.FSharpList<Reference>>(parseState.GetInput((int) (((long) 3))));
        Identifier localId = new Identifier(Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of((int) (((long) 1)), "T_PROPERTYTYPE_COMMASEPARATEDREFERENCES", parseState));
        System.Collections.Immutable.ImmutableArray<Position> pos = global::ParserHelper.TokenPositions.Of((int) (((long) 1)), "PropertyName", (int) (((long) 2)), "T_EQUAL", (int) (((long) 3)), "PropertyValue", parseState);
        return (object) Vallavan.ALParser.Common.PropertyFactory.CommaSeparatedReferences(localId, _3, pos);
      }
      internal static readonly CommaSeparatedReferencesProperty Instance = new CommaSeparatedReferencesProperty();

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal CommaSeparatedReferencesProperty() {
      }
    }

    /// <summary>
    /// Handles a list of identifier = string entries and stores them as a MultiLanguageProperty
    /// under the T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIEREQUALSSTRINGLIST label.
    /// </summary>
    [global::System.Serializable]
    internal sealed class MultiLanguageProperty: Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string _1 = (string) (((object) parseState.GetInput((int) (((long) 1)))));
        Microsoft.FSharp.Collections.FSharpList<IdentifierEqualsString> _3 = Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Microsoft.FSharp.Collections.FSharpList<IdentifierEqualsString>>(parseState.GetInput((int) (((long) 3))));
        Identifier localId = new Identifier(Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of((int) (((long) 1)), "T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIEREQUALSSTRINGLIST", parseState));
        System.Collections.Immutable.ImmutableArray<Position> pos = global::ParserHelper.TokenPositions.Of((int) (((long) 1)), "PropertyName", (int) (((long) 2)), "T_EQUAL", (int) (((long) 3)), "PropertyValue", parseState);
        return (object) Property.NewMultiLanguageProperty(new System.ValueTuple<Identifier, Microsoft.FSharp.Collections.FSharpList<IdentifierEqualsString>, System.Collections.Immutable.ImmutableArray<Position>>(localId, _3, pos));
      }
      internal static readonly MultiLanguageProperty Instance = new MultiLanguageProperty();

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal MultiLanguageProperty() {
      }
    }

    /// <summary>
    /// Reads the same kind of input as CommaSeparatedEnumLiteralsProperty, a list of Expression. It
    /// flattens the list into one string with ParserHelper.PrintLiteralExpCommaList and stores a
    /// StringProperty, so the expressions themselves are not kept in the tree.
    /// </summary>
    [global::System.Serializable]
    internal sealed class IdentifierListStringProperty: Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string _1 = (string) (((object) parseState.GetInput((int) (((long) 1)))));
        Microsoft.FSharp.Collections.FSharpList<Expression> _3 = Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Microsoft.FSharp.Collections.FSharpList<Expression>>(parseState.GetInput((int) (((long) 3))));
        Identifier localId = new Identifier(Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of((int) (((long) 1)), "T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIERORLITERAL", parseState));
        // Any structure in the list is lost here; code that reads the property sees only the
        // printed text.
        string value = global::ParserHelper.PrintLiteralExpCommaList(_3);
        System.Collections.Immutable.ImmutableArray<Position> pos = global::ParserHelper.TokenPositions.Of((int) (((long) 1)), "PropertyName", (int) (((long) 2)), "T_EQUAL", (int) (((long) 3)), "PropertyValue", parseState);
        return (object) Property.NewStringProperty(new System.ValueTuple<Identifier, string, System.Collections.Immutable.ImmutableArray<Position>>(localId, value, pos));
      }
      internal static readonly IdentifierListStringProperty Instance = new IdentifierListStringProperty();

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal IdentifierListStringProperty() {
      }
    }

    /// <summary>
    /// Joins a list of strings into one StringProperty value.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ConcatenatedStringProperty: Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string _1 = (string) (((object) parseState.GetInput((int) (((long) 1)))));
        Microsoft.FSharp.Collections.FSharpList<string> _3 = Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Microsoft.FSharp.Collections.FSharpList<string>>(parseState.GetInput((int) (((long) 3))));
        Identifier localId = new Identifier(Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of((int) (((long) 1)), "T_PROPERTYTYPE_COMMASEPARATEDSTRINGS", parseState));
        // String.concat puts the separator only between items. For example, a, b and c give "a, b,
        // c", a single item gives just that item, and an empty list gives a string of length zero.
        string value = Microsoft.FSharp.Core.StringModule.Concat(", ", _3);
        System.Collections.Immutable.ImmutableArray<Position> pos = global::ParserHelper.TokenPositions.Of((int) (((long) 1)), "PropertyName", (int) (((long) 2)), "T_EQUAL", (int) (((long) 3)), "PropertyValue", parseState);
        return (object) Property.NewStringProperty(new System.ValueTuple<Identifier, string, System.Collections.Immutable.ImmutableArray<Position>>(localId, value, pos));
      }
      internal static readonly ConcatenatedStringProperty Instance = new ConcatenatedStringProperty();

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ConcatenatedStringProperty() {
      }
    }

    /// <summary>
    /// Builds a LinkProperty from a list of Condition values. FiltersLinkProperty builds the same
    /// case and differs only in the label given for the name token.
    /// </summary>
    [global::System.Serializable]
    internal sealed class DataItemLinkProperty: Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string _1 = (string) (((object) parseState.GetInput((int) (((long) 1)))));
        Microsoft.FSharp.Collections.FSharpList<Condition> _3 = Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Microsoft.FSharp.Collections.FSharpList<Condition>>(parseState.GetInput((int) (((long) 3))));
        Identifier localId = new Identifier(Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of((int) (((long) 1)), "T_PROPERTYTYPE_DATAITEMLINK", parseState));
        System.Collections.Immutable.ImmutableArray<Position> pos = global::ParserHelper.TokenPositions.Of((int) (((long) 1)), "PropertyName", (int) (((long) 2)), "T_EQUAL", (int) (((long) 3)), "PropertyValue", parseState);
        return (object) Property.NewLinkProperty(new System.ValueTuple<Identifier, Microsoft.FSharp.Collections.FSharpList<Condition>, System.Collections.Immutable.ImmutableArray<Position>>(localId, _3, pos));
      }
      internal static readonly DataItemLinkProperty Instance = new DataItemLinkProperty();

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal DataItemLinkProperty() {
      }
    }

    /// <summary>
    /// Stores symbol 3, which already arrives as a string, verbatim in a StringProperty. Unlike the
    /// enum literal value, it is not interned.
    /// </summary>
    [global::System.Serializable]
    internal sealed class DecimalPlacesProperty: Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string _1 = (string) (((object) parseState.GetInput((int) (((long) 1)))));
        string _3 = (string) (((object) parseState.GetInput((int) (((long) 3)))));
        Identifier localId = new Identifier(Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of((int) (((long) 1)), "T_PROPERTYTYPE_DECIMALPLACES", parseState));
        System.Collections.Immutable.ImmutableArray<Position> pos = global::ParserHelper.TokenPositions.Of((int) (((long) 1)), "PropertyName", (int) (((long) 2)), "T_EQUAL", (int) (((long) 3)), "PropertyValue", parseState);
        return (object) Property.NewStringProperty(new System.ValueTuple<Identifier, string, System.Collections.Immutable.ImmutableArray<Position>>(localId, _3, pos));
      }
      internal static readonly DecimalPlacesProperty Instance = new DecimalPlacesProperty();

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal DecimalPlacesProperty() {
      }
    }

    /// <summary>
    /// Same steps as TypedEnumLiteralProperty, except that the name token is labelled
    /// T_PROPERTYTYPE_ENUMLITERAL.
    /// </summary>
    [global::System.Serializable]
    internal sealed class NamedEnumLiteralProperty: Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string _1 = (string) (((object) parseState.GetInput((int) (((long) 1)))));
        Identifier _3 = Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput((int) (((long) 3))));
        Identifier localId = new Identifier(Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of((int) (((long) 1)), "T_PROPERTYTYPE_ENUMLITERAL", parseState));
        System.Collections.Immutable.ImmutableArray<Position> pos = global::ParserHelper.TokenPositions.Of((int) (((long) 1)), "PropertyName", (int) (((long) 2)), "T_EQUAL", (int) (((long) 3)), "PropertyValue", parseState);
        return (object) Property.NewEnumLiteralProperty(new System.ValueTuple<Identifier, string, System.Collections.Immutable.ImmutableArray<Position>>(localId, Vallavan.Basis.Typex_String.Intern(_3.Name), pos));
      }
      internal static readonly NamedEnumLiteralProperty Instance = new NamedEnumLiteralProperty();

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal NamedEnumLiteralProperty() {
      }
    }

    /// <summary>
    /// The conditions list at symbol 3 becomes a LinkProperty, as in DataItemLinkProperty.
    /// </summary>
    [global::System.Serializable]
    internal sealed class FiltersLinkProperty: Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string _1 = (string) (((object) parseState.GetInput((int) (((long) 1)))));
        Microsoft.FSharp.Collections.FSharpList<Condition> _3 = Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Microsoft.FSharp.Collections.FSharpList<Condition>>(parseState.GetInput((int) (((long) 3))));
        Identifier localId = new Identifier(Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of((int) (((long) 1)), "T_PROPERTYTYPE_FILTERS", parseState));
        System.Collections.Immutable.ImmutableArray<Position> pos = global::ParserHelper.TokenPositions.Of((int) (((long) 1)), "PropertyName", (int) (((long) 2)), "T_EQUAL", (int) (((long) 3)), "PropertyValue", parseState);
        return (object) Property.NewLinkProperty(new System.ValueTuple<Identifier, Microsoft.FSharp.Collections.FSharpList<Condition>, System.Collections.Immutable.ImmutableArray<Position>>(localId, _3, pos));
      }
      internal static readonly FiltersLinkProperty Instance = new FiltersLinkProperty();

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal FiltersLinkProperty() {
      }
    }

    /// <summary>
    /// The image value arrives as an Identifier. Its Name is passed through
    /// Typex_String.WithoutDoubleQuotes and stored as a StringProperty, without the interning the
    /// enum literal names get.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ImageProperty: Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string _1 = (string) (((object) parseState.GetInput((int) (((long) 1)))));
        Identifier _3 = Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput((int) (((long) 3))));
        Identifier localId = new Identifier(Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of((int) (((long) 1)), "T_PROPERTYTYPE_IMAGE", parseState));
        System.Collections.Immutable.ImmutableArray<Position> pos = global::ParserHelper.TokenPositions.Of((int) (((long) 1)), "PropertyName", (int) (((long) 2)), "T_EQUAL", (int) (((long) 3)), "PropertyValue", parseState);
        return (object) Property.NewStringProperty(new System.ValueTuple<Identifier, string, System.Collections.Immutable.ImmutableArray<Position>>(localId, Vallavan.Basis.Typex_String.WithoutDoubleQuotes(_3.Name), pos));
      }
      internal static readonly ImageProperty Instance = new ImageProperty();

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ImageProperty() {
      }
    }

    /// <summary>
    /// Handles name = integer. The value is read from symbol 3 and stored unchanged.
    /// </summary>
    [global::System.Serializable]
    internal sealed class IntProperty: Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string _1 = (string) (((object) parseState.GetInput((int) (((long) 1)))));
        // The (int)(object) cast is an unbox, which throws for null or for any boxed type other
        // than int, including long.
        int _3 = (int) (((object) parseState.GetInput((int) (((long) 3)))));
        Identifier localId = new Identifier(Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of((int) (((long) 1)), "T_PROPERTYTYPE_INT32LITERAL", parseState));
        System.Collections.Immutable.ImmutableArray<Position> pos = global::ParserHelper.TokenPositions.Of((int) (((long) 1)), "PropertyName", (int) (((long) 2)), "T_EQUAL", (int) (((long) 3)), "PropertyValue", parseState);
        return (object) Property.NewIntProperty(new System.ValueTuple<Identifier, int, System.Collections.Immutable.ImmutableArray<Position>>(localId, _3, pos));
      }
      internal static readonly IntProperty Instance = new IntProperty();

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal IntProperty() {
      }
    }

    /// <summary>
    /// Handles name = - number. The rule has four symbols: the name, the equals sign, the minus
    /// token and the number. So the value is read from index 4 and positions cover four pairs.
    /// </summary>
    [global::System.Serializable]
    internal sealed class NegativeIntProperty: Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string _1 = (string) (((object) parseState.GetInput((int) (((long) 1)))));
        int _4 = (int) (((object) parseState.GetInput((int) (((long) 4)))));
        Identifier localId = new Identifier(Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of((int) (((long) 1)), "T_PROPERTYTYPE_INT32LITERAL", parseState));
        // This array carries four labelled entries rather than the three of the other name = value
        // actions, with T_MINUS at index 3.
        System.Collections.Immutable.ImmutableArray<Position> pos = global::ParserHelper.TokenPositions.Of((int) (((long) 1)), "PropertyName", (int) (((long) 2)), "T_EQUAL", (int) (((long) 3)), "T_MINUS", (int) (((long) 4)), "PropertyValue", parseState);
        // The value is negated here. For X = - 5, symbol 4 holds 5 and the stored IntProperty
        // value is -5, the same case IntProperty produces for a plain literal.
        return (object) Property.NewIntProperty(new System.ValueTuple<Identifier, int, System.Collections.Immutable.ImmutableArray<Position>>(localId, -_4, pos));
      }
      internal static readonly NegativeIntProperty Instance = new NegativeIntProperty();

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal NegativeIntProperty() {
      }
    }

    [global::System.Serializable]
    internal sealed partial class IntegerExpressionPropertyReducer: Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
      /// <summary>
      /// Empty constructor, callable only inside this assembly; the debugger steps over it.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal IntegerExpressionPropertyReducer() {
      }
    }
  }
}
#pragma warning restore 1182
