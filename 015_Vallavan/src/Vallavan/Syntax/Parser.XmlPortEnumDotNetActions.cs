/*
 * Supplies the semantic actions of an FsYacc-style LR parser. Each nested class is an F# function
 * from IParseState to object: when its grammar rule is reduced, it reads the values of the rule's
 * right-hand-side symbols with GetInput (slot 1 is the first symbol) and builds the syntax value
 * for that rule. The rules cover XML port bodies, schemas, nodes and elements, enum value lists,
 * and .NET assembly and type declarations. Lists are built right-recursively: a sequence action
 * joins the first item to the already-built rest, and a companion action yields the empty value.
 * The classes hold no state, and each exposes one static instance so the same object can serve
 * every reduction of its rule.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using FSharp.Text.Parsing;
using Vallavan.Basis;
using static Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions;

namespace Vallavan.Syntax
{
  public static partial class Parser
  {
    internal sealed partial class PlaceholderParser : FSharpFunc<IParseState, object>
    {
      /// <summary>
      /// Uses slots 1 to 4. Slot 1 is a property and slot 2 an optional schema. Slot 3 is cast
      /// directly rather than unboxed, so a null slot reads as None. Slot 4 is a pair whose first
      /// part holds variables, procedure, event and positions, and whose second part holds the
      /// trigger list; it is unboxed twice, once for each part, and both parts go to
      /// CreateXmlPortBody.
      /// </summary>
      public override object Invoke(IParseState parseState) =>
        global::ParserHelper.CreateXmlPortBody(
            UnboxGeneric<Property>(parseState.GetInput(1)),
            (FSharpOption<XmlPortSchema>)parseState.GetInput(2),
            (FSharpOption<Tuple<
                Property,
                FSharpOption<PageLayout>,
                FSharpOption<PageActions>,
                Tuple<FSharpList<VariableDeclarations>,
                    ProcedureDeclaration,
                    EventDeclaration,
                    ImmutableArray<Position>>,
                Identifier,
                ImmutableArray<Position>>>)parseState.GetInput(3),
            UnboxGeneric<Tuple<Tuple<FSharpList<VariableDeclarations>,
                ProcedureDeclaration,
                EventDeclaration,
                ImmutableArray<Position>>,
                FSharpList<Trigger>>>(parseState.GetInput(4))
            .Item1,
            UnboxGeneric<Tuple<Tuple<FSharpList<VariableDeclarations>,
                ProcedureDeclaration,
                EventDeclaration,
                ImmutableArray<Position>>,
                FSharpList<Trigger>>>(parseState.GetInput(4))
            .Item2);
      /// <summary>
      /// Shared instance; Invoke reads only the parse state it is given, so reuse keeps no data
      /// between reductions.
      /// </summary>
      internal static readonly PlaceholderParser XmlPortBodyBuilderInstance = new PlaceholderParser();
    }

    internal sealed class NullParseResult : FSharpFunc<IParseState, object>
    {
      /// <summary>
      /// Null is the runtime form of an F# option's None, so whatever unboxes or casts this result
      /// as an option sees None.
      /// </summary>
      public override object Invoke(IParseState parseState) =>
        null;
      internal static readonly NullParseResult NullParseResultInstance = new NullParseResult();
    }

    internal sealed class XmlPortSchemaBuilder : FSharpFunc<IParseState, object>
    {
      /// <summary>
      /// Only slot 3 carries a value; the other symbols of the rule are ignored. The node is paired
      /// with an empty position array, so this schema records no positions of its own, and is
      /// wrapped in Some to fit the optional schema slot read by the body action above.
      /// </summary>
      public override object Invoke(IParseState parseState) =>
        FSharpOption<XmlPortSchema>.Some(
            XmlPortSchema.NewXmlPortSchema(
                (UnboxGeneric<XmlPortNode>(
                   parseState.GetInput(3)),
                   ImmutableArray<Position>.Empty)));
      internal static readonly XmlPortSchemaBuilder XmlPortSchemaBuilderInstance = new XmlPortSchemaBuilder();
    }

    internal sealed class EmptyXmlPortNode : FSharpFunc<IParseState, object>
    {
      /// <summary>
      /// Returns the shared empty node, the value a node sequence can end in.
      /// </summary>
      public override object Invoke(IParseState parseState) =>
        XmlPortNode.XmlPortNodeEmpty;
      internal static readonly EmptyXmlPortNode EmptyXmlPortNodeInstance = new EmptyXmlPortNode();
    }

    internal sealed class XmlPortNodeSequence : FSharpFunc<IParseState, object>
    {
      /// <summary>
      /// Joins the element at slot 1, wrapped as a node together with its token positions, to the
      /// sequence at slot 2. For two elements A and B ending in the empty node, the result nests as
      /// Sequence(Node(A, posA), Sequence(Node(B, posB), Empty)).
      /// </summary>
      public override object Invoke(IParseState parseState) =>
        XmlPortNode.NewXmlPortNodeSequence(
            (XmlPortNode.NewXmlPortNode(
                (UnboxGeneric<AbstractXmlPortNode>(
                   parseState.GetInput(1)),
                 global::ParserHelper.TokenPositions.Of(
                   1,
                   "AbstractXmlPortNode",
                   parseState))),
             UnboxGeneric<XmlPortNode>(
               parseState.GetInput(2))));
      internal static readonly XmlPortNodeSequence XmlPortNodeSequenceInstance = new XmlPortNodeSequence();
    }

    internal sealed class TableElementBuilder : FSharpFunc<IParseState, object>
    {
      /// <summary>
      /// A table element takes its name from slot 3 and the table reference from slot 5, tagged as
      /// ObjectType.Table, with child nodes from slot 9. The properties at slot 8 and triggers at
      /// slot 10 are merged by PropertiesAndTriggers. The argument order differs from the slot
      /// order, with children before properties, so keep both in step when the rule changes.
      /// </summary>
      public override object Invoke(IParseState parseState) =>
        AbstractXmlPortNode.NewTableElement(
            (UnboxGeneric<Identifier>(
               parseState.GetInput(3)),
             new ObjectReference(
                 ObjectType.Table,
                 (Reference)parseState.GetInput(5)),
             UnboxGeneric<XmlPortNode>(
                 parseState.GetInput(9)),
             global::ParserHelper.PropertiesAndTriggers(
                 UnboxGeneric<Property>(
                     parseState.GetInput(8)),
                 UnboxGeneric<FSharpList<Trigger>>(
                     parseState.GetInput(10)))));
      internal static readonly TableElementBuilder TableElementBuilderInstance = new TableElementBuilder();
    }

    internal sealed class TextElementBuilder : FSharpFunc<IParseState, object>
    {
      /// <summary>
      /// Same shape as a table element but without an object reference, so the slots shift: name at
      /// 3, properties at 6, children at 7, triggers at 8.
      /// </summary>
      public override object Invoke(IParseState parseState) =>
        AbstractXmlPortNode.NewTextElement(
            (UnboxGeneric<Identifier>(
               parseState.GetInput(3)),
             UnboxGeneric<XmlPortNode>(
               parseState.GetInput(7)),
             global::ParserHelper.PropertiesAndTriggers(
               UnboxGeneric<Property>(
                 parseState.GetInput(6)),
               UnboxGeneric<FSharpList<Trigger>>(
                 parseState.GetInput(8)))));
      internal static readonly TextElementBuilder TextElementBuilderInstance = new TextElementBuilder();
    }

    internal sealed class FieldElementBuilder : FSharpFunc<IParseState, object>
    {
      /// <summary>
      /// Besides the expression at slot 5, this passes the positions recorded for that expression,
      /// taken through Block.head, so later stages can point at the source expression. Children are
      /// at 9, properties at 8 and triggers at 10.
      /// </summary>
      public override object Invoke(IParseState parseState) =>
        AbstractXmlPortNode.NewFieldElement(
            UnboxGeneric<Identifier>(
              parseState.GetInput(3)),
            UnboxGeneric<Expression>(
              parseState.GetInput(5)),
            Block.head(
              global::ParserHelper.TokenPositions.Of(
                5,
                "expression",
                parseState)),
            UnboxGeneric<XmlPortNode>(
              parseState.GetInput(9)),
            global::ParserHelper.PropertiesAndTriggers(
              UnboxGeneric<Property>(
                parseState.GetInput(8)),
              UnboxGeneric<FSharpList<Trigger>>(
                parseState.GetInput(10))));
      internal static readonly FieldElementBuilder FieldElementBuilderInstance = new FieldElementBuilder();
    }

    internal sealed class TextAttributeBuilder : FSharpFunc<IParseState, object>
    {
      /// <summary>
      /// An attribute has no children: only the name at slot 3 and the properties and triggers at
      /// slots 6 and 7 are kept.
      /// </summary>
      public override object Invoke(IParseState parseState) =>
        AbstractXmlPortNode.NewTextAttribute(
            (UnboxGeneric<Identifier>(
               parseState.GetInput(3)),
             global::ParserHelper.PropertiesAndTriggers(
               UnboxGeneric<Property>(
                 parseState.GetInput(6)),
               UnboxGeneric<FSharpList<Trigger>>(
                 parseState.GetInput(7)))));
      internal static readonly TextAttributeBuilder TextAttributeBuilderInstance = new TextAttributeBuilder();
    }

    internal sealed class FieldAttributeBuilder : FSharpFunc<IParseState, object>
    {
      /// <summary>
      /// Like the field element but without children, so properties and triggers sit at slots 8 and
      /// 9 directly after the expression slots.
      /// </summary>
      public override object Invoke(IParseState parseState) =>
        AbstractXmlPortNode.NewFieldAttribute(
            UnboxGeneric<Identifier>(
              parseState.GetInput(3)),
            UnboxGeneric<Expression>(
              parseState.GetInput(5)),
            Block.head(
              global::ParserHelper.TokenPositions.Of(
                5,
                "expression",
                parseState)),
            global::ParserHelper.PropertiesAndTriggers(
              UnboxGeneric<Property>(
                parseState.GetInput(8)),
              UnboxGeneric<FSharpList<Trigger>>(
                parseState.GetInput(9))));
      internal static readonly FieldAttributeBuilder FieldAttributeBuilderInstance = new FieldAttributeBuilder();
    }

    internal sealed class PropertyEnumValuePair : FSharpFunc<IParseState, object>
    {
      /// <summary>
      /// Pairs the property at slot 1 with the enum value list at slot 2 as a plain tuple for an
      /// enclosing rule to take apart.
      /// </summary>
      public override object Invoke(IParseState parseState) =>
        new Tuple<Property, EnumValue>(
            UnboxGeneric<Property>(
              parseState.GetInput(1)),
            UnboxGeneric<EnumValue>(
              parseState.GetInput(2)));
      internal static readonly PropertyEnumValuePair PropertyEnumValuePairInstance = new PropertyEnumValuePair();
    }

    internal sealed class EmptyEnumValue : FSharpFunc<IParseState, object>
    {
      /// <summary>
      /// Empty case for enum value lists, used where a list has no entries or as the final tail of
      /// a sequence.
      /// </summary>
      public override object Invoke(IParseState parseState) =>
        EnumValue.EnumValueEmpty;
      internal static readonly EmptyEnumValue EmptyEnumValueInstance = new EmptyEnumValue();
    }

    internal sealed class EnumValueSequence : FSharpFunc<IParseState, object>
    {
      /// <summary>
      /// Unlike the XML node sequence, the head is stored as is, with no wrapper or positions,
      /// because both slots already hold EnumValue.
      /// </summary>
      public override object Invoke(IParseState parseState) =>
        EnumValue.NewEnumValueSequence(
            (UnboxGeneric<EnumValue>(
               parseState.GetInput(1)),
             UnboxGeneric<EnumValue>(
               parseState.GetInput(2))));
      internal static readonly EnumValueSequence EnumValueSequenceInstance = new EnumValueSequence();
    }

    internal sealed class EnumValueBuilder : FSharpFunc<IParseState, object>
    {
      /// <summary>
      /// The (int) cast unboxes slot 3 and throws if that slot does not hold a boxed int. The name
      /// comes from slot 5 and properties from slot 8. Positions are collected for the T_VALUE,
      /// T_LCURLY and T_RCURLY tokens at slots 1, 7 and 9.
      /// </summary>
      public override object Invoke(IParseState parseState) =>
        EnumValue.NewEnumValue(
            ((int)parseState.GetInput(3),
             UnboxGeneric<Identifier>(
               parseState.GetInput(5)),
             UnboxGeneric<Property>(
               parseState.GetInput(8)),
             global::ParserHelper.TokenPositions.Of(
               1,
               "T_VALUE",
               7,
               "T_LCURLY",
               9,
               "T_RCURLY",
               parseState)));
      internal static readonly EnumValueBuilder EnumValueBuilderInstance = new EnumValueBuilder();
    }

    internal sealed class PropertyIdentity : FSharpFunc<IParseState, object>
    {
      /// <summary>
      /// This class and the four after it behave the same: each returns slot 1 unboxed as Property,
      /// so each serves a rule that only passes its single child up.
      /// </summary>
      public override object Invoke(IParseState parseState) =>
        UnboxGeneric<Property>(parseState.GetInput(1));
      internal static readonly PropertyIdentity PropertyIdentityInstance = new PropertyIdentity();
    }

    internal sealed class PropertyUnwrap : FSharpFunc<IParseState, object>
    {
      public override object Invoke(IParseState parseState) =>
        UnboxGeneric<Property>(parseState.GetInput(1));
      internal static readonly PropertyUnwrap PropertyUnwrapInstance = new PropertyUnwrap();
    }

    internal sealed class PropertyCast : FSharpFunc<IParseState, object>
    {
      public override object Invoke(IParseState parseState) =>
        UnboxGeneric<Property>(parseState.GetInput(1));
      internal static readonly PropertyCast PropertyCastInstance = new PropertyCast();
    }

    internal sealed class PropertyPassthrough : FSharpFunc<IParseState, object>
    {
      public override object Invoke(IParseState parseState) =>
        UnboxGeneric<Property>(parseState.GetInput(1));
      internal static readonly PropertyPassthrough PropertyPassthroughInstance = new PropertyPassthrough();
    }

    internal sealed class PropertyExtractor : FSharpFunc<IParseState, object>
    {
      public override object Invoke(IParseState parseState) =>
        UnboxGeneric<Property>(parseState.GetInput(1));
      internal static readonly PropertyExtractor PropertyExtractorInstance = new PropertyExtractor();
    }

    internal sealed class PropertyProcedureEventTuple : FSharpFunc<IParseState, object>
    {
      /// <summary>
      /// Slot 2 holds the same nested pair that the body action reads. Only the procedure
      /// (Item1.Item2) and event (Item1.Item3) are kept next to the property at slot 1; the
      /// variables, positions and trigger list are dropped. Slot 2 is unboxed once per field taken.
      /// </summary>
      public override object Invoke(IParseState parseState) =>
      new Tuple<Property,
          ProcedureDeclaration,
          EventDeclaration>(
              UnboxGeneric<Property>(
                parseState.GetInput(1)),
              UnboxGeneric<Tuple<Tuple<FSharpList<VariableDeclarations>,
                  ProcedureDeclaration,
                  EventDeclaration,
                  ImmutableArray<Position>>,
                  FSharpList<Trigger>>>(
                parseState.GetInput(2))
              .Item1
              .Item2,
              UnboxGeneric<Tuple<Tuple<FSharpList<VariableDeclarations>,
                  ProcedureDeclaration,
                  EventDeclaration,
                  ImmutableArray<Position>>,
                  FSharpList<Trigger>>>(
                parseState.GetInput(2))
              .Item1
              .Item3);
      internal static readonly PropertyProcedureEventTuple PropertyProcedureEventTupleInstance = new PropertyProcedureEventTuple();
    }

    internal sealed class PropertyAssemblyPair : FSharpFunc<IParseState, object>
    {
      /// <summary>
      /// Pairs the property at slot 1 with the assembly list at slot 2, in the same way as the enum
      /// pair above.
      /// </summary>
      public override object Invoke(IParseState parseState) =>
      new Tuple<Property, DotNetAssembly>(
              UnboxGeneric<Property>(
                  parseState.GetInput(1)),
              UnboxGeneric<DotNetAssembly>(
                  parseState.GetInput(2)));
      internal static readonly PropertyAssemblyPair PropertyAssemblyPairInstance = new PropertyAssemblyPair();
    }

    internal sealed class EmptyDotNetAssembly : FSharpFunc<IParseState, object>
    {
      /// <summary>
      /// Empty case for assembly lists.
      /// </summary>
      public override object Invoke(IParseState parseState) =>
      DotNetAssembly.DotNetAssemblyEmpty;
      internal static readonly EmptyDotNetAssembly EmptyDotNetAssemblyInstance = new EmptyDotNetAssembly();
    }

    internal sealed class DotNetAssemblySequence : FSharpFunc<IParseState, object>
    {
      /// <summary>
      /// Both slots hold DotNetAssembly, so a list of n assemblies becomes n nested sequences over
      /// the last tail.
      /// </summary>
      public override object Invoke(IParseState parseState) =>
      DotNetAssembly.NewDotNetAssemblySequence(
              UnboxGeneric<DotNetAssembly>(
                  parseState.GetInput(1)),
              UnboxGeneric<DotNetAssembly>(
                  parseState.GetInput(2)));
      internal static readonly DotNetAssemblySequence DotNetAssemblySequenceInstance = new DotNetAssemblySequence();
    }

    internal sealed class DotNetAssemblyBuilder : FSharpFunc<IParseState, object>
    {
      /// <summary>
      /// The name is at slot 3, properties at 6 and type declarations at 7. Positions are kept for
      /// the T_ASSEMBLY, T_LCURLY and T_RCURLY tokens at slots 1, 5 and 8, which are the same brace
      /// slots that surround those inner values.
      /// </summary>
      public override object Invoke(IParseState parseState) =>
          DotNetAssembly.NewDotNetAssembly(
              UnboxGeneric<Identifier>(
                parseState.GetInput(3)),
              UnboxGeneric<Property>(
                parseState.GetInput(6)),
              UnboxGeneric<DotNetTypeDeclaration>(
                parseState.GetInput(7)),
              global::ParserHelper.TokenPositions.Of(
                1,
                "T_ASSEMBLY",
                5,
                "T_LCURLY",
                8,
                "T_RCURLY",
                parseState));
      internal static readonly DotNetAssemblyBuilder DotNetAssemblyBuilderInstance = new DotNetAssemblyBuilder();
    }

    internal sealed class EmptyDotNetTypeDeclaration : FSharpFunc<IParseState, object>
    {
      /// <summary>
      /// Empty case for type declaration lists inside an assembly.
      /// </summary>
      public override object Invoke(IParseState parseState) =>
      DotNetTypeDeclaration.DotNetTypeDeclarationEmpty;
      internal static readonly EmptyDotNetTypeDeclaration EmptyDotNetTypeDeclarationInstance = new EmptyDotNetTypeDeclaration();
    }

    internal sealed class DotNetTypeDeclarationSequence : FSharpFunc<IParseState, object>
    {
      /// <summary>
      /// Right-recursive join of a type declaration at slot 1 with the rest at slot 2.
      /// </summary>
      public override object Invoke(IParseState parseState) =>
      DotNetTypeDeclaration.NewDotNetTypeDeclarationSequence(
              UnboxGeneric<DotNetTypeDeclaration>(
                  parseState.GetInput(1)),
              UnboxGeneric<DotNetTypeDeclaration>(
                  parseState.GetInput(2)));
      internal static readonly DotNetTypeDeclarationSequence DotNetTypeDeclarationSequenceInstance = new DotNetTypeDeclarationSequence();
    }

    internal sealed class DotNetTypeDeclarationBuilder : FSharpFunc<IParseState, object>
    {
      /// <summary>
      /// The expression at slot 3 is used twice: once converted by CreateDotNetTypeIdentifier and
      /// once in its raw form. Slot 4 is cast directly, so a null there, as produced by
      /// NullIdentifier, becomes None. Properties are at slot 7, and positions are kept for slots
      /// 1, 6 and 8.
      /// </summary>
      public override object Invoke(IParseState parseState) =>
          DotNetTypeDeclaration.NewDotNetTypeDeclaration(
              global::ParserHelper.CreateDotNetTypeIdentifier(
                  UnboxGeneric<Expression>(
                      parseState.GetInput(3))),
                      UnboxGeneric<Expression>(
                          parseState.GetInput(3)),
                      (FSharpOption<Identifier>)parseState.GetInput(4),
                      UnboxGeneric<Property>(
                          parseState.GetInput(7)),
              global::ParserHelper.TokenPositions.Of(
                  1,
                  "T_TYPE",
                  6,
                  "T_LCURLY",
                  8,
                  "T_RCURLY",
                  parseState));
      internal static readonly DotNetTypeDeclarationBuilder DotNetTypeDeclarationBuilderInstance = new DotNetTypeDeclarationBuilder();
    }

    internal sealed class DotNetTypeIdentifierBuilder : FSharpFunc<IParseState, object>
    {
      /// <summary>
      /// Same conversion as the first argument of the type declaration above, but for a rule whose
      /// expression sits at slot 1.
      /// </summary>
      public override object Invoke(IParseState parseState) =>
      global::ParserHelper.CreateDotNetTypeIdentifier(
              UnboxGeneric<Expression>(
                  parseState.GetInput(1)));
      internal static readonly DotNetTypeIdentifierBuilder DotNetTypeIdentifierBuilderInstance = new DotNetTypeIdentifierBuilder();
    }

    internal sealed class SomeIdentifier : FSharpFunc<IParseState, object>
    {
      /// <summary>
      /// Takes the identifier from slot 2, past the symbol at slot 1, and wraps it in Some.
      /// </summary>
      public override object Invoke(IParseState parseState) =>
      FSharpOption<Identifier>.Some(
              UnboxGeneric<Identifier>(
                  parseState.GetInput(2)));
      internal static readonly SomeIdentifier SomeIdentifierInstance = new SomeIdentifier();
    }

    internal sealed class NullIdentifier : FSharpFunc<IParseState, object>
    {
      /// <summary>
      /// Null reads as None of FSharpOption&lt;Identifier&gt;, the counterpart of SomeIdentifier
      /// for the type declaration's slot 4.
      /// </summary>
      public override object Invoke(IParseState parseState) =>
      null;
      internal static readonly NullIdentifier NullIdentifierInstance = new NullIdentifier();
    }

    internal sealed class NullFallback : FSharpFunc<IParseState, object>
    {
      /// <summary>
      /// Like NullParseResult, returns null, which is seen as None by any option-typed cast.
      /// </summary>
      public override object Invoke(IParseState parseState) =>
        null;
      internal static readonly NullFallback NullFallbackInstance = new NullFallback();
    }

  }
}
