using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Globalization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax
{
    /// <summary>
    /// The helpers Extensions.cs calls, the records it hands out, and the members other parts call
    /// under their hashed names.
    /// </summary>
    public static partial class Extensions
    {
        // ------------------------------------------------------------ records

        /// <summary>
        /// One variable of an object: where it is declared (a global var section with its access
        /// modifier, or a procedure's local vars), its annotations, name, type and positions.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        [DebuggerDisplay("{Identifier.Name}")]
        public sealed class VariableDeclarationMeta
        {
            public VariableDeclarationMeta(VariableScope scope, FSharpList<Annotation> annotations, Identifier identifier, TypeDefinition typeDefinition, ImmutableArray<Position> positions)
            {
                Scope = scope;
                Annotations = annotations;
                Identifier = identifier;
                TypeDefinition = typeDefinition;
                Positions = positions;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public VariableScope Scope { get; }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public FSharpList<Annotation> Annotations { get; }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public Identifier Identifier { get; }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public TypeDefinition TypeDefinition { get; }

            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public ImmutableArray<Position> Positions { get; }
        }

        /// <summary>
        /// One parameter: how it is passed, its name, type and positions.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        [DebuggerDisplay("{Identifier.Name}")]
        public sealed class ParameterDeclarationMeta
        {
            public ParameterDeclarationMeta(ParameterEvaluation parameterEvaluation, Identifier identifier, TypeDefinition typeDefinition, ImmutableArray<Position> positions)
            {
                ParameterEvaluation = parameterEvaluation;
                Identifier = identifier;
                TypeDefinition = typeDefinition;
                Positions = positions;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public ParameterEvaluation ParameterEvaluation { get; }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public Identifier Identifier { get; }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public TypeDefinition TypeDefinition { get; }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public ImmutableArray<Position> Positions { get; }

            /// <summary>The single parameters of a parameter list, in order.</summary>
            public static IEnumerable<ParameterDeclarationMeta> OfParameters(ParameterDeclaration parameters)
            {
                foreach (var p in Leaves(parameters, p => p is ParameterDeclaration.ParameterDeclarationSequence s ? (s.item.Item1, s.item.Item2) : null))
                {
                    if (p is ParameterDeclaration._ParameterDeclaration d)
                    {
                        yield return new ParameterDeclarationMeta(d.item.Item1, d.item.Item2, d.item.Item3, d.item.Item4);
                    }
                }
            }
        }

        /// <summary>
        /// What an [EventSubscriber(ObjectType::X, X::Name, 'Event', 'Element', ...)] annotation
        /// subscribes to: the publishing object, the event name and the element (field) name when
        /// one is given.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        [DebuggerDisplay("{Identifier.Name}")]
        public sealed class EventSubscriberReference : IEquatable<EventSubscriberReference>
        {
            public EventSubscriberReference(ObjectReference objectReference, Identifier identifier, FSharpOption<Identifier> field)
            {
                ObjectReference = objectReference;
                Identifier = identifier;
                Field = field;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public ObjectReference ObjectReference { get; }

            /// <summary>The event name.</summary>
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public Identifier Identifier { get; }

            /// <summary>The element name (a field of a table event); None when the argument is empty.</summary>
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public FSharpOption<Identifier> Field { get; }

            public bool Equals(EventSubscriberReference other) =>
                other is not null
                && ObjectReference.Equals(other.ObjectReference)
                && Identifier.Equals(other.Identifier)
                && LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(Field, other.Field);

            public override bool Equals(object obj) => obj is EventSubscriberReference o && Equals(o);

            public override int GetHashCode() =>
                HashCode.Combine(ObjectReference.GetHashCode(), Identifier.GetHashCode(), LanguagePrimitives.HashCompare.GenericHashIntrinsic(Field));
        }

        // ------------------------------------------------------------ helpers of Extensions.cs

        /// <summary>
        /// The variables of an object's declaration tuple: those of each global var section (with
        /// its access modifier), then the local variables of each procedure. Events have none.
        /// </summary>
        internal static IEnumerable<VariableDeclarationMeta> DeclarationTupleVariables(FSharpList<VariableDeclarations> globals, ProcedureDeclaration procedures, EventDeclaration events, ImmutableArray<Position> positions)
        {
            foreach (var section in globals)
            {
                var scope = VariableScope.NewGlobal(section.item.Item1);
                foreach (var v in variablesOf(scope, section.item.Item2))
                    yield return v;
            }
            foreach (var p in Leaves(procedures, p => p is ProcedureDeclaration.ProcedureDeclarationSequence s ? (s.item.Item1, s.item.Item2) : null))
            {
                if (p is ProcedureDeclaration._ProcedureDeclaration d && d.item.Item2 != null && d.item.Item2.Value.Item1 != null)
                {
                    foreach (var v in variablesOf(VariableScope.Local, d.item.Item2.Value.Item1.Value.item.Item2))
                        yield return v;
                }
            }
        }

        private static IEnumerable<VariableDeclarationMeta> variablesOf(VariableScope scope, VariableDeclaration declarations)
        {
            foreach (var d in Leaves(declarations, d => d is VariableDeclaration.VariableDeclarationSequence s ? (s.item.Item1, s.item.Item2) : null))
            {
                if (d is VariableDeclaration._VariableDeclaration v)
                {
                    yield return new VariableDeclarationMeta(scope, v.item.Item1, v.item.Item2, v.item.Item3, v.item.Item4);
                }
            }
        }

        /// <summary>The arguments of an annotation (the items of its argument tree).</summary>
        internal static IEnumerable<Expression> AnnotationArguments(Expression arguments) => arguments.EnumerateArguments();

        /// <summary>
        /// The subscription of the first four EventSubscriber arguments: object type
        /// (ObjectType::Codeunit), object (Codeunit::"Name" or an id), event name and element name.
        /// None when an argument has another shape or the object type is unknown.
        /// </summary>
        internal static FSharpOption<EventSubscriberReference> EventSubscriberReferenceOf(FSharpList<Expression> arguments, Unit _)
        {
            var args = ListModule.ToArray(arguments);
            if (args.Length < 4)
                return null;
            var objectTypeName = rightIdentifier(args[0]);
            if (objectTypeName == null)
                return null;
            Reference reference;
            var objectOperand = args[1] is Expression.BinaryOp { item.Item2: BinaryOperator.OptionAccess } access ? access.item.Item3 : args[1];
            switch (objectOperand)
            {
                case Expression.Identifier name:
                    reference = Reference.NewNameReference(new QualifiedName(ImmutableArray.Create(name.item)));
                    break;
                case Expression.Integer id:
                    reference = Reference.NewIdReference(id.item.Item1);
                    break;
                case Expression.String text:
                    reference = Reference.NewNameReference(new QualifiedName(ImmutableArray.Create(new Identifier(text.item.Item1, firstPosition(text.item.Item2)))));
                    break;
                default:
                    return null;
            }
            var objectReference = Typex_ObjectReference.TryCreate(objectTypeName.Name, reference);
            if (objectReference == null)
                return null;
            var eventName = identifierOfText(args[2]);
            if (eventName == null)
                return null;
            var element = identifierOfText(args[3]);
            var field = element != null && element.Name.Length > 0 ? FSharpOption<Identifier>.Some(element) : null;
            return FSharpOption<EventSubscriberReference>.Some(new EventSubscriberReference(objectReference.Value, eventName, field));
        }

        /// <summary>The right side of X::Y (or a plain identifier).</summary>
        private static Identifier rightIdentifier(Expression e) => e switch
        {
            Expression.BinaryOp { item.Item2: BinaryOperator.OptionAccess, item.Item3: Expression.Identifier right } => right.item,
            Expression.Identifier id => id.item,
            _ => null,
        };

        /// <summary>A string argument as an identifier at its position; a plain identifier as itself.</summary>
        private static Identifier identifierOfText(Expression e) => e switch
        {
            Expression.String s => new Identifier(s.item.Item1, firstPosition(s.item.Item2)),
            Expression.Identifier id => id.item,
            _ => null,
        };

        private static Position firstPosition(ImmutableArray<Position> positions) =>
            positions.IsDefaultOrEmpty ? new Position(0, 0, 0, 0) : positions[0];

        /// <summary>The text of the named string, label or enum property.</summary>
        internal static FSharpOption<string> TryTextValue(Property a, string name) => a.TryStringValue(name) ?? a.TryEnumValue(name);

        /// <summary>The number of the named integer property (or of a string property holding one).</summary>
        internal static FSharpOption<int> TryNumberValue(Property a, string name)
        {
            var found = a.TryFind(name);
            switch (found?.Value)
            {
                case Property.IntProperty p:
                    return FSharpOption<int>.Some(p.item.Item2);
                case Property.StringProperty p when int.TryParse(p.item.Item2, NumberStyles.Integer, CultureInfo.InvariantCulture, out var n):
                    return FSharpOption<int>.Some(n);
                default:
                    return null;
            }
        }

        /// <summary>
        /// The folder of BuildStatementBlock: puts a statement in front of the block built so far,
        /// keeping the statement's separator position when it has one.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Module)]
        internal static class StatementCombiner
        {
            internal static readonly FSharpFunc<Tuple<Statement, FSharpOption<Position>>, FSharpFunc<Statement, Statement>> PrependStatement =
                FuncConvert.FromFunc<Tuple<Statement, FSharpOption<Position>>, Statement, Statement>((head, rest) =>
                    Statement.NewStmtSequence((head.Item1, rest,
                        head.Item2 == null ? ImmutableArray<Position>.Empty : ImmutableArray.Create(head.Item2.Value))));
        }

        /// <summary>The picker of TryGetFirstStringArgument: the text of a string argument.</summary>
        [CompilationMapping(SourceConstructFlags.Module)]
        internal static class StringArgumentPicker
        {
            internal static readonly FSharpFunc<Expression, FSharpOption<string>> StringText =
                FuncConvert.FromFunc<Expression, FSharpOption<string>>(e => e is Expression.String s ? FSharpOption<string>.Some(s.item.Item1) : null);
        }

        /// <summary>
        /// The single properties of an object's leading property tree, in source order. It starts
        /// at state 0 (the object's tree not yet taken); current is the property last yielded.
        /// </summary>
        internal sealed class PropertyEnumerator : IEnumerable<Property>
        {
            private readonly AlObject obj;
            private readonly int pc;
            private readonly Property current;

            internal PropertyEnumerator(AlObject obj, int pc, Property current)
            {
                this.obj = obj;
                this.pc = pc;
                this.current = current;
            }

            public IEnumerator<Property> GetEnumerator()
            {
                foreach (var p in Leaves(GetLeadingProperty(obj), p => p is Property.PropertySequence s ? (s.item.Item1, s.item.Item2) : null))
                {
                    if (!p.IsPropertyEmpty)
                        yield return p;
                }
            }

            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }

        /// <summary>
        /// The leaves of a sequence tree, left to right, without recursion (trees built by the
        /// parser can be deep). split gives the two halves of a sequence node, null for a leaf.
        /// </summary>
        internal static IEnumerable<T> Leaves<T>(T root, Func<T, (T, T)?> split)
        {
            var pending = new Stack<T>();
            pending.Push(root);
            while (pending.Count > 0)
            {
                var node = pending.Pop();
                if (node is null)
                    continue;
                var halves = split(node);
                if (halves is (T left, T right))
                {
                    pending.Push(right);
                    pending.Push(left);
                }
                else
                {
                    yield return node;
                }
            }
        }

        /// <summary>
        /// A sequence tree of the items, right-nested: empty for no items, the item itself for one.
        /// </summary>
        internal static T Chain<T>(IEnumerable<T> items, T empty, Func<T, T, T> sequence)
        {
            var array = new List<T>(items);
            if (array.Count == 0)
                return empty;
            var acc = array[array.Count - 1];
            for (int i = array.Count - 2; i >= 0; i--)
                acc = sequence(array[i], acc);
            return acc;
        }
    }
}
