/*
 * Turns the text of a matched token, such as T_IF or T_END, into an Identifier node, giving each
 * token kind its own small action class. Every class here is a stateless F# function value. Its
 * Invoke reads the first right-hand-side symbol's string from the FsYacc parse state and passes it
 * through Intern. It pairs the result with a TokenPosition built from the same index 1 and a fixed
 * token tag. Each class except DefaultParseAction exposes one shared static instance for the
 * parser to call. The classes share no state and can run in any order, provided the reduced rule's
 * first symbol carries a string.
 */
using Microsoft.FSharp.Core;
using FSharp.Text.Parsing;
using static Vallavan.Basis.Typex_String;

namespace Vallavan.Syntax
{
  public static partial class Parser {
    /// <summary>
    /// Reduction action for the T_DATAITEM case. Deriving from FSharpFunc&lt;IParseState,
    /// object&gt; lets it be stored and applied as an F# function value that takes the parse state
    /// and returns the semantic value boxed as object, the shape an FsYacc reduction action uses.
    /// </summary>
    [global::System.Serializable]internal sealed class DataItemAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      /// <summary>
      /// The debugger attribute makes a debugger step over this empty constructor. Being internal,
      /// the constructor can only be called from inside this assembly, for example by the
      /// DataItemInstance initializer below.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal DataItemAction(){}
      /// <summary>
      /// Runs when the parser reduces a rule bound to this action. It reads no field, so the
      /// returned node depends only on parseState.
      /// </summary>
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // GetInput(1) returns the semantic value of the first symbol on the rule's right-hand
        // side, typed as object. The cast to string throws InvalidCastException if that value is
        // some other type, and lets null through unchanged.
        string source = (string)(object)parseState.GetInput(1);
        // Intern(source) becomes the first constructor argument. TokenPosition.Of gets the same
        // index 1 that GetInput used, plus the tag T_DATAITEM. If the rule's symbol order changes,
        // both indices must change together.
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_DATAITEM", parseState));
      }
      /// <summary>
      /// One shared instance, created when the class is first initialized. Because the class has no
      /// instance fields, reusing it across reductions and across parses carries nothing from one
      /// call to the next.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.DataItemAction DataItemInstance = new global::Vallavan.Syntax.Parser.DataItemAction();
    }
    /// <summary>
    /// Follows the same steps as DataItemAction, but the position is tagged T_REPEAT.
    /// </summary>
    [global::System.Serializable]internal sealed class RepeatAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal RepeatAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // Index 1 is one-based, counting the rule's right-hand-side symbols from the left. Here
        // that symbol must carry a string value, or the cast fails.
        string source = (string)(object)parseState.GetInput(1);
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_REPEAT", parseState));
      }
      /// <summary>
      /// Shared instance to wire into the parser wherever a T_REPEAT token is reduced to an
      /// Identifier.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.RepeatAction RepeatInstance = new global::Vallavan.Syntax.Parser.RepeatAction();
    }
    /// <summary>
    /// Action that builds an Identifier tagged T_AND from the first symbol's text.
    /// </summary>
    [global::System.Serializable]internal sealed class AndAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal AndAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string source = (string)(object)parseState.GetInput(1);
        // Only the tag argument differs from the neighbouring actions. The Identifier built here
        // is otherwise indistinguishable from one built for any other token.
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_AND", parseState));
      }
      internal static readonly global::Vallavan.Syntax.Parser.AndAction AndInstance = new global::Vallavan.Syntax.Parser.AndAction();
    }
    /// <summary>
    /// Action that builds an Identifier tagged T_DESCENDING from the first symbol's text.
    /// </summary>
    [global::System.Serializable]internal sealed class DescendingAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal DescendingAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string source = (string)(object)parseState.GetInput(1);
        // The Identifier is boxed as object on return, matching the object result type that
        // FSharpFunc<IParseState, object> requires.
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_DESCENDING", parseState));
      }
      internal static readonly global::Vallavan.Syntax.Parser.DescendingAction DescendingInstance = new global::Vallavan.Syntax.Parser.DescendingAction();
    }
    /// <summary>
    /// Action that builds an Identifier tagged T_END.
    /// </summary>
    [global::System.Serializable]internal sealed class EndAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal EndAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // The value read here is whatever the lexer attached to the token; no trimming or case
        // change happens in this method before Intern.
        string source = (string)(object)parseState.GetInput(1);
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_END", parseState));
      }
      internal static readonly global::Vallavan.Syntax.Parser.EndAction EndInstance = new global::Vallavan.Syntax.Parser.EndAction();
    }
    /// <summary>
    /// Action that builds an Identifier tagged T_DOWNTO.
    /// </summary>
    [global::System.Serializable]internal sealed class DownToAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal DownToAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string source = (string)(object)parseState.GetInput(1);
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_DOWNTO", parseState));
      }
      /// <summary>
      /// Static readonly, so the reference cannot be reassigned after type initialization.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.DownToAction DownToInstance = new global::Vallavan.Syntax.Parser.DownToAction();
    }
    /// <summary>
    /// Action that builds an Identifier tagged T_ADD.
    /// </summary>
    [global::System.Serializable]internal sealed class AddAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal AddAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string source = (string)(object)parseState.GetInput(1);
        // A fresh Identifier is allocated on every call; only the action object itself is shared.
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_ADD", parseState));
      }
      internal static readonly global::Vallavan.Syntax.Parser.AddAction AddInstance = new global::Vallavan.Syntax.Parser.AddAction();
    }
    /// <summary>
    /// Action that builds an Identifier tagged T_KEY.
    /// </summary>
    [global::System.Serializable]internal sealed class KeyAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal KeyAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string source = (string)(object)parseState.GetInput(1);
        // The tag string is passed as a literal, so a spelling change here changes only what
        // TokenPosition.Of receives, not which rule calls this action.
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_KEY", parseState));
      }
      internal static readonly global::Vallavan.Syntax.Parser.KeyAction KeyInstance = new global::Vallavan.Syntax.Parser.KeyAction();
    }
    /// <summary>
    /// Action that builds an Identifier tagged T_INTERNAL.
    /// </summary>
    [global::System.Serializable]internal sealed class InternalAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal InternalAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // A null token value reaches Intern as null, since the cast does not reject it.
        string source = (string)(object)parseState.GetInput(1);
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_INTERNAL", parseState));
      }
      internal static readonly global::Vallavan.Syntax.Parser.InternalAction InternalInstance = new global::Vallavan.Syntax.Parser.InternalAction();
    }
    /// <summary>
    /// Action that builds an Identifier tagged T_LABELS, distinct from LabelAction's T_LABEL.
    /// </summary>
    [global::System.Serializable]internal sealed class LabelsAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal LabelsAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string source = (string)(object)parseState.GetInput(1);
        // Uses the plural tag T_LABELS; LabelAction further down passes T_LABEL instead.
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_LABELS", parseState));
      }
      internal static readonly global::Vallavan.Syntax.Parser.LabelsAction LabelsInstance = new global::Vallavan.Syntax.Parser.LabelsAction();
    }
    /// <summary>
    /// Action that builds an Identifier tagged T_USING.
    /// </summary>
    [global::System.Serializable]internal sealed class UsingAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal UsingAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string source = (string)(object)parseState.GetInput(1);
        // Text and tag both come from the first right-hand-side symbol; no later symbol of the
        // rule is read.
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_USING", parseState));
      }
      internal static readonly global::Vallavan.Syntax.Parser.UsingAction UsingInstance = new global::Vallavan.Syntax.Parser.UsingAction();
    }
    /// <summary>
    /// Action that builds an Identifier tagged T_AS.
    /// </summary>
    [global::System.Serializable]internal sealed class AsAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal AsAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string source = (string)(object)parseState.GetInput(1);
        // Returns an Identifier for the short token text, with the tag T_AS recorded through
        // TokenPosition.Of.
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_AS", parseState));
      }
      internal static readonly global::Vallavan.Syntax.Parser.AsAction AsInstance = new global::Vallavan.Syntax.Parser.AsAction();
    }
    /// <summary>
    /// Action that builds an Identifier tagged T_IN.
    /// </summary>
    [global::System.Serializable]internal sealed class InAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal InAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string source = (string)(object)parseState.GetInput(1);
        // Same body as AsAction apart from the tag T_IN.
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_IN", parseState));
      }
      internal static readonly global::Vallavan.Syntax.Parser.InAction InInstance = new global::Vallavan.Syntax.Parser.InAction();
    }
    /// <summary>
    /// Action that builds an Identifier tagged T_TEXTELEMENT.
    /// </summary>
    [global::System.Serializable]internal sealed class TextElementAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal TextElementAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string source = (string)(object)parseState.GetInput(1);
        // The position argument is computed after Intern returns, because C# evaluates constructor
        // arguments left to right.
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_TEXTELEMENT", parseState));
      }
      internal static readonly global::Vallavan.Syntax.Parser.TextElementAction TextElementInstance = new global::Vallavan.Syntax.Parser.TextElementAction();
    }
    /// <summary>
    /// Action that builds an Identifier tagged T_PROPERTYTYPE_LABEL.
    /// </summary>
    [global::System.Serializable]internal sealed class PropertyTypeLabelAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal PropertyTypeLabelAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string source = (string)(object)parseState.GetInput(1);
        // The tag carries a PROPERTYTYPE_ prefix, like several later actions in this class group.
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_LABEL", parseState));
      }
      internal static readonly global::Vallavan.Syntax.Parser.PropertyTypeLabelAction PropertyTypeLabelInstance = new global::Vallavan.Syntax.Parser.PropertyTypeLabelAction();
    }
    /// <summary>
    /// Action that builds an Identifier tagged T_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION.
    /// </summary>
    [global::System.Serializable]internal sealed class PropertyTypeClientSideBooleanExpressionAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal PropertyTypeClientSideBooleanExpressionAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string source = (string)(object)parseState.GetInput(1);
        // The long tag is passed verbatim; any edit must keep it character for character equal to
        // what TokenPosition.Of expects.
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION", parseState));
      }
      internal static readonly global::Vallavan.Syntax.Parser.PropertyTypeClientSideBooleanExpressionAction PropertyTypeClientSideBooleanExpressionInstance = new global::Vallavan.Syntax.Parser.PropertyTypeClientSideBooleanExpressionAction();
    }
    /// <summary>
    /// Action that builds an Identifier tagged T_ADDFIRST, separate from AddAction's T_ADD.
    /// </summary>
    [global::System.Serializable]internal sealed class AddFirstAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal AddFirstAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string source = (string)(object)parseState.GetInput(1);
        // Differs from AddAction only in passing T_ADDFIRST as the tag.
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_ADDFIRST", parseState));
      }
      internal static readonly global::Vallavan.Syntax.Parser.AddFirstAction AddFirstInstance = new global::Vallavan.Syntax.Parser.AddFirstAction();
    }
    /// <summary>
    /// Action that builds an Identifier tagged T_ELEMENTS.
    /// </summary>
    [global::System.Serializable]internal sealed class ElementsAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ElementsAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string source = (string)(object)parseState.GetInput(1);
        // Reads index 1 even when the rule has more symbols; later symbols are ignored by this
        // action.
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_ELEMENTS", parseState));
      }
      internal static readonly global::Vallavan.Syntax.Parser.ElementsAction ElementsInstance = new global::Vallavan.Syntax.Parser.ElementsAction();
    }
    /// <summary>
    /// Action that builds an Identifier tagged T_QUERY.
    /// </summary>
    [global::System.Serializable]internal sealed class QueryAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal QueryAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string source = (string)(object)parseState.GetInput(1);
        // The interned text and the T_QUERY position together form the node's whole content as
        // built here.
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_QUERY", parseState));
      }
      internal static readonly global::Vallavan.Syntax.Parser.QueryAction QueryInstance = new global::Vallavan.Syntax.Parser.QueryAction();
    }
    /// <summary>
    /// Action that builds an Identifier tagged T_IF.
    /// </summary>
    [global::System.Serializable]internal sealed class IfAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal IfAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string source = (string)(object)parseState.GetInput(1);
        // An input value that is not a string, such as a boxed number, makes the cast above throw
        // before this line runs.
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_IF", parseState));
      }
      internal static readonly global::Vallavan.Syntax.Parser.IfAction IfInstance = new global::Vallavan.Syntax.Parser.IfAction();
    }
    /// <summary>
    /// Action that builds an Identifier tagged T_PROPERTYTYPE_LITERALORENUMLITERAL.
    /// </summary>
    [global::System.Serializable]internal sealed class PropertyTypeLiteralOrEnumLiteralAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal PropertyTypeLiteralOrEnumLiteralAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string source = (string)(object)parseState.GetInput(1);
        // The PROPERTYTYPE_ tag is passed straight to TokenPosition.Of, with nothing derived from
        // the token text.
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_LITERALORENUMLITERAL", parseState));
      }
      internal static readonly global::Vallavan.Syntax.Parser.PropertyTypeLiteralOrEnumLiteralAction PropertyTypeLiteralOrEnumLiteralInstance = new global::Vallavan.Syntax.Parser.PropertyTypeLiteralOrEnumLiteralAction();
    }
    /// <summary>
    /// Action that builds an Identifier tagged T_CONTROLADDIN.
    /// </summary>
    [global::System.Serializable]internal sealed class ControlAddInAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ControlAddInAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string source = (string)(object)parseState.GetInput(1);
        // Follows the same GetInput, Intern and TokenPosition.Of sequence, with the T_CONTROLADDIN
        // tag.
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_CONTROLADDIN", parseState));
      }
      internal static readonly global::Vallavan.Syntax.Parser.ControlAddInAction ControlAddInInstance = new global::Vallavan.Syntax.Parser.ControlAddInAction();
    }
    /// <summary>
    /// Action that builds an Identifier tagged T_NOT.
    /// </summary>
    [global::System.Serializable]internal sealed class NotAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal NotAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string source = (string)(object)parseState.GetInput(1);
        // Produces a name node, not a negation node; the T_NOT tag is the only trace of the token
        // kind.
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_NOT", parseState));
      }
      internal static readonly global::Vallavan.Syntax.Parser.NotAction NotInstance = new global::Vallavan.Syntax.Parser.NotAction();
    }
    /// <summary>
    /// Action that builds an Identifier tagged T_EXIST.
    /// </summary>
    [global::System.Serializable]internal sealed class ExistAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ExistAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string source = (string)(object)parseState.GetInput(1);
        // Tagged T_EXIST, which is distinct from ExitAction's T_EXIT further down.
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_EXIST", parseState));
      }
      internal static readonly global::Vallavan.Syntax.Parser.ExistAction ExistInstance = new global::Vallavan.Syntax.Parser.ExistAction();
    }
    /// <summary>
    /// Action that builds an Identifier tagged T_AREA.
    /// </summary>
    [global::System.Serializable]internal sealed class AreaAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal AreaAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string source = (string)(object)parseState.GetInput(1);
        // Uses the static Intern imported from Typex_String through the using static directive at
        // the top.
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_AREA", parseState));
      }
      internal static readonly global::Vallavan.Syntax.Parser.AreaAction AreaInstance = new global::Vallavan.Syntax.Parser.AreaAction();
    }
    /// <summary>
    /// Action that builds an Identifier tagged T_FIELDGROUPS.
    /// </summary>
    [global::System.Serializable]internal sealed class FieldGroupsAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal FieldGroupsAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string source = (string)(object)parseState.GetInput(1);
        // Distinct from FieldAction's T_FIELD and FieldAttributeAction's T_FIELDATTRIBUTE, though
        // the body is otherwise the same.
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_FIELDGROUPS", parseState));
      }
      internal static readonly global::Vallavan.Syntax.Parser.FieldGroupsAction FieldGroupsInstance = new global::Vallavan.Syntax.Parser.FieldGroupsAction();
    }
    /// <summary>
    /// Action that builds an Identifier tagged T_EXIT.
    /// </summary>
    [global::System.Serializable]internal sealed class ExitAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ExitAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string source = (string)(object)parseState.GetInput(1);
        // Same pattern as ExistAction, differing only in the T_EXIT tag.
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_EXIT", parseState));
      }
      internal static readonly global::Vallavan.Syntax.Parser.ExitAction ExitInstance = new global::Vallavan.Syntax.Parser.ExitAction();
    }
    /// <summary>
    /// Action that builds an Identifier tagged T_LABEL, the singular form.
    /// </summary>
    [global::System.Serializable]internal sealed class LabelAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal LabelAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string source = (string)(object)parseState.GetInput(1);
        // Passes T_LABEL where LabelsAction passes T_LABELS.
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_LABEL", parseState));
      }
      internal static readonly global::Vallavan.Syntax.Parser.LabelAction LabelInstance = new global::Vallavan.Syntax.Parser.LabelAction();
    }
    /// <summary>
    /// Action that builds an Identifier tagged T_MIN.
    /// </summary>
    [global::System.Serializable]internal sealed class MinAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal MinAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string source = (string)(object)parseState.GetInput(1);
        // Like the other actions, it keeps the source text as read rather than mapping it to any
        // operation.
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_MIN", parseState));
      }
      internal static readonly global::Vallavan.Syntax.Parser.MinAction MinInstance = new global::Vallavan.Syntax.Parser.MinAction();
    }
    /// <summary>
    /// Action that builds an Identifier tagged T_TO, distinct from DownToAction's T_DOWNTO.
    /// </summary>
    [global::System.Serializable]internal sealed class ToAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ToAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string source = (string)(object)parseState.GetInput(1);
        // Tag T_TO; a rule reducing a T_DOWNTO token must use DownToInstance instead to get that
        // tag.
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_TO", parseState));
      }
      internal static readonly global::Vallavan.Syntax.Parser.ToAction ToInstance = new global::Vallavan.Syntax.Parser.ToAction();
    }
    /// <summary>
    /// Action that builds an Identifier tagged T_CUEGROUP.
    /// </summary>
    [global::System.Serializable]internal sealed class CueGroupAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal CueGroupAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string source = (string)(object)parseState.GetInput(1);
        // The returned object is typed as object, so callers must cast it back to Identifier to
        // use it.
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_CUEGROUP", parseState));
      }
      internal static readonly global::Vallavan.Syntax.Parser.CueGroupAction CueGroupInstance = new global::Vallavan.Syntax.Parser.CueGroupAction();
    }
    /// <summary>
    /// Action that builds an Identifier tagged T_PROTECTED.
    /// </summary>
    [global::System.Serializable]internal sealed class ProtectedAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ProtectedAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string source = (string)(object)parseState.GetInput(1);
        // Tagged T_PROTECTED and otherwise identical to the preceding actions.
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_PROTECTED", parseState));
      }
      internal static readonly global::Vallavan.Syntax.Parser.ProtectedAction ProtectedInstance = new global::Vallavan.Syntax.Parser.ProtectedAction();
    }
    /// <summary>
    /// Action that builds an Identifier tagged T_TABLEDATA.
    /// </summary>
    [global::System.Serializable]internal sealed class TableDataAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal TableDataAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string source = (string)(object)parseState.GetInput(1);
        // Each call rereads the parse state, so the same instance gives different results for
        // different reductions.
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_TABLEDATA", parseState));
      }
      internal static readonly global::Vallavan.Syntax.Parser.TableDataAction TableDataInstance = new global::Vallavan.Syntax.Parser.TableDataAction();
    }
    /// <summary>
    /// Action that builds an Identifier tagged T_FIELD.
    /// </summary>
    [global::System.Serializable]internal sealed class FieldAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal FieldAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string source = (string)(object)parseState.GetInput(1);
        // Tag T_FIELD; FieldGroupsAction and FieldAttributeAction use longer tags.
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_FIELD", parseState));
      }
      internal static readonly global::Vallavan.Syntax.Parser.FieldAction FieldInstance = new global::Vallavan.Syntax.Parser.FieldAction();
    }
    /// <summary>
    /// Action that builds an Identifier tagged T_PROPERTYTYPE_STRINGLITERAL.
    /// </summary>
    [global::System.Serializable]internal sealed class PropertyTypeStringLiteralAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal PropertyTypeStringLiteralAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string source = (string)(object)parseState.GetInput(1);
        // The token's text goes into Intern exactly as read, with no quote handling in this
        // method.
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_STRINGLITERAL", parseState));
      }
      internal static readonly global::Vallavan.Syntax.Parser.PropertyTypeStringLiteralAction PropertyTypeStringLiteralInstance = new global::Vallavan.Syntax.Parser.PropertyTypeStringLiteralAction();
    }
    /// <summary>
    /// Action that builds an Identifier tagged T_PROPERTYTYPE_IMAGE.
    /// </summary>
    [global::System.Serializable]internal sealed class PropertyTypeImageAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal PropertyTypeImageAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string source = (string)(object)parseState.GetInput(1);
        // Same GetInput(1), Intern and TokenPosition.Of sequence with the T_PROPERTYTYPE_IMAGE
        // tag.
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_IMAGE", parseState));
      }
      internal static readonly global::Vallavan.Syntax.Parser.PropertyTypeImageAction PropertyTypeImageInstance = new global::Vallavan.Syntax.Parser.PropertyTypeImageAction();
    }
    /// <summary>
    /// Action that builds an Identifier tagged T_MOD.
    /// </summary>
    [global::System.Serializable]internal sealed class ModAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ModAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string source = (string)(object)parseState.GetInput(1);
        // Yields a name node carrying the T_MOD tag rather than any arithmetic node.
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_MOD", parseState));
      }
      internal static readonly global::Vallavan.Syntax.Parser.ModAction ModInstance = new global::Vallavan.Syntax.Parser.ModAction();
    }
    /// <summary>
    /// Action that builds an Identifier tagged T_FIELDATTRIBUTE.
    /// </summary>
    [global::System.Serializable]internal sealed class FieldAttributeAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal FieldAttributeAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string source = (string)(object)parseState.GetInput(1);
        // Tag T_FIELDATTRIBUTE, distinct from the T_FIELD tag used by FieldAction.
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_FIELDATTRIBUTE", parseState));
      }
      internal static readonly global::Vallavan.Syntax.Parser.FieldAttributeAction FieldAttributeInstance = new global::Vallavan.Syntax.Parser.FieldAttributeAction();
    }
    /// <summary>
    /// Action that builds an Identifier tagged
    /// T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIEREQUALSSTRINGLIST.
    /// </summary>
    [global::System.Serializable]internal sealed class PropertyTypeCommaSeparatedIdentifierEqualsStringListAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal PropertyTypeCommaSeparatedIdentifierEqualsStringListAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string source = (string)(object)parseState.GetInput(1);
        // Only the first symbol's text is used, even though the tag's name mentions a list; any
        // list structure is not built here.
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIEREQUALSSTRINGLIST", parseState));
      }
      internal static readonly global::Vallavan.Syntax.Parser.PropertyTypeCommaSeparatedIdentifierEqualsStringListAction PropertyTypeCommaSeparatedIdentifierEqualsStringListInstance = new global::Vallavan.Syntax.Parser.PropertyTypeCommaSeparatedIdentifierEqualsStringListAction();
    }
    /// <summary>
    /// Action that builds an Identifier, passing the literal tag T_CHARTPART to TokenPosition.Of.
    /// </summary>
    [global::System.Serializable]internal sealed class CharPartAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal CharPartAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string source = (string)(object)parseState.GetInput(1);
        // The tag string is T_CHARTPART as written, which is not the same spelling as the class
        // name.
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_CHARTPART", parseState));
      }
      internal static readonly global::Vallavan.Syntax.Parser.CharPartAction CharPartInstance = new global::Vallavan.Syntax.Parser.CharPartAction();
    }
    /// <summary>
    /// Action that builds an Identifier tagged T_PROFILEEXTENSION.
    /// </summary>
    [global::System.Serializable]internal sealed class ProfileExtensionAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ProfileExtensionAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string source = (string)(object)parseState.GetInput(1);
        // Same body as the neighbouring actions, tagged T_PROFILEEXTENSION.
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_PROFILEEXTENSION", parseState));
      }
      internal static readonly global::Vallavan.Syntax.Parser.ProfileExtensionAction ProfileExtensionInstance = new global::Vallavan.Syntax.Parser.ProfileExtensionAction();
    }
    /// <summary>
    /// Action that builds an Identifier tagged T_INTERFACE.
    /// </summary>
    [global::System.Serializable]internal sealed class InterfaceAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal InterfaceAction(){}
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string source = (string)(object)parseState.GetInput(1);
        // Tagged T_INTERFACE.
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_INTERFACE", parseState));
      }
      /// <summary>
      /// Last shared instance in the group. Like the others, it is created once per application
      /// domain when the class is first initialized.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.InterfaceAction InterfaceInstance = new global::Vallavan.Syntax.Parser.InterfaceAction();
    }
    [global::System.Serializable]internal sealed partial class DefaultParseAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,global::System.Object>
    {
      /// <summary>
      /// The class is declared partial, so it may gain further members elsewhere. Here it defines
      /// only this constructor and Invoke, and no static instance field.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal DefaultParseAction(){}
      /// <summary>
      /// Builds its Identifier from the first symbol like the named actions above, but tags the
      /// position T_PROPERTYTYPE_INTEGEREXPRESSION.
      /// </summary>
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // The same cast rule applies: a non-string input throws, and null passes through to
        // Intern.
        string source = (string)(object)parseState.GetInput(1);
        // The tag T_PROPERTYTYPE_INTEGEREXPRESSION is the only detail separating this action's
        // output from the others'.
        return (object)new global::Vallavan.Syntax.Identifier(Intern(source),global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_INTEGEREXPRESSION", parseState));
      }
    }
  }
}
