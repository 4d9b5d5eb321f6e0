/*
 * Holds the semantic actions for the grammar rules of extension objects. Each class is a function
 * from the FSharp.Text.Parsing parse state to the value its rule builds: a ConcreteDataSetChange,
 * ReportColumns, a ControlChange or ActionChange tree, a concrete control or action change, or a
 * request page extension tuple. Each Invoke reads the values of the rule's right-hand-side symbols
 * with parseState.GetInput, which counts symbols from 1, and unboxes them to the types the child
 * rules returned. It then wraps them in a Vallavan.Syntax union case, sometimes through
 * ParserHelper. Results leave as object, so whatever an action returns must be exactly the type a
 * parent action unboxes for that slot. No class holds state, so each shared Instance can serve any
 * number of reductions.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax
{
public static partial class Parser
{
  /// <summary>
  /// Builds an AddDataItems data-set change that places new report data items last. The anchor
  /// identifier comes from slot 3 and the ReportDataItems from slot 6. The symbols in slots 2, 4
  /// and 5 are not read, so only their presence in the rule matters.
  /// </summary>
  [Serializable]
  internal sealed class DataItemsAddLastAction : FSharpFunc<FSharp.Text.Parsing.IParseState, System.Object>
  {
    /// <summary>
    /// The constructor is internal and takes nothing. Each instance is therefore identical, and the
    /// static Instance below is the one meant to be handed to the parser tables.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal DataItemsAddLastAction() {}
    /// <summary>
    /// Only GetInput is called on parseState, so the result depends solely on the values stacked
    /// for the current rule.
    /// </summary>
    public override System.Object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      System.String _fsypos1_1 = (System.String)parseState.GetInput(1);
      // UnboxGeneric throws if slot 3 holds some other type, so the child rule feeding this slot
      // must produce an Identifier.
      Vallavan.Syntax.Identifier _1 = (Vallavan.Syntax.Identifier)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.Identifier>(parseState.GetInput(3));
      Vallavan.Syntax.ReportDataItems _fsypos5_1 = (Vallavan.Syntax.ReportDataItems)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.ReportDataItems>(parseState.GetInput(6));
      return (Vallavan.Syntax.ConcreteDataSetChange)Vallavan.Syntax.ConcreteDataSetChange.NewAddDataItems(new ValueTuple<Vallavan.Syntax.Positioning, Vallavan.Syntax.Identifier, Vallavan.Syntax.ReportDataItems>(Vallavan.Syntax.Positioning.Last, _1, _fsypos5_1));
    }
    /// <summary>
    /// Shared singleton. Invoke keeps nothing between calls, so reusing it carries no state from
    /// one reduction to the next.
    /// </summary>
    internal static readonly DataItemsAddLastAction Instance = new DataItemsAddLastAction();
  }
  /// <summary>
  /// Mirror of DataItemsAddLastAction with Positioning.First. It reads the same slots 3 and 6 and
  /// returns the same AddDataItems case. A change to the slot numbers of one rule has to be
  /// repeated here if both rules keep the same layout.
  /// </summary>
  [Serializable]
  internal sealed class DataItemsAddFirstAction : FSharpFunc<FSharp.Text.Parsing.IParseState, System.Object>
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal DataItemsAddFirstAction() {}
    public override System.Object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      System.String _fsypos1_1 = (System.String)parseState.GetInput(1);
      Vallavan.Syntax.Identifier _2 = (Vallavan.Syntax.Identifier)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.Identifier>(parseState.GetInput(3));
      Vallavan.Syntax.ReportDataItems _fsypos5_2 = (Vallavan.Syntax.ReportDataItems)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.ReportDataItems>(parseState.GetInput(6));
      return (Vallavan.Syntax.ConcreteDataSetChange)Vallavan.Syntax.ConcreteDataSetChange.NewAddDataItems(new ValueTuple<Vallavan.Syntax.Positioning, Vallavan.Syntax.Identifier, Vallavan.Syntax.ReportDataItems>(Vallavan.Syntax.Positioning.First, _2, _fsypos5_2));
    }
    internal static readonly DataItemsAddFirstAction Instance = new DataItemsAddFirstAction();
  }
  /// <summary>
  /// Builds a Modify data-set change for the element named in slot 3. The properties in slot 6 and
  /// the triggers in slot 7 are folded into one Property value.
  /// </summary>
  [Serializable]
  internal sealed class ModifyPropertyAction : FSharpFunc<FSharp.Text.Parsing.IParseState, System.Object>
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal ModifyPropertyAction() {}
    public override System.Object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      System.String _fsypos1_1 = (System.String)parseState.GetInput(1);
      Vallavan.Syntax.Identifier _1 = (Vallavan.Syntax.Identifier)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.Identifier>(parseState.GetInput(3));
      Vallavan.Syntax.Property _fsypos5_1 = (Vallavan.Syntax.Property)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.Property>(parseState.GetInput(6));
      // Slot 7 is unboxed as a list of Trigger. Slots 6 and 7 are adjacent symbols of the rule.
      FSharpList<Vallavan.Syntax.Trigger> _critErr7 = (FSharpList<Vallavan.Syntax.Trigger>)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Trigger>>(parseState.GetInput(7));
      // ParserHelper.PropertiesAndTriggers combines the two into the single Property that Modify
      // carries, because the Modify case has no field of its own for triggers.
      Vallavan.Syntax.Property _2 = ParserHelper.PropertiesAndTriggers(_fsypos5_1, _critErr7);
      // Example: identifier X with merged property P gives Modify(X, P).
      return (Vallavan.Syntax.ConcreteDataSetChange)Vallavan.Syntax.ConcreteDataSetChange.NewModify(new ValueTuple<Vallavan.Syntax.Identifier, Vallavan.Syntax.Property>(_1, _2));
    }
    internal static readonly ModifyPropertyAction Instance = new ModifyPropertyAction();
  }
  /// <summary>
  /// Result of the empty alternative for report columns: the ReportColumnsEmpty case, built without
  /// reading any symbol.
  /// </summary>
  [Serializable]
  internal sealed class EmptyReportColumnsAction : FSharpFunc<FSharp.Text.Parsing.IParseState, System.Object>
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal EmptyReportColumnsAction() {}
    public override System.Object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      // The cast only fixes the static type; the value leaves Invoke as object like every other
      // result.
      return (Vallavan.Syntax.ReportColumns)Vallavan.Syntax.ReportColumns.ReportColumnsEmpty;
    }
    internal static readonly EmptyReportColumnsAction Instance = new EmptyReportColumnsAction();
  }
  /// <summary>
  /// Prepends one column to the columns that follow. Slot 1 is a single ReportColumn, and slot 2 is
  /// the ReportColumns value already built for the rest.
  /// </summary>
  [Serializable]
  internal sealed class ReportColumnsSequenceAction : FSharpFunc<FSharp.Text.Parsing.IParseState, System.Object>
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal ReportColumnsSequenceAction() {}
    public override System.Object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      Vallavan.Syntax.ReportColumn _1 = (Vallavan.Syntax.ReportColumn)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.ReportColumn>(parseState.GetInput(1));
      Vallavan.Syntax.ReportColumns _2 = (Vallavan.Syntax.ReportColumns)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.ReportColumns>(parseState.GetInput(2));
      // The single column is first lifted into the ReportColumn case so that both halves of the
      // sequence share the ReportColumns type. If slot 2 came from this same action and then from
      // EmptyReportColumnsAction, columns a and b give ReportColumnsSequence(ReportColumn a,
      // ReportColumnsSequence(ReportColumn b, ReportColumnsEmpty)).
      return (Vallavan.Syntax.ReportColumns)Vallavan.Syntax.ReportColumns.NewReportColumnsSequence(new ValueTuple<Vallavan.Syntax.ReportColumns, Vallavan.Syntax.ReportColumns>(Vallavan.Syntax.ReportColumns.NewReportColumn(_1), _2));
    }
    internal static readonly ReportColumnsSequenceAction Instance = new ReportColumnsSequenceAction();
  }
  /// <summary>
  /// Gives null as its rule's value and reads no symbol from the parse state.
  /// </summary>
  [Serializable]
  internal sealed class NullResultAction3 : FSharpFunc<FSharp.Text.Parsing.IParseState, System.Object>
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal NullResultAction3() {}
    public override System.Object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      return null;
    }
    internal static readonly NullResultAction3 Instance = new NullResultAction3();
  }
  /// <summary>
  /// Assembles a request page extension. The labels passed to TokenPositions.Of show that slot 1 is
  /// the T_REQUESTPAGE keyword, slot 2 the left brace and slot 7 the right brace. Between them,
  /// slot 3 holds the properties, slots 4 and 5 the optional layout and actions, and slot 6 the
  /// declarations paired with the triggers.
  /// </summary>
  [Serializable]
  internal sealed class RequestPageExtensionAction : FSharpFunc<FSharp.Text.Parsing.IParseState, System.Object>
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal RequestPageExtensionAction() {}
    public override System.Object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      // The keyword text in slot 1 is kept because it becomes the extension's name below.
      System.String _fsypos1_1 = (System.String)parseState.GetInput(1);
      Vallavan.Syntax.Property _1 = (Vallavan.Syntax.Property)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.Property>(parseState.GetInput(3));
      // Slots 4 and 5 use a plain cast instead of UnboxGeneric. F# represents None as null and a
      // C# cast of null succeeds, so an absent layout or actions block arrives here as None rather
      // than failing.
      FSharpOption<Vallavan.Syntax.PageExtensionLayout> _opt1_3 = (FSharpOption<Vallavan.Syntax.PageExtensionLayout>)(parseState.GetInput(4));
      FSharpOption<Vallavan.Syntax.PageExtensionActions> _opt1_4 = (FSharpOption<Vallavan.Syntax.PageExtensionActions>)(parseState.GetInput(5));
      // Slot 6 holds a nested pair. Its first item is a four-part tuple of a list of
      // VariableDeclarations, a ProcedureDeclaration, an EventDeclaration and an array of
      // positions. Its second item is the trigger list. Both are split out next.
      Tuple<Tuple<FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, FSharpList<Vallavan.Syntax.Trigger>> _fsypos7_2 = Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Tuple<Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Trigger>>>(parseState.GetInput(6));
      FSharpList<Trigger> _trigs2 = _fsypos7_2.Item2;
      Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>> _1_1 = _fsypos7_2.Item1;
      // The name Identifier pairs the keyword text with the position that TokenPosition.Of returns
      // for symbol 1 under the label keyword.
      Vallavan.Syntax.Identifier _name3 = new Vallavan.Syntax.Identifier(_fsypos1_1, ParserHelper.TokenPosition.Of((System.Int32)1, (System.String)"keyword", (FSharp.Text.Parsing.IParseState)parseState));
      // Collects positions for symbols 1, 2 and 7, the keyword and the two braces. Symbol 7
      // contributes only its position, never a value.
      System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> _positions3 = ParserHelper.TokenPositions.Of((System.Int32)1, (System.String)"T_REQUESTPAGE", (System.Int32)2, (System.String)"T_LCURLY", (System.Int32)7, (System.String)"T_RCURLY", (FSharp.Text.Parsing.IParseState)parseState);
      // CreateRequestPageExtension returns a six-part tuple of properties, layout option, actions
      // option, declarations tuple, name and positions. Wrapping it in Some gives a parent rule
      // that expects an option of this tuple a present value.
      return (FSharpOption<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>)FSharpOption<Tuple<Vallavan.Syntax.Property, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionLayout>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionActions>, Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, Vallavan.Syntax.Identifier, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>.Some(ParserHelper.CreateRequestPageExtension(_1, _opt1_3, _opt1_4, _1_1, _trigs2, _name3, _positions3));
    }
    internal static readonly RequestPageExtensionAction Instance = new RequestPageExtensionAction();
  }
  /// <summary>
  /// Returns null without reading any symbol. When a parent casts that value to an FSharpOption, it
  /// reads as None, just as the plain casts in RequestPageExtensionAction accept.
  /// </summary>
  [Serializable]
  internal sealed class NullOptionAction : FSharpFunc<FSharp.Text.Parsing.IParseState, System.Object>
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal NullOptionAction() {}
    public override System.Object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      return null;
    }
    internal static readonly NullOptionAction Instance = new NullOptionAction();
  }
  /// <summary>
  /// Wraps the ControlChange tree in slot 3 as a PageExtensionLayout and returns it as Some. That
  /// is the present form of the option type RequestPageExtensionAction reads at slot 4. The keyword
  /// string in slot 1 is not part of the result.
  /// </summary>
  [Serializable]
  internal sealed class PageExtensionLayoutAction : FSharpFunc<FSharp.Text.Parsing.IParseState, System.Object>
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal PageExtensionLayoutAction() {}
    public override System.Object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      System.String _fsypos1_1 = (System.String)parseState.GetInput(1);
      Vallavan.Syntax.ControlChange _1 = (Vallavan.Syntax.ControlChange)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.ControlChange>(parseState.GetInput(3));
      // Example: control change tree T gives Some(PageExtensionLayout(T)).
      Vallavan.Syntax.PageExtensionLayout _2 = (Vallavan.Syntax.PageExtensionLayout)Vallavan.Syntax.PageExtensionLayout.NewPageExtensionLayout(_1);
      return (FSharpOption<Vallavan.Syntax.PageExtensionLayout>)FSharpOption<Vallavan.Syntax.PageExtensionLayout>.Some(_2);
    }
    internal static readonly PageExtensionLayoutAction Instance = new PageExtensionLayoutAction();
  }
  /// <summary>
  /// Leaf of a control change tree: ControlChangeEmpty, built from no symbols.
  /// </summary>
  [Serializable]
  internal sealed class EmptyControlChangeAction : FSharpFunc<FSharp.Text.Parsing.IParseState, System.Object>
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal EmptyControlChangeAction() {}
    public override System.Object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      return (Vallavan.Syntax.ControlChange)Vallavan.Syntax.ControlChange.ControlChangeEmpty;
    }
    internal static readonly EmptyControlChangeAction Instance = new EmptyControlChangeAction();
  }
  /// <summary>
  /// Joins the two ControlChange values in slots 1 and 2 into a sequence node. Unlike
  /// ReportColumnsSequenceAction, both sides already have the tree type, so either side may itself
  /// be a sequence, depending on the rule.
  /// </summary>
  [Serializable]
  internal sealed class ControlChangeSequenceAction : FSharpFunc<FSharp.Text.Parsing.IParseState, System.Object>
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal ControlChangeSequenceAction() {}
    public override System.Object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      Vallavan.Syntax.ControlChange _1 = (Vallavan.Syntax.ControlChange)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.ControlChange>(parseState.GetInput(1));
      Vallavan.Syntax.ControlChange _2 = (Vallavan.Syntax.ControlChange)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.ControlChange>(parseState.GetInput(2));
      // Example: changes c1 and c2 give ControlChangeSequence(c1, c2), with the left and right
      // order exactly as the rule's slots.
      return (Vallavan.Syntax.ControlChange)Vallavan.Syntax.ControlChange.NewControlChangeSequence(new ValueTuple<Vallavan.Syntax.ControlChange, Vallavan.Syntax.ControlChange>(_1, _2));
    }
    internal static readonly ControlChangeSequenceAction Instance = new ControlChangeSequenceAction();
  }
  /// <summary>
  /// Lifts one ConcreteControlChange into the ControlChange tree. It attaches the positions that
  /// ParserHelper.TokenPositions.Of reports for symbol 1 under the label ConcreteControlChange.
  /// </summary>
  [Serializable]
  internal sealed class ConcreteControlChangeAction : FSharpFunc<FSharp.Text.Parsing.IParseState, System.Object>
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal ConcreteControlChangeAction() {}
    public override System.Object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      Vallavan.Syntax.ConcreteControlChange _1 = (Vallavan.Syntax.ConcreteControlChange)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.ConcreteControlChange>(parseState.GetInput(1));
      System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> _positions = ParserHelper.TokenPositions.Of((System.Int32)1, (System.String)"ConcreteControlChange", (FSharp.Text.Parsing.IParseState)parseState);
      // The positions travel with the change inside the ControlChange case, so a later stage that
      // receives the tree can report this change's location.
      return (Vallavan.Syntax.ControlChange)Vallavan.Syntax.ControlChange.NewControlChange(new ValueTuple<Vallavan.Syntax.ConcreteControlChange, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>(_1, _positions));
    }
    internal static readonly ConcreteControlChangeAction Instance = new ConcreteControlChangeAction();
  }
  /// <summary>
  /// Add changes for page controls. The four Add classes for controls read the anchor identifier
  /// from slot 3 and the new PageControl from slot 6. They differ only in the Positioning value,
  /// which here is After.
  /// </summary>
  [Serializable]
  internal sealed class AddControlAfterAction : FSharpFunc<FSharp.Text.Parsing.IParseState, System.Object>
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal AddControlAfterAction() {}
    public override System.Object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      System.String _fsypos1_1 = (System.String)parseState.GetInput(1);
      Vallavan.Syntax.Identifier _1 = (Vallavan.Syntax.Identifier)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.Identifier>(parseState.GetInput(3));
      Vallavan.Syntax.PageControl _fsypos5_1 = (Vallavan.Syntax.PageControl)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.PageControl>(parseState.GetInput(6));
      // Example: anchor Name and control C give Add(After, Name, C).
      return (Vallavan.Syntax.ConcreteControlChange)Vallavan.Syntax.ConcreteControlChange.NewAdd(new ValueTuple<Vallavan.Syntax.Positioning, Vallavan.Syntax.Identifier, Vallavan.Syntax.PageControl>(Vallavan.Syntax.Positioning.After, _1, _fsypos5_1));
    }
    internal static readonly AddControlAfterAction Instance = new AddControlAfterAction();
  }
  /// <summary>
  /// Same as AddControlAfterAction except that it uses Positioning.Before.
  /// </summary>
  [Serializable]
  internal sealed class AddControlBeforeAction : FSharpFunc<FSharp.Text.Parsing.IParseState, System.Object>
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal AddControlBeforeAction() {}
    public override System.Object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      System.String _fsypos1_2 = (System.String)parseState.GetInput(1);
      Vallavan.Syntax.Identifier _2 = (Vallavan.Syntax.Identifier)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.Identifier>(parseState.GetInput(3));
      Vallavan.Syntax.PageControl _fsypos5_2 = (Vallavan.Syntax.PageControl)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.PageControl>(parseState.GetInput(6));
      // Example: anchor Name and control C give Add(Before, Name, C).
      return (Vallavan.Syntax.ConcreteControlChange)Vallavan.Syntax.ConcreteControlChange.NewAdd(new ValueTuple<Vallavan.Syntax.Positioning, Vallavan.Syntax.Identifier, Vallavan.Syntax.PageControl>(Vallavan.Syntax.Positioning.Before, _2, _fsypos5_2));
    }
    internal static readonly AddControlBeforeAction Instance = new AddControlBeforeAction();
  }
  /// <summary>
  /// Same slots as the other control Add actions, with Positioning.Last. The identifier from slot 3
  /// is still stored even though the position is not relative to a sibling.
  /// </summary>
  [Serializable]
  internal sealed class AddControlLastAction : FSharpFunc<FSharp.Text.Parsing.IParseState, System.Object>
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal AddControlLastAction() {}
    public override System.Object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      System.String _fsypos1_3 = (System.String)parseState.GetInput(1);
      Vallavan.Syntax.Identifier _3 = (Vallavan.Syntax.Identifier)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.Identifier>(parseState.GetInput(3));
      Vallavan.Syntax.PageControl _fsypos5_3 = (Vallavan.Syntax.PageControl)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.PageControl>(parseState.GetInput(6));
      return (Vallavan.Syntax.ConcreteControlChange)Vallavan.Syntax.ConcreteControlChange.NewAdd(new ValueTuple<Vallavan.Syntax.Positioning, Vallavan.Syntax.Identifier, Vallavan.Syntax.PageControl>(Vallavan.Syntax.Positioning.Last, _3, _fsypos5_3));
    }
    internal static readonly AddControlLastAction Instance = new AddControlLastAction();
  }
  /// <summary>
  /// Same slots as the other control Add actions, with Positioning.First. As with Last, the
  /// identifier in slot 3 is still kept in the result.
  /// </summary>
  [Serializable]
  internal sealed class AddControlFirstAction : FSharpFunc<FSharp.Text.Parsing.IParseState, System.Object>
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal AddControlFirstAction() {}
    public override System.Object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      System.String _fsypos1_4 = (System.String)parseState.GetInput(1);
      Vallavan.Syntax.Identifier _4 = (Vallavan.Syntax.Identifier)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.Identifier>(parseState.GetInput(3));
      Vallavan.Syntax.PageControl _fsypos5_4 = (Vallavan.Syntax.PageControl)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.PageControl>(parseState.GetInput(6));
      return (Vallavan.Syntax.ConcreteControlChange)Vallavan.Syntax.ConcreteControlChange.NewAdd(new ValueTuple<Vallavan.Syntax.Positioning, Vallavan.Syntax.Identifier, Vallavan.Syntax.PageControl>(Vallavan.Syntax.Positioning.First, _4, _fsypos5_4));
    }
    internal static readonly AddControlFirstAction Instance = new AddControlFirstAction();
  }
  /// <summary>
  /// Modify change for a page control. The identifier comes from slot 3, the properties from slot 6
  /// and the triggers from slot 7. Unlike ModifyPropertyAction, this class does not merge them
  /// itself. All three go to ParserHelper.CreateConcreteControlChangeModify, which returns the
  /// ConcreteControlChange directly.
  /// </summary>
  [Serializable]
  internal sealed class ModifyControlAction : FSharpFunc<FSharp.Text.Parsing.IParseState, System.Object>
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal ModifyControlAction() {}
    public override System.Object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      System.String _fsypos1_5 = (System.String)parseState.GetInput(1);
      Vallavan.Syntax.Identifier _5 = (Vallavan.Syntax.Identifier)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.Identifier>(parseState.GetInput(3));
      Vallavan.Syntax.Property _fsypos5_2 = (Vallavan.Syntax.Property)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.Property>(parseState.GetInput(6));
      FSharpList<Vallavan.Syntax.Trigger> _critErr7_1 = (FSharpList<Vallavan.Syntax.Trigger>)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Trigger>>(parseState.GetInput(7));
      // The helper's result is returned unchanged, so any merging of properties and triggers for
      // controls happens inside it.
      return (Vallavan.Syntax.ConcreteControlChange)ParserHelper.CreateConcreteControlChangeModify(_5, _fsypos5_2, _critErr7_1);
    }
    internal static readonly ModifyControlAction Instance = new ModifyControlAction();
  }
  /// <summary>
  /// Move changes for page controls read the anchor identifier from slot 3 and a list of Identifier
  /// values from slot 5. That is one slot earlier than the payload of the Add rules. The result is
  /// a Move case with the given Positioning, which here is After.
  /// </summary>
  [Serializable]
  internal sealed class MoveControlAfterAction : FSharpFunc<FSharp.Text.Parsing.IParseState, System.Object>
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal MoveControlAfterAction() {}
    public override System.Object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      System.String _fsypos1_1 = (System.String)parseState.GetInput(1);
      Vallavan.Syntax.Identifier _1 = (Vallavan.Syntax.Identifier)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.Identifier>(parseState.GetInput(3));
      // Slot 5 must hold an F# list of Identifier, and UnboxGeneric throws if the child rule
      // produced anything else.
      FSharpList<Vallavan.Syntax.Identifier> _fsypos5_1 = (FSharpList<Vallavan.Syntax.Identifier>)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Identifier>>(parseState.GetInput(5));
      // Example: anchor X and list [A; B] give Move(After, X, [A; B]), with the list order kept as
      // the child rule built it.
      return (Vallavan.Syntax.ConcreteControlChange)Vallavan.Syntax.ConcreteControlChange.NewMove(new ValueTuple<Vallavan.Syntax.Positioning, Vallavan.Syntax.Identifier, FSharpList<Vallavan.Syntax.Identifier>>(Vallavan.Syntax.Positioning.After, _1, _fsypos5_1));
    }
    internal static readonly MoveControlAfterAction Instance = new MoveControlAfterAction();
  }
  /// <summary>
  /// Same slots as MoveControlAfterAction, with Positioning.Before.
  /// </summary>
  [Serializable]
  internal sealed class MoveControlBeforeAction : FSharpFunc<FSharp.Text.Parsing.IParseState, System.Object>
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal MoveControlBeforeAction() {}
    public override System.Object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      System.String _fsypos1_2 = (System.String)parseState.GetInput(1);
      Vallavan.Syntax.Identifier _2 = (Vallavan.Syntax.Identifier)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.Identifier>(parseState.GetInput(3));
      FSharpList<Vallavan.Syntax.Identifier> _fsypos5_2 = (FSharpList<Vallavan.Syntax.Identifier>)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Identifier>>(parseState.GetInput(5));
      return (Vallavan.Syntax.ConcreteControlChange)Vallavan.Syntax.ConcreteControlChange.NewMove(new ValueTuple<Vallavan.Syntax.Positioning, Vallavan.Syntax.Identifier, FSharpList<Vallavan.Syntax.Identifier>>(Vallavan.Syntax.Positioning.Before, _2, _fsypos5_2));
    }
    internal static readonly MoveControlBeforeAction Instance = new MoveControlBeforeAction();
  }
  /// <summary>
  /// Same slots as MoveControlAfterAction, with Positioning.First. The anchor identifier from slot
  /// 3 is still recorded.
  /// </summary>
  [Serializable]
  internal sealed class MoveControlFirstAction : FSharpFunc<FSharp.Text.Parsing.IParseState, System.Object>
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal MoveControlFirstAction() {}
    public override System.Object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      System.String _fsypos1_3 = (System.String)parseState.GetInput(1);
      Vallavan.Syntax.Identifier _3 = (Vallavan.Syntax.Identifier)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.Identifier>(parseState.GetInput(3));
      FSharpList<Vallavan.Syntax.Identifier> _fsypos5_3 = (FSharpList<Vallavan.Syntax.Identifier>)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Identifier>>(parseState.GetInput(5));
      return (Vallavan.Syntax.ConcreteControlChange)Vallavan.Syntax.ConcreteControlChange.NewMove(new ValueTuple<Vallavan.Syntax.Positioning, Vallavan.Syntax.Identifier, FSharpList<Vallavan.Syntax.Identifier>>(Vallavan.Syntax.Positioning.First, _3, _fsypos5_3));
    }
    internal static readonly MoveControlFirstAction Instance = new MoveControlFirstAction();
  }
  /// <summary>
  /// Same slots as MoveControlAfterAction, with Positioning.Last. The anchor identifier from slot 3
  /// is still recorded.
  /// </summary>
  [Serializable]
  internal sealed class MoveControlLastAction : FSharpFunc<FSharp.Text.Parsing.IParseState, System.Object>
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal MoveControlLastAction() {}
    public override System.Object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      System.String _fsypos1_4 = (System.String)parseState.GetInput(1);
      Vallavan.Syntax.Identifier _4 = (Vallavan.Syntax.Identifier)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.Identifier>(parseState.GetInput(3));
      FSharpList<Vallavan.Syntax.Identifier> _fsypos5_4 = (FSharpList<Vallavan.Syntax.Identifier>)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Identifier>>(parseState.GetInput(5));
      return (Vallavan.Syntax.ConcreteControlChange)Vallavan.Syntax.ConcreteControlChange.NewMove(new ValueTuple<Vallavan.Syntax.Positioning, Vallavan.Syntax.Identifier, FSharpList<Vallavan.Syntax.Identifier>>(Vallavan.Syntax.Positioning.Last, _4, _fsypos5_4));
    }
    internal static readonly MoveControlLastAction Instance = new MoveControlLastAction();
  }
  /// <summary>
  /// Returns null as its rule's value and reads nothing from the parse state.
  /// </summary>
  [Serializable]
  internal sealed class EmptyTriggerListAction : FSharpFunc<FSharp.Text.Parsing.IParseState, System.Object>
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal EmptyTriggerListAction() {}
    public override System.Object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      return null;
    }
    internal static readonly EmptyTriggerListAction Instance = new EmptyTriggerListAction();
  }
  /// <summary>
  /// Counterpart of PageExtensionLayoutAction for actions. It wraps the ActionChange tree from slot
  /// 3 in PageExtensionActions and returns Some, which matches the option type
  /// RequestPageExtensionAction reads at slot 5.
  /// </summary>
  [Serializable]
  internal sealed class PageExtensionActionsAction : FSharpFunc<FSharp.Text.Parsing.IParseState, System.Object>
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal PageExtensionActionsAction() {}
    public override System.Object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      System.String _fsypos1_1 = (System.String)parseState.GetInput(1);
      Vallavan.Syntax.ActionChange _1 = (Vallavan.Syntax.ActionChange)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.ActionChange>(parseState.GetInput(3));
      // Example: action change tree T gives Some(PageExtensionActions(T)).
      Vallavan.Syntax.PageExtensionActions _2 = (Vallavan.Syntax.PageExtensionActions)Vallavan.Syntax.PageExtensionActions.NewPageExtensionActions(_1);
      return (FSharpOption<Vallavan.Syntax.PageExtensionActions>)FSharpOption<Vallavan.Syntax.PageExtensionActions>.Some(_2);
    }
    internal static readonly PageExtensionActionsAction Instance = new PageExtensionActionsAction();
  }
  /// <summary>
  /// Leaf of an action change tree: ActionChangeEmpty, built from no symbols.
  /// </summary>
  [Serializable]
  internal sealed class EmptyActionChangeAction : FSharpFunc<FSharp.Text.Parsing.IParseState, System.Object>
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal EmptyActionChangeAction() {}
    public override System.Object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      return (Vallavan.Syntax.ActionChange)Vallavan.Syntax.ActionChange.ActionChangeEmpty;
    }
    internal static readonly EmptyActionChangeAction Instance = new EmptyActionChangeAction();
  }
  /// <summary>
  /// Joins the two ActionChange values in slots 1 and 2 into a sequence node. This is the same
  /// shape as ControlChangeSequenceAction, so either side may nest further.
  /// </summary>
  [Serializable]
  internal sealed class ActionChangeSequenceAction : FSharpFunc<FSharp.Text.Parsing.IParseState, System.Object>
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal ActionChangeSequenceAction() {}
    public override System.Object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      Vallavan.Syntax.ActionChange _1 = (Vallavan.Syntax.ActionChange)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.ActionChange>(parseState.GetInput(1));
      Vallavan.Syntax.ActionChange _2 = (Vallavan.Syntax.ActionChange)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.ActionChange>(parseState.GetInput(2));
      return (Vallavan.Syntax.ActionChange)Vallavan.Syntax.ActionChange.NewActionChangeSequence(new ValueTuple<Vallavan.Syntax.ActionChange, Vallavan.Syntax.ActionChange>(_1, _2));
    }
    internal static readonly ActionChangeSequenceAction Instance = new ActionChangeSequenceAction();
  }
  /// <summary>
  /// Lifts one ConcreteActionChange into the ActionChange tree. It attaches the positions that
  /// TokenPositions.Of reports for symbol 1 under the label ConcreteActionChange.
  /// </summary>
  [Serializable]
  internal sealed class ConcreteActionChangeAction : FSharpFunc<FSharp.Text.Parsing.IParseState, System.Object>
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal ConcreteActionChangeAction() {}
    public override System.Object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      Vallavan.Syntax.ConcreteActionChange _1 = (Vallavan.Syntax.ConcreteActionChange)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.ConcreteActionChange>(parseState.GetInput(1));
      System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> _positions = ParserHelper.TokenPositions.Of((System.Int32)1, (System.String)"ConcreteActionChange", (FSharp.Text.Parsing.IParseState)parseState);
      return (Vallavan.Syntax.ActionChange)Vallavan.Syntax.ActionChange.NewActionChange(new ValueTuple<Vallavan.Syntax.ConcreteActionChange, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>(_1, _positions));
    }
    internal static readonly ConcreteActionChangeAction Instance = new ConcreteActionChangeAction();
  }
  /// <summary>
  /// Add changes for page actions. These follow the control Add actions slot for slot, with the
  /// anchor in slot 3, but they take a PageAction from slot 6 and build the ConcreteActionChange
  /// union. This one uses Positioning.After.
  /// </summary>
  [Serializable]
  internal sealed class AddActionAfterAction : FSharpFunc<FSharp.Text.Parsing.IParseState, System.Object>
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal AddActionAfterAction() {}
    public override System.Object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      System.String _fsypos1_1 = (System.String)parseState.GetInput(1);
      Vallavan.Syntax.Identifier _1 = (Vallavan.Syntax.Identifier)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.Identifier>(parseState.GetInput(3));
      Vallavan.Syntax.PageAction _fsypos5_1 = (Vallavan.Syntax.PageAction)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.PageAction>(parseState.GetInput(6));
      // Example: anchor X and action A give Add(After, X, A).
      return (Vallavan.Syntax.ConcreteActionChange)Vallavan.Syntax.ConcreteActionChange.NewAdd(new ValueTuple<Vallavan.Syntax.Positioning, Vallavan.Syntax.Identifier, Vallavan.Syntax.PageAction>(Vallavan.Syntax.Positioning.After, _1, _fsypos5_1));
    }
    internal static readonly AddActionAfterAction Instance = new AddActionAfterAction();
  }
  /// <summary>
  /// Same slots as AddActionAfterAction, with Positioning.Before.
  /// </summary>
  [Serializable]
  internal sealed class AddActionBeforeAction : FSharpFunc<FSharp.Text.Parsing.IParseState, System.Object>
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal AddActionBeforeAction() {}
    public override System.Object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      System.String _fsypos1_2 = (System.String)parseState.GetInput(1);
      Vallavan.Syntax.Identifier _2 = (Vallavan.Syntax.Identifier)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.Identifier>(parseState.GetInput(3));
      Vallavan.Syntax.PageAction _fsypos5_2 = (Vallavan.Syntax.PageAction)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.PageAction>(parseState.GetInput(6));
      return (Vallavan.Syntax.ConcreteActionChange)Vallavan.Syntax.ConcreteActionChange.NewAdd(new ValueTuple<Vallavan.Syntax.Positioning, Vallavan.Syntax.Identifier, Vallavan.Syntax.PageAction>(Vallavan.Syntax.Positioning.Before, _2, _fsypos5_2));
    }
    internal static readonly AddActionBeforeAction Instance = new AddActionBeforeAction();
  }
  /// <summary>
  /// Same slots as AddActionAfterAction, with Positioning.Last. The identifier from slot 3 is still
  /// stored.
  /// </summary>
  [Serializable]
  internal sealed class AddActionLastAction : FSharpFunc<FSharp.Text.Parsing.IParseState, System.Object>
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal AddActionLastAction() {}
    public override System.Object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      System.String _fsypos1_3 = (System.String)parseState.GetInput(1);
      Vallavan.Syntax.Identifier _3 = (Vallavan.Syntax.Identifier)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.Identifier>(parseState.GetInput(3));
      Vallavan.Syntax.PageAction _fsypos5_3 = (Vallavan.Syntax.PageAction)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.PageAction>(parseState.GetInput(6));
      return (Vallavan.Syntax.ConcreteActionChange)Vallavan.Syntax.ConcreteActionChange.NewAdd(new ValueTuple<Vallavan.Syntax.Positioning, Vallavan.Syntax.Identifier, Vallavan.Syntax.PageAction>(Vallavan.Syntax.Positioning.Last, _3, _fsypos5_3));
    }
    internal static readonly AddActionLastAction Instance = new AddActionLastAction();
  }
  /// <summary>
  /// Same slots as AddActionAfterAction, with Positioning.First. The identifier from slot 3 is
  /// still stored.
  /// </summary>
  [Serializable]
  internal sealed class AddActionFirstAction : FSharpFunc<FSharp.Text.Parsing.IParseState, System.Object>
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal AddActionFirstAction() {}
    public override System.Object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      System.String _fsypos1_4 = (System.String)parseState.GetInput(1);
      Vallavan.Syntax.Identifier _4 = (Vallavan.Syntax.Identifier)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.Identifier>(parseState.GetInput(3));
      Vallavan.Syntax.PageAction _fsypos5_4 = (Vallavan.Syntax.PageAction)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.PageAction>(parseState.GetInput(6));
      return (Vallavan.Syntax.ConcreteActionChange)Vallavan.Syntax.ConcreteActionChange.NewAdd(new ValueTuple<Vallavan.Syntax.Positioning, Vallavan.Syntax.Identifier, Vallavan.Syntax.PageAction>(Vallavan.Syntax.Positioning.First, _4, _fsypos5_4));
    }
    internal static readonly AddActionFirstAction Instance = new AddActionFirstAction();
  }
  /// <summary>
  /// Modify change for a page action. The identifier from slot 3, the properties from slot 6 and
  /// the triggers from slot 7 go to ParserHelper.CreateConcreteActionChangeModify, matching how
  /// ModifyControlAction treats controls.
  /// </summary>
  [Serializable]
  internal sealed class ModifyActionAction : FSharpFunc<FSharp.Text.Parsing.IParseState, System.Object>
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal ModifyActionAction() {}
    public override System.Object Invoke(FSharp.Text.Parsing.IParseState parseState)
    {
      System.String _fsypos1_5 = (System.String)parseState.GetInput(1);
      Vallavan.Syntax.Identifier _5 = (Vallavan.Syntax.Identifier)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.Identifier>(parseState.GetInput(3));
      Vallavan.Syntax.Property _fsypos5_2 = (Vallavan.Syntax.Property)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Vallavan.Syntax.Property>(parseState.GetInput(6));
      FSharpList<Vallavan.Syntax.Trigger> _critErr7_1 = (FSharpList<Vallavan.Syntax.Trigger>)Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Trigger>>(parseState.GetInput(7));
      // The helper builds the ConcreteActionChange, and the action returns it without further
      // wrapping. ConcreteActionChangeAction later adds the positions when the change joins the
      // tree.
      return (Vallavan.Syntax.ConcreteActionChange)ParserHelper.CreateConcreteActionChangeModify(_5, _fsypos5_2, _critErr7_1);
    }
    internal static readonly ModifyActionAction Instance = new ModifyActionAction();
  }
}
}
