/*
 * Holds the semantic actions that a FSharp.Text.Parsing LR parser runs when it reduces header and
 * compilation-unit rules. Each action reads the values of the rule's right-hand symbols from
 * IParseState by 1-based position, casts them to their grammar types, and returns a boxed result
 * that the engine puts in place of those symbols. List actions build FSharpList<AlObject> and
 * FSharpList<ObjectReference> values by consing onto an empty list. Header actions return tuples
 * of line number, identifier, optional reference or reference list, and the Position of the rule's
 * first token. Namespace and using actions record into ParserHelper through the parse state and
 * return null.
 */
using System;
using Microsoft.FSharp.Core;

using Microsoft.FSharp.Collections;

using Microsoft.FSharp.Control;
using FSharp.Text.Parsing;

namespace Vallavan.Syntax{
  static public partial class Parser{
    internal partial class ActionTableFactory : FSharpFunc<Microsoft.FSharp.Core.Unit,FSharpFunc<IParseState,object>[]>{

        /// <summary>
        /// Shared single instance. The type is an F# function from unit to the array of reduction
        /// actions, so callers invoke it to get the table rather than build a factory of their own.
        /// </summary>
        internal static readonly ActionTableFactory Instance = new ActionTableFactory();
    }

    /// <summary>
    /// Runs when the start rule is reduced. Position 1 holds the ParseResultContainer built by the
    /// start symbol's own actions.
    /// </summary>
    [System.Serializable]
    internal class AcceptAction : FSharpFunc<IParseState,object>{
        /// <summary>
        /// DebuggerNonUserCode makes debuggers step over this constructor. The action types hold no
        /// instance fields, so one shared instance per type is enough.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal AcceptAction() : base(){}
        public override object Invoke (IParseState parseState){
          
        // The cast throws InvalidCastException if position 1 carries any other type, for example
        // after a grammar change to the start rule.
        var res = (global::ParserHelper.ParseResultContainer)parseState.GetInput((int)(1));
        
    // Accept is an exception. The FSharp.Text.Parsing engine catches it and returns its payload as
    // the parse result, so this method never returns normally. Its object return type only fits
    // the action-table signature.
    throw new FSharp.Text.Parsing.Accept(res);;
      }

        /// <summary>
        /// Shared instance that the action table refers to; the class keeps no per-parse state, so
        /// reuse across parses does not carry data over.
        /// </summary>
        internal static readonly AcceptAction Instance = new AcceptAction();
    }

    /// <summary>
    /// Reduces a rule of three symbols. The first two carry F# unit, and the third is an object
    /// list that is already built. That list is passed up unchanged.
    /// </summary>
    [System.Serializable]
    internal class UnitPrefixedObjectListAction : FSharpFunc<IParseState,object>{
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal UnitPrefixedObjectListAction() : base(){}
        public override object Invoke (IParseState parseState){
        // F# unit is null at run time, and a cast of null to the Unit class succeeds. So these
        // reads only check the slot type and add nothing to the result.
        var _unit1 = (Microsoft.FSharp.Core.Unit)parseState.GetInput((int)(1));;
        var _unit2 = (Microsoft.FSharp.Core.Unit)parseState.GetInput((int)(2));;
        // Example: for two markers followed by a list of two objects, the result is that same list
        // object, not a copy.
        var _retval =             
        (FSharpList<AlObject>)parseState.GetInput((int)(3)); 
;
        return (object)_retval;;
      }

        internal static readonly UnitPrefixedObjectListAction Instance = new UnitPrefixedObjectListAction();
    }

    /// <summary>
    /// Two-symbol form: one unit marker, then the object list, which is returned as is.
    /// </summary>
    [System.Serializable]
    internal class UnitPrefixedListPassThroughAction : FSharpFunc<IParseState,object>{
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal UnitPrefixedListPassThroughAction() : base(){}
        public override object Invoke (IParseState parseState){
        var _unit1 = (Microsoft.FSharp.Core.Unit)parseState.GetInput((int)(1));;
        // The index is 2 rather than 3 because only one marker comes first. Reading the wrong slot
        // would cast a Unit or another value to a list and throw.
        var _retval =             
        (FSharpList<AlObject>)parseState.GetInput((int)(2)); 
;
        return (object)_retval;;
      }

        internal static readonly UnitPrefixedListPassThroughAction Instance = new UnitPrefixedListPassThroughAction();
    }

    /// <summary>
    /// Single-symbol rule whose only child is already an object list. The value is forwarded so the
    /// parent rule sees the list directly.
    /// </summary>
    [System.Serializable]
    internal class ObjectListPassThroughAction : FSharpFunc<IParseState,object>{
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ObjectListPassThroughAction() : base(){}
        public override object Invoke (IParseState parseState){
      // The cast to FSharpList<AlObject> checks the slot's type and does not copy the list.
      var retval =             
        (FSharpList<AlObject>)parseState.GetInput((int)(1)); 
;
        return (object)retval;;
      }

        internal static readonly ObjectListPassThroughAction Instance = new ObjectListPassThroughAction();
    }

    /// <summary>
    /// Handles a namespace clause. Position 1 is the keyword text and position 2 is the dotted name
    /// as a list of Identifier parts.
    /// </summary>
    [System.Serializable]
    internal class NamespaceDeclarationAction : FSharpFunc<IParseState,object>{
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal NamespaceDeclarationAction() : base(){}
        public override object Invoke (IParseState parseState){
        // The double cast lets a null keyword slot through, but any non-string value throws.
        var _keyword =             
        (string)(object)parseState.GetInput((int)(1)); 
;
        var id =             
        (FSharpList<Identifier>)parseState.GetInput((int)(2)); 
;
    // The name goes to ParserHelper together with the parse state, and that is the only way this
    // action affects output. The rule's own value is null, so parent rules get no data from it.
    global::ParserHelper.SetNamespaceDeclaration(id,parseState); return (object)null;;
      }

        internal static readonly NamespaceDeclarationAction Instance = new NamespaceDeclarationAction();
    }

    /// <summary>
    /// Handles a using clause with the same layout as the namespace action: keyword at 1 and dotted
    /// name at 2.
    /// </summary>
    [System.Serializable]
    internal class UsingDirectiveAction : FSharpFunc<IParseState,object>{
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal UsingDirectiveAction() : base(){}
        public override object Invoke (IParseState parseState){
        var _keyword =             
        (string)(object)parseState.GetInput((int)(1)); 
;
        var id =             
        (FSharpList<Identifier>)parseState.GetInput((int)(2)); 
;
    // Each reduction makes one call. Two using clauses with the same name make two calls, because
    // this action does not check for duplicates. Its value is null.
    global::ParserHelper.AddUsingDirective(id,parseState); return (object)null;;
      }

        internal static readonly UsingDirectiveAction Instance = new UsingDirectiveAction();
    }

    /// <summary>
    /// For rules whose value is never used. It reads no stack slots, so it fits a rule of any
    /// length, including an empty one.
    /// </summary>
    [System.Serializable]
    internal class NullAction : FSharpFunc<IParseState,object>{
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal NullAction() : base(){}
        public override object Invoke (IParseState parseState){
          // Returning null rather than unit-typed data keeps this in line with the other
          // value-less actions, which also return null.
          return (object)(null);;
      }

        internal static readonly NullAction Instance = new NullAction();
    }

    /// <summary>
    /// Two unit-valued symbols reduce to null. The reads only check that both slots hold unit-typed
    /// values, and null passes.
    /// </summary>
    [System.Serializable]
    internal class UnitPairNullAction : FSharpFunc<IParseState,object>{
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal UnitPairNullAction() : base(){}
        public override object Invoke (IParseState parseState){
        var _unit1 = (Microsoft.FSharp.Core.Unit)parseState.GetInput((int)(1));;
        var _unit2 = (Microsoft.FSharp.Core.Unit)parseState.GetInput((int)(2));;
        return (object)(null);;
      }

        internal static readonly UnitPairNullAction Instance = new UnitPairNullAction();
    }

    /// <summary>
    /// Base case of the object-list rule. An empty right-hand side gives FSharpList.Empty, which
    /// ConsObjectListAction then prepends to.
    /// </summary>
    [System.Serializable]
    internal class EmptyObjectListAction : FSharpFunc<IParseState,object>{
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal EmptyObjectListAction() : base(){}
        public override object Invoke (IParseState parseState){
          // Empty is a shared value, so an empty section yields an empty list rather than null and
          // callers can iterate it without a null check.
          return (object)(FSharpList<AlObject>.Empty);;
      }

        internal static readonly EmptyObjectListAction Instance = new EmptyObjectListAction();
    }

    /// <summary>
    /// Recursive case: one AlObject at position 1 and the list for the rest at position 2.
    /// </summary>
    [System.Serializable]
    internal class ConsObjectListAction : FSharpFunc<IParseState,object>{
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ConsObjectListAction() : base(){}
        public override object Invoke (IParseState parseState){
        var alObject =             
        (AlObject)parseState.GetInput((int)(1)); 
;
        var rest =             
        (FSharpList<AlObject>)parseState.GetInput((int)(2)); 
;
        // Cons puts the object in front of the tail. For objects a, b and c, the tail reductions
        // give [c], then [b; c], then [a; b; c], so source order is kept and no reverse is needed.
        return (object)(FSharpList<AlObject>.Cons(alObject,rest));;
      }

        internal static readonly ConsObjectListAction Instance = new ConsObjectListAction();
    }

    /// <summary>
    /// Reduces a header made of keyword, line number and name into Tuple&lt;int, Identifier,
    /// Position&gt;.
    /// </summary>
    [System.Serializable]
    internal class IdentifierPositionTupleAction : FSharpFunc<IParseState,object>{
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal IdentifierPositionTupleAction() : base(){}
        public override object Invoke (IParseState parseState){
        var _keyword =             
        (string)(object)parseState.GetInput((int)(1)); 
;
        // The (int)(object) cast unboxes, so a null or non-int value in position 2 throws instead
        // of becoming zero.
        var lineNo =             
        (int)(object)parseState.GetInput((int)(2)); 
;
        var name =             
        (Identifier)parseState.GetInput((int)(3)); 
;
      // SetCompilationUnitOffset runs first, then the position is taken with OfAbsolute for symbol
      // 1, the keyword, with the label string passed through as is. The Position therefore marks
      // the header's first token, not the name. Example: line number 7 and name Customer give (7,
      // Customer, keyword position).
      global::ParserHelper.SetCompilationUnitOffset(parseState);Position currentPosition =  global::ParserHelper.TokenPosition.OfAbsolute(1, "FirstTokenAbsolute", parseState);      return (object)(new System.Tuple<int, Identifier, Position>(
        lineNo,name,
       currentPosition));
      }

        internal static readonly IdentifierPositionTupleAction Instance = new IdentifierPositionTupleAction();
    }

    /// <summary>
    /// Five-symbol header: keyword, line number, name, a second keyword at 4 and a Reference at 5.
    /// The tuple keeps positions 2, 3 and 5 plus the Position of symbol 1.
    /// </summary>
    [System.Serializable]
    internal class ReferenceIdentifierTupleActionA : FSharpFunc<IParseState,object>{
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ReferenceIdentifierTupleActionA() : base(){}
        public override object Invoke (IParseState parseState){
        var _keyword =             
        (string)(object)parseState.GetInput((int)(1)); 
;
        var lineNo =             
        (int)(object)parseState.GetInput((int)(2)); 
;
        var name =             
        (Identifier)parseState.GetInput((int)(3)); 
;
        // The string at position 4 is read only through its type check; it is not put into the
        // result.
        var ast_eid =             
        (string)(object)parseState.GetInput((int)(4)); 
;
        // The (Reference)(object) cast needs the boxed value to be a Reference already, so a value
        // of another type at position 5 throws.
        var dt =             
        (Reference)(object)parseState.GetInput((int)(5)); 
;
      // The offset call comes before the position lookup, the same order every header action in
      // this file uses. The resulting tuple has four items in the order line number, name,
      // reference, position.
      global::ParserHelper.SetCompilationUnitOffset(parseState);Position currentPosition =  global::ParserHelper.TokenPosition.OfAbsolute(1, "FirstTokenAbsolute", parseState);      return (object)(new System.Tuple<int, Identifier, Reference, Position>(
        lineNo,name,
        dt,
       currentPosition));
      }

        internal static readonly ReferenceIdentifierTupleActionA Instance = new ReferenceIdentifierTupleActionA();
    }

    /// <summary>
    /// Header with a reference list at position 4 in place of a single Reference. When the list
    /// comes from one of the empty-list actions, downstream code sees an empty list, not null.
    /// </summary>
    [System.Serializable]
    internal class IdentifierObjectReferenceListTupleAction : FSharpFunc<IParseState,object>{
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal IdentifierObjectReferenceListTupleAction() : base(){}
        public override object Invoke (IParseState parseState){
        var _keyword =             
        (string)(object)parseState.GetInput((int)(1)); 
;
        var lineNo =             
        (int)(object)parseState.GetInput((int)(2)); 
;
        var name =             
        (Identifier)parseState.GetInput((int)(3)); 
;
        var refs =             
        (FSharpList<ObjectReference>)parseState.GetInput((int)(4)); 
;
      // Result order is line number, name, reference list, position. A consumer that takes the
      // tuple apart must use this Item order.
      global::ParserHelper.SetCompilationUnitOffset(parseState);Position currentPosition =  global::ParserHelper.TokenPosition.OfAbsolute(1, "FirstTokenAbsolute", parseState);      return (object)(new System.Tuple<int, Identifier, FSharpList<ObjectReference>, Position>(
        lineNo,name,
        refs,
       currentPosition));
      }

        internal static readonly IdentifierObjectReferenceListTupleAction Instance = new IdentifierObjectReferenceListTupleAction();
    }

    /// <summary>
    /// Same as the previous action without the line number: keyword at 1, name at 2 and references
    /// at 3, so the tuple has three items.
    /// </summary>
    [System.Serializable]
    internal class IdentifierObjectReferenceListPositionAction : FSharpFunc<IParseState,object>{
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal IdentifierObjectReferenceListPositionAction() : base(){}
        public override object Invoke (IParseState parseState){
        var _keyword =             
        (string)(object)parseState.GetInput((int)(1)); 
;
        var name =             
        (Identifier)parseState.GetInput((int)(2)); 
;
        var refs =             
        (FSharpList<ObjectReference>)parseState.GetInput((int)(3)); 
;
      // Position again comes from symbol 1, the keyword. Removing the line-number slot moves only
      // the read indices, not the position lookup.
      global::ParserHelper.SetCompilationUnitOffset(parseState);Position currentPosition =  global::ParserHelper.TokenPosition.OfAbsolute(1, "FirstTokenAbsolute", parseState);      return (object)(new System.Tuple<Identifier, FSharpList<ObjectReference>, Position>(
       name,
        refs,
       currentPosition));
      }

        internal static readonly IdentifierObjectReferenceListPositionAction Instance = new IdentifierObjectReferenceListPositionAction();
    }

    /// <summary>
    /// Empty reference list for a header clause that is left out. It reads nothing from the stack.
    /// </summary>
    [System.Serializable]
    internal class EmptyObjectReferenceListAction : FSharpFunc<IParseState,object>{
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal EmptyObjectReferenceListAction() : base(){}
        public override object Invoke (IParseState parseState){
          return (object)(FSharpList<ObjectReference>.Empty);;
      }

        internal static readonly EmptyObjectReferenceListAction Instance = new EmptyObjectReferenceListAction();
    }

    /// <summary>
    /// Reduces a keyword followed by a list of Reference values. Position 2 is the list, which is
    /// turned into ObjectReference values by mapper A.
    /// </summary>
    [System.Serializable]
    internal class ReferenceListToObjectReferenceListActionA : FSharpFunc<IParseState,object>{
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ReferenceListToObjectReferenceListActionA() : base(){}
        public override object Invoke (IParseState parseState){
        var _keyword =             
        (string)(object)parseState.GetInput((int)(1)); 
;
        var cert =             
        (FSharpList<Reference>)parseState.GetInput((int)(2)); 
;
        // ListModule.Map builds a new list. The Reference list at position 2 is left as it was.
        return (object)(ListModule.Map<Reference,ObjectReference>(ReferenceToObjectReferenceMapperA.Instance,cert));;
      }

        internal static readonly ReferenceListToObjectReferenceListActionA Instance = new ReferenceListToObjectReferenceListActionA();
    }

    /// <summary>
    /// This maps one parsed Reference to an ObjectReference, always with type Interface.
    /// </summary>
    [System.Serializable]
    internal class ReferenceToObjectReferenceMapperA : FSharpFunc<Reference,ObjectReference>{
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ReferenceToObjectReferenceMapperA() : base(){}
        public override ObjectReference Invoke (Reference r){
          // Every reference after this keyword is tagged Interface. Map keeps count and order:
          // three references give three ObjectReference values in the same order, and an empty
          // list gives an empty list.
          return new ObjectReference(ObjectType.Interface,
       r);;
      }

        internal static readonly ReferenceToObjectReferenceMapperA Instance = new ReferenceToObjectReferenceMapperA();
    }

    /// <summary>
    /// Second empty reference-list action. Its result is the same shared empty list, so the parent
    /// sees no difference between the two.
    /// </summary>
    [System.Serializable]
    internal class EmptyObjectReferenceListActionB : FSharpFunc<IParseState,object>{
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal EmptyObjectReferenceListActionB() : base(){}
        public override object Invoke (IParseState parseState){
          return (object)(FSharpList<ObjectReference>.Empty);;
      }

        internal static readonly EmptyObjectReferenceListActionB Instance = new EmptyObjectReferenceListActionB();
    }

    /// <summary>
    /// Same layout as action A: keyword at 1 and a Reference list at 2.
    /// </summary>
    [System.Serializable]
    internal class ReferenceListToObjectReferenceListActionB : FSharpFunc<IParseState,object>{
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ReferenceListToObjectReferenceListActionB() : base(){}
        public override object Invoke (IParseState parseState){
        var _keyword =             
        (string)(object)parseState.GetInput((int)(1)); 
;
        var cert =             
        (FSharpList<Reference>)parseState.GetInput((int)(2)); 
;
        // Uses mapper B instead of A. Mapping otherwise works as in action A, with count and order
        // kept.
        return (object)(ListModule.Map<Reference,ObjectReference>(ReferenceToObjectReferenceMapperB.Instance,cert));;
      }

        internal static readonly ReferenceListToObjectReferenceListActionB Instance = new ReferenceListToObjectReferenceListActionB();
    }

    [System.Serializable]
    internal class ReferenceToObjectReferenceMapperB : FSharpFunc<Reference,ObjectReference>{
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ReferenceToObjectReferenceMapperB() : base(){}
        public override ObjectReference Invoke (Reference r){
          // This tags with Interface exactly as mapper A does. The two are separate instances,
          // so a change to one does not reach the other.
          return new ObjectReference(ObjectType.Interface,
       r);;
      }

        internal static readonly ReferenceToObjectReferenceMapperB Instance = new ReferenceToObjectReferenceMapperB();
    }

    /// <summary>
    /// Same reads and result as IdentifierPositionTupleAction: (line number, name, keyword
    /// position). It is a separate class with its own Instance.
    /// </summary>
    [System.Serializable]
    internal class IdentifierPositionTupleActionA : FSharpFunc<IParseState,object>{
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal IdentifierPositionTupleActionA() : base(){}
        public override object Invoke (IParseState parseState){
        var _keyword =             
        (string)(object)parseState.GetInput((int)(1)); 
;
        var lineNo =             
        (int)(object)parseState.GetInput((int)(2)); 
;
        var name =             
        (Identifier)parseState.GetInput((int)(3)); 
;
      // A missing or wrongly typed line number at position 2 throws here before the offset and
      // position calls run.
      global::ParserHelper.SetCompilationUnitOffset(parseState);Position currentPosition =  global::ParserHelper.TokenPosition.OfAbsolute(1, "FirstTokenAbsolute", parseState);      return (object)(new System.Tuple<int, Identifier, Position>(
        lineNo,name,
       currentPosition));
      }

        internal static readonly IdentifierPositionTupleActionA Instance = new IdentifierPositionTupleActionA();
    }

    /// <summary>
    /// Five-symbol header with the same layout and result as ReferenceIdentifierTupleActionA.
    /// </summary>
    [System.Serializable]
    internal class ReferenceIdentifierTupleActionB : FSharpFunc<IParseState,object>{
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ReferenceIdentifierTupleActionB() : base(){}
        public override object Invoke (IParseState parseState){
        var _keyword =             
        (string)(object)parseState.GetInput((int)(1)); 
;
        var lineNo =             
        (int)(object)parseState.GetInput((int)(2)); 
;
        var name =             
        (Identifier)parseState.GetInput((int)(3)); 
;
        var ast_eid =             
        (string)(object)parseState.GetInput((int)(4)); 
;
        var dt =             
        (Reference)(object)parseState.GetInput((int)(5)); 
;
      // The Reference is stored in the tuple as the same object that was read from position 5, so
      // no copy is made.
      global::ParserHelper.SetCompilationUnitOffset(parseState);Position currentPosition =  global::ParserHelper.TokenPosition.OfAbsolute(1, "FirstTokenAbsolute", parseState);      return (object)(new System.Tuple<int, Identifier, Reference, Position>(
        lineNo,name,
        dt,
       currentPosition));
      }

        internal static readonly ReferenceIdentifierTupleActionB Instance = new ReferenceIdentifierTupleActionB();
    }

    /// <summary>
    /// Four symbols without a line number: keyword, name, second keyword and Reference. The result
    /// is (name, reference, position).
    /// </summary>
    [System.Serializable]
    internal class IdentifierReferencePositionTupleAction : FSharpFunc<IParseState,object>{
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal IdentifierReferencePositionTupleAction() : base(){}
        public override object Invoke (IParseState parseState){
        var _keyword =             
        (string)(object)parseState.GetInput((int)(1)); 
;
        var name =             
        (Identifier)parseState.GetInput((int)(2)); 
;
        var ast_eid =             
        (string)(object)parseState.GetInput((int)(3)); 
;
        var dt =             
        (Reference)(object)parseState.GetInput((int)(4)); 
;
      // With no line number, the name is Item1. Consumers of the four-item form with a line number
      // cannot read this tuple by the same indices.
      global::ParserHelper.SetCompilationUnitOffset(parseState);Position currentPosition =  global::ParserHelper.TokenPosition.OfAbsolute(1, "FirstTokenAbsolute", parseState);      return (object)(new System.Tuple<Identifier, Reference, Position>(
       name,
        dt,
       currentPosition));
      }

        internal static readonly IdentifierReferencePositionTupleAction Instance = new IdentifierReferencePositionTupleAction();
    }

    /// <summary>
    /// Three-symbol header that gives (line number, name, keyword position), as the other
    /// IdentifierPositionTuple actions do.
    /// </summary>
    [System.Serializable]
    internal class IdentifierPositionTupleActionB : FSharpFunc<IParseState,object>{
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal IdentifierPositionTupleActionB() : base(){}
        public override object Invoke (IParseState parseState){
        var _keyword =             
        (string)(object)parseState.GetInput((int)(1)); 
;
        var lineNo =             
        (int)(object)parseState.GetInput((int)(2)); 
;
        var name =             
        (Identifier)parseState.GetInput((int)(3)); 
;
      global::ParserHelper.SetCompilationUnitOffset(parseState);Position currentPosition =  global::ParserHelper.TokenPosition.OfAbsolute(1, "FirstTokenAbsolute", parseState);      return (object)(new System.Tuple<int, Identifier, Position>(
        lineNo,name,
       currentPosition));
      }

        internal static readonly IdentifierPositionTupleActionB Instance = new IdentifierPositionTupleActionB();
    }

    /// <summary>
    /// Five-symbol header with a Reference at position 5. The tuple keeps line number, name,
    /// reference and position.
    /// </summary>
    [System.Serializable]
    internal class ReferenceIdentifierTupleActionC : FSharpFunc<IParseState,object>{
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ReferenceIdentifierTupleActionC() : base(){}
        public override object Invoke (IParseState parseState){
        var _keyword =             
        (string)(object)parseState.GetInput((int)(1)); 
;
        var lineNo =             
        (int)(object)parseState.GetInput((int)(2)); 
;
        var name =             
        (Identifier)parseState.GetInput((int)(3)); 
;
        var ast_eid =             
        (string)(object)parseState.GetInput((int)(4)); 
;
        var dt =             
        (Reference)(object)parseState.GetInput((int)(5)); 
;
      global::ParserHelper.SetCompilationUnitOffset(parseState);Position currentPosition =  global::ParserHelper.TokenPosition.OfAbsolute(1, "FirstTokenAbsolute", parseState);      return (object)(new System.Tuple<int, Identifier, Reference, Position>(
        lineNo,name,
        dt,
       currentPosition));
      }

        internal static readonly ReferenceIdentifierTupleActionC Instance = new ReferenceIdentifierTupleActionC();
    }

    /// <summary>
    /// Same three-slot reads and three-item tuple as the other line-number headers.
    /// </summary>
    [System.Serializable]
    internal class IdentifierPositionTupleActionC : FSharpFunc<IParseState,object>{
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal IdentifierPositionTupleActionC() : base(){}
        public override object Invoke (IParseState parseState){
        var _keyword =             
        (string)(object)parseState.GetInput((int)(1)); 
;
        var lineNo =             
        (int)(object)parseState.GetInput((int)(2)); 
;
        var name =             
        (Identifier)parseState.GetInput((int)(3)); 
;
      global::ParserHelper.SetCompilationUnitOffset(parseState);Position currentPosition =  global::ParserHelper.TokenPosition.OfAbsolute(1, "FirstTokenAbsolute", parseState);      return (object)(new System.Tuple<int, Identifier, Position>(
        lineNo,name,
       currentPosition));
      }

        internal static readonly IdentifierPositionTupleActionC Instance = new IdentifierPositionTupleActionC();
    }

    /// <summary>
    /// Same as variant C. The identical reads mean a change to the header layout has to be made in
    /// each of these classes.
    /// </summary>
    [System.Serializable]
    internal class IdentifierPositionTupleActionD : FSharpFunc<IParseState,object>{
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal IdentifierPositionTupleActionD() : base(){}
        public override object Invoke (IParseState parseState){
        var _keyword =             
        (string)(object)parseState.GetInput((int)(1)); 
;
        var lineNo =             
        (int)(object)parseState.GetInput((int)(2)); 
;
        var name =             
        (Identifier)parseState.GetInput((int)(3)); 
;
      global::ParserHelper.SetCompilationUnitOffset(parseState);Position currentPosition =  global::ParserHelper.TokenPosition.OfAbsolute(1, "FirstTokenAbsolute", parseState);      return (object)(new System.Tuple<int, Identifier, Position>(
        lineNo,name,
       currentPosition));
      }

        internal static readonly IdentifierPositionTupleActionD Instance = new IdentifierPositionTupleActionD();
    }

    /// <summary>
    /// Reference-list header with a line number, giving four items: line number, name, list,
    /// position.
    /// </summary>
    [System.Serializable]
    internal class IdentifierObjectReferenceListTupleActionB : FSharpFunc<IParseState,object>{
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal IdentifierObjectReferenceListTupleActionB() : base(){}
        public override object Invoke (IParseState parseState){
        var _keyword =             
        (string)(object)parseState.GetInput((int)(1)); 
;
        var lineNo =             
        (int)(object)parseState.GetInput((int)(2)); 
;
        var name =             
        (Identifier)parseState.GetInput((int)(3)); 
;
        var refs =             
        (FSharpList<ObjectReference>)parseState.GetInput((int)(4)); 
;
      // The reference list is stored as read. An empty list at position 4 stays empty and is not
      // replaced with null.
      global::ParserHelper.SetCompilationUnitOffset(parseState);Position currentPosition =  global::ParserHelper.TokenPosition.OfAbsolute(1, "FirstTokenAbsolute", parseState);      return (object)(new System.Tuple<int, Identifier, FSharpList<ObjectReference>, Position>(
        lineNo,name,
        refs,
       currentPosition));
      }

        internal static readonly IdentifierObjectReferenceListTupleActionB Instance = new IdentifierObjectReferenceListTupleActionB();
    }

    /// <summary>
    /// Here position 4 is named ast_on instead of ast_eid. As in the other five-symbol actions, it
    /// is type-checked but not put in the tuple.
    /// </summary>
    [System.Serializable]
    internal class ReferenceIdentifierTupleActionD : FSharpFunc<IParseState,object>{
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ReferenceIdentifierTupleActionD() : base(){}
        public override object Invoke (IParseState parseState){
        var _keyword =             
        (string)(object)parseState.GetInput((int)(1)); 
;
        var lineNo =             
        (int)(object)parseState.GetInput((int)(2)); 
;
        var name =             
        (Identifier)parseState.GetInput((int)(3)); 
;
        var ast_on =             
        (string)(object)parseState.GetInput((int)(4)); 
;
        var dt =             
        (Reference)(object)parseState.GetInput((int)(5)); 
;
      global::ParserHelper.SetCompilationUnitOffset(parseState);Position currentPosition =  global::ParserHelper.TokenPosition.OfAbsolute(1, "FirstTokenAbsolute", parseState);      return (object)(new System.Tuple<int, Identifier, Reference, Position>(
        lineNo,name,
        dt,
       currentPosition));
      }

        internal static readonly ReferenceIdentifierTupleActionD Instance = new ReferenceIdentifierTupleActionD();
    }

    /// <summary>
    /// Two-symbol header: keyword and name. It yields Tuple&lt;Identifier, Position&gt; and has
    /// neither line number nor reference.
    /// </summary>
    [System.Serializable]
    internal class IdentifierPositionPairAction : FSharpFunc<IParseState,object>{
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal IdentifierPositionPairAction() : base(){}
        public override object Invoke (IParseState parseState){
        var _keyword =             
        (string)(object)parseState.GetInput((int)(1)); 
;
        var name =             
        (Identifier)parseState.GetInput((int)(2)); 
;
      // The offset call runs before the position is built here too, even though this rule has only
      // two symbols.
      global::ParserHelper.SetCompilationUnitOffset(parseState);Position currentPosition =  global::ParserHelper.TokenPosition.OfAbsolute(1, "FirstTokenAbsolute", parseState);      return (object)(new System.Tuple<Identifier, Position>(
       name,
       currentPosition));
      }

        internal static readonly IdentifierPositionPairAction Instance = new IdentifierPositionPairAction();
    }

    /// <summary>
    /// Four symbols without a line number, with ast_on at 3 and the Reference at 4. The result is
    /// (name, reference, position).
    /// </summary>
    [System.Serializable]
    internal class IdentifierReferencePositionTupleActionB : FSharpFunc<IParseState,object>{
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal IdentifierReferencePositionTupleActionB() : base(){}
        public override object Invoke (IParseState parseState){
        var _keyword =             
        (string)(object)parseState.GetInput((int)(1)); 
;
        var name =             
        (Identifier)parseState.GetInput((int)(2)); 
;
        var ast_on =             
        (string)(object)parseState.GetInput((int)(3)); 
;
        var dt =             
        (Reference)(object)parseState.GetInput((int)(4)); 
;
      global::ParserHelper.SetCompilationUnitOffset(parseState);Position currentPosition =  global::ParserHelper.TokenPosition.OfAbsolute(1, "FirstTokenAbsolute", parseState);      return (object)(new System.Tuple<Identifier, Reference, Position>(
       name,
        dt,
       currentPosition));
      }

        internal static readonly IdentifierReferencePositionTupleActionB Instance = new IdentifierReferencePositionTupleActionB();
    }

    /// <summary>
    /// Line-number header giving (line number, name, keyword position).
    /// </summary>
    [System.Serializable]
    internal class IdentifierPositionTupleActionE : FSharpFunc<IParseState,object>{
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal IdentifierPositionTupleActionE() : base(){}
        public override object Invoke (IParseState parseState){
        var _keyword =             
        (string)(object)parseState.GetInput((int)(1)); 
;
        var lineNo =             
        (int)(object)parseState.GetInput((int)(2)); 
;
        var name =             
        (Identifier)parseState.GetInput((int)(3)); 
;
      global::ParserHelper.SetCompilationUnitOffset(parseState);Position currentPosition =  global::ParserHelper.TokenPosition.OfAbsolute(1, "FirstTokenAbsolute", parseState);      return (object)(new System.Tuple<int, Identifier, Position>(
        lineNo,name,
       currentPosition));
      }

        internal static readonly IdentifierPositionTupleActionE Instance = new IdentifierPositionTupleActionE();
    }

    /// <summary>
    /// Five-symbol header giving (line number, name, reference, keyword position). The string at
    /// position 4 is only checked for type.
    /// </summary>
    [System.Serializable]
    internal class ReferenceIdentifierTupleActionE : FSharpFunc<IParseState,object>{
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ReferenceIdentifierTupleActionE() : base(){}
        public override object Invoke (IParseState parseState){
        var _keyword =             
        (string)(object)parseState.GetInput((int)(1)); 
;
        var lineNo =             
        (int)(object)parseState.GetInput((int)(2)); 
;
        var name =             
        (Identifier)parseState.GetInput((int)(3)); 
;
        var ast_eid =             
        (string)(object)parseState.GetInput((int)(4)); 
;
        var dt =             
        (Reference)(object)parseState.GetInput((int)(5)); 
;
      global::ParserHelper.SetCompilationUnitOffset(parseState);Position currentPosition =  global::ParserHelper.TokenPosition.OfAbsolute(1, "FirstTokenAbsolute", parseState);      return (object)(new System.Tuple<int, Identifier, Reference, Position>(
        lineNo,name,
        dt,
       currentPosition));
      }

        internal static readonly ReferenceIdentifierTupleActionE Instance = new ReferenceIdentifierTupleActionE();
    }

    [System.Serializable]
    internal partial class IdentifierPositionReducer : FSharpFunc<IParseState,object>{
        /// <summary>
        /// DebuggerNonUserCode makes debuggers step over this parameterless constructor, as with
        /// the action constructors above.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal IdentifierPositionReducer() : base(){}
    }
  }
}
