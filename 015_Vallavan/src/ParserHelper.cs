using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using FSharp.Text.Lexing;
using FSharp.Text.Parsing;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;
using Position = Vallavan.Syntax.Position;

/// <summary>
/// What the parser's reduction actions share: the positions of the symbols they reduce, the state
/// of the file being parsed (namespace, usings, conditional compilation), and the builders that put
/// object bodies, members and properties together.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class ParserHelper
{
    /// <summary>
    /// The state of one source file while it is lexed and parsed. The lexer finds it in the lex
    /// buffer's store under "AlParseState".
    /// </summary>
    [Serializable]
    public sealed class AlParseState
    {
        /// <summary>The whole text of the file (set by the parser's entry before lexing).</summary>
        public string fullSourceText;

        /// <summary>The namespace the file declares, if any.</summary>
        public FSharpOption<QualifiedName> namespaceDeclaration;

        /// <summary>The using directives, in source order.</summary>
        public FSharpList<QualifiedName> usingDirectives = FSharpList<QualifiedName>.Empty;

        /// <summary>The version of the text (the document version of the editor buffer).</summary>
        public readonly int version;

        /// <summary>The preprocessor symbols defined at this point of the file.</summary>
        public FSharpSet<PreprocessorSymbol> preprocessorSymbols;

        /// <summary>The absolute offset that relative positions count from: where the current object starts.</summary>
        public int compilationUnitOffset;

        internal FSharpList<CompilerDirective> compilerDirectivesReversed = FSharpList<CompilerDirective>.Empty;

        internal FSharpList<SkippedCode> skippedCodeReversed = FSharpList<SkippedCode>.Empty;

        private int[] lineStarts;

        private string lineStartsOf;

        public AlParseState(int version, FSharpSet<PreprocessorSymbol> preprocessorSymbols)
        {
            this.version = version;
            this.preprocessorSymbols = preprocessorSymbols;
        }

        /// <summary>The compiler directives read so far, in source order.</summary>
        public FSharpList<CompilerDirective> CompilerDirectives => ListModule.Reverse(compilerDirectivesReversed);

        /// <summary>The code left out by conditional compilation so far, in source order.</summary>
        public FSharpList<SkippedCode> SkippedCode => ListModule.Reverse(skippedCodeReversed);

        /// <summary>
        /// The state a file starts in: the module's symbols, changed by the #define and #undef
        /// directives given (in their order).
        /// </summary>
        public static AlParseState ObjectConditionalState(int version, FSharpSet<PreprocessorSymbol> symbols, FSharpList<CompilerDirective> directives)
        {
            foreach (var directive in directives)
            {
                switch (directive)
                {
                    case CompilerDirective.Define define:
                        symbols = symbols.Add(define.Item1);
                        break;
                    case CompilerDirective.Undef undef:
                        symbols = symbols.Remove(undef.Item1);
                        break;
                }
            }
            return new AlParseState(version, symbols);
        }

        /// <summary>
        /// Records a directive the lexer met between start and end, and returns the conditional
        /// compilation state after it. Code between a directive that starts skipping and the one that
        /// ends it is recorded as skipped code; #define and #undef count only in compiled code.
        /// </summary>
        public PrecompilationState CompilerDirectiveTransition(CompilerDirective directive, PrecompilationState state,
            FSharpValueOption<FSharp.Text.Lexing.Position> start, FSharpValueOption<FSharp.Text.Lexing.Position> end)
        {
            compilerDirectivesReversed = FSharpList<CompilerDirective>.Cons(directive, compilerDirectivesReversed);
            var frames = state.Frames;
            bool skipping = state.IsSkipping;
            switch (directive)
            {
                case CompilerDirective.PreprocessorIf d:
                {
                    bool outer = !skipping;
                    bool active = outer && CompilerDirectiveParser.Evaluate(d.Item1, preprocessorSymbols);
                    frames = FSharpList<PrecompilationState.Frame>.Cons(new PrecompilationState.Frame(outer, active, active), frames);
                    break;
                }
                case CompilerDirective.PreprocessorElif d when !frames.IsEmpty:
                {
                    var top = frames.Head;
                    bool active = top.outerActive && !top.branchTaken && CompilerDirectiveParser.Evaluate(d.Item1, preprocessorSymbols);
                    frames = FSharpList<PrecompilationState.Frame>.Cons(new PrecompilationState.Frame(top.outerActive, top.branchTaken || active, active), frames.Tail);
                    break;
                }
                case CompilerDirective.PreprocessorElse when !frames.IsEmpty:
                {
                    var top = frames.Head;
                    frames = FSharpList<PrecompilationState.Frame>.Cons(new PrecompilationState.Frame(top.outerActive, true, top.outerActive && !top.branchTaken), frames.Tail);
                    break;
                }
                case CompilerDirective.PreprocessorEndif when !frames.IsEmpty:
                    frames = frames.Tail;
                    break;
                case CompilerDirective.Define d when !skipping:
                    preprocessorSymbols = preprocessorSymbols.Add(d.Item1);
                    break;
                case CompilerDirective.Undef d when !skipping:
                    preprocessorSymbols = preprocessorSymbols.Remove(d.Item1);
                    break;
            }
            var next = new PrecompilationState(frames, state.SkipStart);
            int startOffset = start.IsSome ? start.Item.pos_cnum : directive.CompilationUnitPosition.StartOffset;
            int endOffset = end.IsSome ? end.Item.pos_cnum : directive.CompilationUnitPosition.EndOffset;
            if (!skipping && next.IsSkipping)
            {
                return new PrecompilationState(frames, endOffset);
            }
            if (skipping && !next.IsSkipping)
            {
                skippedCodeReversed = FSharpList<SkippedCode>.Cons(
                    global::Vallavan.Syntax.SkippedCode.NewSkippedCode(new CompilationUnitPosition(state.SkipStart, startOffset)),
                    skippedCodeReversed);
                return new PrecompilationState(frames, -1);
            }
            return next;
        }

        /// <summary>The 0-based line and column of an absolute offset in the file.</summary>
        internal (int line, int column) LineAndColumn(int offset)
        {
            var text = fullSourceText ?? "";
            if (lineStarts == null || !ReferenceEquals(lineStartsOf, text))
            {
                var starts = new List<int> { 0 };
                for (int i = 0; i < text.Length; i++)
                {
                    if (text[i] == '\n') starts.Add(i + 1);
                }
                lineStarts = starts.ToArray();
                lineStartsOf = text;
            }
            int line = Array.BinarySearch(lineStarts, offset);
            if (line < 0) line = ~line - 1;
            if (line < 0) line = 0;
            return (line, offset - lineStarts[line]);
        }
    }

    /// <summary>
    /// The parse in progress on this thread: its parser and lexer state and source text (the
    /// parser's entry sets them, and clears them when the parse ends).
    /// </summary>
    public static class CurrentAlParseState
    {
        [ThreadStatic]
        public static IParseState parseState;

        [ThreadStatic]
        public static AlParseState alParseState;

        [ThreadStatic]
        public static LexBuffer<char> lexBuffer;

        [ThreadStatic]
        public static string source;

        /// <summary>The source text of the given lex buffer, when it is the one being parsed; otherwise null.</summary>
        public static string SourceOf(LexBuffer<char> lexbuf) => ReferenceEquals(lexbuf, lexBuffer) ? source : null;
    }

    /// <summary>What the start symbol reduces to: a compilation unit, a property or an expression.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class ParseResultContainer
    {
        public static class Tags
        {
            public const int CompilationUnit = 0;
            public const int Property = 1;
            public const int Expression = 2;
        }

        internal readonly int _tag;

        internal ParseResultContainer(int _tag)
        {
            this._tag = _tag;
        }

        public int Tag => _tag;

        public static ParseResultContainer NewCompilationUnit(FSharpOption<QualifiedName> item1, FSharpList<QualifiedName> item2, FSharpList<AlObject> item3) => new CompilationUnit(item1, item2, item3);

        public bool IsCompilationUnit => _tag == 0;

        public static ParseResultContainer NewProperty(global::Vallavan.Syntax.Property item) => new Property(item);

        public bool IsProperty => _tag == 1;

        public static ParseResultContainer NewExpression(global::Vallavan.Syntax.Expression item) => new Expression(item);

        public bool IsExpression => _tag == 2;

        /// <summary>A source file: its namespace, using directives and objects.</summary>
        [Serializable]
        public sealed class CompilationUnit : ParseResultContainer
        {
            internal readonly FSharpOption<QualifiedName> item1;
            internal readonly FSharpList<QualifiedName> item2;
            internal readonly FSharpList<AlObject> item3;

            internal CompilationUnit(FSharpOption<QualifiedName> item1, FSharpList<QualifiedName> item2, FSharpList<AlObject> item3) : base(0)
            {
                this.item1 = item1;
                this.item2 = item2;
                this.item3 = item3;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public FSharpOption<QualifiedName> Item1 => item1;

            [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
            public FSharpList<QualifiedName> Item2 => item2;

            [CompilationMapping(SourceConstructFlags.Field, 0, 2)]
            public FSharpList<AlObject> Item3 => item3;
        }

        [Serializable]
        public sealed class Property : ParseResultContainer
        {
            internal readonly global::Vallavan.Syntax.Property item;

            internal Property(global::Vallavan.Syntax.Property item) : base(1)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public global::Vallavan.Syntax.Property Item => item;
        }

        [Serializable]
        public sealed class Expression : ParseResultContainer
        {
            internal readonly global::Vallavan.Syntax.Expression item;

            internal Expression(global::Vallavan.Syntax.Expression item) : base(2)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            public global::Vallavan.Syntax.Expression Item => item;
        }
    }

    /// <summary>A syntax error: the error context the parser handed to its error handler.</summary>
    [Serializable]
    public sealed class ParseException<tok> : Exception
    {
        public readonly ParseErrorContext<tok> ctxt;

        public ParseException(ParseErrorContext<tok> ctxt) : base(ctxt.Message)
        {
            this.ctxt = ctxt;
        }
    }

    /// <summary>A procedure as the parser reduces it: its header and, unless it is an interface method, its body.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public sealed class Procedure
    {
        public readonly Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>> header;

        public readonly FSharpOption<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>> body;

        public Procedure(Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>> header,
            FSharpOption<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>> body)
        {
            this.header = header;
            this.body = body;
        }

        public ProcedureDeclaration ToDeclaration() => ProcedureDeclaration.NewProcedureDeclaration((header, body, header.Item6));
    }

    /// <summary>A member of an object's code section: a var section, a procedure, an event or a trigger.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class Member
    {
        public static class Tags
        {
            public const int Variable = 0;
            public const int Procedure = 1;
            public const int Event = 2;
            public const int Trigger = 3;
        }

        internal readonly int _tag;

        internal Member(int _tag)
        {
            this._tag = _tag;
        }

        public int Tag => _tag;

        public static Member NewVariable(global::Vallavan.Syntax.VariableDeclarations item) => new Variable(item);

        public static Member NewProcedure(ParserHelper.Procedure item) => new Procedure(item);

        public static Member NewEvent(Tuple<FSharpList<Annotation>, Identifier, ParameterDeclaration, ImmutableArray<Position>> item) => new Event(item);

        public static Member NewTrigger(global::Vallavan.Syntax.Trigger item) => new Trigger(item);

        [Serializable]
        public sealed class Variable : Member
        {
            internal readonly global::Vallavan.Syntax.VariableDeclarations item;

            internal Variable(global::Vallavan.Syntax.VariableDeclarations item) : base(0)
            {
                this.item = item;
            }

            public global::Vallavan.Syntax.VariableDeclarations Item => item;
        }

        [Serializable]
        public sealed class Procedure : Member
        {
            internal readonly ParserHelper.Procedure item;

            internal Procedure(ParserHelper.Procedure item) : base(1)
            {
                this.item = item;
            }

            public ParserHelper.Procedure Item => item;
        }

        [Serializable]
        public sealed class Event : Member
        {
            internal readonly Tuple<FSharpList<Annotation>, Identifier, ParameterDeclaration, ImmutableArray<Position>> item;

            internal Event(Tuple<FSharpList<Annotation>, Identifier, ParameterDeclaration, ImmutableArray<Position>> item) : base(2)
            {
                this.item = item;
            }

            public Tuple<FSharpList<Annotation>, Identifier, ParameterDeclaration, ImmutableArray<Position>> Item => item;
        }

        [Serializable]
        public sealed class Trigger : Member
        {
            internal readonly global::Vallavan.Syntax.Trigger item;

            internal Trigger(global::Vallavan.Syntax.Trigger item) : base(3)
            {
                this.item = item;
            }

            public global::Vallavan.Syntax.Trigger Item => item;
        }

        /// <summary>The var sections among the members, in order.</summary>
        public static FSharpList<global::Vallavan.Syntax.VariableDeclarations> VariableDeclarations(FSharpList<Member> members) =>
            ListModule.OfSeq(members.OfType<Variable>().Select(m => m.item));

        /// <summary>The procedures among the members, as a declaration sequence in their order.</summary>
        public static ProcedureDeclaration ProcedureDeclarations(FSharpList<Member> members) =>
            SequenceOf(members.OfType<Procedure>().Select(m => m.item.ToDeclaration()), ProcedureDeclaration.ProcedureDeclarationEmpty,
                (a, b) => ProcedureDeclaration.NewProcedureDeclarationSequence((a, b)));

        /// <summary>The events among the members, as a declaration sequence in their order.</summary>
        public static EventDeclaration EventDeclarations(FSharpList<Member> members) =>
            SequenceOf(members.OfType<Event>().Select(m => EventDeclaration.NewEventDeclaration(m.item)), EventDeclaration.EventDeclarationEmpty,
                (a, b) => EventDeclaration.NewEventDeclarationSequence((a, b)));

        /// <summary>The triggers among the members, in order.</summary>
        public static FSharpList<global::Vallavan.Syntax.Trigger> Triggers(FSharpList<Member> members) =>
            ListModule.OfSeq(members.OfType<Trigger>().Select(m => m.item));
    }

    /// <summary>One declaration of a member list as written: a procedure, a trigger or variables.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class SingleMember
    {
        public static class Tags
        {
            public const int Procedure = 0;
            public const int Trigger = 1;
            public const int Variable = 2;
        }

        internal readonly int _tag;

        internal SingleMember(int _tag)
        {
            this._tag = _tag;
        }

        public int Tag => _tag;

        public static SingleMember NewProcedure(ParserHelper.Procedure item) => new Procedure(item);

        public static SingleMember NewTrigger(global::Vallavan.Syntax.Trigger item) => new Trigger(item);

        public static SingleMember NewVariable(VariableDeclaration item) => new Variable(item);

        [Serializable]
        public sealed class Procedure : SingleMember
        {
            internal readonly ParserHelper.Procedure item;

            internal Procedure(ParserHelper.Procedure item) : base(0)
            {
                this.item = item;
            }

            public ParserHelper.Procedure Item => item;
        }

        [Serializable]
        public sealed class Trigger : SingleMember
        {
            internal readonly global::Vallavan.Syntax.Trigger item;

            internal Trigger(global::Vallavan.Syntax.Trigger item) : base(1)
            {
                this.item = item;
            }

            public global::Vallavan.Syntax.Trigger Item => item;
        }

        [Serializable]
        public sealed class Variable : SingleMember
        {
            internal readonly VariableDeclaration item;

            internal Variable(VariableDeclaration item) : base(2)
            {
                this.item = item;
            }

            public VariableDeclaration Item => item;
        }

        /// <summary>
        /// The members as the code section keeps them: all variables in one var section with the
        /// given access modifier (none when there are no variables), then the procedures and
        /// triggers in their order.
        /// </summary>
        public static FSharpList<Member> ToMemberList(FSharpList<SingleMember> members, FSharpOption<VariableAccessModifier> modifier)
        {
            var result = new List<Member>();
            var variables = members.OfType<Variable>().Select(m => m.item).ToList();
            if (variables.Count > 0)
            {
                var declarations = SequenceOf(variables, VariableDeclaration.VariableDeclarationEmpty,
                    (a, b) => VariableDeclaration.NewVariableDeclarationSequence((a, b)));
                result.Add(Member.NewVariable(VariableDeclarations.NewVariableDeclarations((modifier, declarations, ImmutableArray<Position>.Empty))));
            }
            foreach (var member in members)
            {
                switch (member)
                {
                    case Procedure p:
                        result.Add(Member.NewProcedure(p.item));
                        break;
                    case Trigger t:
                        result.Add(Member.NewTrigger(t.item));
                        break;
                }
            }
            return ListModule.OfSeq(result);
        }
    }

    /// <summary>The items as a right-nested sequence ending in the empty case; a single item stands alone.</summary>
    internal static T SequenceOf<T>(IEnumerable<T> items, T empty, Func<T, T, T> sequence)
    {
        var list = items.ToList();
        if (list.Count == 0) return empty;
        var result = list[list.Count - 1];
        for (int i = list.Count - 2; i >= 0; i--)
        {
            result = sequence(list[i], result);
        }
        return result;
    }

    /// <summary>The state of the file being parsed, from the lex buffer in the parser's store.</summary>
    internal static AlParseState StateOf(IParseState parseState) =>
        (AlParseState)((LexBuffer)parseState.ParserLocalStore["LexBuffer"]).BufferLocalStore["AlParseState"];

    /// <summary>The position of the text between two absolute offsets, counted from the given base offset.</summary>
    internal static Position PositionOf(AlParseState state, int start, int end, int baseOffset)
    {
        var (line, column) = state.LineAndColumn(start);
        var baseLine = baseOffset == 0 ? 0 : state.LineAndColumn(baseOffset).line;
        return new Position(line - baseLine, column, start - baseOffset, end - 1 - baseOffset);
    }

    /// <summary>Positions of single symbols of the rule being reduced (GetInput numbering, from 1).</summary>
    public static class TokenPosition
    {
        /// <summary>
        /// The span of symbol i, relative to the start of the current object. The name says which
        /// token or nonterminal the rule has there.
        /// </summary>
        public static Position Of(int i, string name, IParseState parseState)
        {
            var state = StateOf(parseState);
            return PositionOf(state, parseState.InputStartPosition(i).pos_cnum, parseState.InputEndPosition(i).pos_cnum, state.compilationUnitOffset);
        }

        /// <summary>The span of symbol i at its absolute place in the file (the first or last token of an object).</summary>
        public static Position OfAbsolute(int i, string name, IParseState parseState)
        {
            var state = StateOf(parseState);
            return PositionOf(state, parseState.InputStartPosition(i).pos_cnum, parseState.InputEndPosition(i).pos_cnum, 0);
        }
    }

    /// <summary>Positions of several symbols of the rule being reduced, in the order given.</summary>
    public static class TokenPositions
    {
        public static ImmutableArray<Position> Of(int i1, string n1, IParseState parseState) =>
            ImmutableArray.Create(TokenPosition.Of(i1, n1, parseState));

        public static ImmutableArray<Position> Of(int i1, string n1, int i2, string n2, IParseState parseState) =>
            ImmutableArray.Create(TokenPosition.Of(i1, n1, parseState), TokenPosition.Of(i2, n2, parseState));

        public static ImmutableArray<Position> Of(int i1, string n1, int i2, string n2, int i3, string n3, IParseState parseState) =>
            ImmutableArray.Create(TokenPosition.Of(i1, n1, parseState), TokenPosition.Of(i2, n2, parseState), TokenPosition.Of(i3, n3, parseState));

        public static ImmutableArray<Position> Of(int i1, string n1, int i2, string n2, int i3, string n3, int i4, string n4, IParseState parseState) =>
            ImmutableArray.Create(TokenPosition.Of(i1, n1, parseState), TokenPosition.Of(i2, n2, parseState), TokenPosition.Of(i3, n3, parseState), TokenPosition.Of(i4, n4, parseState));

        public static ImmutableArray<Position> Of(int i1, string n1, int i2, string n2, int i3, string n3, int i4, string n4, int i5, string n5, IParseState parseState) =>
            ImmutableArray.Create(TokenPosition.Of(i1, n1, parseState), TokenPosition.Of(i2, n2, parseState), TokenPosition.Of(i3, n3, parseState), TokenPosition.Of(i4, n4, parseState), TokenPosition.Of(i5, n5, parseState));
    }

    /// <summary>An object header was reduced: positions from here on count from its first symbol.</summary>
    public static void SetCompilationUnitOffset(IParseState parseState)
    {
        StateOf(parseState).compilationUnitOffset = parseState.InputStartPosition(1).pos_cnum;
    }

    public static void SetNamespaceDeclaration(FSharpList<Identifier> name, IParseState parseState)
    {
        StateOf(parseState).namespaceDeclaration = FSharpOption<QualifiedName>.Some(new QualifiedName(ImmutableArray.CreateRange(name)));
    }

    public static void AddUsingDirective(FSharpList<Identifier> name, IParseState parseState)
    {
        var state = StateOf(parseState);
        state.usingDirectives = ListModule.Append(state.usingDirectives, FSharpList<QualifiedName>.Cons(new QualifiedName(ImmutableArray.CreateRange(name)), FSharpList<QualifiedName>.Empty));
    }

    /// <summary>The properties followed by the triggers (as TriggerProperty), in one sequence.</summary>
    public static Property PropertiesAndTriggers(Property properties, FSharpList<Trigger> triggers)
    {
        var result = properties;
        foreach (var trigger in triggers)
        {
            result = Property.NewPropertySequence((result, Property.NewTriggerProperty(trigger), ImmutableArray<Position>.Empty));
        }
        return result;
    }

    /// <summary>A variable declaration for each name (sharing the annotations, type and positions), as one sequence.</summary>
    public static VariableDeclaration exj(FSharpList<Identifier> names, FSharpList<Annotation> annotations, TypeDefinition type, ImmutableArray<Position> positions) =>
        SequenceOf(names.Select(n => VariableDeclaration.NewVariableDeclaration((annotations, n, type, positions))), VariableDeclaration.VariableDeclarationEmpty,
            (a, b) => VariableDeclaration.NewVariableDeclarationSequence((a, b)));

    /// <summary>A parameter declaration for each (var, name) pair of the list, all of the given type, as one sequence.</summary>
    public static ParameterDeclaration ParseGlobalVariableDeclaration(FSharpList<Tuple<ParameterEvaluation, Identifier>> names, TypeDefinition type, ImmutableArray<Position> positions) =>
        SequenceOf(names.Select(n => ParameterDeclaration.NewParameterDeclaration((n.Item1, n.Item2, type, positions))), ParameterDeclaration.ParameterDeclarationEmpty,
            (a, b) => ParameterDeclaration.NewParameterDeclarationSequence((a, b, ImmutableArray<Position>.Empty)));

    public static Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> CreateTableBody(
        Property properties, Fields fields, FSharpOption<Keys> keys, FSharpOption<FieldGroups> fieldGroups,
        Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>> procedures, FSharpList<Trigger> triggers) =>
        Tuple.Create(PropertiesAndTriggers(properties, triggers), fields,
            keys == null ? Keys.NewKeys((Key.KeyEmpty, ImmutableArray<Position>.Empty)) : keys.Value, fieldGroups, procedures);

    public static Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, FSharpOption<PageViews>, FSharpOption<AnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> CreatePageBody(
        Property properties, FSharpOption<PageLayout> layout, FSharpOption<PageActions> actions, FSharpOption<PageViews> views, FSharpOption<AnalysisViews> analysisViews,
        Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>> procedures, FSharpList<Trigger> triggers) =>
        Tuple.Create(PropertiesAndTriggers(properties, triggers), layout, actions, views, analysisViews, procedures);

    public static Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> CreatePageExtensionBody(
        Property properties, FSharpOption<PageExtensionLayout> layout, FSharpOption<PageExtensionActions> actions, FSharpOption<PageExtensionViews> views, FSharpOption<PageExtensionAnalysisViews> analysisViews,
        Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>> procedures, FSharpList<Trigger> triggers) =>
        Tuple.Create(PropertiesAndTriggers(properties, triggers), layout, actions, views, analysisViews, procedures);

    public static Tuple<Property, FSharpOption<DataSet>, FSharpOption<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> CreateReportBody(
        Property properties, FSharpOption<DataSet> dataSet,
        FSharpOption<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>> requestPage,
        FSharpOption<Rendering> rendering, FSharpOption<Labels> labels,
        Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>> procedures, FSharpList<Trigger> triggers) =>
        Tuple.Create(PropertiesAndTriggers(properties, triggers), dataSet, requestPage, rendering, labels, procedures);

    public static Tuple<Property, FSharpOption<DataSetChanges>, FSharpOption<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> CreateReportExtensionBody(
        Property properties, FSharpOption<DataSetChanges> dataSetChanges,
        FSharpOption<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>> requestPage,
        FSharpOption<Rendering> rendering, FSharpOption<Labels> labels,
        Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>> procedures, FSharpList<Trigger> triggers) =>
        Tuple.Create(PropertiesAndTriggers(properties, triggers), dataSetChanges, requestPage, rendering, labels, procedures);

    public static Tuple<Property, FSharpOption<XmlPortSchema>, FSharpOption<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> CreateXmlPortBody(
        Property properties, FSharpOption<XmlPortSchema> schema,
        FSharpOption<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>> requestPage,
        Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>> procedures, FSharpList<Trigger> triggers) =>
        Tuple.Create(PropertiesAndTriggers(properties, triggers), schema, requestPage, procedures);

    public static Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>> CreateRequestPage(
        Property properties, FSharpOption<PageLayout> layout, FSharpOption<PageActions> actions,
        Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>> procedures, FSharpList<Trigger> triggers,
        Identifier name, ImmutableArray<Position> positions) =>
        Tuple.Create(PropertiesAndTriggers(properties, triggers), layout, actions, procedures, name, positions);

    public static Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>> CreateRequestPageExtension(
        Property properties, FSharpOption<PageExtensionLayout> layout, FSharpOption<PageExtensionActions> actions,
        Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>> procedures, FSharpList<Trigger> triggers,
        Identifier name, ImmutableArray<Position> positions) =>
        Tuple.Create(PropertiesAndTriggers(properties, triggers), layout, actions, procedures, name, positions);

    public static Field CreateField(int id, Identifier name, TypeDefinition type, Property properties, FSharpList<Trigger> triggers, ImmutableArray<Position> positions) =>
        Field.NewField((Tuple.Create(id, name, type), PropertiesAndTriggers(properties, triggers), positions));

    public static Field CreateFieldModification(Identifier name, Property properties, FSharpList<Trigger> triggers, ImmutableArray<Position> positions) =>
        Field.NewFieldModification((name, PropertiesAndTriggers(properties, triggers), positions));

    public static ConcretePageControl CreateFieldControl(Identifier name, Expression expression, Property properties, FSharpList<Trigger> triggers, Position expressionPosition) =>
        ConcretePageControl.NewFieldControl(name, expression, PropertiesAndTriggers(properties, triggers), expressionPosition);

    /// <summary>A usercontrol: its control add-in is referenced as such.</summary>
    public static ConcretePageControl CreateUserControl(Identifier name, Reference controlAddIn, Property properties, FSharpList<Trigger> triggers) =>
        ConcretePageControl.NewUserControl(name, new ObjectReference(ObjectType.ControlAddIn, controlAddIn), PropertiesAndTriggers(properties, triggers));

    public static ReportDataItem CreateReportDataItem(Identifier name, ObjectReference table, Property properties, ReportDataItemElement elements, FSharpList<Trigger> triggers, ImmutableArray<Position> positions) =>
        new ReportDataItem(name, table, elements, PropertiesAndTriggers(properties, triggers), positions);

    public static ConcreteControlChange CreateConcreteControlChangeModify(Identifier name, Property properties, FSharpList<Trigger> triggers) =>
        ConcreteControlChange.NewModify((name, PropertiesAndTriggers(properties, triggers)));

    public static ConcreteActionChange CreateConcreteActionChangeModify(Identifier name, Property properties, FSharpList<Trigger> triggers) =>
        ConcreteActionChange.NewModify((name, PropertiesAndTriggers(properties, triggers)));

    /// <summary>A label property; the properties written after its text become its attributes.</summary>
    public static Property CreateLabelProperty(Identifier name, string text, FSharpList<Property> attributes, ImmutableArray<Position> positions) =>
        Property.NewLabelProperty((name, text, Extensions.ToLabelAttributes(attributes), positions));

    /// <summary>The name of a dotnet type declaration: its type as written (dotted), at the place of the type.</summary>
    public static Identifier CreateDotNetTypeIdentifier(Expression type) => type switch
    {
        Expression.Identifier i => i.Item,
        Expression.String s => new Identifier(s.Item.Item1, s.Item.Item2.IsDefaultOrEmpty ? new Position(0, 0, 0, 0) : s.Item.Item2[0]),
        Expression.BinaryOp b => new Identifier(AlCode.formatExpression(type), CreateDotNetTypeIdentifier(b.Item.Item1).Position),
        _ => new Identifier(AlCode.formatExpression(type), new Position(0, 0, 0, 0)),
    };

    /// <summary>A dotnet declaration has no name of its own: it is named by its keyword.</summary>
    public static string DotNetName(IParseState parseState) => "dotnet";

    /// <summary>The arguments of an annotation as the parser keeps them (as written).</summary>
    public static Expression AnnotationArgumentTransformation(Identifier annotation, Expression arguments) => arguments;

    /// <summary>A list of identifiers and literals as AL text, separated by commas.</summary>
    public static string PrintLiteralExpCommaList(FSharpList<Expression> expressions) =>
        string.Join(",", expressions.Select(AlCode.formatExpression));
}
