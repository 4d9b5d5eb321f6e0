/*
 * Supplies the semantic actions of an FsYacc-style LR parser. Each nested class is a function from
 * IParseState to object that runs when a grammar production is reduced. It reads the values
 * already computed for that production's right-hand symbols by 1-based slot through GetInput, then
 * returns the value for the left-hand side boxed as object. The actions cover global variable
 * declarations, parameter passing mode, return types, many kinds of type definition, booleans and
 * right-recursive lists of strings, properties and optional identifiers. Every cast in an Invoke
 * must match the value type that the action for that slot's symbol returned, otherwise the
 * reduction throws InvalidCastException. Each class holds no state and is reached through one
 * static Instance.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using FSharp.Text.Parsing;
using Vallavan.Basis;

namespace Vallavan.Syntax {
  public static partial class Parser
  {
    internal sealed partial class PlaceholderAction : FSharpFunc<IParseState, object>
    {
      public override object Invoke(IParseState parseState)
      {
        // The pair list is already in source order, because the list actions below build it
        // right-recursively.
        FSharpList<Tuple<ParameterEvaluation, Identifier>> _1 = (FSharpList<Tuple<ParameterEvaluation, Identifier>>)parseState.GetInput(1);
        
        TypeDefinition _3 = (TypeDefinition)parseState.GetInput(3);
        
        // Positions are collected for slots 1 and 3 only, each tagged with its grammar symbol
        // name. The same array travels with the pair list and the type into
        // ParseGlobalVariableDeclaration, which builds the declaration node returned to the
        // parser.
        ImmutableArray<Position> locpv = ParserHelper.TokenPositions.Of(1, "ParameterEvaluationDeclarationIdentifierCommaList", 3, "TypeDefinition", parseState);
        
        return (object)ParserHelper.ParseGlobalVariableDeclaration(_1, _3, locpv);
      }
      /// <summary>
      /// One shared instance is enough because Invoke depends only on the parse state passed in.
      /// </summary>
      internal static readonly PlaceholderAction Instance = new PlaceholderAction();
    }
    /// <summary>
    /// Produces the by-value passing mode for a parameter.
    /// </summary>
    [Serializable]
    internal sealed class ByValueParameterAction : FSharpFunc<IParseState, object>
    {
      /// <summary>
      /// Marked as non-user code so the debugger steps over this empty constructor; it only runs
      /// the FSharpFunc base constructor. The same pattern repeats in every action class below.
      /// </summary>
      [System.Diagnostics.DebuggerNonUserCode]
      internal ByValueParameterAction(): base()
      {
      }
      public override object Invoke(IParseState parseState)
      {
        // No slot is read, so the result is the same shared ByValue case however the production
        // matched.
        return (object)ParameterEvaluation.ByValue;
      }
      internal static readonly ByValueParameterAction Instance = new ByValueParameterAction();
    }
    /// <summary>
    /// Produces the by-reference passing mode, carrying the position of the marking token.
    /// </summary>
    [Serializable]
    internal sealed class ByReferenceParameterAction : FSharpFunc<IParseState, object>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal ByReferenceParameterAction(): base()
      {
      }
      public override object Invoke(IParseState parseState)
      {
        // The token text is cast to check the slot type, but only its position reaches the result.
        string _1 = (string)parseState.GetInput(1);
        
        // The T_VAR token at slot 1 is located through TokenPositions.Of, and the resulting
        // position array becomes the payload of NewByReference. Unlike ByValue, each by-reference
        // parameter therefore gets its own case instance.
        return (object)ParameterEvaluation.NewByReference(ParserHelper.TokenPositions.Of(1, "T_VAR", parseState));
      }
      internal static readonly ByReferenceParameterAction Instance = new ByReferenceParameterAction();
    }
    /// <summary>
    /// Reduces to null without reading any slot.
    /// </summary>
    [Serializable]
    internal sealed class NullResultAction4 : FSharpFunc<IParseState, object>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal NullResultAction4(): base()
      {
      }
      public override object Invoke(IParseState parseState)
      {
        // Where the parser reads this slot as an F# option type, null is the runtime form of None.
        return (object)null;
      }
      internal static readonly NullResultAction4 Instance = new NullResultAction4();
    }
    /// <summary>
    /// Reduction for a return type written as a colon followed by a type, with no name.
    /// </summary>
    [Serializable]
    internal sealed class UnnamedReturnTypeAction : FSharpFunc<IParseState, object>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal UnnamedReturnTypeAction(): base()
      {
      }
      public override object Invoke(IParseState parseState)
      {
        // Slot 2 holds the type, and slot 1 the colon whose position is recorded.
        TypeDefinition _2 = (TypeDefinition)parseState.GetInput(2);
        
        // The type and the colon's position array are packed into a value tuple for the unnamed
        // case.
        ReturnType returnType = ReturnType.NewUnNamedReturn(ValueTuple.Create(_2, ParserHelper.TokenPositions.Of(1, "T_COLON", parseState)));
        
        // Wrapped in Some so the result has the same FSharpOption<ReturnType> shape as a missing
        // return type, which is None.
        return (object)FSharpOption<ReturnType>.Some(returnType);
      }
      internal static readonly UnnamedReturnTypeAction Instance = new UnnamedReturnTypeAction();
    }
    /// <summary>
    /// Reduction for a named return type: identifier at slot 1, colon at slot 2, type at slot 3.
    /// </summary>
    [Serializable]
    internal sealed class NamedReturnTypeAction : FSharpFunc<IParseState, object>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal NamedReturnTypeAction(): base()
      {
      }
      public override object Invoke(IParseState parseState)
      {
        Identifier _1 = (Identifier)parseState.GetInput(1);
        
        TypeDefinition _3 = (TypeDefinition)parseState.GetInput(3);
        
        // The colon sits at slot 2 here, one place later than in the unnamed form, so its position
        // is read from index 2.
        ReturnType returnType = ReturnType.NewNamedReturn(ValueTuple.Create(_1, _3, ParserHelper.TokenPositions.Of(2, "T_COLON", parseState)));
        
        return (object)FSharpOption<ReturnType>.Some(returnType);
      }
      internal static readonly NamedReturnTypeAction Instance = new NamedReturnTypeAction();
    }
    /// <summary>
    /// Builds a record reference type from the reference at slot 2 and the boolean at slot 3.
    /// </summary>
    [Serializable]
    internal sealed class RecordReferenceTypeAction : FSharpFunc<IParseState, object>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal RecordReferenceTypeAction(): base()
      {
      }
      public override object Invoke(IParseState parseState)
      {
        string _1 = (string)parseState.GetInput(1);
        
        Reference _2 = (Reference)parseState.GetInput(2);
        
        // Slot 3 is a bool produced by the True or False actions further down; it reaches the
        // helper unchanged.
        bool _3 = (bool)parseState.GetInput(3);
        
        // Construction of the type, including any use of the flag, is left to
        // ParseRecordReferenceType.
        return (object)ALParser.Common.CommonTypes.ParseRecordReferenceType(_2, _3);
      }
      internal static readonly RecordReferenceTypeAction Instance = new RecordReferenceTypeAction();
    }
    /// <summary>
    /// The actions from here through ControlAddIn share one shape: keyword at slot 1, Reference at
    /// slot 2, and a TypeDefinition case chosen by the production itself.
    /// </summary>
    [Serializable]
    internal sealed class CodeunitTypeAction : FSharpFunc<IParseState, object>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal CodeunitTypeAction(): base()
      {
      }
      public override object Invoke(IParseState parseState)
      {
        string _1 = (string)parseState.GetInput(1);
        
        Reference _2 = (Reference)parseState.GetInput(2);
        
        // No source positions are recorded for these object types; an empty array is passed.
        TypeDefinition returnValue = TypeDefinition.NewTypeCodeunit(_2, ImmutableArray<Position>.Empty);
        
        return (object)returnValue;
      }
      internal static readonly CodeunitTypeAction Instance = new CodeunitTypeAction();
    }
    /// <summary>
    /// Same shape as the codeunit action, choosing the page case.
    /// </summary>
    [Serializable]
    internal sealed class PageTypeAction : FSharpFunc<IParseState, object>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal PageTypeAction(): base()
      {
      }
      public override object Invoke(IParseState parseState)
      {
        string _1 = (string)parseState.GetInput(1);
        
        Reference _2 = (Reference)parseState.GetInput(2);
        
        TypeDefinition returnValue = TypeDefinition.NewTypePage(_2, ImmutableArray<Position>.Empty);
        
        return (object)returnValue;
      }
      internal static readonly PageTypeAction Instance = new PageTypeAction();
    }
    /// <summary>
    /// Same shape, choosing the test page case.
    /// </summary>
    [Serializable]
    internal sealed class TestPageTypeAction : FSharpFunc<IParseState, object>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal TestPageTypeAction(): base()
      {
      }
      public override object Invoke(IParseState parseState)
      {
        string _1 = (string)parseState.GetInput(1);
        
        Reference _2 = (Reference)parseState.GetInput(2);
        
        TypeDefinition returnValue = TypeDefinition.NewTypeTestPage(_2, ImmutableArray<Position>.Empty);
        
        return (object)returnValue;
      }
      internal static readonly TestPageTypeAction Instance = new TestPageTypeAction();
    }
    /// <summary>
    /// Same shape, choosing the test request page case.
    /// </summary>
    [Serializable]
    internal sealed class TestRequestPageTypeAction : FSharpFunc<IParseState, object>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal TestRequestPageTypeAction(): base()
      {
      }
      public override object Invoke(IParseState parseState)
      {
        string _1 = (string)parseState.GetInput(1);
        
        Reference _2 = (Reference)parseState.GetInput(2);
        
        TypeDefinition returnValue = TypeDefinition.NewTypeTestRequestPage(_2, ImmutableArray<Position>.Empty);
        
        return (object)returnValue;
      }
      internal static readonly TestRequestPageTypeAction Instance = new TestRequestPageTypeAction();
    }
    /// <summary>
    /// Same shape, choosing the report case.
    /// </summary>
    [Serializable]
    internal sealed class ReportTypeAction : FSharpFunc<IParseState, object>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal ReportTypeAction(): base()
      {
      }
      public override object Invoke(IParseState parseState)
      {
        string _1 = (string)parseState.GetInput(1);
        
        Reference _2 = (Reference)parseState.GetInput(2);
        
        TypeDefinition returnValue = TypeDefinition.NewTypeReport(_2, ImmutableArray<Position>.Empty);
        
        return (object)returnValue;
      }
      internal static readonly ReportTypeAction Instance = new ReportTypeAction();
    }
    /// <summary>
    /// Same shape, choosing the XMLport case.
    /// </summary>
    [Serializable]
    internal sealed class XmlPortTypeAction : FSharpFunc<IParseState, object>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal XmlPortTypeAction(): base()
      {
      }
      public override object Invoke(IParseState parseState)
      {
        string _1 = (string)parseState.GetInput(1);
        
        Reference _2 = (Reference)parseState.GetInput(2);
        
        TypeDefinition returnValue = TypeDefinition.NewTypeXMLport(_2, ImmutableArray<Position>.Empty);
        
        return (object)returnValue;
      }
      internal static readonly XmlPortTypeAction Instance = new XmlPortTypeAction();
    }
    /// <summary>
    /// Same shape, choosing the query case.
    /// </summary>
    [Serializable]
    internal sealed class QueryTypeAction : FSharpFunc<IParseState, object>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal QueryTypeAction(): base()
      {
      }
      public override object Invoke(IParseState parseState)
      {
        string _1 = (string)parseState.GetInput(1);
        
        Reference _2 = (Reference)parseState.GetInput(2);
        
        TypeDefinition returnValue = TypeDefinition.NewTypeQuery(_2, ImmutableArray<Position>.Empty);
        
        return (object)returnValue;
      }
      internal static readonly QueryTypeAction Instance = new QueryTypeAction();
    }
    /// <summary>
    /// Builds a .NET type from a dotted name given as an identifier list at slot 2.
    /// </summary>
    [Serializable]
    internal sealed class DotNetTypeAction : FSharpFunc<IParseState, object>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal DotNetTypeAction(): base()
      {
      }
      public override object Invoke(IParseState parseState)
      {
        string _1 = (string)parseState.GetInput(1);
        
        FSharpList<Identifier> _2 = (FSharpList<Identifier>)parseState.GetInput(2);
        
        // The F# list is copied into an ImmutableArray in the same order. For example, a list of
        // A, B, C becomes a three-element QualifiedName holding A, B, C; an empty list gives an
        // empty name.
        TypeDefinition returnValue = TypeDefinition.NewTypeDotNet(new QualifiedName(ImmutableArray.CreateRange<Identifier>(_2)), ImmutableArray<Position>.Empty);
        
        return (object)returnValue;
      }
      internal static readonly DotNetTypeAction Instance = new DotNetTypeAction();
    }
    /// <summary>
    /// Same keyword-and-Reference shape, choosing the enum case.
    /// </summary>
    [Serializable]
    internal sealed class EnumTypeAction : FSharpFunc<IParseState, object>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal EnumTypeAction(): base()
      {
      }
      public override object Invoke(IParseState parseState)
      {
        string _1 = (string)parseState.GetInput(1);
        
        Reference _2 = (Reference)parseState.GetInput(2);
        
        TypeDefinition returnValue = TypeDefinition.NewTypeEnum(_2, ImmutableArray<Position>.Empty);
        
        return (object)returnValue;
      }
      internal static readonly EnumTypeAction Instance = new EnumTypeAction();
    }
    /// <summary>
    /// Same shape, choosing the interface case.
    /// </summary>
    [Serializable]
    internal sealed class InterfaceTypeAction : FSharpFunc<IParseState, object>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal InterfaceTypeAction(): base()
      {
      }
      public override object Invoke(IParseState parseState)
      {
        string _1 = (string)parseState.GetInput(1);
        
        Reference _2 = (Reference)parseState.GetInput(2);
        
        TypeDefinition returnValue = TypeDefinition.NewTypeInterface(_2, ImmutableArray<Position>.Empty);
        
        return (object)returnValue;
      }
      internal static readonly InterfaceTypeAction Instance = new InterfaceTypeAction();
    }
    /// <summary>
    /// Same shape, choosing the control add-in case.
    /// </summary>
    [Serializable]
    internal sealed class ControlAddInTypeAction : FSharpFunc<IParseState, object>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal ControlAddInTypeAction(): base()
      {
      }
      public override object Invoke(IParseState parseState)
      {
        string _1 = (string)parseState.GetInput(1);
        
        Reference _2 = (Reference)parseState.GetInput(2);
        
        TypeDefinition returnValue = TypeDefinition.NewTypeControlAddIn(_2, ImmutableArray<Position>.Empty);
        
        return (object)returnValue;
      }
      internal static readonly ControlAddInTypeAction Instance = new ControlAddInTypeAction();
    }
    /// <summary>
    /// Builds an option type from a list of optional identifiers at slot 2.
    /// </summary>
    [Serializable]
    internal sealed class OptionTypeAction : FSharpFunc<IParseState, object>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal OptionTypeAction(): base()
      {
      }
      public override object Invoke(IParseState parseState)
      {
        string _1 = (string)parseState.GetInput(1);
        
        // Entries may be None, which is null at runtime, so consumers of the list must handle
        // missing members. The list keeps source order.
        FSharpList<FSharpOption<Identifier>> _2 = (FSharpList<FSharpOption<Identifier>>)parseState.GetInput(2);
        
        TypeDefinition returnValue = TypeDefinition.NewTypeOption(_2, ImmutableArray<Position>.Empty);
        
        return (object)returnValue;
      }
      internal static readonly OptionTypeAction Instance = new OptionTypeAction();
    }
    /// <summary>
    /// Builds a text constant type from a list of identifier-equals-string entries at slot 2.
    /// </summary>
    [Serializable]
    internal sealed class TextConstTypeAction : FSharpFunc<IParseState, object>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal TextConstTypeAction(): base()
      {
      }
      public override object Invoke(IParseState parseState)
      {
        string _1 = (string)parseState.GetInput(1);
        
        FSharpList<IdentifierEqualsString> _2 = (FSharpList<IdentifierEqualsString>)parseState.GetInput(2);
        
        TypeDefinition returnValue = TypeDefinition.NewTypeTextConst(_2, ImmutableArray<Position>.Empty);
        
        return (object)returnValue;
      }
      internal static readonly TextConstTypeAction Instance = new TextConstTypeAction();
    }
    /// <summary>
    /// Builds an array type from the keyword at slot 1, a dimension list at slot 3, a token at slot
    /// 5 and the element type at slot 6; slots 2 and 4 are not read.
    /// </summary>
    [Serializable]
    internal sealed class ArrayTypeAction : FSharpFunc<IParseState, object>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal ArrayTypeAction(): base()
      {
      }
      public override object Invoke(IParseState parseState)
      {
        string _1 = (string)parseState.GetInput(1);
        
        // The dimension list is passed through unchanged. For example, sizes 10 and 5 give
        // NewTypeArray of that two-element list and the element type, with empty positions.
        FSharpList<int> _3 = (FSharpList<int>)parseState.GetInput(3);
        
        string _5 = (string)parseState.GetInput(5);
        
        TypeDefinition _6 = (TypeDefinition)parseState.GetInput(6);
        
        TypeDefinition returnValue = TypeDefinition.NewTypeArray(_3, _6, ImmutableArray<Position>.Empty);
        
        return (object)returnValue;
      }
      internal static readonly ArrayTypeAction Instance = new ArrayTypeAction();
    }
    [Serializable]
    internal sealed class LabelTypeAction : FSharpFunc<IParseState, object>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal LabelTypeAction(): base()
      {
      }
      /// <summary>
      /// Builds a label type from the text at slot 2 with no attributes.
      /// </summary>
      public override object Invoke(IParseState parseState)
      {
        string _1 = (string)parseState.GetInput(1);
        
        string _2 = (string)parseState.GetInput(2);
        
        // The label text is passed through Typex_String.Intern, and attributes are explicitly
        // None.
        TypeDefinition returnValue = TypeDefinition.NewTypeLabel(Typex_String.Intern(_2), FSharpOption<LabelAttributes>.None, ImmutableArray<Position>.Empty);
        
        return (object)returnValue;
      }
      internal static readonly LabelTypeAction Instance = new LabelTypeAction();
    }
    /// <summary>
    /// Label type whose property list at slot 4 is turned into attributes.
    /// </summary>
    [Serializable]
    internal sealed class LabelWithPropertiesAction : FSharpFunc<IParseState, object>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal LabelWithPropertiesAction(): base()
      {
      }
      public override object Invoke(IParseState parseState)
      {
        string _1 = (string)parseState.GetInput(1);
        
        string _2 = (string)parseState.GetInput(2);
        
        FSharpList<Property> _4 = (FSharpList<Property>)parseState.GetInput(4);
        
        // Extensions.ToLabelAttributes converts the properties into an optional LabelAttributes
        // value, which is then stored on the label exactly as returned.
        FSharpOption<LabelAttributes> returnValue = Extensions.ToLabelAttributes(_4);
        
        TypeDefinition returnValue2 = TypeDefinition.NewTypeLabel(Typex_String.Intern(_2), returnValue, ImmutableArray<Position>.Empty);
        
        return (object)returnValue2;
      }
      internal static readonly LabelWithPropertiesAction Instance = new LabelWithPropertiesAction();
    }
    /// <summary>
    /// Sized type: a type name token at slot 1 and an integer size at slot 3.
    /// </summary>
    [Serializable]
    internal sealed class SizedTypeAction : FSharpFunc<IParseState, object>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal SizedTypeAction(): base()
      {
      }
      public override object Invoke(IParseState parseState)
      {
        string _1 = (string)parseState.GetInput(1);
        
        int _3 = (int)parseState.GetInput(3);
        
        // The name text at slot 1 becomes an Identifier with the singular position of the T_ID
        // token, so this is one of the few type actions that keeps a source position.
        Identifier _4 = new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_ID", parseState));
        
        // The size is always wrapped in Some because this production always has one. For example,
        // a name with size 30 reaches ParseSizedType as the identifier plus Some(30).
        return (object)ALParser.Common.CommonTypes.ParseSizedType(_4, FSharpOption<int>.Some(_3));
      }
      internal static readonly SizedTypeAction Instance = new SizedTypeAction();
    }
    /// <summary>
    /// Generic type: the name string at slot 1 and the type argument list at slot 4.
    /// </summary>
    [Serializable]
    internal sealed class GenericTypeAction : FSharpFunc<IParseState, object>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal GenericTypeAction(): base()
      {
      }
      public override object Invoke(IParseState parseState)
      {
        string _1 = (string)parseState.GetInput(1);
        
        string _2 = (string)parseState.GetInput(2);
        
        FSharpList<TypeDefinition> _4 = (FSharpList<TypeDefinition>)parseState.GetInput(4);
        
        // Only the raw name and the argument list reach ParseGenericType; the string at slot 2 is
        // not passed on.
        return (object)ALParser.Common.CommonTypes.ParseGenericType(_1, _4);
      }
      internal static readonly GenericTypeAction Instance = new GenericTypeAction();
    }
    /// <summary>
    /// Plain type named by a single identifier.
    /// </summary>
    [Serializable]
    internal sealed class SimpleTypeAction : FSharpFunc<IParseState, object>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal SimpleTypeAction(): base()
      {
      }
      public override object Invoke(IParseState parseState)
      {
        Identifier _1 = (Identifier)parseState.GetInput(1);
        
        // Only the identifier's Name is passed and an empty position array replaces its location.
        return (object)ALParser.Common.CommonTypes.ParseSimpleType(_1.Name, ImmutableArray<Position>.Empty);
      }
      internal static readonly SimpleTypeAction Instance = new SimpleTypeAction();
    }
    /// <summary>
    /// Boolean false for a production that reads no slots.
    /// </summary>
    [Serializable]
    internal sealed class FalseValueAction : FSharpFunc<IParseState, object>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal FalseValueAction(): base()
      {
      }
      public override object Invoke(IParseState parseState)
      {
        return (object)false;
      }
      internal static readonly FalseValueAction Instance = new FalseValueAction();
    }
    /// <summary>
    /// Boolean true once the token at slot 1 is matched; its text is read but does not affect the
    /// result.
    /// </summary>
    [Serializable]
    internal sealed class TrueValueAction : FSharpFunc<IParseState, object>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal TrueValueAction(): base()
      {
      }
      public override object Invoke(IParseState parseState)
      {
        string _1 = (string)parseState.GetInput(1);
        
        return (object)true;
      }
      internal static readonly TrueValueAction Instance = new TrueValueAction();
    }
    /// <summary>
    /// The three string-list actions build lists right-recursively: empty, a single item, then item
    /// at slot 1 consed onto the tail at slot 3.
    /// </summary>
    [Serializable]
    internal sealed class EmptyStringListAction : FSharpFunc<IParseState, object>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal EmptyStringListAction(): base()
      {
      }
      public override object Invoke(IParseState parseState)
      {
        return (object)FSharpList<string>.Empty;
      }
      internal static readonly EmptyStringListAction Instance = new EmptyStringListAction();
    }
    [Serializable]
    internal sealed class SingleStringListAction : FSharpFunc<IParseState, object>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal SingleStringListAction(): base()
      {
      }
      public override object Invoke(IParseState parseState)
      {
        string _1 = (string)parseState.GetInput(1);
        
        // A single-element list, used at the right end of a recursive list.
        return (object)FSharpList<string>.Cons(_1, FSharpList<string>.Empty);
      }
      internal static readonly SingleStringListAction Instance = new SingleStringListAction();
    }
    [Serializable]
    internal sealed class StringListConsAction : FSharpFunc<IParseState, object>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal StringListConsAction(): base()
      {
      }
      public override object Invoke(IParseState parseState)
      {
        string _1 = (string)parseState.GetInput(1);
        
        FSharpList<string> _3 = (FSharpList<string>)parseState.GetInput(3);
        
        // Slot 2 is the separator. For a, b, c the parser reduces c first to [c], then b onto it,
        // then a, giving [a; b; c] in source order.
        return (object)FSharpList<string>.Cons(_1, _3);
      }
      internal static readonly StringListConsAction Instance = new StringListConsAction();
    }
    /// <summary>
    /// Property lists follow the same empty, single and cons pattern as the string lists.
    /// </summary>
    [Serializable]
    internal sealed class EmptyPropertyListAction : FSharpFunc<IParseState, object>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal EmptyPropertyListAction(): base()
      {
      }
      public override object Invoke(IParseState parseState)
      {
        return (object)FSharpList<Property>.Empty;
      }
      internal static readonly EmptyPropertyListAction Instance = new EmptyPropertyListAction();
    }
    [Serializable]
    internal sealed class SinglePropertyListAction : FSharpFunc<IParseState, object>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal SinglePropertyListAction(): base()
      {
      }
      public override object Invoke(IParseState parseState)
      {
        Property _1 = (Property)parseState.GetInput(1);
        
        return (object)FSharpList<Property>.Cons(_1, FSharpList<Property>.Empty);
      }
      internal static readonly SinglePropertyListAction Instance = new SinglePropertyListAction();
    }
    [Serializable]
    internal sealed class PropertyListConsAction : FSharpFunc<IParseState, object>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal PropertyListConsAction(): base()
      {
      }
      public override object Invoke(IParseState parseState)
      {
        Property _1 = (Property)parseState.GetInput(1);
        
        FSharpList<Property> _3 = (FSharpList<Property>)parseState.GetInput(3);
        
        // Cons keeps source order because the tail at slot 3 is already built before this
        // reduction runs.
        return (object)FSharpList<Property>.Cons(_1, _3);
      }
      internal static readonly PropertyListConsAction Instance = new PropertyListConsAction();
    }
    /// <summary>
    /// Returns null; read as an F# option this is None, the missing-member form used in
    /// option-identifier lists.
    /// </summary>
    [Serializable]
    internal sealed class NoneValueAction : FSharpFunc<IParseState, object>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal NoneValueAction(): base()
      {
      }
      public override object Invoke(IParseState parseState)
      {
        return (object)null;
      }
      internal static readonly NoneValueAction Instance = new NoneValueAction();
    }
    /// <summary>
    /// Wraps the identifier at slot 1 in Some.
    /// </summary>
    [Serializable]
    internal sealed class SomeIdentifierAction : FSharpFunc<IParseState, object>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal SomeIdentifierAction(): base()
      {
      }
      public override object Invoke(IParseState parseState)
      {
        Identifier _1 = (Identifier)parseState.GetInput(1);
        
        return (object)FSharpOption<Identifier>.Some(_1);
      }
      internal static readonly SomeIdentifierAction Instance = new SomeIdentifierAction();
    }
    [Serializable]
    internal sealed class SingleOptionIdentifierListAction : FSharpFunc<IParseState, object>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal SingleOptionIdentifierListAction(): base()
      {
      }
      public override object Invoke(IParseState parseState)
      {
        FSharpOption<Identifier> _1 = (FSharpOption<Identifier>)parseState.GetInput(1);
        
        // Starts an option list from one entry, which may itself be None.
        return (object)FSharpList<FSharpOption<Identifier>>.Cons(_1, FSharpList<FSharpOption<Identifier>>.Empty);
      }
      internal static readonly SingleOptionIdentifierListAction Instance = new SingleOptionIdentifierListAction();
    }
    [Serializable]
    internal sealed class OptionIdentifierListConsAction : FSharpFunc<IParseState, object>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal OptionIdentifierListConsAction(): base()
      {
      }
      public override object Invoke(IParseState parseState)
      {
        FSharpOption<Identifier> _1 = (FSharpOption<Identifier>)parseState.GetInput(1);
        
        FSharpList<FSharpOption<Identifier>> _3 = (FSharpList<FSharpOption<Identifier>>)parseState.GetInput(3);
        
        // Prepends the entry at slot 1 to the already-built tail at slot 3, keeping source order.
        return (object)FSharpList<FSharpOption<Identifier>>.Cons(_1, _3);
      }
      internal static readonly OptionIdentifierListConsAction Instance = new OptionIdentifierListConsAction();
    }
    /// <summary>
    /// Reduces to null without reading any slot.
    /// </summary>
    [Serializable]
    internal sealed class NullListAction : FSharpFunc<IParseState, object>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal NullListAction(): base()
      {
      }
      public override object Invoke(IParseState parseState)
      {
        return (object)null;
      }
      internal static readonly NullListAction Instance = new NullListAction();
    }
    [Serializable]
    internal sealed partial class IdentifierToOption : FSharpFunc<IParseState, object>
    {
      /// <summary>
      /// Same non-user-code base constructor as the other actions; this class's Invoke is defined
      /// elsewhere in the partial class.
      /// </summary>
      [System.Diagnostics.DebuggerNonUserCode]
      internal IdentifierToOption(): base()
      {
      }
    }
  }
}
