/*
 * Turns the text of a keyword token into an Identifier node, one nested class per token kind. Each
 * class is a one-argument F# function over FSharp.Text.Parsing's IParseState. Its Invoke reads the
 * value of right-hand symbol 1 as a string and passes it through Typex_String.Intern. It pairs
 * that text with a position from ParserHelper.TokenPosition.Of for the same index and the class's
 * own token name, then returns the Identifier boxed as object. The classes carry no fields, so
 * each exposes one static Instance that any number of callers can share.
 */
namespace Vallavan.Syntax
{
  using System;
  using Microsoft.FSharp.Core;

  public static partial class Parser
  {
        /// <summary>
        /// Wraps a T_PROPERTYTYPE_PERMISSION token's text as an Identifier. Serializable permits
        /// serializing the function object, and with no fields only its type is stored.
        /// </summary>
        [Serializable]
    internal sealed class PropertyTypePermissionToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      /// <summary>
      /// Empty constructor. DebuggerNonUserCode makes the debugger step over it, and the shown code
      /// builds a single object with it, for Instance.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal PropertyTypePermissionToken()
          : base()
      {
      }
      /// <summary>
      /// GetInput is 1-based in FSharp.Text.Parsing, so index 1 is the first right-hand symbol of
      /// the rule being reduced.
      /// </summary>
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // The cast throws InvalidCastException if symbol 1 holds a non-string value; a null value
        // passes the cast unchanged and reaches Intern.
        string _1 = ((string)((string)parseState.GetInput(1)));
        // Text and position are both taken for index 1. Changing one index without the other would
        // pair one symbol's text with a different symbol's position. The token name given to
        // TokenPosition.Of is the only line that differs between the classes in this file.
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_PERMISSION", parseState)));
      }
      /// <summary>
      /// Invoke reads nothing but its argument, so this one object can serve every call.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.PropertyTypePermissionToken Instance = new global::Vallavan.Syntax.Parser.PropertyTypePermissionToken();
    }
        /// <summary>
        /// Same shape as the class above, for T_PERMISSIONSETEXTENSION. Only the token name passed
        /// to TokenPosition.Of differs.
        /// </summary>
        [Serializable]
    internal sealed class PermissionSetExtensionToken2 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal PermissionSetExtensionToken2()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        // For example, if symbol 1 holds "permissionsetextension", the result is an Identifier
        // named Intern of that text, located by TokenPosition.Of(1, "T_PERMISSIONSETEXTENSION",
        // parseState).
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_PERMISSIONSETEXTENSION", parseState)));
      }
      internal static readonly global::Vallavan.Syntax.Parser.PermissionSetExtensionToken2 Instance = new global::Vallavan.Syntax.Parser.PermissionSetExtensionToken2();
    }
        /// <summary>
        /// Lets a T_CONST token stand as an Identifier. The text is kept exactly as read, and any
        /// case folding is left to Intern.
        /// </summary>
        [Serializable]
    internal sealed class ConstToken2 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ConstToken2()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_CONST", parseState)));
      }
      /// <summary>
      /// A static readonly singleton. The field is set once when the type initializes and is never
      /// reassigned.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.ConstToken2 Instance = new global::Vallavan.Syntax.Parser.ConstToken2();
    }
        /// <summary>
        /// Builds an Identifier from a T_TEXTATTRIBUTE token. The return type object matches the
        /// FSharpFunc&lt;IParseState, object&gt; base, and the caller must cast the result back to
        /// Identifier.
        /// </summary>
        [Serializable]
    internal sealed class TextAttributeToken2 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal TextAttributeToken2()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_TEXTATTRIBUTE", parseState)));
      }
      internal static readonly global::Vallavan.Syntax.Parser.TextAttributeToken2 Instance = new global::Vallavan.Syntax.Parser.TextAttributeToken2();
    }
        /// <summary>
        /// Identifier action for T_VIEWS. It keeps no state between calls, so the result depends
        /// only on parseState.
        /// </summary>
        [Serializable]
    internal sealed class ViewsToken2 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ViewsToken2()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        // Interning happens before the Identifier is constructed, so the node receives whatever
        // string Intern returns rather than the raw input.
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_VIEWS", parseState)));
      }
      internal static readonly global::Vallavan.Syntax.Parser.ViewsToken2 Instance = new global::Vallavan.Syntax.Parser.ViewsToken2();
    }
        /// <summary>
        /// Identifier action for T_MOVEFIRST. The symbol text comes from GetInput and its location
        /// from TokenPosition.Of under the name "T_MOVEFIRST".
        /// </summary>
        [Serializable]
    internal sealed class MoveFirstToken2 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal MoveFirstToken2()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_MOVEFIRST", parseState)));
      }
      internal static readonly global::Vallavan.Syntax.Parser.MoveFirstToken2 Instance = new global::Vallavan.Syntax.Parser.MoveFirstToken2();
    }
        /// <summary>
        /// Identifier action for T_WHILE. Here the keyword's text becomes a name instead of
        /// starting a loop.
        /// </summary>
        [Serializable]
    internal sealed class WhileToken2 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal WhileToken2()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        // For example, if symbol 1 holds "while", the result is Identifier(Intern("while"),
        // TokenPosition.Of(1, "T_WHILE", parseState)).
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_WHILE", parseState)));
      }
      internal static readonly global::Vallavan.Syntax.Parser.WhileToken2 Instance = new global::Vallavan.Syntax.Parser.WhileToken2();
    }
        /// <summary>
        /// Identifier action for T_IMPLEMENTS. Like the others it takes only the first right-hand
        /// symbol and ignores any later ones.
        /// </summary>
        [Serializable]
    internal sealed class ImplementsToken3 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ImplementsToken3()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_IMPLEMENTS", parseState)));
      }
      internal static readonly global::Vallavan.Syntax.Parser.ImplementsToken3 Instance = new global::Vallavan.Syntax.Parser.ImplementsToken3();
    }
        /// <summary>
        /// Identifier action for T_REPEATER. A failure inside Intern, TokenPosition.Of or the
        /// Identifier constructor propagates out of Invoke unchanged.
        /// </summary>
        [Serializable]
    internal sealed class RepeaterToken3 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal RepeaterToken3()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_REPEATER", parseState)));
      }
      internal static readonly global::Vallavan.Syntax.Parser.RepeaterToken3 Instance = new global::Vallavan.Syntax.Parser.RepeaterToken3();
    }
        /// <summary>
        /// Identifier action for T_ASCENDING. The symbol value must already be a string when the
        /// rule reduces, or the cast fails.
        /// </summary>
        [Serializable]
    internal sealed class AscendingToken3 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal AscendingToken3()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_ASCENDING", parseState)));
      }
      internal static readonly global::Vallavan.Syntax.Parser.AscendingToken3 Instance = new global::Vallavan.Syntax.Parser.AscendingToken3();
    }
        /// <summary>
        /// Identifier action for T_RECORD. It follows the same read, intern, locate and wrap
        /// sequence as every class here.
        /// </summary>
        [Serializable]
    internal sealed class RecordToken3 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal RecordToken3()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_RECORD", parseState)));
      }
      internal static readonly global::Vallavan.Syntax.Parser.RecordToken3 Instance = new global::Vallavan.Syntax.Parser.RecordToken3();
    }
        /// <summary>
        /// Identifier action for T_REPORTEXTENSION. A new Identifier is allocated on each call,
        /// while the function object itself is reused through Instance.
        /// </summary>
        [Serializable]
    internal sealed class ReportExtensionToken3 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ReportExtensionToken3()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_REPORTEXTENSION", parseState)));
      }
      internal static readonly global::Vallavan.Syntax.Parser.ReportExtensionToken3 Instance = new global::Vallavan.Syntax.Parser.ReportExtensionToken3();
    }
        /// <summary>
        /// Identifier action for T_SYSTEMACTION. The token name string is passed as a literal to
        /// TokenPosition.Of on each call.
        /// </summary>
        [Serializable]
    internal sealed class SystemActionToken3 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal SystemActionToken3()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_SYSTEMACTION", parseState)));
      }
      internal static readonly global::Vallavan.Syntax.Parser.SystemActionToken3 Instance = new global::Vallavan.Syntax.Parser.SystemActionToken3();
    }
        /// <summary>
        /// Identifier action for T_PROPERTYTYPE_TEXTEXPRESSION. The text and token name come from
        /// the same symbol.
        /// </summary>
        [Serializable]
    internal sealed class PropertyTypeTextExpressionToken2 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal PropertyTypeTextExpressionToken2()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        // Renaming the token in the grammar needs this literal to change too, or TokenPosition.Of
        // receives a name that no longer matches.
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_TEXTEXPRESSION", parseState)));
      }
      internal static readonly global::Vallavan.Syntax.Parser.PropertyTypeTextExpressionToken2 Instance = new global::Vallavan.Syntax.Parser.PropertyTypeTextExpressionToken2();
    }
        /// <summary>
        /// Identifier action for T_ASSERTERROR. This class leaves parse state unchanged, since it
        /// only reads input 1.
        /// </summary>
        [Serializable]
    internal sealed class AssertErrorToken2 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal AssertErrorToken2()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_ASSERTERROR", parseState)));
      }
      internal static readonly global::Vallavan.Syntax.Parser.AssertErrorToken2 Instance = new global::Vallavan.Syntax.Parser.AssertErrorToken2();
    }
        /// <summary>
        /// Identifier action for T_DIV. The operator word is turned into a name like any other
        /// keyword in this file.
        /// </summary>
        [Serializable]
    internal sealed class DivToken2 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal DivToken2()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        // With symbol 1 holding "div", the node's name is Intern("div") and its position is
        // TokenPosition.Of(1, "T_DIV", parseState).
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_DIV", parseState)));
      }
      internal static readonly global::Vallavan.Syntax.Parser.DivToken2 Instance = new global::Vallavan.Syntax.Parser.DivToken2();
    }
        /// <summary>
        /// Identifier action for T_FOR. Its Invoke body matches the T_WHILE and T_DO classes except
        /// for the token name.
        /// </summary>
        [Serializable]
    internal sealed class ForToken2 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ForToken2()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_FOR", parseState)));
      }
      internal static readonly global::Vallavan.Syntax.Parser.ForToken2 Instance = new global::Vallavan.Syntax.Parser.ForToken2();
    }
        /// <summary>
        /// Identifier action for T_THEN. The DebuggerNonUserCode attribute sits on the constructor
        /// only, so Invoke can still be stepped into.
        /// </summary>
        [Serializable]
    internal sealed class ThenToken2 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ThenToken2()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_THEN", parseState)));
      }
      internal static readonly global::Vallavan.Syntax.Parser.ThenToken2 Instance = new global::Vallavan.Syntax.Parser.ThenToken2();
    }
        /// <summary>
        /// Identifier action for T_MODIFY. Nothing here checks that the text is non-empty; an empty
        /// string is interned and wrapped like any other.
        /// </summary>
        [Serializable]
    internal sealed class ModifyToken3 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ModifyToken3()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_MODIFY", parseState)));
      }
      internal static readonly global::Vallavan.Syntax.Parser.ModifyToken3 Instance = new global::Vallavan.Syntax.Parser.ModifyToken3();
    }
        /// <summary>
        /// Identifier action for T_COUNT. The text becomes the Identifier's first constructor
        /// argument and the position its second.
        /// </summary>
        [Serializable]
    internal sealed class CountToken3 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal CountToken3()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_COUNT", parseState)));
      }
      internal static readonly global::Vallavan.Syntax.Parser.CountToken3 Instance = new global::Vallavan.Syntax.Parser.CountToken3();
    }
        /// <summary>
        /// Identifier action for T_KEYS. One call produces one Identifier.
        /// </summary>
        [Serializable]
    internal sealed class KeysToken3 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal KeysToken3()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_KEYS", parseState)));
      }
      internal static readonly global::Vallavan.Syntax.Parser.KeysToken3 Instance = new global::Vallavan.Syntax.Parser.KeysToken3();
    }
        /// <summary>
        /// Identifier action for T_DO. The same index 1 feeds both GetInput and TokenPosition.Of.
        /// </summary>
        [Serializable]
    internal sealed class DoToken2 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal DoToken2()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_DO", parseState)));
      }
      internal static readonly global::Vallavan.Syntax.Parser.DoToken2 Instance = new global::Vallavan.Syntax.Parser.DoToken2();
    }
        /// <summary>
        /// Identifier action for T_TRUE. The token yields an Identifier built from its text, and no
        /// boolean value is created here.
        /// </summary>
        [Serializable]
    internal sealed class TrueToken2 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal TrueToken2()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        // For symbol text "true", the result holds Intern("true") with the T_TRUE position, and is
        // the same kind of node as any other name.
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_TRUE", parseState)));
      }
      internal static readonly global::Vallavan.Syntax.Parser.TrueToken2 Instance = new global::Vallavan.Syntax.Parser.TrueToken2();
    }
        /// <summary>
        /// Identifier action for T_ADDAFTER. The class is sealed and internal, and is used through
        /// its FSharpFunc base.
        /// </summary>
        [Serializable]
    internal sealed class AddAfterToken3 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal AddAfterToken3()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_ADDAFTER", parseState)));
      }
      internal static readonly global::Vallavan.Syntax.Parser.AddAfterToken3 Instance = new global::Vallavan.Syntax.Parser.AddAfterToken3();
    }
        /// <summary>
        /// Identifier action for T_PROPERTYTYPE_COMMASEPARATEDSTRINGS. The long token name is
        /// passed whole to TokenPosition.Of.
        /// </summary>
        [Serializable]
    internal sealed class PropertyTypeCommaSeparatedStringsToken2 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal PropertyTypeCommaSeparatedStringsToken2()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_COMMASEPARATEDSTRINGS", parseState)));
      }
      internal static readonly global::Vallavan.Syntax.Parser.PropertyTypeCommaSeparatedStringsToken2 Instance = new global::Vallavan.Syntax.Parser.PropertyTypeCommaSeparatedStringsToken2();
    }
        /// <summary>
        /// Identifier action for T_CUSTOMACTION. The result is boxed to object, and a
        /// reference-type Identifier needs no copy for that.
        /// </summary>
        [Serializable]
    internal sealed class CustomActionToken3 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal CustomActionToken3()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_CUSTOMACTION", parseState)));
      }
      internal static readonly global::Vallavan.Syntax.Parser.CustomActionToken3 Instance = new global::Vallavan.Syntax.Parser.CustomActionToken3();
    }
        /// <summary>
        /// Identifier action for T_MOVELAST, the counterpart of the T_MOVEFIRST class above with
        /// the same body.
        /// </summary>
        [Serializable]
    internal sealed class MoveLastToken3 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal MoveLastToken3()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_MOVELAST", parseState)));
      }
      internal static readonly global::Vallavan.Syntax.Parser.MoveLastToken3 Instance = new global::Vallavan.Syntax.Parser.MoveLastToken3();
    }
        /// <summary>
        /// Identifier action for T_PERMISSIONSET. This differs from T_PERMISSIONSETEXTENSION
        /// earlier in the file only by the token name.
        /// </summary>
        [Serializable]
    internal sealed class PermissionSetToken3 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal PermissionSetToken3()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_PERMISSIONSET", parseState)));
      }
      internal static readonly global::Vallavan.Syntax.Parser.PermissionSetToken3 Instance = new global::Vallavan.Syntax.Parser.PermissionSetToken3();
    }
        /// <summary>
        /// Identifier action for T_PART. The two casts on GetInput's result act as one check, since
        /// the second cast sees a value already typed string.
        /// </summary>
        [Serializable]
    internal sealed class PartToken3 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal PartToken3()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_PART", parseState)));
      }
      internal static readonly global::Vallavan.Syntax.Parser.PartToken3 Instance = new global::Vallavan.Syntax.Parser.PartToken3();
    }
        /// <summary>
        /// Identifier action for T_VALUE. A keyword spelled "value" yields an Identifier with that
        /// interned text.
        /// </summary>
        [Serializable]
    internal sealed class ValueToken3 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ValueToken3()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_VALUE", parseState)));
      }
      internal static readonly global::Vallavan.Syntax.Parser.ValueToken3 Instance = new global::Vallavan.Syntax.Parser.ValueToken3();
    }
        /// <summary>
        /// Identifier action for T_ACTIONREF. Its location is computed at reduction time from
        /// parseState, not stored in the class.
        /// </summary>
        [Serializable]
    internal sealed class ActionRefToken3 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ActionRefToken3()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_ACTIONREF", parseState)));
      }
      internal static readonly global::Vallavan.Syntax.Parser.ActionRefToken3 Instance = new global::Vallavan.Syntax.Parser.ActionRefToken3();
    }
        /// <summary>
        /// Identifier action for T_PAGEEXTENSION. The Instance field gives callers one shared
        /// object instead of a new one per use.
        /// </summary>
        [Serializable]
    internal sealed class PageExtensionToken3 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal PageExtensionToken3()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_PAGEEXTENSION", parseState)));
      }
      internal static readonly global::Vallavan.Syntax.Parser.PageExtensionToken3 Instance = new global::Vallavan.Syntax.Parser.PageExtensionToken3();
    }
        /// <summary>
        /// Identifier action for T_USERCONTROL. Invoke returns a result or throws, and never
        /// returns null itself.
        /// </summary>
        [Serializable]
    internal sealed class UserControlToken3 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal UserControlToken3()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_USERCONTROL", parseState)));
      }
      internal static readonly global::Vallavan.Syntax.Parser.UserControlToken3 Instance = new global::Vallavan.Syntax.Parser.UserControlToken3();
    }
        /// <summary>
        /// Identifier action for T_ORDER. The symbol's string is read once into _1 and used once.
        /// </summary>
        [Serializable]
    internal sealed class OrderToken3 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal OrderToken3()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_ORDER", parseState)));
      }
      internal static readonly global::Vallavan.Syntax.Parser.OrderToken3 Instance = new global::Vallavan.Syntax.Parser.OrderToken3();
    }
        /// <summary>
        /// Identifier action for T_BREAK. As with T_WHILE, the keyword turns into a name rather
        /// than a control statement.
        /// </summary>
        [Serializable]
    internal sealed class BreakToken3 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal BreakToken3()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_BREAK", parseState)));
      }
      internal static readonly global::Vallavan.Syntax.Parser.BreakToken3 Instance = new global::Vallavan.Syntax.Parser.BreakToken3();
    }
        /// <summary>
        /// Identifier action for T_FALSE. It is handled like the T_TRUE class, with only the token
        /// name changed.
        /// </summary>
        [Serializable]
    internal sealed class FalseToken2 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal FalseToken2()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        // For symbol text "false", the node holds Intern("false") located by TokenPosition.Of(1,
        // "T_FALSE", parseState).
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_FALSE", parseState)));
      }
      internal static readonly global::Vallavan.Syntax.Parser.FalseToken2 Instance = new global::Vallavan.Syntax.Parser.FalseToken2();
    }
        /// <summary>
        /// Identifier action for T_AVERAGE. The text goes to Typex_String.Intern first and the
        /// position lookup follows.
        /// </summary>
        [Serializable]
    internal sealed class AverageToken3 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal AverageToken3()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_AVERAGE", parseState)));
      }
      internal static readonly global::Vallavan.Syntax.Parser.AverageToken3 Instance = new global::Vallavan.Syntax.Parser.AverageToken3();
    }
        /// <summary>
        /// Identifier action for T_PROPERTYTYPE_INTERFACEIMPLEMENTATIONS. The token name is kept
        /// exactly as spelled in the literal.
        /// </summary>
        [Serializable]
    internal sealed class PropertyTypeInterfaceImplementationsToken2 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal PropertyTypeInterfaceImplementationsToken2()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_INTERFACEIMPLEMENTATIONS", parseState)));
      }
      internal static readonly global::Vallavan.Syntax.Parser.PropertyTypeInterfaceImplementationsToken2 Instance = new global::Vallavan.Syntax.Parser.PropertyTypeInterfaceImplementationsToken2();
    }
        /// <summary>
        /// Identifier action for T_SCHEMA. The base FSharpFunc constructor is the only setup the
        /// object needs.
        /// </summary>
        [Serializable]
    internal sealed class SchemaToken3 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal SchemaToken3()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_SCHEMA", parseState)));
      }
      internal static readonly global::Vallavan.Syntax.Parser.SchemaToken3 Instance = new global::Vallavan.Syntax.Parser.SchemaToken3();
    }
        /// <summary>
        /// Identifier action for T_FIELDELEMENT. The object holds no fields, so serializing it
        /// stores only its type.
        /// </summary>
        [Serializable]
    internal sealed class FieldElementToken3 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal FieldElementToken3()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_FIELDELEMENT", parseState)));
      }
      internal static readonly global::Vallavan.Syntax.Parser.FieldElementToken3 Instance = new global::Vallavan.Syntax.Parser.FieldElementToken3();
    }
        /// <summary>
        /// Identifier action for T_PROPERTYTYPE_CALCFORMULA. The symbol value must be a string, or
        /// the cast throws before any Identifier is made.
        /// </summary>
        [Serializable]
    internal sealed class PropertyTypeCalcFormulaToken2 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal PropertyTypeCalcFormulaToken2()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_CALCFORMULA", parseState)));
      }
      internal static readonly global::Vallavan.Syntax.Parser.PropertyTypeCalcFormulaToken2 Instance = new global::Vallavan.Syntax.Parser.PropertyTypeCalcFormulaToken2();
    }
        /// <summary>
        /// Identifier action for T_PROPERTYTYPE_INT32LITERAL. Only the token text is kept, and
        /// nothing is parsed as a number here.
        /// </summary>
        [Serializable]
    internal sealed class PropertyTypeInt32LiteralToken2 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal PropertyTypeInt32LiteralToken2()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_INT32LITERAL", parseState)));
      }
      internal static readonly global::Vallavan.Syntax.Parser.PropertyTypeInt32LiteralToken2 Instance = new global::Vallavan.Syntax.Parser.PropertyTypeInt32LiteralToken2();
    }
        /// <summary>
        /// Identifier action for T_WITH, the last class in this file. It reads symbol 1, interns
        /// the text, locates it under "T_WITH" and wraps both in an Identifier.
        /// </summary>
        [Serializable]
    internal sealed class WithToken2 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal WithToken2()
          : base()
      {
      }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string _1 = ((string)((string)parseState.GetInput(1)));
        return (object)(new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(_1), global::ParserHelper.TokenPosition.Of(1, "T_WITH", parseState)));
      }
      /// <summary>
      /// Shared singleton for T_WITH. Like every Instance here, it is created when the type
      /// initializes and read-only after that.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.WithToken2 Instance = new global::Vallavan.Syntax.Parser.WithToken2();
    }
  }

}
