/*
 * Turns the text of a single grammar symbol into an Identifier syntax node while parsing. Each
 * nested class is an FSharpFunc from IParseState to object. Its Invoke reads the value of
 * right-hand-side symbol 1 of the rule being reduced as a string and passes it through
 * Typex_String.Intern. It pairs that with a position from ParserHelper.TokenPosition.Of, which
 * receives the same index 1 and a token name literal, and returns the Identifier boxed as object.
 * The fully shown action classes differ only in that literal. None of them has instance fields, so
 * each exposes one shared Instance and nothing carries over between calls.
 */
namespace Vallavan.Syntax
{
  public static partial class Parser
  {
    /// <summary>
    /// Marked serializable alongside its FSharpFunc base; since the class declares no instance
    /// fields, there is no per-object data for a serializer to record.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CommaSeparatedFieldsAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      /// <summary>
      /// Empty constructor that only chains to the FSharpFunc base; the attribute tells debuggers
      /// to treat it as non-user code and step over it. Callers use the static Instance field
      /// rather than constructing new objects.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal CommaSeparatedFieldsAction() : base()
      {
      }

      /// <summary>
      /// Runs against the parse state of a reduction. IParseState.GetInput is 1-based, so index 1
      /// means the first symbol on the rule's right-hand side. The return type is object, so
      /// whoever consumes the value has to cast it back to Identifier.
      /// </summary>
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // The explicit cast throws InvalidCastException if symbol 1 carries anything other than a
        // string, for example if the rule is reordered so a non-terminal comes first. A null value
        // passes the cast unchanged and reaches Intern as null.
        string item = (string)parseState.GetInput(1);
        // Index 1 goes to both GetInput and TokenPosition.Of, so the text and the position
        // describe the same symbol; if the symbol moves within the rule, change both numbers
        // together. The literal "T_PROPERTYTYPE_COMMASEPARATEDFIELDS" is the only thing that
        // distinguishes this action from its siblings.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_COMMASEPARATEDFIELDS", parseState));
      }

      /// <summary>
      /// Static readonly singleton, created once during type initialization. Invoke neither reads
      /// nor writes fields, so this single object can serve every reduction that uses this action.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.CommaSeparatedFieldsAction Instance = new global::Vallavan.Syntax.Parser.CommaSeparatedFieldsAction();
    }

    /// <summary>
    /// Identical in shape to CommaSeparatedFieldsAction; only the token name passed to
    /// TokenPosition.Of differs.
    /// </summary>
    [global::System.Serializable]
    internal sealed class OfAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal OfAction() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // Worked trace: if symbol 1 holds string s, the method returns new Identifier(Intern(s),
        // TokenPosition.Of(1, "T_OF", parseState)). A non-string value makes this cast throw
        // before any Identifier is built.
        string item = (string)parseState.GetInput(1);
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_OF", parseState));
      }

      /// <summary>
      /// One shared object; because the class has no fields, no per-call state needs resetting
      /// between uses.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.OfAction Instance = new global::Vallavan.Syntax.Parser.OfAction();
    }

    /// <summary>
    /// Another single-symbol identifier action; the token label is "T_ADDBEFORE".
    /// </summary>
    [global::System.Serializable]
    internal sealed class AddBeforeAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal AddBeforeAction() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // Reads the text before building the position, but neither call depends on the other's
        // result, so their order carries no meaning beyond evaluation.
        string item = (string)parseState.GetInput(1);
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_ADDBEFORE", parseState));
      }

      /// <summary>
      /// Singleton handed out wherever this reduction is needed.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.AddBeforeAction Instance = new global::Vallavan.Syntax.Parser.AddBeforeAction();
    }

    /// <summary>
    /// Same pattern, labelled "T_MAX".
    /// </summary>
    [global::System.Serializable]
    internal sealed class MaxAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal MaxAction() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string)parseState.GetInput(1);
        // The Identifier takes the interned text, not the raw value from the parse state.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_MAX", parseState));
      }

      /// <summary>
      /// Created when the type initializes; readonly, so the reference cannot be swapped later.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.MaxAction Instance = new global::Vallavan.Syntax.Parser.MaxAction();
    }

    /// <summary>
    /// Same pattern, labelled "T_PAGECUSTOMIZATION".
    /// </summary>
    [global::System.Serializable]
    internal sealed class PageCustomizationAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal PageCustomizationAction() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string)parseState.GetInput(1);
        // If the rule feeding this action ever has its token somewhere other than position 1, both
        // occurrences of index 1 on these two lines must change together.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_PAGECUSTOMIZATION", parseState));
      }

      /// <summary>
      /// Shared, field-free singleton.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.PageCustomizationAction Instance = new global::Vallavan.Syntax.Parser.PageCustomizationAction();
    }

    /// <summary>
    /// Same pattern, labelled "T_UPPERLIMIT".
    /// </summary>
    [global::System.Serializable]
    internal sealed class UpperLimitAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal UpperLimitAction() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // Cast to string with no type check; any other value type surfaces as an
        // InvalidCastException thrown out of Invoke.
        string item = (string)parseState.GetInput(1);
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_UPPERLIMIT", parseState));
      }

      /// <summary>
      /// Single instance reused for every call.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.UpperLimitAction Instance = new global::Vallavan.Syntax.Parser.UpperLimitAction();
    }

    /// <summary>
    /// Same pattern; the token name here carries the "T_PROPERTYTYPE_" prefix.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PageFieldReferenceAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal PageFieldReferenceAction() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string)parseState.GetInput(1);
        // The label "T_PROPERTYTYPE_PAGEFIELDREFERENCE" is passed to TokenPosition.Of as-is; this
        // class adds nothing else.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_PAGEFIELDREFERENCE", parseState));
      }

      /// <summary>
      /// Shared singleton with no state.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.PageFieldReferenceAction Instance = new global::Vallavan.Syntax.Parser.PageFieldReferenceAction();
    }

    /// <summary>
    /// Same pattern, labelled "T_CUSTOMIZES".
    /// </summary>
    [global::System.Serializable]
    internal sealed class CustomizesAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal CustomizesAction() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string)parseState.GetInput(1);
        // Builds exactly one Identifier per call; nothing is cached between reductions.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_CUSTOMIZES", parseState));
      }

      /// <summary>
      /// Static readonly instance used in place of new objects.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.CustomizesAction Instance = new global::Vallavan.Syntax.Parser.CustomizesAction();
    }

    /// <summary>
    /// Same pattern, labelled "T_REPORT".
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReportAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ReportAction() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string)parseState.GetInput(1);
        // Text comes from GetInput(1) and the position from index 1, so both refer to the same
        // symbol of the reduced rule.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_REPORT", parseState));
      }

      /// <summary>
      /// Single shared action object.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.ReportAction Instance = new global::Vallavan.Syntax.Parser.ReportAction();
    }

    /// <summary>
    /// Same pattern; the class name carries a "Keyword" suffix, and its label is "T_ACTION".
    /// </summary>
    [global::System.Serializable]
    internal sealed class ActionKeywordAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ActionKeywordAction() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string)parseState.GetInput(1);
        // Returns the Identifier boxed as object, as the FSharpFunc<IParseState, object> signature
        // requires.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_ACTION", parseState));
      }

      /// <summary>
      /// Field-free singleton.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.ActionKeywordAction Instance = new global::Vallavan.Syntax.Parser.ActionKeywordAction();
    }

    /// <summary>
    /// Same pattern, labelled "T_RENDERING".
    /// </summary>
    [global::System.Serializable]
    internal sealed class RenderingAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal RenderingAction() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string)parseState.GetInput(1);
        // Only the label string differs from the neighbouring actions; editing it changes only
        // what TokenPosition.Of receives.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_RENDERING", parseState));
      }

      /// <summary>
      /// Created once at type initialization.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.RenderingAction Instance = new global::Vallavan.Syntax.Parser.RenderingAction();
    }

    /// <summary>
    /// Same pattern with a "T_PROPERTYTYPE_" label.
    /// </summary>
    [global::System.Serializable]
    internal sealed class OptionValuesAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal OptionValuesAction() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string)parseState.GetInput(1);
        // Label "T_PROPERTYTYPE_OPTIONVALUES"; the text and the position again both come from
        // symbol 1.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_OPTIONVALUES", parseState));
      }

      /// <summary>
      /// Shared instance, reused for every reduction.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.OptionValuesAction Instance = new global::Vallavan.Syntax.Parser.OptionValuesAction();
    }

    /// <summary>
    /// Same pattern, labelled "T_ELSE".
    /// </summary>
    [global::System.Serializable]
    internal sealed class ElseAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ElseAction() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // A null value from the parse state passes this cast and is handed to Intern unchanged.
        string item = (string)parseState.GetInput(1);
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_ELSE", parseState));
      }

      /// <summary>
      /// Single stateless instance.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.ElseAction Instance = new global::Vallavan.Syntax.Parser.ElseAction();
    }

    /// <summary>
    /// Same pattern; the trailing 2 is part of the class name, and the label is
    /// "T_PROPERTYTYPE_COMMASEPARATEDENUMLITERALS".
    /// </summary>
    [global::System.Serializable]
    internal sealed class CommaSeparatedEnumLiteralsAction2 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal CommaSeparatedEnumLiteralsAction2() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string)parseState.GetInput(1);
        // Worked trace: symbol 1 value s gives new Identifier(Intern(s), TokenPosition.Of(1,
        // "T_PROPERTYTYPE_COMMASEPARATEDENUMLITERALS", parseState)).
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_COMMASEPARATEDENUMLITERALS", parseState));
      }

      /// <summary>
      /// Static readonly singleton of this class.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.CommaSeparatedEnumLiteralsAction2 Instance = new global::Vallavan.Syntax.Parser.CommaSeparatedEnumLiteralsAction2();
    }

    /// <summary>
    /// Same pattern with a "T_PROPERTYTYPE_" label.
    /// </summary>
    [global::System.Serializable]
    internal sealed class LiteralAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal LiteralAction() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string)parseState.GetInput(1);
        // Label "T_PROPERTYTYPE_LITERAL"; otherwise identical to the other actions.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_LITERAL", parseState));
      }

      /// <summary>
      /// Shared singleton.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.LiteralAction Instance = new global::Vallavan.Syntax.Parser.LiteralAction();
    }

    /// <summary>
    /// Same pattern, labelled "T_GROUP".
    /// </summary>
    [global::System.Serializable]
    internal sealed class GroupAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal GroupAction() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string)parseState.GetInput(1);
        // The string is interned before it is stored in the Identifier.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_GROUP", parseState));
      }

      /// <summary>
      /// One instance per type, created on first use of the class.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.GroupAction Instance = new global::Vallavan.Syntax.Parser.GroupAction();
    }

    /// <summary>
    /// Same pattern, labelled "T_TYPE".
    /// </summary>
    [global::System.Serializable]
    internal sealed class TypeAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal TypeAction() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string)parseState.GetInput(1);
        // Both arguments are built fresh on each call from the current parse state; nothing is
        // reused from earlier calls.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_TYPE", parseState));
      }

      /// <summary>
      /// Stateless shared object.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.TypeAction Instance = new global::Vallavan.Syntax.Parser.TypeAction();
    }

    /// <summary>
    /// Same pattern, labelled "T_WHERE".
    /// </summary>
    [global::System.Serializable]
    internal sealed class WhereAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal WhereAction() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // Requires the value at index 1 to be a string; other types throw here.
        string item = (string)parseState.GetInput(1);
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_WHERE", parseState));
      }

      /// <summary>
      /// Singleton reused for every reduction.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.WhereAction Instance = new global::Vallavan.Syntax.Parser.WhereAction();
    }

    /// <summary>
    /// Same pattern with a "T_PROPERTYTYPE_" label.
    /// </summary>
    [global::System.Serializable]
    internal sealed class TableViewAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal TableViewAction() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string)parseState.GetInput(1);
        // Label "T_PROPERTYTYPE_TABLEVIEW" goes to TokenPosition.Of along with index 1 and the
        // parse state.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_TABLEVIEW", parseState));
      }

      /// <summary>
      /// Shared readonly instance.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.TableViewAction Instance = new global::Vallavan.Syntax.Parser.TableViewAction();
    }

    /// <summary>
    /// Same pattern, labelled "T_REQUESTPAGE".
    /// </summary>
    [global::System.Serializable]
    internal sealed class RequestPageAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal RequestPageAction() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string)parseState.GetInput(1);
        // Produces one Identifier from symbol 1's text and position.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_REQUESTPAGE", parseState));
      }

      /// <summary>
      /// Single instance for every use.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.RequestPageAction Instance = new global::Vallavan.Syntax.Parser.RequestPageAction();
    }

    /// <summary>
    /// Same pattern, labelled "T_ASSEMBLY".
    /// </summary>
    [global::System.Serializable]
    internal sealed class AssemblyAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal AssemblyAction() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string)parseState.GetInput(1);
        // Changing the index here without changing it in GetInput above would pair one symbol's
        // text with another symbol's position.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_ASSEMBLY", parseState));
      }

      /// <summary>
      /// Field-free singleton.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.AssemblyAction Instance = new global::Vallavan.Syntax.Parser.AssemblyAction();
    }

    /// <summary>
    /// Same pattern, labelled "T_ARRAY".
    /// </summary>
    [global::System.Serializable]
    internal sealed class ArrayAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ArrayAction() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string)parseState.GetInput(1);
        // Result is boxed as object for the FSharpFunc return type.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_ARRAY", parseState));
      }

      /// <summary>
      /// Created once; readonly reference.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.ArrayAction Instance = new global::Vallavan.Syntax.Parser.ArrayAction();
    }

    /// <summary>
    /// Same pattern, labelled "T_TABLE".
    /// </summary>
    [global::System.Serializable]
    internal sealed class TableAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal TableAction() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string)parseState.GetInput(1);
        // Same two-step construction as the siblings: intern the text, then attach the position
        // for symbol 1.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_TABLE", parseState));
      }

      /// <summary>
      /// Shared stateless instance.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.TableAction Instance = new global::Vallavan.Syntax.Parser.TableAction();
    }

    /// <summary>
    /// Same pattern, labelled "T_XOR".
    /// </summary>
    [global::System.Serializable]
    internal sealed class XorAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal XorAction() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string)parseState.GetInput(1);
        // Worked trace: symbol 1 value s gives new Identifier(Intern(s), TokenPosition.Of(1,
        // "T_XOR", parseState)).
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_XOR", parseState));
      }

      /// <summary>
      /// Singleton.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.XorAction Instance = new global::Vallavan.Syntax.Parser.XorAction();
    }

    /// <summary>
    /// Same pattern with a "T_PROPERTYTYPE_" label.
    /// </summary>
    [global::System.Serializable]
    internal sealed class MemberReferenceAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal MemberReferenceAction() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string)parseState.GetInput(1);
        // Label "T_PROPERTYTYPE_MEMBERREFERENCE"; the text and the position come from the same
        // index.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_MEMBERREFERENCE", parseState));
      }

      /// <summary>
      /// One shared instance.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.MemberReferenceAction Instance = new global::Vallavan.Syntax.Parser.MemberReferenceAction();
    }

    /// <summary>
    /// Same pattern, labelled "T_SYSTEM".
    /// </summary>
    [global::System.Serializable]
    internal sealed class SystemAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal SystemAction() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // Casting throws if the rule places a non-string value at position 1.
        string item = (string)parseState.GetInput(1);
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_SYSTEM", parseState));
      }

      /// <summary>
      /// Stateless singleton.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.SystemAction Instance = new global::Vallavan.Syntax.Parser.SystemAction();
    }

    /// <summary>
    /// Same pattern, labelled "T_PROCEDURE".
    /// </summary>
    [global::System.Serializable]
    internal sealed class ProcedureAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ProcedureAction() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string)parseState.GetInput(1);
        // Builds a new Identifier on each call; only the label literal is specific to this class.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_PROCEDURE", parseState));
      }

      /// <summary>
      /// Shared readonly instance.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.ProcedureAction Instance = new global::Vallavan.Syntax.Parser.ProcedureAction();
    }

    /// <summary>
    /// Same pattern with a "T_PROPERTYTYPE_" label.
    /// </summary>
    [global::System.Serializable]
    internal sealed class LabelOrEnumLiteralAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal LabelOrEnumLiteralAction() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string)parseState.GetInput(1);
        // Label "T_PROPERTYTYPE_LABELORENUMLITERAL" passed as-is to TokenPosition.Of.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_LABELORENUMLITERAL", parseState));
      }

      /// <summary>
      /// Singleton reused across reductions.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.LabelOrEnumLiteralAction Instance = new global::Vallavan.Syntax.Parser.LabelOrEnumLiteralAction();
    }

    /// <summary>
    /// Same pattern, labelled "T_EVENT".
    /// </summary>
    [global::System.Serializable]
    internal sealed class EventAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal EventAction() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // Symbol 1 of the reduced rule supplies the text.
        string item = (string)parseState.GetInput(1);
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_EVENT", parseState));
      }

      /// <summary>
      /// Field-free shared object.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.EventAction Instance = new global::Vallavan.Syntax.Parser.EventAction();
    }

    /// <summary>
    /// Same pattern, labelled "T_TEXTCONST".
    /// </summary>
    [global::System.Serializable]
    internal sealed class TextConstAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal TextConstAction() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string)parseState.GetInput(1);
        // The interned text and the position for index 1 together form the Identifier.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_TEXTCONST", parseState));
      }

      /// <summary>
      /// Created once at type initialization.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.TextConstAction Instance = new global::Vallavan.Syntax.Parser.TextConstAction();
    }

    /// <summary>
    /// Same pattern with a "T_PROPERTYTYPE_" label.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ObjectReferenceAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ObjectReferenceAction() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string)parseState.GetInput(1);
        // Label "T_PROPERTYTYPE_OBJECTREFERENCE"; index 1 is shared with GetInput above.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_OBJECTREFERENCE", parseState));
      }

      /// <summary>
      /// Shared singleton.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.ObjectReferenceAction Instance = new global::Vallavan.Syntax.Parser.ObjectReferenceAction();
    }

    /// <summary>
    /// Same pattern, labelled "T_DOTNET".
    /// </summary>
    [global::System.Serializable]
    internal sealed class DotNetAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal DotNetAction() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // A null value passes through here unchanged to the intern call.
        string item = (string)parseState.GetInput(1);
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_DOTNET", parseState));
      }

      /// <summary>
      /// One instance serves all calls.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.DotNetAction Instance = new global::Vallavan.Syntax.Parser.DotNetAction();
    }

    /// <summary>
    /// Same pattern, labelled "T_MOVEBEFORE".
    /// </summary>
    [global::System.Serializable]
    internal sealed class MoveBeforeAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal MoveBeforeAction() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string)parseState.GetInput(1);
        // Worked trace: symbol 1 value s gives new Identifier(Intern(s), TokenPosition.Of(1,
        // "T_MOVEBEFORE", parseState)).
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_MOVEBEFORE", parseState));
      }

      /// <summary>
      /// Stateless singleton.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.MoveBeforeAction Instance = new global::Vallavan.Syntax.Parser.MoveBeforeAction();
    }

    /// <summary>
    /// Same pattern, labelled "T_FIELDS".
    /// </summary>
    [global::System.Serializable]
    internal sealed class FieldsAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal FieldsAction() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string)parseState.GetInput(1);
        // Only the label distinguishes this from the other actions.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_FIELDS", parseState));
      }

      /// <summary>
      /// Shared readonly instance.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.FieldsAction Instance = new global::Vallavan.Syntax.Parser.FieldsAction();
    }

    /// <summary>
    /// Same pattern, labelled "T_SUM".
    /// </summary>
    [global::System.Serializable]
    internal sealed class SumAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal SumAction() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // Expects a string at index 1; throws otherwise.
        string item = (string)parseState.GetInput(1);
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_SUM", parseState));
      }

      /// <summary>
      /// Singleton.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.SumAction Instance = new global::Vallavan.Syntax.Parser.SumAction();
    }

    /// <summary>
    /// Same pattern, labelled "T_TESTREQUESTPAGE".
    /// </summary>
    [global::System.Serializable]
    internal sealed class TestRequestPageAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal TestRequestPageAction() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string)parseState.GetInput(1);
        // Text and position again come from the same symbol, index 1.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_TESTREQUESTPAGE", parseState));
      }

      /// <summary>
      /// Shared object created once.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.TestRequestPageAction Instance = new global::Vallavan.Syntax.Parser.TestRequestPageAction();
    }

    /// <summary>
    /// Same pattern, labelled "T_SYSTEMPART".
    /// </summary>
    [global::System.Serializable]
    internal sealed class SystemPartAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal SystemPartAction() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string)parseState.GetInput(1);
        // Returns a newly built Identifier boxed as object.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_SYSTEMPART", parseState));
      }

      /// <summary>
      /// Stateless shared instance.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.SystemPartAction Instance = new global::Vallavan.Syntax.Parser.SystemPartAction();
    }

    /// <summary>
    /// Same pattern with a "T_PROPERTYTYPE_" label.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PermissionAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal PermissionAction() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string)parseState.GetInput(1);
        // Label "T_PROPERTYTYPE_PERMISSION" passed to TokenPosition.Of.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_PERMISSION", parseState));
      }

      /// <summary>
      /// Singleton reused for every reduction.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.PermissionAction Instance = new global::Vallavan.Syntax.Parser.PermissionAction();
    }

    /// <summary>
    /// Same pattern, labelled "T_PERMISSIONSETEXTENSION".
    /// </summary>
    [global::System.Serializable]
    internal sealed class PermissionSetExtensionAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal PermissionSetExtensionAction() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string)parseState.GetInput(1);
        // The interned text comes first in the Identifier constructor, followed by the position.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_PERMISSIONSETEXTENSION", parseState));
      }

      /// <summary>
      /// One shared instance.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.PermissionSetExtensionAction Instance = new global::Vallavan.Syntax.Parser.PermissionSetExtensionAction();
    }

    /// <summary>
    /// Same pattern, labelled "T_CONST".
    /// </summary>
    [global::System.Serializable]
    internal sealed class ConstAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ConstAction() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string)parseState.GetInput(1);
        // Worked trace: symbol 1 value s gives new Identifier(Intern(s), TokenPosition.Of(1,
        // "T_CONST", parseState)).
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_CONST", parseState));
      }

      /// <summary>
      /// Field-free singleton.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.ConstAction Instance = new global::Vallavan.Syntax.Parser.ConstAction();
    }

    /// <summary>
    /// Same pattern, labelled "T_TEXTATTRIBUTE".
    /// </summary>
    [global::System.Serializable]
    internal sealed class TextAttributeAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal TextAttributeAction() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        string item = (string)parseState.GetInput(1);
        // Index 1 here must stay aligned with the GetInput index above.
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_TEXTATTRIBUTE", parseState));
      }

      /// <summary>
      /// Shared readonly instance.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.TextAttributeAction Instance = new global::Vallavan.Syntax.Parser.TextAttributeAction();
    }

    /// <summary>
    /// Same pattern, labelled "T_VIEWS".
    /// </summary>
    [global::System.Serializable]
    internal sealed class ViewsAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ViewsAction() : base()
      {
      }

      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
      {
        // Non-string values at index 1 make this cast throw.
        string item = (string)parseState.GetInput(1);
        return new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(item), global::ParserHelper.TokenPosition.Of(1, "T_VIEWS", parseState));
      }

      /// <summary>
      /// Singleton created at type initialization.
      /// </summary>
      internal static readonly global::Vallavan.Syntax.Parser.ViewsAction Instance = new global::Vallavan.Syntax.Parser.ViewsAction();
    }

    [global::System.Serializable]
    internal sealed partial class EmptyParseAction2 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
      /// <summary>
      /// This partial declaration supplies only an empty, debugger-hidden constructor that chains
      /// to the FSharpFunc base; the class's other members are declared in a different part of the
      /// partial type.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal EmptyParseAction2() : base()
      {
      }
    }
  }
}
