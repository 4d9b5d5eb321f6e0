#pragma warning disable 1337

namespace Vallavan.Syntax {
    using System;
    using Microsoft.FSharp.Core;

    using FSharp.Text.Lexing;
    using FSharp.Text.Parsing;

    public static partial class Parser {

    /// <summary>
    /// The Serializable attribute lets binary serialization accept instances of this function type.
    /// The class declares no instance fields, so an instance carries no state of its own to write.
    /// </summary>
    [System.Serializable]
    internal sealed class EnumLiteralTokenAction : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      /// <summary>
      /// The internal constructor keeps creation inside this assembly. DebuggerNonUserCode makes
      /// the debugger step over it. Callers are expected to use the shared Instance below rather
      /// than allocate new objects.
      /// </summary>
      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal EnumLiteralTokenAction() {}

      /// <summary>
      /// Overrides the abstract FSharpFunc Invoke, so applying this function value to a parse state
      /// in F# code runs this body. It reads the input at index 1 and passes the parse state to
      /// TokenPosition.Of, and does nothing else with it.
      /// </summary>
      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        // GetInput is 1-based over the right-hand-side symbols of the rule being reduced, so index
        // 1 is the first symbol. The explicit cast throws InvalidCastException if that value is
        // not a string. A null value passes the cast and is handed to Intern as is.
        string text = (string)parseState.GetInput(1);
        // Worked case: if the first symbol's value is the string "Alpha", the result is an
        // Identifier built from Intern("Alpha") and a position requested with index 1 and tag
        // "T_PROPERTYTYPE_ENUMLITERAL". The index passed to TokenPosition.Of is the same 1 used in
        // GetInput above, so keep both in step if either changes. The return type is object, so
        // consumers must cast back to Identifier.
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_ENUMLITERAL", parseState));
      }

      /// <summary>
      /// A single shared instance per class. Invoke keeps no data between calls, so the same object
      /// can serve every reduction that uses it.
      /// </summary>
      internal static readonly Vallavan.Syntax.Parser.EnumLiteralTokenAction Instance = new Vallavan.Syntax.Parser.EnumLiteralTokenAction();
        }

    /// <summary>
    /// Same body as EnumLiteralTokenAction except for the tag "T_PROPERTYTYPE_DECIMALPLACES". None
    /// of these classes delegates to a shared helper, so a change to how identifiers are built has
    /// to be repeated in each one.
    /// </summary>
    [System.Serializable]
    internal sealed class DecimalPlacesTokenAction : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal DecimalPlacesTokenAction() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // The text is kept as a string here. Nothing in Invoke converts it to a number, even for
        // this decimal-places tag.
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_DECIMALPLACES", parseState));
      }

      internal static readonly Vallavan.Syntax.Parser.DecimalPlacesTokenAction Instance = new Vallavan.Syntax.Parser.DecimalPlacesTokenAction();
        }

    /// <summary>
    /// Only the tag "T_ADDLAST" sets this class apart. The Instance field names the class by its
    /// fully qualified name, so a rename has to update the field type and the initializer together.
    /// </summary>
    [System.Serializable]
    internal sealed class AddLastTokenAction2 : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal AddLastTokenAction2() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // The tag is a plain string literal rather than a checked symbol. The compiler cannot
        // confirm it matches a token name, so any edit has to keep the spelling exact.
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_ADDLAST", parseState));
      }

      internal static readonly Vallavan.Syntax.Parser.AddLastTokenAction2 Instance = new Vallavan.Syntax.Parser.AddLastTokenAction2();
        }

    /// <summary>
    /// Builds an Identifier from the first symbol's text under the tag "T_PROPERTYTYPE_BOOLEAN".
    /// </summary>
    [System.Serializable]
    internal sealed class BooleanTokenAction : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal BooleanTokenAction() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // For a value such as "Yes", the result wraps Intern("Yes") as text. No true/false value
        // is produced, because Invoke never inspects the string.
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_BOOLEAN", parseState));
      }

      internal static readonly Vallavan.Syntax.Parser.BooleanTokenAction Instance = new Vallavan.Syntax.Parser.BooleanTokenAction();
        }

    /// <summary>
    /// Builds an Identifier under the tag "T_DATAITEM". Like the other classes, it reads only the
    /// first right-hand-side symbol.
    /// </summary>
    [System.Serializable]
    internal sealed class DataItemTokenAction2 : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal DataItemTokenAction2() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // Only the first symbol's text and position are used. If the rule has further symbols,
        // their values are ignored here.
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_DATAITEM", parseState));
      }

      internal static readonly Vallavan.Syntax.Parser.DataItemTokenAction2 Instance = new Vallavan.Syntax.Parser.DataItemTokenAction2();
        }

    /// <summary>
    /// Builds an Identifier under the tag "T_DESCENDING". The token's text is kept as is rather
    /// than being turned into an ordering flag.
    /// </summary>
    [System.Serializable]
    internal sealed class DescendingTokenAction2 : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal DescendingTokenAction2() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // If GetInput(1) returned, say, "Descending", the Identifier carries Intern("Descending").
        // The meaning of the word is left to whatever consumes the Identifier.
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_DESCENDING", parseState));
      }

      internal static readonly Vallavan.Syntax.Parser.DescendingTokenAction2 Instance = new Vallavan.Syntax.Parser.DescendingTokenAction2();
        }

    /// <summary>
    /// Builds an Identifier under the tag "T_ADD". It follows the same three steps as the others:
    /// read index 1, intern the text, attach the position.
    /// </summary>
    [System.Serializable]
    internal sealed class AddTokenAction2 : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal AddTokenAction2() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // Intern runs before the Identifier is constructed. The text stored is whatever Intern
        // returns, not necessarily the reference GetInput produced.
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_ADD", parseState));
      }

      internal static readonly Vallavan.Syntax.Parser.AddTokenAction2 Instance = new Vallavan.Syntax.Parser.AddTokenAction2();
        }

    /// <summary>
    /// Builds an Identifier under the tag "T_KEY".
    /// </summary>
    [System.Serializable]
    internal sealed class KeyTokenAction : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal KeyTokenAction() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // Reading index 1 assumes the matching rule puts this token first. A rule whose first
        // symbol carries a non-string value would make the cast above throw.
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_KEY", parseState));
      }

      internal static readonly Vallavan.Syntax.Parser.KeyTokenAction Instance = new Vallavan.Syntax.Parser.KeyTokenAction();
        }

    /// <summary>
    /// Builds an Identifier under the tag "T_INTERNAL". The shape is unchanged: the class has no
    /// fields, and all its work happens in Invoke.
    /// </summary>
    [System.Serializable]
    internal sealed class InternalTokenAction2 : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal InternalTokenAction2() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // Example: a first symbol valued "Internal" yields an Identifier over Intern("Internal")
        // with a position requested under "T_INTERNAL".
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_INTERNAL", parseState));
      }

      internal static readonly Vallavan.Syntax.Parser.InternalTokenAction2 Instance = new Vallavan.Syntax.Parser.InternalTokenAction2();
        }

    /// <summary>
    /// Builds an Identifier under the tag "T_LABELS". It is separate from LabelTokenAction further
    /// down, which passes "T_LABEL" instead.
    /// </summary>
    [System.Serializable]
    internal sealed class LabelsTokenAction2 : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal LabelsTokenAction2() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // The plural tag string is the only thing that tells this position apart from the one
        // LabelTokenAction produces for the same index.
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_LABELS", parseState));
      }

      internal static readonly Vallavan.Syntax.Parser.LabelsTokenAction2 Instance = new Vallavan.Syntax.Parser.LabelsTokenAction2();
        }

    /// <summary>
    /// Builds an Identifier under the tag "T_USING".
    /// </summary>
    [System.Serializable]
    internal sealed class UsingTokenAction2 : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal UsingTokenAction2() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // The parse state is passed on whole to TokenPosition.Of. The position therefore comes
        // from the same state object that supplied the text.
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_USING", parseState));
      }

      internal static readonly Vallavan.Syntax.Parser.UsingTokenAction2 Instance = new Vallavan.Syntax.Parser.UsingTokenAction2();
        }

    /// <summary>
    /// Builds an Identifier under the tag "T_AS". The word's meaning is not applied here.
    /// </summary>
    [System.Serializable]
    internal sealed class AsTokenAction2 : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal AsTokenAction2() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // Short words get the same treatment as long ones. Text "as" becomes Intern("as"), with no
        // special casing.
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_AS", parseState));
      }

      internal static readonly Vallavan.Syntax.Parser.AsTokenAction2 Instance = new Vallavan.Syntax.Parser.AsTokenAction2();
        }

    /// <summary>
    /// Builds an Identifier under the tag "T_TEXTELEMENT".
    /// </summary>
    [System.Serializable]
    internal sealed class TextElementTokenAction2 : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal TextElementTokenAction2() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // The Identifier is created fresh on every call; only the Invoke object itself is shared
        // through Instance.
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_TEXTELEMENT", parseState));
      }

      internal static readonly Vallavan.Syntax.Parser.TextElementTokenAction2 Instance = new Vallavan.Syntax.Parser.TextElementTokenAction2();
        }

    /// <summary>
    /// Builds an Identifier under the tag "T_PROPERTYTYPE_LABEL", one of the property-type tags.
    /// The plain keyword tag "T_LABEL" belongs to LabelTokenAction.
    /// </summary>
    [System.Serializable]
    internal sealed class PropertyLabelTokenAction : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal PropertyLabelTokenAction() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // Two classes can receive the same word as text yet tag it differently. This one always
        // passes the property-type tag.
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_LABEL", parseState));
      }

      internal static readonly Vallavan.Syntax.Parser.PropertyLabelTokenAction Instance = new Vallavan.Syntax.Parser.PropertyLabelTokenAction();
        }

    /// <summary>
    /// Builds an Identifier under the tag "T_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION". The
    /// expression text is wrapped, not evaluated.
    /// </summary>
    [System.Serializable]
    internal sealed class ClientSideBooleanExpressionTokenAction : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ClientSideBooleanExpressionTokenAction() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // The whole first-symbol string becomes the Identifier's text. If that string holds an
        // expression, it is kept verbatim after interning, with no parsing of its parts.
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION", parseState));
      }

      internal static readonly Vallavan.Syntax.Parser.ClientSideBooleanExpressionTokenAction Instance = new Vallavan.Syntax.Parser.ClientSideBooleanExpressionTokenAction();
        }

    /// <summary>
    /// Builds an Identifier under the tag "T_ADDFIRST". It is the counterpart of
    /// AddLastTokenAction2 and differs only in the tag.
    /// </summary>
    [System.Serializable]
    internal sealed class AddFirstTokenAction2 : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal AddFirstTokenAction2() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // If this tag and "T_ADDLAST" were swapped, both classes would still compile and run, but
        // their positions would carry each other's tag.
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_ADDFIRST", parseState));
      }

      internal static readonly Vallavan.Syntax.Parser.AddFirstTokenAction2 Instance = new Vallavan.Syntax.Parser.AddFirstTokenAction2();
        }

    /// <summary>
    /// Builds an Identifier under the tag "T_ELEMENTS".
    /// </summary>
    [System.Serializable]
    internal sealed class ElementsTokenAction2 : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ElementsTokenAction2() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // The order matters: the cast must succeed before Intern is called. A non-string input
        // fails before any Identifier or position is created.
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_ELEMENTS", parseState));
      }

      internal static readonly Vallavan.Syntax.Parser.ElementsTokenAction2 Instance = new Vallavan.Syntax.Parser.ElementsTokenAction2();
        }

    /// <summary>
    /// Builds an Identifier under the tag "T_QUERY".
    /// </summary>
    [System.Serializable]
    internal sealed class QueryTokenAction2 : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal QueryTokenAction2() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // Example: input "Query" produces Identifier(Intern("Query"), position for index 1 tagged
        // "T_QUERY").
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_QUERY", parseState));
      }

      internal static readonly Vallavan.Syntax.Parser.QueryTokenAction2 Instance = new Vallavan.Syntax.Parser.QueryTokenAction2();
        }

    /// <summary>
    /// Builds an Identifier under the tag "T_PROPERTYTYPE_LITERALORENUMLITERAL". The class does not
    /// decide whether the text is a literal or an enum literal; it wraps the text either way.
    /// </summary>
    [System.Serializable]
    internal sealed class LiteralOrEnumLiteralTokenAction : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal LiteralOrEnumLiteralTokenAction() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // No branch picks between the two kinds. Every input follows the same path and gets the
        // same tag.
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_LITERALORENUMLITERAL", parseState));
      }

      internal static readonly Vallavan.Syntax.Parser.LiteralOrEnumLiteralTokenAction Instance = new Vallavan.Syntax.Parser.LiteralOrEnumLiteralTokenAction();
        }

    /// <summary>
    /// Builds an Identifier under the tag "T_CONTROLADDIN".
    /// </summary>
    [System.Serializable]
    internal sealed class ControlAddInTokenAction : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ControlAddInTokenAction() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // The tag is spelled here in upper case. Only this literal links the position to its token
        // name.
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_CONTROLADDIN", parseState));
      }

      internal static readonly Vallavan.Syntax.Parser.ControlAddInTokenAction Instance = new Vallavan.Syntax.Parser.ControlAddInTokenAction();
        }

    /// <summary>
    /// Builds an Identifier under the tag "T_EXIST".
    /// </summary>
    [System.Serializable]
    internal sealed class ExistTokenAction : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ExistTokenAction() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // An empty string from GetInput still produces an Identifier, because nothing here rejects
        // zero-length text.
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_EXIST", parseState));
      }

      internal static readonly Vallavan.Syntax.Parser.ExistTokenAction Instance = new Vallavan.Syntax.Parser.ExistTokenAction();
        }

    /// <summary>
    /// Builds an Identifier under the tag "T_AREA".
    /// </summary>
    [System.Serializable]
    internal sealed class AreaTokenAction : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal AreaTokenAction() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // Each call performs one Intern call and one Identifier allocation. TokenPosition.Of is
        // called once as well.
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_AREA", parseState));
      }

      internal static readonly Vallavan.Syntax.Parser.AreaTokenAction Instance = new Vallavan.Syntax.Parser.AreaTokenAction();
        }

    /// <summary>
    /// Builds an Identifier under the tag "T_FIELDGROUPS". The singular form "T_FIELDGROUP" belongs
    /// to FieldGroupTokenAction at the end of this class.
    /// </summary>
    [System.Serializable]
    internal sealed class FieldGroupsTokenAction : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal FieldGroupsTokenAction() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // The plural tag is the only difference from FieldGroupTokenAction, so the two must not be
        // merged without keeping both tags.
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_FIELDGROUPS", parseState));
      }

      internal static readonly Vallavan.Syntax.Parser.FieldGroupsTokenAction Instance = new Vallavan.Syntax.Parser.FieldGroupsTokenAction();
        }

    /// <summary>
    /// Builds an Identifier under the plain keyword tag "T_LABEL". The class takes no constructor
    /// arguments, like every other class here.
    /// </summary>
    [System.Serializable]
    internal sealed class LabelTokenAction : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal LabelTokenAction() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // Compare with PropertyLabelTokenAction: same input handling, but this one passes
        // "T_LABEL" rather than "T_PROPERTYTYPE_LABEL".
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_LABEL", parseState));
      }

      internal static readonly Vallavan.Syntax.Parser.LabelTokenAction Instance = new Vallavan.Syntax.Parser.LabelTokenAction();
        }

    /// <summary>
    /// Builds an Identifier under the tag "T_MIN".
    /// </summary>
    [System.Serializable]
    internal sealed class MinTokenAction : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal MinTokenAction() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // Text such as "Min" is interned as is, and no numeric value is derived from it.
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_MIN", parseState));
      }

      internal static readonly Vallavan.Syntax.Parser.MinTokenAction Instance = new Vallavan.Syntax.Parser.MinTokenAction();
        }

    /// <summary>
    /// Builds an Identifier under the tag "T_TO".
    /// </summary>
    [System.Serializable]
    internal sealed class ToTokenAction : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ToTokenAction() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // Example: a first symbol valued "TO" gives Intern("TO"). The casing of the input is not
        // changed here.
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_TO", parseState));
      }

      internal static readonly Vallavan.Syntax.Parser.ToTokenAction Instance = new Vallavan.Syntax.Parser.ToTokenAction();
        }

    /// <summary>
    /// Builds an Identifier under the tag "T_CUEGROUP".
    /// </summary>
    [System.Serializable]
    internal sealed class CueGroupTokenAction : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal CueGroupTokenAction() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // Index 1 appears twice on this path: once to read the text and once as the first argument
        // to TokenPosition.Of.
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_CUEGROUP", parseState));
      }

      internal static readonly Vallavan.Syntax.Parser.CueGroupTokenAction Instance = new Vallavan.Syntax.Parser.CueGroupTokenAction();
        }

    /// <summary>
    /// Builds an Identifier under the tag "T_PROTECTED". The class itself is internal and sealed,
    /// like all the others.
    /// </summary>
    [System.Serializable]
    internal sealed class ProtectedTokenAction : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ProtectedTokenAction() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // Sealing keeps the behaviour fixed: no subclass can override Invoke to change how this
        // tag's Identifier is built.
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROTECTED", parseState));
      }

      internal static readonly Vallavan.Syntax.Parser.ProtectedTokenAction Instance = new Vallavan.Syntax.Parser.ProtectedTokenAction();
        }

    /// <summary>
    /// Builds an Identifier under the tag "T_TABLEDATA".
    /// </summary>
    [System.Serializable]
    internal sealed class TableDataTokenAction : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal TableDataTokenAction() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // The return goes out typed as object. Any code that stores this result must cast it back
        // to Identifier before using it.
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_TABLEDATA", parseState));
      }

      internal static readonly Vallavan.Syntax.Parser.TableDataTokenAction Instance = new Vallavan.Syntax.Parser.TableDataTokenAction();
        }

    /// <summary>
    /// Builds an Identifier under the tag "T_FIELD".
    /// </summary>
    [System.Serializable]
    internal sealed class FieldTokenAction : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal FieldTokenAction() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // Example: text "Field" yields Identifier(Intern("Field"), position tagged "T_FIELD" for
        // index 1).
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_FIELD", parseState));
      }

      internal static readonly Vallavan.Syntax.Parser.FieldTokenAction Instance = new Vallavan.Syntax.Parser.FieldTokenAction();
        }

    /// <summary>
    /// Builds an Identifier under the tag "T_PROPERTYTYPE_STRINGLITERAL". The literal text is taken
    /// as is, with any quoting it already carries.
    /// </summary>
    [System.Serializable]
    internal sealed class StringLiteralTokenAction : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal StringLiteralTokenAction() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // Nothing strips or unescapes characters. The interned text is exactly what GetInput(1)
        // returned.
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_STRINGLITERAL", parseState));
      }

      internal static readonly Vallavan.Syntax.Parser.StringLiteralTokenAction Instance = new Vallavan.Syntax.Parser.StringLiteralTokenAction();
        }

    /// <summary>
    /// Builds an Identifier under the tag "T_PROPERTYTYPE_IMAGE".
    /// </summary>
    [System.Serializable]
    internal sealed class ImageTokenAction : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ImageTokenAction() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // The image value is only text at this point. No lookup or loading happens in Invoke.
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_IMAGE", parseState));
      }

      internal static readonly Vallavan.Syntax.Parser.ImageTokenAction Instance = new Vallavan.Syntax.Parser.ImageTokenAction();
        }

    /// <summary>
    /// Builds an Identifier under the tag "T_FIELDATTRIBUTE".
    /// </summary>
    [System.Serializable]
    internal sealed class FieldAttributeTokenAction : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal FieldAttributeTokenAction() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // The tag differs from "T_FIELD" only by its suffix, so take care when editing one of the
        // two not to change the other.
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_FIELDATTRIBUTE", parseState));
      }

      internal static readonly Vallavan.Syntax.Parser.FieldAttributeTokenAction Instance = new Vallavan.Syntax.Parser.FieldAttributeTokenAction();
        }

    /// <summary>
    /// Builds an Identifier under the tag
    /// "T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIEREQUALSSTRINGLIST". The list is not split here.
    /// </summary>
    [System.Serializable]
    internal sealed class CommaSeparatedIdentifierEqualsStringListTokenAction : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal CommaSeparatedIdentifierEqualsStringListTokenAction() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // Given text "A=x,B=y", the Identifier holds the whole interned string. Commas and equals
        // signs are not separated out by this class.
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIEREQUALSSTRINGLIST", parseState));
      }

      internal static readonly Vallavan.Syntax.Parser.CommaSeparatedIdentifierEqualsStringListTokenAction Instance = new Vallavan.Syntax.Parser.CommaSeparatedIdentifierEqualsStringListTokenAction();
        }

    /// <summary>
    /// Builds an Identifier under the tag "T_CHARTPART".
    /// </summary>
    [System.Serializable]
    internal sealed class ChartPartTokenAction : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ChartPartTokenAction() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // The result holds no reference to the parse state itself. Only the text and the position
        // value end up in the Identifier.
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_CHARTPART", parseState));
      }

      internal static readonly Vallavan.Syntax.Parser.ChartPartTokenAction Instance = new Vallavan.Syntax.Parser.ChartPartTokenAction();
        }

    /// <summary>
    /// Builds an Identifier under the tag "T_PROFILEEXTENSION".
    /// </summary>
    [System.Serializable]
    internal sealed class ProfileExtensionTokenAction : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ProfileExtensionTokenAction() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // Like its neighbours, the class's only data member is the static Instance field. The
        // class holds no per-call data.
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROFILEEXTENSION", parseState));
      }

      internal static readonly Vallavan.Syntax.Parser.ProfileExtensionTokenAction Instance = new Vallavan.Syntax.Parser.ProfileExtensionTokenAction();
        }

    /// <summary>
    /// Builds an Identifier under the tag "T_INTERFACE".
    /// </summary>
    [System.Serializable]
    internal sealed class InterfaceTokenAction : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal InterfaceTokenAction() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // Example: input "Interface" yields an Identifier over Intern("Interface") tagged
        // "T_INTERFACE".
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_INTERFACE", parseState));
      }

      internal static readonly Vallavan.Syntax.Parser.InterfaceTokenAction Instance = new Vallavan.Syntax.Parser.InterfaceTokenAction();
        }

    /// <summary>
    /// Builds an Identifier under the tag "T_PROPERTYTYPE_INTEGEREXPRESSION". The expression is
    /// kept as text and never parsed to a number.
    /// </summary>
    [System.Serializable]
    internal sealed class IntegerExpressionTokenAction : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal IntegerExpressionTokenAction() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // Input "1 + 2" stays the string "1 + 2" after interning. No arithmetic happens, so
        // overflow cannot arise here.
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_INTEGEREXPRESSION", parseState));
      }

      internal static readonly Vallavan.Syntax.Parser.IntegerExpressionTokenAction Instance = new Vallavan.Syntax.Parser.IntegerExpressionTokenAction();
        }

    /// <summary>
    /// Builds an Identifier under the tag "T_ACTIONS".
    /// </summary>
    [System.Serializable]
    internal sealed class ActionsTokenAction : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ActionsTokenAction() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // Invoke does not touch the parse state beyond one read at index 1 and the call that
        // produces the position.
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_ACTIONS", parseState));
      }

      internal static readonly Vallavan.Syntax.Parser.ActionsTokenAction Instance = new Vallavan.Syntax.Parser.ActionsTokenAction();
        }

    /// <summary>
    /// Builds an Identifier under the tag "T_PROPERTYTYPE_COMMASEPARATEDREFERENCES". The text is
    /// kept whole, not split into references.
    /// </summary>
    [System.Serializable]
    internal sealed class CommaSeparatedReferencesTokenAction : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal CommaSeparatedReferencesTokenAction() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // A value like "R1,R2" is interned as a single string. Splitting it, if anything does,
        // happens outside this class.
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_COMMASEPARATEDREFERENCES", parseState));
      }

      internal static readonly Vallavan.Syntax.Parser.CommaSeparatedReferencesTokenAction Instance = new Vallavan.Syntax.Parser.CommaSeparatedReferencesTokenAction();
        }

    /// <summary>
    /// Builds an Identifier under the tag "T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIERORLITERAL".
    /// </summary>
    [System.Serializable]
    internal sealed class CommaSeparatedIdentifierOrLiteralTokenAction : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal CommaSeparatedIdentifierOrLiteralTokenAction() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // No element is classified as identifier or literal here. The whole text is wrapped under
        // one tag.
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIERORLITERAL", parseState));
      }

      internal static readonly Vallavan.Syntax.Parser.CommaSeparatedIdentifierOrLiteralTokenAction Instance = new Vallavan.Syntax.Parser.CommaSeparatedIdentifierOrLiteralTokenAction();
        }

    /// <summary>
    /// Builds an Identifier under the tag "T_FIELDGROUP", the singular counterpart of
    /// FieldGroupsTokenAction.
    /// </summary>
    [System.Serializable]
    internal sealed class FieldGroupTokenAction : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal FieldGroupTokenAction() {}

      public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
        string text = (string)parseState.GetInput(1);
        // Example: text "Brick" becomes Intern("Brick") with a position tagged "T_FIELDGROUP" for
        // index 1.
        return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_FIELDGROUP", parseState));
      }

      /// <summary>
      /// As with every class above, this shared instance is created when the type is initialized.
      /// </summary>
      internal static readonly Vallavan.Syntax.Parser.FieldGroupTokenAction Instance = new Vallavan.Syntax.Parser.FieldGroupTokenAction();
        }

    [System.Serializable]
    internal sealed partial class OptionToken2 : Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState,object> {

      /// <summary>
      /// The internal, debugger-hidden constructor takes no arguments and sets no state, matching
      /// the constructors of the token classes above.
      /// </summary>
      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal OptionToken2() {}
        }
    }
}

#pragma warning restore 1337
