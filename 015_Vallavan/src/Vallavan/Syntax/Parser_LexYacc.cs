/*
 * Holds the reduction actions for an FsYacc-style table-driven parser of AL object declarations.
 * Each nested class is an FSharpFunc that the parser calls when it reduces one grammar rule. It
 * reads the values already on the parse stack through IParseState.GetInput and returns a boxed
 * result that becomes the value of the rule's left-hand symbol. GetInput indices are 1-based
 * positions in the rule's right-hand side, so a class reads only the positions that carry values
 * and skips the rest. Object rules build AlObject values with a source span, reference rules tag a
 * Reference with an ObjectType, and field, key and field-group rules build nested sequences,
 * options and lists bottom-up. No class keeps fields, so each shared Instance can serve every
 * reduction of its rule.
 */
namespace Vallavan.Syntax
{
    using FSharp.Text.Lexing;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;
    using static Microsoft.FSharp.Core.LanguagePrimitives;
    using System;
    using System.Diagnostics;
    using System.Collections.Immutable;

    public static partial class Parser
    {
        internal sealed partial class EmptyReducer : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// Symbol 1 carries a header tuple of number, identifier and start position, and symbol
            /// 3 carries the property tree; symbol 2 is not read. If either slot holds a value of
            /// another type, UnboxGeneric throws, so this class must stay bound to a rule whose
            /// symbols produce exactly these types.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                Tuple<int, Identifier, Position> tuple = IntrinsicFunctions.UnboxGeneric<Tuple<int, Identifier, Position>>(parseState.GetInput(1));
                Property property = IntrinsicFunctions.UnboxGeneric<Property>(parseState.GetInput(3));
                Position pos = tuple.Item3;
                Identifier id = tuple.Item2;
                int num = tuple.Item1;
                // ParserHelper is given symbol index 4 with the label LastTokenAbsolute, and the
                // position it returns closes the span that AlPositions.Of builds from the header's
                // start position.
                Position position2 = ParserHelper.TokenPosition.OfAbsolute(4, "LastTokenAbsolute", parseState);
                return AlObject.NewPermissionSet(num, id.Name, property, AlPositions.Of(pos, position2));
            }

            /// <summary>
            /// Single shared instance for the parser tables; with no fields in the class, reusing
            /// it across parses carries nothing from one call to the next.
            /// </summary>
            internal static readonly EmptyReducer Instance = new EmptyReducer();
        }

        /// <summary>
        /// Reduction for a permission set extension, built the same way as the plain permission set
        /// but with an extra reference in the header.
        /// </summary>
        [Serializable]
        internal sealed class PermissionSetExtensionRule : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// The attribute makes the debugger step over this empty constructor; the same pattern
            /// repeats on every rule class below.
            /// </summary>
            [DebuggerNonUserCode]
            internal PermissionSetExtensionRule()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // This header tuple has four parts: number, identifier, the referenced set, and
                // the start position. The position sits in the fourth slot here but in the third
                // slot for the plain permission set, so the Item numbers differ between the two
                // classes.
                Tuple<int, Identifier, Reference, Position> tuple = IntrinsicFunctions.UnboxGeneric<Tuple<int, Identifier, Reference, Position>>(parseState.GetInput(1));
                Property property = IntrinsicFunctions.UnboxGeneric<Property>(parseState.GetInput(3));
                Reference reference = tuple.Item3;
                Position pos = tuple.Item4;
                Identifier id = tuple.Item2;
                int num = tuple.Item1;
                // The span again ends at the position reported for symbol 4, so the body must stay
                // the fourth symbol of this rule for the range to be right.
                Position position2 = ParserHelper.TokenPosition.OfAbsolute(4, "LastTokenAbsolute", parseState);
                // The extended target is always recorded as a PermissionSet reference, whatever
                // the reference names.
                return AlObject.NewPermissionSetExtension(num, id.Name, new ObjectReference(ObjectType.PermissionSet, reference), property, AlPositions.Of(pos, position2));
            }

            internal static readonly PermissionSetExtensionRule Instance = new PermissionSetExtensionRule();
        }

        /// <summary>
        /// Reduction for an entitlement. Its header has no number, so the result carries only name,
        /// properties and span.
        /// </summary>
        [Serializable]
        internal sealed class EntitlementRule : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal EntitlementRule()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // The header tuple is just identifier and start position, so Item1 here is the
                // identifier and not a number as in the permission set rules.
                Tuple<Identifier, Position> tuple = IntrinsicFunctions.UnboxGeneric<Tuple<Identifier, Position>>(parseState.GetInput(1));
                Property property = IntrinsicFunctions.UnboxGeneric<Property>(parseState.GetInput(3));
                Position pos = tuple.Item2;
                Identifier id = tuple.Item1;
                Position position2 = ParserHelper.TokenPosition.OfAbsolute(4, "LastTokenAbsolute", parseState);
                return AlObject.NewEntitlement(id.Name, property, AlPositions.Of(pos, position2));
            }

            internal static readonly EntitlementRule Instance = new EntitlementRule();
        }

        [Serializable]
        internal sealed class ControlAddInRule : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal ControlAddInRule()
            {
            }

            /// <summary>
            /// Symbol 3 is a triple of property, procedure and event declarations, and it is passed
            /// whole to NewControlAddIn without being split. The body rule must therefore produce
            /// exactly that tuple type, or the unbox throws.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                Tuple<Identifier, Position> tuple = IntrinsicFunctions.UnboxGeneric<Tuple<Identifier, Position>>(parseState.GetInput(1));
                Tuple<Property, ProcedureDeclaration, EventDeclaration> tuple2 = IntrinsicFunctions.UnboxGeneric<Tuple<Property, ProcedureDeclaration, EventDeclaration>>(parseState.GetInput(3));
                Position pos = tuple.Item2;
                Identifier id = tuple.Item1;
                Position position2 = ParserHelper.TokenPosition.OfAbsolute(4, "LastTokenAbsolute", parseState);
                return AlObject.NewControlAddIn(id.Name, tuple2, AlPositions.Of(pos, position2));
            }

            internal static readonly ControlAddInRule Instance = new ControlAddInRule();
        }

        [Serializable]
        internal sealed class DotNetRule : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal DotNetRule()
            {
            }

            /// <summary>
            /// Unlike the other object rules, the name is not read from a stack slot;
            /// ParserHelper.DotNetName derives it from the parse state. Symbol 1 carries only the
            /// start position, read with a plain cast.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                Position pos = (Position)parseState.GetInput(1);
                // Symbol 3 pairs the properties with the assembly declarations, and the pair is
                // handed to NewDotNet as one value.
                Tuple<Property, DotNetAssembly> tuple = IntrinsicFunctions.UnboxGeneric<Tuple<Property, DotNetAssembly>>(parseState.GetInput(3));
                Position position2 = ParserHelper.TokenPosition.OfAbsolute(4, "LastTokenAbsolute", parseState);
                return AlObject.NewDotNet(ParserHelper.DotNetName(parseState), tuple, AlPositions.Of(pos, position2));
            }

            internal static readonly DotNetRule Instance = new DotNetRule();
        }

        /// <summary>
        /// Reduces a two-symbol reference. Symbol 1 is a string and symbol 2 the Reference. The
        /// string never reaches the result; the ObjectType fixed in each class is the only thing
        /// that distinguishes these reference rules.
        /// </summary>
        [Serializable]
        internal sealed class ObjectReferenceRule1 : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal ObjectReferenceRule1()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                Reference reference = (Reference)parseState.GetInput(2);
                // Codeunit is the tag this class always applies.
                return new ObjectReference(ObjectType.Codeunit, reference);
            }

            internal static readonly ObjectReferenceRule1 Instance = new ObjectReferenceRule1();
        }

        /// <summary>
        /// Same shape as ObjectReferenceRule1, but the reference is tagged as Page.
        /// </summary>
        [Serializable]
        internal sealed class ObjectReferenceRule3 : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal ObjectReferenceRule3()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                Reference reference = (Reference)parseState.GetInput(2);
                return new ObjectReference(ObjectType.Page, reference);
            }

            internal static readonly ObjectReferenceRule3 Instance = new ObjectReferenceRule3();
        }

        /// <summary>
        /// Same shape as ObjectReferenceRule1, but the reference is tagged as Report.
        /// </summary>
        [Serializable]
        internal sealed class ObjectReferenceRule5 : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal ObjectReferenceRule5()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                Reference reference = (Reference)parseState.GetInput(2);
                return new ObjectReference(ObjectType.Report, reference);
            }

            internal static readonly ObjectReferenceRule5 Instance = new ObjectReferenceRule5();
        }

        /// <summary>
        /// Same shape as ObjectReferenceRule1, but the reference is tagged as XmlPort.
        /// </summary>
        [Serializable]
        internal sealed class ObjectReferenceRule7 : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal ObjectReferenceRule7()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                Reference reference = (Reference)parseState.GetInput(2);
                return new ObjectReference(ObjectType.XmlPort, reference);
            }

            internal static readonly ObjectReferenceRule7 Instance = new ObjectReferenceRule7();
        }

        /// <summary>
        /// Same shape as ObjectReferenceRule1, but the reference is tagged as Query.
        /// </summary>
        [Serializable]
        internal sealed class ObjectReferenceRule8 : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal ObjectReferenceRule8()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                Reference reference = (Reference)parseState.GetInput(2);
                return new ObjectReference(ObjectType.Query, reference);
            }

            internal static readonly ObjectReferenceRule8 Instance = new ObjectReferenceRule8();
        }

        /// <summary>
        /// Gives the same Page tag as ObjectReferenceRule3. Being a separate class, it is a
        /// separate entry the parser tables can bind to another grammar alternative.
        /// </summary>
        [Serializable]
        internal sealed class ObjectReferenceRule9 : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal ObjectReferenceRule9()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                Reference reference = (Reference)parseState.GetInput(2);
                return new ObjectReference(ObjectType.Page, reference);
            }

            internal static readonly ObjectReferenceRule9 Instance = new ObjectReferenceRule9();
        }

        /// <summary>
        /// Gives the same Report tag as ObjectReferenceRule5, as a separate reduction entry.
        /// </summary>
        [Serializable]
        internal sealed class ObjectReferenceRule11 : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal ObjectReferenceRule11()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                Reference reference = (Reference)parseState.GetInput(2);
                return new ObjectReference(ObjectType.Report, reference);
            }

            internal static readonly ObjectReferenceRule11 Instance = new ObjectReferenceRule11();
        }

        /// <summary>
        /// Same shape as ObjectReferenceRule1, but the reference is tagged as PageExtension.
        /// </summary>
        [Serializable]
        internal sealed class ObjectReferenceRule17 : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal ObjectReferenceRule17()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                Reference reference = (Reference)parseState.GetInput(2);
                return new ObjectReference(ObjectType.PageExtension, reference);
            }

            internal static readonly ObjectReferenceRule17 Instance = new ObjectReferenceRule17();
        }

        /// <summary>
        /// Base case for a fields section with no entries. It wraps FieldEmpty with an empty
        /// position array, so later code always receives a Fields value for the section.
        /// </summary>
        [Serializable]
        internal sealed class EmptyFieldsRule : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal EmptyFieldsRule()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // Fields.NewFields takes a struct tuple of the field tree and its positions,
                // mirroring how the parser's F# union case stores them.
                return Fields.NewFields(new System.ValueTuple<Field, ImmutableArray<Position>>(Field.FieldEmpty, ImmutableArray<Position>.Empty));
            }

            internal static readonly EmptyFieldsRule Instance = new EmptyFieldsRule();
        }

        /// <summary>
        /// Wraps the field tree read from symbol 3 in Fields. The position array stays empty here,
        /// unlike the declaration rules below, which record token positions.
        /// </summary>
        [Serializable]
        internal sealed class SingleFieldRule : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal SingleFieldRule()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                Field field = IntrinsicFunctions.UnboxGeneric<Field>(parseState.GetInput(3));
                return Fields.NewFields(new System.ValueTuple<Field, ImmutableArray<Position>>(field, ImmutableArray<Position>.Empty));
            }

            internal static readonly SingleFieldRule Instance = new SingleFieldRule();
        }

        /// <summary>
        /// Yields FieldEmpty, the leaf at the bottom of a chain of FieldSequence nodes.
        /// </summary>
        [Serializable]
        internal sealed class EmptyFieldRule : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal EmptyFieldRule()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                return Field.FieldEmpty;
            }

            internal static readonly EmptyFieldRule Instance = new EmptyFieldRule();
        }

        /// <summary>
        /// Unit rule: the field read from symbol 1 becomes the value of the left-hand symbol
        /// unchanged, only unboxed and boxed again.
        /// </summary>
        [Serializable]
        internal sealed class FieldPassThroughRule : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal FieldPassThroughRule()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                return IntrinsicFunctions.UnboxGeneric<Field>(parseState.GetInput(1));
            }

            internal static readonly FieldPassThroughRule Instance = new FieldPassThroughRule();
        }

        /// <summary>
        /// Joins two adjacent field trees into one node, first then second, so source order is
        /// kept.
        /// </summary>
        [Serializable]
        internal sealed class FieldSequenceRule : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal FieldSequenceRule()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                Field field = IntrinsicFunctions.UnboxGeneric<Field>(parseState.GetInput(1));
                Field field2 = IntrinsicFunctions.UnboxGeneric<Field>(parseState.GetInput(2));
                // For example, if symbol 1 holds the tree built so far starting from FieldEmpty,
                // fields f1 then f2 give FieldSequence(FieldSequence(FieldEmpty, f1), f2).
                return Field.NewFieldSequence(new System.ValueTuple<Field, Field>(field, field2));
            }

            internal static readonly FieldSequenceRule Instance = new FieldSequenceRule();
        }

        [Serializable]
        internal sealed class FieldDeclarationRule : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal FieldDeclarationRule()
            {
            }

            /// <summary>
            /// Reads the number from symbol 3, the identifier from 5, the type from 7, the
            /// properties from 10 and the trigger list from 11; the other slots are not read. If
            /// the grammar rule gains or loses a symbol, every index here and in the positions call
            /// must shift together.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                // The number uses a plain cast rather than UnboxGeneric, and it throws if symbol 3
                // is not a boxed int.
                int num = (int)parseState.GetInput(3);
                Identifier id = IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(5));
                TypeDefinition type = IntrinsicFunctions.UnboxGeneric<TypeDefinition>(parseState.GetInput(7));
                Property properties = IntrinsicFunctions.UnboxGeneric<Property>(parseState.GetInput(10));
                FSharpList<Trigger> triggers = IntrinsicFunctions.UnboxGeneric<FSharpList<Trigger>>(parseState.GetInput(11));
                // The positions of the symbols at 1, 9 and 12, labelled T_FIELD, T_LCURLY and
                // T_RCURLY, are gathered into one array for CreateField.
                ImmutableArray<Position> positions = ParserHelper.TokenPositions.Of(1, "T_FIELD", 9, "T_LCURLY", 12, "T_RCURLY", parseState);
                return ParserHelper.CreateField(num, id, type, properties, triggers, positions);
            }

            internal static readonly FieldDeclarationRule Instance = new FieldDeclarationRule();
        }

        [Serializable]
        internal sealed class FieldModificationRule : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal FieldModificationRule()
            {
            }

            /// <summary>
            /// A modification has no number or type. It reads the identifier at 3, properties at 6
            /// and triggers at 7, and records the T_MODIFY, T_LCURLY and T_RCURLY positions at 1, 5
            /// and 8. The result is built by CreateFieldModification instead of CreateField.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                Identifier id = IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(3));
                Property properties = IntrinsicFunctions.UnboxGeneric<Property>(parseState.GetInput(6));
                FSharpList<Trigger> triggers = IntrinsicFunctions.UnboxGeneric<FSharpList<Trigger>>(parseState.GetInput(7));
                ImmutableArray<Position> positions = ParserHelper.TokenPositions.Of(1, "T_MODIFY", 5, "T_LCURLY", 8, "T_RCURLY", parseState);
                return ParserHelper.CreateFieldModification(id, properties, triggers, positions);
            }

            internal static readonly FieldModificationRule Instance = new FieldModificationRule();
        }

        /// <summary>
        /// Returns null as the value of its left-hand symbol. An F# None option is null at runtime,
        /// so a consumer that unboxes this slot as an option reads None.
        /// </summary>
        [Serializable]
        internal sealed class NullResultRule : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal NullResultRule()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                return null;
            }

            internal static readonly NullResultRule Instance = new NullResultRule();
        }

        [Serializable]
        internal sealed class KeysSomeRule : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal KeysSomeRule()
            {
            }

            /// <summary>
            /// Wraps the key tree from symbol 3 in Keys with an empty position array, then in Some
            /// to mark the keys section as present.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                Key key = IntrinsicFunctions.UnboxGeneric<Key>(parseState.GetInput(3));
                Keys item = Keys.NewKeys(new System.ValueTuple<Key, ImmutableArray<Position>>(key, ImmutableArray<Position>.Empty));
                return FSharpOption<Keys>.Some(item);
            }

            internal static readonly KeysSomeRule Instance = new KeysSomeRule();
        }

        /// <summary>
        /// Yields KeyEmpty, the leaf at the bottom of a chain of KeySequence nodes.
        /// </summary>
        [Serializable]
        internal sealed class EmptyKeyRule : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal EmptyKeyRule()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                return Key.KeyEmpty;
            }

            internal static readonly EmptyKeyRule Instance = new EmptyKeyRule();
        }

        /// <summary>
        /// Unit rule passing the key from symbol 1 through unchanged.
        /// </summary>
        [Serializable]
        internal sealed class KeyPassThroughRule : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal KeyPassThroughRule()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                return IntrinsicFunctions.UnboxGeneric<Key>(parseState.GetInput(1));
            }

            internal static readonly KeyPassThroughRule Instance = new KeyPassThroughRule();
        }

        /// <summary>
        /// Joins two adjacent key trees, first then second, in the same way FieldSequenceRule joins
        /// fields.
        /// </summary>
        [Serializable]
        internal sealed class KeySequenceRule : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal KeySequenceRule()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                Key key = IntrinsicFunctions.UnboxGeneric<Key>(parseState.GetInput(1));
                Key key2 = IntrinsicFunctions.UnboxGeneric<Key>(parseState.GetInput(2));
                return Key.NewKeySequence(new System.ValueTuple<Key, Key>(key, key2));
            }

            internal static readonly KeySequenceRule Instance = new KeySequenceRule();
        }

        [Serializable]
        internal sealed class KeyDeclarationRule : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal KeyDeclarationRule()
            {
            }

            /// <summary>
            /// Symbol 3 is a single identifier and symbol 5 a list of identifiers, and NewKey
            /// receives them as separate members. Properties come from symbol 8, and the T_KEY,
            /// T_LCURLY and T_RCURLY positions come from 1, 7 and 9.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                Identifier field = IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(3));
                FSharpList<Identifier> fields = IntrinsicFunctions.UnboxGeneric<FSharpList<Identifier>>(parseState.GetInput(5));
                Property properties = IntrinsicFunctions.UnboxGeneric<Property>(parseState.GetInput(8));
                ImmutableArray<Position> positions = ParserHelper.TokenPositions.Of(1, "T_KEY", 7, "T_LCURLY", 9, "T_RCURLY", parseState);
                // The leading bool is fixed to true for every key this rule builds.
                return Key.NewKey(new System.ValueTuple<bool, Identifier, FSharpList<Identifier>, Property, ImmutableArray<Position>>(true, field, fields, properties, positions));
            }

            internal static readonly KeyDeclarationRule Instance = new KeyDeclarationRule();
        }

        /// <summary>
        /// Base case of the identifier list, giving the empty F# list.
        /// </summary>
        [Serializable]
        internal sealed class EmptyIdentifierListRule : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal EmptyIdentifierListRule()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                return FSharpList<Identifier>.Empty;
            }

            internal static readonly EmptyIdentifierListRule Instance = new EmptyIdentifierListRule();
        }

        /// <summary>
        /// A one-element list holding the identifier from symbol 1.
        /// </summary>
        [Serializable]
        internal sealed class SingleIdentifierListRule : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal SingleIdentifierListRule()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                Identifier head = IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(1));
                return FSharpList<Identifier>.Cons(head, FSharpList<Identifier>.Empty);
            }

            internal static readonly SingleIdentifierListRule Instance = new SingleIdentifierListRule();
        }

        /// <summary>
        /// Prepends the identifier at symbol 1 to the list at symbol 3; symbol 2 is not read.
        /// </summary>
        [Serializable]
        internal sealed class IdentifierListConsRule : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal IdentifierListConsRule()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                Identifier head = IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(1));
                FSharpList<Identifier> tail = IntrinsicFunctions.UnboxGeneric<FSharpList<Identifier>>(parseState.GetInput(3));
                // Each Cons puts its head in front, so the list keeps source order. If the last
                // identifier c reduces first through SingleIdentifierListRule and b and then a are
                // prepended, the result is [a; b; c].
                return FSharpList<Identifier>.Cons(head, tail);
            }

            internal static readonly IdentifierListConsRule Instance = new IdentifierListConsRule();
        }

        /// <summary>
        /// Returns null like NullResultRule, as a separate reduction entry for another grammar
        /// alternative.
        /// </summary>
        [Serializable]
        internal sealed class NullFallbackRule : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal NullFallbackRule()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                return null;
            }

            internal static readonly NullFallbackRule Instance = new NullFallbackRule();
        }

        [Serializable]
        internal sealed class FieldGroupsSomeRule : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal FieldGroupsSomeRule()
            {
            }

            /// <summary>
            /// Symbol 1 already holds a complete FieldGroups value; this rule only lifts it into
            /// Some.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                FieldGroups item = IntrinsicFunctions.UnboxGeneric<FieldGroups>(parseState.GetInput(1));
                return FSharpOption<FieldGroups>.Some(item);
            }

            internal static readonly FieldGroupsSomeRule Instance = new FieldGroupsSomeRule();
        }

        [Serializable]
        internal sealed class SingleFieldGroupsRule : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal SingleFieldGroupsRule()
            {
            }

            /// <summary>
            /// Wraps the field group tree read from symbol 3 in FieldGroups with an empty position
            /// array, matching how SingleFieldRule wraps fields.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                FieldGroup item = IntrinsicFunctions.UnboxGeneric<FieldGroup>(parseState.GetInput(3));
                return FieldGroups.NewFieldGroups(new System.ValueTuple<FieldGroup, ImmutableArray<Position>>(item, ImmutableArray<Position>.Empty));
            }

            internal static readonly SingleFieldGroupsRule Instance = new SingleFieldGroupsRule();
        }

        [Serializable]
        internal sealed class EmptyFieldGroupRule : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal EmptyFieldGroupRule()
            {
            }

            /// <summary>
            /// Yields FieldGroupEmpty, the leaf at the bottom of a chain of FieldGroupSequence
            /// nodes.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                return FieldGroup.FieldGroupEmpty;
            }

            internal static readonly EmptyFieldGroupRule Instance = new EmptyFieldGroupRule();
        }

        [Serializable]
        internal sealed class FieldGroupPassThroughRule : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal FieldGroupPassThroughRule()
            {
            }

            /// <summary>
            /// Unit rule passing the field group from symbol 1 through unchanged.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                return IntrinsicFunctions.UnboxGeneric<FieldGroup>(parseState.GetInput(1));
            }

            internal static readonly FieldGroupPassThroughRule Instance = new FieldGroupPassThroughRule();
        }

        [Serializable]
        internal sealed class FieldGroupSequenceRule : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal FieldGroupSequenceRule()
            {
            }

            /// <summary>
            /// Joins two adjacent field group trees in source order, a first and b second.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                FieldGroup a = IntrinsicFunctions.UnboxGeneric<FieldGroup>(parseState.GetInput(1));
                FieldGroup b = IntrinsicFunctions.UnboxGeneric<FieldGroup>(parseState.GetInput(2));
                return FieldGroup.NewFieldGroupSequence(new System.ValueTuple<FieldGroup, FieldGroup>(a, b));
            }

            internal static readonly FieldGroupSequenceRule Instance = new FieldGroupSequenceRule();
        }

        [Serializable]
        internal sealed class FieldGroupDeclarationRule : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal FieldGroupDeclarationRule()
            {
            }

            /// <summary>
            /// The identifier comes from symbol 4, the element list from 6 and the properties from
            /// 9. The T_FIELDGROUP, T_LCURLY and T_RCURLY positions are read at 1, 8 and 10.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                // Symbol 3 is an optional int read with a plain cast. A None option is null at
                // runtime, and casting null to FSharpOption<int> succeeds, so an absent value
                // passes through as None instead of throwing.
                FSharpOption<int> option = (FSharpOption<int>)parseState.GetInput(3);
                Identifier identifier = IntrinsicFunctions.UnboxGeneric<Identifier>(parseState.GetInput(4));
                FSharpList<Identifier> elements = IntrinsicFunctions.UnboxGeneric<FSharpList<Identifier>>(parseState.GetInput(6));
                Property properties = IntrinsicFunctions.UnboxGeneric<Property>(parseState.GetInput(9));
                return FieldGroup.NewFieldGroup(option, identifier, elements, properties, ParserHelper.TokenPositions.Of(1, "T_FIELDGROUP", 8, "T_LCURLY", 10, "T_RCURLY", parseState));
            }

            internal static readonly FieldGroupDeclarationRule Instance = new FieldGroupDeclarationRule();
        }

        [Serializable]
        internal sealed partial class FieldGroupAddLastParser : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// Takes no arguments, like every rule class in this file.
            /// </summary>
            [DebuggerNonUserCode]
            internal FieldGroupAddLastParser()
            {
            }
        }
    }
}
