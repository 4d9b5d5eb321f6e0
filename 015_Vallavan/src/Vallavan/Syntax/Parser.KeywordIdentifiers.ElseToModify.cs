/*
 * Turns single tokens into Identifier nodes while parsing. Each class here that has an Invoke is
 * an F# function object from the FsYacc parse state to an object result. Its Invoke reads the
 * value of the first right-hand-side symbol, casts it to string and passes it through
 * Typex_String.Intern. It then pairs that text with a position from ParserHelper.TokenPosition.Of,
 * given a T_ token tag. The classes have no fields, so each keeps one static shared instance that
 * can be reused across reductions. Only the class name and the tag string differ from one action
 * to the next.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax
{
  public static partial class Parser
  {
    /// <summary>
    /// Derives from FSharpFunc, so it can be applied like an F# function value of type IParseState
    /// -&gt; obj. Because the result is typed object, whoever reads it must cast it back to
    /// Identifier.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ElseTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ElseTokenAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // GetInput is 1-based, so index 1 names the first right-hand-side symbol. The same index
        // goes to TokenPosition.Of, which keeps the text and the position tied to one symbol.
        // Changing only one of the two indexes would pair one symbol's text with another symbol's
        // location.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_ELSE", parseState));
      }

      /// <summary>
      /// Holds the one shared instance. The class has no fields, so Invoke depends only on the
      /// parseState passed in, and the instance can be reused across reductions.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.ElseTokenAction ElseTokenActionInstance = new global::Vallavan.Syntax.Parser.ElseTokenAction();
    }

    [global::System.Serializable]
    internal sealed class CommaSeparatedEnumLiteralsAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal CommaSeparatedEnumLiteralsAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // The (string) cast throws InvalidCastException if the symbol's value is anything other
        // than a string, and it passes a null value on unchanged to Intern. Example: a value of
        // "Foo" yields Identifier(Intern("Foo"), TokenPosition.Of(1,
        // "T_PROPERTYTYPE_COMMASEPARATEDENUMLITERALS", parseState)).
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_COMMASEPARATEDENUMLITERALS", parseState));
      }

      internal static readonly global::Vallavan.Syntax.Parser.CommaSeparatedEnumLiteralsAction CommaSeparatedEnumLiteralsActionInstance = new global::Vallavan.Syntax.Parser.CommaSeparatedEnumLiteralsAction();
    }

    /// <summary>
    /// Marked Serializable, so serializers that honor the attribute can write an instance. With no
    /// fields, nothing but the type itself is carried.
    /// </summary>
    [global::System.Serializable]
    internal sealed class LiteralPropertyAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal LiteralPropertyAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // The tag T_PROPERTYTYPE_LITERAL is passed only to TokenPosition.Of. Identifier receives
        // just the interned text and whatever that call returns, so the tag can affect the node
        // only through the position value.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_LITERAL", parseState));
      }

      internal static readonly global::Vallavan.Syntax.Parser.LiteralPropertyAction LiteralPropertyActionInstance = new global::Vallavan.Syntax.Parser.LiteralPropertyAction();
    }

    [global::System.Serializable]
    internal sealed class GroupTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      /// <summary>
      /// DebuggerNonUserCode makes the debugger step over this empty constructor. Being internal,
      /// it lets only code in this assembly create instances besides the shared one below.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal GroupTokenAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // The text from symbol 1 goes through Typex_String.Intern before it reaches Identifier.
        // Every Invoke here uses that same path, so a change to how names are interned applies to
        // all these actions at once.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_GROUP", parseState));
      }

      internal static readonly global::Vallavan.Syntax.Parser.GroupTokenAction GroupTokenActionInstance = new global::Vallavan.Syntax.Parser.GroupTokenAction();
    }

    [global::System.Serializable]
    internal sealed class TypeTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal TypeTokenAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // Example trace: in a rule whose first symbol is the T_TYPE token, GetInput(1) returns
        // that token's string value. The value is interned and combined with TokenPosition.Of(1,
        // "T_TYPE", parseState) into a new Identifier, and a fresh Identifier is built on every
        // call.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_TYPE", parseState));
      }

      internal static readonly global::Vallavan.Syntax.Parser.TypeTokenAction TypeTokenActionInstance = new global::Vallavan.Syntax.Parser.TypeTokenAction();
    }

    [global::System.Serializable]
    internal sealed class WhereTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal WhereTokenAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // The tag is the only detail that differs from the other actions. Copying a class to
        // support another token means changing the class name, the tag and the instance field
        // together.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_WHERE", parseState));
      }

      /// <summary>
      /// Static readonly, so the instance is created once when the type is initialized and the
      /// field cannot be reassigned afterwards.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.WhereTokenAction WhereTokenActionInstance = new global::Vallavan.Syntax.Parser.WhereTokenAction();
    }

    [global::System.Serializable]
    internal sealed class TableViewPropertyAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal TableViewPropertyAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // The result is built from symbol 1 alone. Any further symbols in the rule are not read by
        // this action and contribute nothing to the Identifier.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_TABLEVIEW", parseState));
      }

      internal static readonly global::Vallavan.Syntax.Parser.TableViewPropertyAction TableViewPropertyActionInstance = new global::Vallavan.Syntax.Parser.TableViewPropertyAction();
    }

    [global::System.Serializable]
    internal sealed class RequestPageTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal RequestPageTokenAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // C# evaluates the two Identifier arguments left to right. The text is read, cast and
        // interned before TokenPosition.Of runs, so a failing cast ends the action before any
        // position is computed.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_REQUESTPAGE", parseState));
      }

      internal static readonly global::Vallavan.Syntax.Parser.RequestPageTokenAction RequestPageTokenActionInstance = new global::Vallavan.Syntax.Parser.RequestPageTokenAction();
    }

    [global::System.Serializable]
    internal sealed class AssemblyTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal AssemblyTokenAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // Returns the Identifier as object because the FSharpFunc base fixes that return type. The
        // value can be used as a node only after a cast back to Identifier.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_ASSEMBLY", parseState));
      }

      internal static readonly global::Vallavan.Syntax.Parser.AssemblyTokenAction AssemblyTokenActionInstance = new global::Vallavan.Syntax.Parser.AssemblyTokenAction();
    }

    /// <summary>
    /// Subclassing FSharpFunc and overriding Invoke lets F# code apply the instance directly to a
    /// parse state as a function, with no delegate wrapper.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ArrayTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ArrayTokenAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // Trace for T_ARRAY: the symbol 1 value goes through the string cast and
        // Typex_String.Intern to become the Identifier text. Index 1 and "T_ARRAY" go through
        // TokenPosition.Of to become the Identifier position.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_ARRAY", parseState));
      }

      internal static readonly global::Vallavan.Syntax.Parser.ArrayTokenAction ArrayTokenActionInstance = new global::Vallavan.Syntax.Parser.ArrayTokenAction();
    }

    [global::System.Serializable]
    internal sealed class TableTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal TableTokenAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // The tag is a plain string literal, so the compiler does not check it against any token
        // list. A misspelled tag would still build and would be passed straight into
        // TokenPosition.Of.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_TABLE", parseState));
      }

      internal static readonly global::Vallavan.Syntax.Parser.TableTokenAction TableTokenActionInstance = new global::Vallavan.Syntax.Parser.TableTokenAction();
    }

    [global::System.Serializable]
    internal sealed class XorTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal XorTokenAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // Nothing besides parseState is read or written. Repeated calls with the same state
        // therefore return separate Identifier objects built from the same inputs.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_XOR", parseState));
      }

      internal static readonly global::Vallavan.Syntax.Parser.XorTokenAction XorTokenActionInstance = new global::Vallavan.Syntax.Parser.XorTokenAction();
    }

    [global::System.Serializable]
    internal sealed class MemberReferencePropertyAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal MemberReferencePropertyAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // The index passed to TokenPosition.Of selects which right-hand-side symbol the position
        // describes. Here that is the first symbol, the same one whose text becomes the name.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_MEMBERREFERENCE", parseState));
      }

      internal static readonly global::Vallavan.Syntax.Parser.MemberReferencePropertyAction MemberReferencePropertyActionInstance = new global::Vallavan.Syntax.Parser.MemberReferencePropertyAction();
    }

    [global::System.Serializable]
    internal sealed class SystemTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal SystemTokenAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // Example: if the first symbol is a T_SYSTEM token whose value is the string "S", the
        // result is an Identifier with text Intern("S") and a position from TokenPosition.Of(1,
        // "T_SYSTEM", parseState).
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_SYSTEM", parseState));
      }

      /// <summary>
      /// The first reference to SystemTokenActionInstance triggers the one-time creation of this
      /// object. The field is never reassigned, so every holder of the reference sees the same
      /// function.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.SystemTokenAction SystemTokenActionInstance = new global::Vallavan.Syntax.Parser.SystemTokenAction();
    }

    [global::System.Serializable]
    internal sealed class LabelOrEnumLiteralPropertyAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal LabelOrEnumLiteralPropertyAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // A null symbol value passes the cast and reaches Intern as null. What happens after that
        // depends on Typex_String.Intern, not on this action.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_LABELORENUMLITERAL", parseState));
      }

      internal static readonly global::Vallavan.Syntax.Parser.LabelOrEnumLiteralPropertyAction LabelOrEnumLiteralPropertyActionInstance = new global::Vallavan.Syntax.Parser.LabelOrEnumLiteralPropertyAction();
    }

    [global::System.Serializable]
    internal sealed class TextConstTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal TextConstTokenAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // The token's text is not checked here. Whatever string symbol 1 holds is interned and
        // used as the name.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_TEXTCONST", parseState));
      }

      internal static readonly global::Vallavan.Syntax.Parser.TextConstTokenAction TextConstTokenActionInstance = new global::Vallavan.Syntax.Parser.TextConstTokenAction();
    }

    /// <summary>
    /// This is one of the T_PROPERTYTYPE_ tags, and it is handled exactly like the plain tags such
    /// as T_TABLE. The code makes no distinction between the two groups beyond the tag string.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ObjectReferencePropertyAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ObjectReferencePropertyAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_OBJECTREFERENCE", parseState));
      }

      internal static readonly global::Vallavan.Syntax.Parser.ObjectReferencePropertyAction ObjectReferencePropertyActionInstance = new global::Vallavan.Syntax.Parser.ObjectReferencePropertyAction();
    }

    [global::System.Serializable]
    internal sealed class DotNetTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal DotNetTokenAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // Overrides FSharpFunc.Invoke, the method that runs when an F# caller applies this value
        // to a parse state. Here it yields an Identifier whose position is requested with the tag
        // T_DOTNET.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_DOTNET", parseState));
      }

      internal static readonly global::Vallavan.Syntax.Parser.DotNetTokenAction DotNetTokenActionInstance = new global::Vallavan.Syntax.Parser.DotNetTokenAction();
    }

    [global::System.Serializable]
    internal sealed class MoveBeforeTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal MoveBeforeTokenAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // The class is sealed and its only constructor is internal, so behaviour for T_MOVEBEFORE
        // can be changed only by editing this Invoke, not by deriving from it.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_MOVEBEFORE", parseState));
      }

      internal static readonly global::Vallavan.Syntax.Parser.MoveBeforeTokenAction MoveBeforeTokenActionInstance = new global::Vallavan.Syntax.Parser.MoveBeforeTokenAction();
    }

    [global::System.Serializable]
    internal sealed class FieldsTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal FieldsTokenAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // Each call allocates a new Identifier. The class caches nothing from earlier reductions.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_FIELDS", parseState));
      }

      internal static readonly global::Vallavan.Syntax.Parser.FieldsTokenAction FieldsTokenActionInstance = new global::Vallavan.Syntax.Parser.FieldsTokenAction();
    }

    [global::System.Serializable]
    internal sealed class SumTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal SumTokenAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // Works only while symbol 1 carries a string value. If that value's type changed, this
        // cast would fail with InvalidCastException at parse time, not at compile time.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_SUM", parseState));
      }

      internal static readonly global::Vallavan.Syntax.Parser.SumTokenAction SumTokenActionInstance = new global::Vallavan.Syntax.Parser.SumTokenAction();
    }

    [global::System.Serializable]
    internal sealed class TestRequestPageTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal TestRequestPageTokenAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // Follows the same first-symbol rule: the text and the position both come from index 1,
        // with T_TESTREQUESTPAGE as the tag.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_TESTREQUESTPAGE", parseState));
      }

      internal static readonly global::Vallavan.Syntax.Parser.TestRequestPageTokenAction TestRequestPageTokenActionInstance = new global::Vallavan.Syntax.Parser.TestRequestPageTokenAction();
    }

    [global::System.Serializable]
    internal sealed class SystemPartTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal SystemPartTokenAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // Example: symbol 1 holding "P" gives new Identifier(Intern("P"), TokenPosition.Of(1,
        // "T_SYSTEMPART", parseState)). The tag differs from the T_SYSTEM used by
        // SystemTokenAction, so the two tokens reach TokenPosition.Of with different tags.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_SYSTEMPART", parseState));
      }

      internal static readonly global::Vallavan.Syntax.Parser.SystemPartTokenAction SystemPartTokenActionInstance = new global::Vallavan.Syntax.Parser.SystemPartTokenAction();
    }

    [global::System.Serializable]
    internal sealed class PermissionPropertyAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal PermissionPropertyAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // Passes T_PROPERTYTYPE_PERMISSION as the tag. Otherwise it matches
        // PermissionSetExtensionTokenAction below, which passes T_PERMISSIONSETEXTENSION.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_PERMISSION", parseState));
      }

      internal static readonly global::Vallavan.Syntax.Parser.PermissionPropertyAction PermissionPropertyActionInstance = new global::Vallavan.Syntax.Parser.PermissionPropertyAction();
    }

    [global::System.Serializable]
    internal sealed class PermissionSetExtensionTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal PermissionSetExtensionTokenAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_PERMISSIONSETEXTENSION", parseState));
      }

      /// <summary>
      /// Internal static readonly: visible to the rest of the assembly and fixed once the type is
      /// initialized.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.PermissionSetExtensionTokenAction PermissionSetExtensionTokenActionInstance = new global::Vallavan.Syntax.Parser.PermissionSetExtensionTokenAction();
    }

    [global::System.Serializable]
    internal sealed class ConstTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ConstTokenAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // T_CONST and T_TEXTCONST, which is handled by TextConstTokenAction above, are separate
        // tags. Each action passes only its own, so each reduction hands TokenPosition.Of the tag
        // of its own token.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_CONST", parseState));
      }

      internal static readonly global::Vallavan.Syntax.Parser.ConstTokenAction ConstTokenActionInstance = new global::Vallavan.Syntax.Parser.ConstTokenAction();
    }

    [global::System.Serializable]
    internal sealed class TextAttributeTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal TextAttributeTokenAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // Any exception from GetInput, the cast, Intern or TokenPosition.Of propagates out of
        // Invoke unchanged, because this action catches nothing.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_TEXTATTRIBUTE", parseState));
      }

      internal static readonly global::Vallavan.Syntax.Parser.TextAttributeTokenAction TextAttributeTokenActionInstance = new global::Vallavan.Syntax.Parser.TextAttributeTokenAction();
    }

    [global::System.Serializable]
    internal sealed class ViewsTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ViewsTokenAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // Returns a new node rather than the symbol's raw string, so the result for T_VIEWS is an
        // Identifier, not a string.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_VIEWS", parseState));
      }

      internal static readonly global::Vallavan.Syntax.Parser.ViewsTokenAction ViewsTokenActionInstance = new global::Vallavan.Syntax.Parser.ViewsTokenAction();
    }

    [global::System.Serializable]
    internal sealed class MoveFirstTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal MoveFirstTokenAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // Pairs with MoveBeforeTokenAction: the two differ only in the tag, T_MOVEFIRST here and
        // T_MOVEBEFORE there.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_MOVEFIRST", parseState));
      }

      internal static readonly global::Vallavan.Syntax.Parser.MoveFirstTokenAction MoveFirstTokenActionInstance = new global::Vallavan.Syntax.Parser.MoveFirstTokenAction();
    }

    [global::System.Serializable]
    internal sealed class WhileTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal WhileTokenAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // The parse state is only read: it is handed to GetInput and TokenPosition.Of, and this
        // class stores no reference to it after the call.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_WHILE", parseState));
      }

      internal static readonly global::Vallavan.Syntax.Parser.WhileTokenAction WhileTokenActionInstance = new global::Vallavan.Syntax.Parser.WhileTokenAction();
    }

    [global::System.Serializable]
    internal sealed class ImplementsTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ImplementsTokenAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // Trace for a rule starting with T_IMPLEMENTS: GetInput(1) returns an object, and the cast
        // to string unboxes nothing because string is a reference type. Intern therefore receives
        // the same string reference the parse state held.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_IMPLEMENTS", parseState));
      }

      internal static readonly global::Vallavan.Syntax.Parser.ImplementsTokenAction ImplementsTokenActionInstance = new global::Vallavan.Syntax.Parser.ImplementsTokenAction();
    }

    [global::System.Serializable]
    internal sealed class RepeaterTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal RepeaterTokenAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // The tag T_REPEATER goes only into the position call. The name text comes from the
        // symbol's own value, not from the tag.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_REPEATER", parseState));
      }

      internal static readonly global::Vallavan.Syntax.Parser.RepeaterTokenAction RepeaterTokenActionInstance = new global::Vallavan.Syntax.Parser.RepeaterTokenAction();
    }

    [global::System.Serializable]
    internal sealed class AscendingTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal AscendingTokenAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // Uses the same index 1 for both text and position. For a rule whose T_ASCENDING token is
        // the first symbol, the Identifier describes that token.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_ASCENDING", parseState));
      }

      internal static readonly global::Vallavan.Syntax.Parser.AscendingTokenAction AscendingTokenActionInstance = new global::Vallavan.Syntax.Parser.AscendingTokenAction();
    }

    [global::System.Serializable]
    internal sealed class RecordTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal RecordTokenAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // Builds the Identifier for T_RECORD. The text argument is interned first, then the
        // position is computed with index 1 and the tag.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_RECORD", parseState));
      }

      internal static readonly global::Vallavan.Syntax.Parser.RecordTokenAction RecordTokenActionInstance = new global::Vallavan.Syntax.Parser.RecordTokenAction();
    }

    [global::System.Serializable]
    internal sealed class ReportExtensionTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ReportExtensionTokenAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // T_REPORTEXTENSION is passed as a literal. Renaming the token elsewhere would leave this
        // string unchanged unless it is edited here too.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_REPORTEXTENSION", parseState));
      }

      internal static readonly global::Vallavan.Syntax.Parser.ReportExtensionTokenAction ReportExtensionTokenActionInstance = new global::Vallavan.Syntax.Parser.ReportExtensionTokenAction();
    }

    [global::System.Serializable]
    internal sealed class SystemActionTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal SystemActionTokenAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // Differs from SystemTokenAction and SystemPartTokenAction only by its tag,
        // T_SYSTEMACTION. Keeping each tag in its own class lets one shared instance serve each
        // token.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_SYSTEMACTION", parseState));
      }

      internal static readonly global::Vallavan.Syntax.Parser.SystemActionTokenAction SystemActionTokenActionInstance = new global::Vallavan.Syntax.Parser.SystemActionTokenAction();
    }

    [global::System.Serializable]
    internal sealed class TextExpressionPropertyAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal TextExpressionPropertyAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // Another T_PROPERTYTYPE_ tag handled with the same text-plus-position recipe. The
        // symbol's string value becomes the interned name.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_TEXTEXPRESSION", parseState));
      }

      internal static readonly global::Vallavan.Syntax.Parser.TextExpressionPropertyAction TextExpressionPropertyActionInstance = new global::Vallavan.Syntax.Parser.TextExpressionPropertyAction();
    }

    [global::System.Serializable]
    internal sealed class AssertErrorTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal AssertErrorTokenAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // For T_ASSERTERROR, symbol 1 supplies both the name text and, through index 1, the
        // position. Nothing else from the parse state is consulted.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_ASSERTERROR", parseState));
      }

      internal static readonly global::Vallavan.Syntax.Parser.AssertErrorTokenAction AssertErrorTokenActionInstance = new global::Vallavan.Syntax.Parser.AssertErrorTokenAction();
    }

    [global::System.Serializable]
    internal sealed class DivTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal DivTokenAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // The result is an Identifier tagged T_DIV. Whatever operator meaning the token has
        // elsewhere, this action turns it into a plain name node.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_DIV", parseState));
      }

      internal static readonly global::Vallavan.Syntax.Parser.DivTokenAction DivTokenActionInstance = new global::Vallavan.Syntax.Parser.DivTokenAction();
    }

    [global::System.Serializable]
    internal sealed class ForTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ForTokenAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // Reads symbol 1, interns its string and attaches a position computed with the tag T_FOR.
        // The cast fails with InvalidCastException if the value is not a string.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_FOR", parseState));
      }

      internal static readonly global::Vallavan.Syntax.Parser.ForTokenAction ForTokenActionInstance = new global::Vallavan.Syntax.Parser.ForTokenAction();
    }

    [global::System.Serializable]
    internal sealed class ThenTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ThenTokenAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // Identical in shape to ElseTokenAction at the top. Only the tag, T_THEN here, tells the
        // two apart.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_THEN", parseState));
      }

      internal static readonly global::Vallavan.Syntax.Parser.ThenTokenAction ThenTokenActionInstance = new global::Vallavan.Syntax.Parser.ThenTokenAction();
    }

    [global::System.Serializable]
    internal sealed class ModifyTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ModifyTokenAction()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // Builds a fresh Identifier from symbol 1 and the tag T_MODIFY, and returns it as object
        // for the caller to cast back.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern((string)parseState.GetInput(1)), global::ParserHelper.TokenPosition.Of(1, "T_MODIFY", parseState));
      }

      internal static readonly global::Vallavan.Syntax.Parser.ModifyTokenAction ModifyTokenActionInstance = new global::Vallavan.Syntax.Parser.ModifyTokenAction();
    }

    [global::System.Serializable]
    internal sealed partial class CountTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      /// <summary>
      /// Internal constructor marked DebuggerNonUserCode like the others. CountTokenAction is
      /// sealed and partial and derives from the same FSharpFunc&lt;IParseState, object&gt; base.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal CountTokenAction()
      {
      }
    }
  }
}
