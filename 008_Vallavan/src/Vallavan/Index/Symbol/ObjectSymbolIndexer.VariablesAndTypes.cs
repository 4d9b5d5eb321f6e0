/*
 * Builds lazy symbol-index results for variable, parameter, type, option-value, array and
 * key/value declarations, as F# function objects that are invoked with a container level, the
 * pieces of a declaration, already-folded child results and source positions. The variable, array,
 * key/value and type-pair searches return hand-written GeneratedSequenceBase state machines. These
 * emit a node for the declaration, when there is one, and then splice in the folded child results.
 * The parameter, code and option-value searches return a single node instead. Every node is tagged
 * with Some of the Context in the captured Options, and CodeSearch also sets a shared boolean ref.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

public static partial class ObjectSymbolIndexer
{
    internal sealed partial class PositionSearchClosure2 : FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
    {
        /// <summary>
        /// Captures the declaration's pieces so that Invoke can later pair them with positions. The
        /// options field is stored here, but Invoke reads the options held by Source.
        /// </summary>
        internal PositionSearchClosure2(
            Options options,
            SymbolContextSource source,
            ContainerLevel ctx,
            Folder.Folded<FSharpList<Annotation>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> annos,
            Identifier id,
            Folder.Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> tdacc,
            VariableScope scope)
        {
            this.options = options;
            Source = source;
            this.ctx = ctx;
            this.annos = annos;
            this.id = id;
            this.tdacc = tdacc;
            this.scope = scope;
        }

        /// <summary>
        /// Each call builds a new sequence starting at state 0, so the same closure can be applied
        /// to different position arrays independently.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(ImmutableArray<Position> p)
        {
            return new VariableResultSequence(Source.options, annos, id, tdacc, scope, p, 0, null);
        }
    }

    /// <summary>
    /// Emits an optional variable node followed by the folded type-definition results. State 0 is
    /// the start, state 1 means the variable node was just yielded, state 2 means the type results
    /// were handed off, and state 3 means finished or closed.
    /// </summary>
    internal sealed class VariableResultSequence : GeneratedSequenceBase<ObjectIndexSearchResult<SymbolContext>>
    {
        public Options options;
        public Folder.Folded<FSharpList<Annotation>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> annos;
        public Identifier id;
        public Folder.Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> tdacc;
        public VariableScope scope;
        /// <summary>
        /// Ordered spans of the declaration. Only the first StartIndex and the last StopIndex are
        /// read, to form one covering range.
        /// </summary>
        public ImmutableArray<Position> Positions;
        public int State;
        /// <summary>
        /// Holds the item most recently yielded with return code 1, exposed through LastGenerated.
        /// It is reset to null once the sequence ends.
        /// </summary>
        public ObjectIndexSearchResult<SymbolContext> current;

        public VariableResultSequence(
            Options options,
            Folder.Folded<FSharpList<Annotation>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> annos,
            Identifier id,
            Folder.Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> tdacc,
            VariableScope scope,
            ImmutableArray<Position> positions,
            int state,
            ObjectIndexSearchResult<SymbolContext> current)
        {
            this.options = options;
            this.annos = annos;
            this.id = id;
            this.tdacc = tdacc;
            this.scope = scope;
            Positions = positions;
            State = state;
            this.current = current;
        }

        /// <summary>
        /// Follows the GeneratedSequenceBase protocol. Returning 1 means current holds a new item,
        /// returning 2 means next holds a sequence the runtime should splice in, and returning 0
        /// means the sequence is exhausted.
        /// </summary>
        public override int GenerateNext(ref IEnumerable<ObjectIndexSearchResult<SymbolContext>> next)
        {
            switch (State)
            {
                case 0:
                    // Only a Global scope whose Item is non-null produces a VariableIndex entry.
                    // Every other scope falls through to state 2 and contributes just the
                    // type-definition results.
                    if (scope is VariableScope.Global global && global.Item != null)
                    {
                        // Wraps each raw annotation from the folded annotation list in its own
                        // node tagged with the options' context, keeping the list order.
                        FSharpList<AnnotationSymbolNode<SymbolContext>> annotations =
                            ListModule.Map<Annotation, AnnotationSymbolNode<SymbolContext>>(new AnnotationNodeMapper2(options), annos.Source);
                        TypeDefinitionSymbolNode<SymbolContext> typeDefinition = FirstTypeDefinition(tdacc.Result);

                        // An empty position array has no first or last element to build a range
                        // from, so it is rejected before indexing.
                        if (Positions.Length == 0)
                        {
                            throw new Exception("Unexpected empty positions");
                        }
                        // For positions [(10,14), (20,30)] the range becomes (10,30), covering
                        // everything from the first span's start to the last span's stop.
                        int start = Positions[0].StartIndex;
                        int stop = Positions[Positions.Length - 1].StopIndex;
                        // A range must be non-empty and forward. For example, a single position
                        // (5,5) or a first start of 30 with a last stop of 12 both throw here.
                        if (start >= stop)
                        {
                            throw new Exception(string.Concat(
                                "Invalid positions: start ",
                                start.ToString(CultureInfo.InvariantCulture),
                                " must be less than stop ",
                                stop.ToString(CultureInfo.InvariantCulture)));
                        }

                        // The state advances before returning, so the runtime's next call resumes
                        // at case 1 instead of rebuilding the variable node.
                        State = 1;
                        current = ObjectIndexSearchResult<SymbolContext>.NewVariableIndex(
                            new VariableSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), annotations, id, typeDefinition, scope),
                            (start, stop));
                        return 1;
                    }
                    State = 2;
                    // The same folded results that FirstTypeDefinition consulted above are also
                    // emitted on their own after the variable node.
                    next = tdacc.Result;
                    return 2;
                case 1:
                    State = 2;
                    next = tdacc.Result;
                    return 2;
                case 2:
                    // Reached when the runtime comes back after the spliced sequence has run out,
                    // so enumeration ends with no further items.
                    State = 3;
                    current = null;
                    return 0;
                // Covers state 3, after normal completion or Close, so repeated calls keep
                // reporting the end.
                default:
                    current = null;
                    return 0;
            }
        }

        /// <summary>
        /// Nothing is held open, so closing only forces the terminal state.
        /// </summary>
        public override void Close()
        {
            State = 3;
        }

        /// <summary>
        /// False because this sequence never owns an enumerator that would need disposing when
        /// enumeration stops early.
        /// </summary>
        public override bool CheckClose => false;

        public override ObjectIndexSearchResult<SymbolContext> LastGenerated => current;

        /// <summary>
        /// Restarts at state 0 with the same captured inputs, so every enumeration sees the
        /// variable node and type results again.
        /// </summary>
        public override IEnumerator<ObjectIndexSearchResult<SymbolContext>> GetFreshEnumerator()
        {
            return new VariableResultSequence(options, annos, id, tdacc, scope, Positions, 0, null);
        }
    }

    /// <summary>
    /// Mapping function handed to ListModule.Map. It tags one annotation with Some of the captured
    /// context and does nothing more.
    /// </summary>
    internal sealed class AnnotationNodeMapper2 : FSharpFunc<Annotation, AnnotationSymbolNode<SymbolContext>>
    {
        public Options options;

        internal AnnotationNodeMapper2(Options options)
        {
            this.options = options;
        }

        public override AnnotationSymbolNode<SymbolContext> Invoke(Annotation a)
        {
            return new AnnotationSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), a);
        }
    }

    /// <summary>
    /// Handles a parameter declaration by returning exactly one ParameterIndex result. Unlike the
    /// variable search, it does not emit the folded type-definition results as separate items.
    /// </summary>
    internal sealed class ParameterDeclarationSearch : OptimizedClosures.FSharpFunc<ContainerLevel, ParameterEvaluation, Identifier, Folder.Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
    {
        public Options options;

        internal ParameterDeclarationSearch(Options options)
        {
            this.options = options;
        }

        public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(
            ContainerLevel ctx,
            ParameterEvaluation pe,
            Identifier id,
            Folder.Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> tdacc,
            ImmutableArray<Position> p)
        {
            // The folded type results are used only to pick the type node stored inside the
            // parameter node.
            TypeDefinitionSymbolNode<SymbolContext> td = FirstTypeDefinition(tdacc.Result);
            return SeqModule.Singleton(ObjectIndexSearchResult<SymbolContext>.NewParameterIndex(
                new ParameterSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), id, td, pe)));
        }
    }

    /// <summary>
    /// Handles a code reference by returning a single TypeDefinitionIndex node for td with an empty
    /// child list. Each call also records, through the shared ref, that such a reference was seen.
    /// </summary>
    internal sealed class CodeSearch : OptimizedClosures.FSharpFunc<ContainerLevel, TypeDefinition, Folder.Folded<QualifiedName, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
    {
        public Options options;
        /// <summary>
        /// A mutable cell shared with whoever created this closure. Writes here are visible to that
        /// caller after the search has run.
        /// </summary>
        public FSharpRef<bool> UsesDotNetType;

        internal CodeSearch(Options options, FSharpRef<bool> UsesDotNetType)
        {
            this.options = options;
            this.UsesDotNetType = UsesDotNetType;
        }

        public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(
            ContainerLevel ctx,
            TypeDefinition td,
            Folder.Folded<QualifiedName, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> idacc,
            ImmutableArray<Position> p)
        {
            // Set on every call and never reset here, so once any code reference has been searched
            // the flag stays true for the holder of the ref.
            UsesDotNetType.contents = true;
            return SeqModule.Singleton(ObjectIndexSearchResult<SymbolContext>.NewTypeDefinitionIndex(
                new TypeDefinitionSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), td, FSharpList<TypeDefinitionSymbolNode<SymbolContext>>.Empty)));
        }
    }

    /// <summary>
    /// Returns a single TypeDefinitionIndex node for td with no children. The folded option values
    /// do not appear in the output.
    /// </summary>
    internal sealed class OptionValueSearch : OptimizedClosures.FSharpFunc<ContainerLevel, TypeDefinition, Folder.Folded<FSharpList<FSharpOption<Identifier>>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
    {
        public Options options;

        internal OptionValueSearch(Options options)
        {
            this.options = options;
        }

        public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(
            ContainerLevel ctx,
            TypeDefinition td,
            Folder.Folded<FSharpList<FSharpOption<Identifier>>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> valuesacc,
            ImmutableArray<Position> p)
        {
            return SeqModule.Singleton(ObjectIndexSearchResult<SymbolContext>.NewTypeDefinitionIndex(
                new TypeDefinitionSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), td, FSharpList<TypeDefinitionSymbolNode<SymbolContext>>.Empty)));
        }
    }

    /// <summary>
    /// Builds the result sequence for an array type from td and the folded element-type results.
    /// </summary>
    internal sealed class ArrayTypeIndexFunction : OptimizedClosures.FSharpFunc<ContainerLevel, TypeDefinition, FSharpList<int>, Folder.Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
    {
        public Options options;

        internal ArrayTypeIndexFunction(Options options)
        {
            this.options = options;
        }

        public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(
            ContainerLevel ctx,
            TypeDefinition td,
            FSharpList<int> dimensions,
            Folder.Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> eacc,
            ImmutableArray<Position> p)
        {
            return new ArrayTypeResultSequence(options, td, eacc, 0, null);
        }
    }

    /// <summary>
    /// Yields the array's own type node first and then splices in the element results. States run 0
    /// to start, 1 after yielding, 2 after the splice, and 3 when done.
    /// </summary>
    internal sealed class ArrayTypeResultSequence : GeneratedSequenceBase<ObjectIndexSearchResult<SymbolContext>>
    {
        public Options options;
        public TypeDefinition Definition;
        public Folder.Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> eacc;
        public int State;
        public ObjectIndexSearchResult<SymbolContext> current;

        public ArrayTypeResultSequence(
            Options options,
            TypeDefinition definition,
            Folder.Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> eacc,
            int state,
            ObjectIndexSearchResult<SymbolContext> current)
        {
            this.options = options;
            Definition = definition;
            this.eacc = eacc;
            State = state;
            this.current = current;
        }

        /// <summary>
        /// Uses the same return codes as the other sequences: 1 means an item is in current, 2
        /// means splice next, and 0 means the end.
        /// </summary>
        public override int GenerateNext(ref IEnumerable<ObjectIndexSearchResult<SymbolContext>> next)
        {
            switch (State)
            {
                case 0:
                    State = 1;
                    current = ObjectIndexSearchResult<SymbolContext>.NewTypeDefinitionIndex(
                        new TypeDefinitionSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), Definition, FSharpList<TypeDefinitionSymbolNode<SymbolContext>>.Empty));
                    return 1;
                case 1:
                    State = 2;
                    // Element results follow the array node in order, for example the array node
                    // first and then each result from the folded element type.
                    next = eacc.Result;
                    return 2;
                case 2:
                    State = 3;
                    current = null;
                    return 0;
                default:
                    current = null;
                    return 0;
            }
        }

        /// <summary>
        /// No enumerator is held, so moving to the terminal state is all that closing requires.
        /// </summary>
        public override void Close()
        {
            State = 3;
        }

        public override bool CheckClose => false;

        public override ObjectIndexSearchResult<SymbolContext> LastGenerated => current;

        public override IEnumerator<ObjectIndexSearchResult<SymbolContext>> GetFreshEnumerator()
        {
            // Restarts from state 0 so the sequence can be enumerated more than once over the same
            // captured inputs.
            return new ArrayTypeResultSequence(options, Definition, eacc, 0, null);
        }
    }

    /// <summary>
    /// Builds the result sequence for a key/value type from td, the folded key results and the
    /// folded value results.
    /// </summary>
    internal sealed class KeyValueIndexFunction : OptimizedClosures.FSharpFunc<ContainerLevel, TypeDefinition, Folder.Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, Folder.Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
    {
        public Options options;

        internal KeyValueIndexFunction(Options options)
        {
            this.options = options;
        }

        public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(
            ContainerLevel ctx,
            TypeDefinition td,
            Folder.Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> keyacc,
            Folder.Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> valueacc,
            ImmutableArray<Position> p)
        {
            return new KeyValueResultSequence(options, td, keyacc, valueacc, null, 0, null);
        }
    }

    /// <summary>
    /// Yields the type node, then each key result one at a time through an owned enumerator, then
    /// splices in the value results. States are 0 at start, 1 after the type node, 2 when the key
    /// enumerator has just opened, 3 after a key was yielded, 4 after the values were handed off,
    /// and 5 when finished or closed.
    /// </summary>
    internal sealed class KeyValueResultSequence : GeneratedSequenceBase<ObjectIndexSearchResult<SymbolContext>>
    {
        public Options options;
        public TypeDefinition Definition;
        public Folder.Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> keyacc;
        public Folder.Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> valueacc;
        /// <summary>
        /// Enumerator over the key results. It is non-null only while the keys are being walked,
        /// and this sequence owns and disposes it.
        /// </summary>
        public IEnumerator<ObjectIndexSearchResult<SymbolContext>> @enum;
        public int State;
        public ObjectIndexSearchResult<SymbolContext> current;

        public KeyValueResultSequence(
            Options options,
            TypeDefinition definition,
            Folder.Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> keyacc,
            Folder.Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> valueacc,
            IEnumerator<ObjectIndexSearchResult<SymbolContext>> @enum,
            int state,
            ObjectIndexSearchResult<SymbolContext> current)
        {
            this.options = options;
            Definition = definition;
            this.keyacc = keyacc;
            this.valueacc = valueacc;
            this.@enum = @enum;
            State = state;
            this.current = current;
        }

        public override int GenerateNext(ref IEnumerable<ObjectIndexSearchResult<SymbolContext>> next)
        {
            switch (State)
            {
                case 0:
                    State = 1;
                    current = ObjectIndexSearchResult<SymbolContext>.NewTypeDefinitionIndex(
                        new TypeDefinitionSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), Definition, FSharpList<TypeDefinitionSymbolNode<SymbolContext>>.Empty));
                    return 1;
                case 1:
                    // The key enumerator is opened lazily, only once the consumer asks for the
                    // item after the type node.
                    @enum = keyacc.Result.GetEnumerator();
                    State = 2;
                    return NextKey(ref next);
                case 2:
                    // Reaching state 2 on entry means the previous call stopped before a key was
                    // yielded, so the key phase is wound up and the sequence moves on to the
                    // values.
                    return FinishKeys(ref next);
                case 3:
                    // After a key was yielded, the next call simply advances the same enumerator.
                    return NextKey(ref next);
                case 4:
                    State = 5;
                    current = null;
                    return 0;
                default:
                    current = null;
                    return 0;
            }
        }

        /// <summary>
        /// Yields the next key and stays in state 3. When the keys run out, it falls through to
        /// FinishKeys, so an empty key list leads straight on to the values.
        /// </summary>
        private int NextKey(ref IEnumerable<ObjectIndexSearchResult<SymbolContext>> next)
        {
            if (@enum.MoveNext())
            {
                ObjectIndexSearchResult<SymbolContext> key = @enum.Current;
                State = 3;
                current = key;
                return 1;
            }
            return FinishKeys(ref next);
        }

        /// <summary>
        /// Disposes the key enumerator, then hands the value results to the runtime as a splice.
        /// </summary>
        private int FinishKeys(ref IEnumerable<ObjectIndexSearchResult<SymbolContext>> next)
        {
            // State is set to 5 before Dispose. If Dispose throws, the sequence is left finished
            // instead of stuck in the key phase with a half-disposed enumerator.
            State = 5;
            @enum?.Dispose();
            @enum = null;
            State = 4;
            // State 4 is set first, so the runtime's call after the value results run out lands in
            // case 4 and ends the sequence.
            next = valueacc.Result;
            return 2;
        }

        /// <summary>
        /// Releases the key enumerator if enumeration stops early. The loop runs until state 5, and
        /// any exception thrown during cleanup is kept and rethrown after the state is final.
        /// </summary>
        public override void Close()
        {
            Exception error = null;
            while (State != 5)
            {
                try
                {
                    // Only states 2 and 3 have a live enumerator. Other states just need moving to
                    // 5.
                    if (State == 2 || State == 3)
                    {
                        State = 5;
                        @enum?.Dispose();
                    }
                    State = 5;
                    current = null;
                }
                catch (Exception e)
                {
                    // The state was already set to 5 before Dispose, so a failing Dispose still
                    // lets the loop end after this pass.
                    error = e;
                }
            }
            if (error != null)
            {
                throw error;
            }
        }

        /// <summary>
        /// True only while the key enumerator is open, telling the runtime that Close must run to
        /// dispose it.
        /// </summary>
        public override bool CheckClose => State == 2 || State == 3;

        public override ObjectIndexSearchResult<SymbolContext> LastGenerated => current;

        /// <summary>
        /// Starts at state 0 with no enumerator, so each enumeration opens its own key enumerator
        /// instead of sharing one.
        /// </summary>
        public override IEnumerator<ObjectIndexSearchResult<SymbolContext>> GetFreshEnumerator()
        {
            return new KeyValueResultSequence(options, Definition, keyacc, valueacc, null, 0, null);
        }
    }

    /// <summary>
    /// Builds the result sequence from td and one set of folded type results.
    /// </summary>
    internal sealed class TypeDefinitionPairSearch : OptimizedClosures.FSharpFunc<ContainerLevel, TypeDefinition, Folder.Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
    {
        public Options options;

        internal TypeDefinitionPairSearch(Options options)
        {
            this.options = options;
        }

        public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(
            ContainerLevel ctx,
            TypeDefinition td,
            Folder.Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> eacc,
            ImmutableArray<Position> p)
        {
            return new TypeDefinitionResultSequence(options, td, eacc, 0, null);
        }
    }

    internal sealed partial class TypeDefinitionResultSequence : GeneratedSequenceBase<ObjectIndexSearchResult<SymbolContext>>
    {
        public Options options;
        public TypeDefinition TypeDef;
        public Folder.Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> eacc;
        public int State;
        public ObjectIndexSearchResult<SymbolContext> current;

        public TypeDefinitionResultSequence(
            Options options,
            TypeDefinition typeDef,
            Folder.Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> eacc,
            int state,
            ObjectIndexSearchResult<SymbolContext> current)
        {
            this.options = options;
            TypeDef = typeDef;
            this.eacc = eacc;
            State = state;
            this.current = current;
        }

        /// <summary>
        /// Yields the node for TypeDef and then splices in the folded results. States run 0 to
        /// start, 1 after yielding, 2 after the splice, and 3 when finished.
        /// </summary>
        public override int GenerateNext(ref IEnumerable<ObjectIndexSearchResult<SymbolContext>> next)
        {
            switch (State)
            {
                case 0:
                    State = 1;
                    current = ObjectIndexSearchResult<SymbolContext>.NewTypeDefinitionIndex(
                        new TypeDefinitionSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), TypeDef, FSharpList<TypeDefinitionSymbolNode<SymbolContext>>.Empty));
                    return 1;
                case 1:
                    State = 2;
                    // Folded results are emitted after the type node, in their own order, as a
                    // single spliced sequence.
                    next = eacc.Result;
                    return 2;
                case 2:
                    State = 3;
                    current = null;
                    return 0;
                default:
                    current = null;
                    return 0;
            }
        }

        /// <summary>
        /// Nothing is held open, so closing only moves the sequence to the terminal state.
        /// </summary>
        public override void Close()
        {
            State = 3;
        }

        /// <summary>
        /// False because this sequence never holds an enumerator of its own that needs disposing.
        /// </summary>
        public override bool CheckClose => false;
    }
}
