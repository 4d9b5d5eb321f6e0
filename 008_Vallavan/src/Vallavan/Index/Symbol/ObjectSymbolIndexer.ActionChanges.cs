/*
 * Produces lazy sequences of ObjectIndexSearchResult values for object action changes and keyword
 * declarations, and turns concrete modify-action results into results that carry a range.
 * TriggerIdentifierSequence is a state machine over GeneratedSequenceBase. It first yields one
 * concrete modify-action result, then one nested trigger result for each entry of
 * triggersWithRanges. ConcreteActionChangeMapper reduces a position list to a start/stop range and
 * passes each folded result through DeclarationRangeMapper. That mapper adds the range to concrete
 * modify-action results and leaves other results unchanged. ContainerSearchFunction and
 * KeywordSearchFunction form a curried chain whose final call returns a new KeywordSearchSequence
 * holding every captured input.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using Vallavan.Folder;
using Vallavan.Syntax;
using Vallavan.Index;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Collections;

namespace Vallavan.Index.Symbol;

public static partial class ObjectSymbolIndexer {
  internal sealed partial class TriggerIdentifierSequence : GeneratedSequenceBase<ObjectIndexSearchResult<SymbolContext>> {
    /// <summary>
    /// Advances the sequence one step per call, returning 1 when current holds a new item and 0
    /// when finished. For two trigger entries the calls go: state 0 yields the modify-action
    /// result, state 1 opens the enumerator and yields trigger one, state 3 yields trigger two, and
    /// the next call finds the enumerator exhausted and returns 0.
    /// </summary>
    public override int GenerateNext(ref IEnumerable<ObjectIndexSearchResult<SymbolContext>> next) {
      switch (state) {
        case 1:
          // Opening the enumerator and then falling through to MoveNext means the first trigger is
          // produced in the same call.
          @enum = ((IEnumerable<Tuple<TriggerSymbolNode<SymbolContext>, (int, int)>>)triggersWithRanges).GetEnumerator();
          state = 2;
          break;
        case 2:
          // A call that arrives in state 2 ends the sequence and releases the enumerator instead
          // of reading from it.
          return DisposeTriggers();
        case 3:
          // State 3 means a trigger was just yielded, so falling through resumes MoveNext on the
          // enumerator that is already open.
          break;
        case 4:
          // Once the sequence has finished, further calls keep returning 0 with no current item.
          current = null;
          return 0;
        default:
          state = 1;
          // This result is built before any trigger is read, so a fresh run yields it even when
          // triggersWithRanges is empty. The property list is always empty here.
          current = ObjectIndexSearchResult<SymbolContext>.NewConcreteModifyActionIndex(new ModifyActionSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), idacc.Source, FSharpList<PropertySymbolNode<SymbolContext>>.Empty, triggers));
          return 1;
      }
      if (@enum.MoveNext()) {
        Tuple<TriggerSymbolNode<SymbolContext>, (int, int)> tuple = @enum.Current;
        // Recording state 3 before returning lets the next call resume the enumeration rather than
        // restart it.
        state = 3;
        current = ObjectIndexSearchResult<SymbolContext>.NewNestedTriggerIndex(tuple.Item1, tuple.Item2);
        return 1;
      }
      // Exhaustion goes through the same disposal path as the state-2 case.
      return DisposeTriggers();
    }

    /// <summary>
    /// Marks the sequence finished before disposing, so a Dispose that throws still leaves state 4.
    /// It then clears the enumerator and current and returns 0 as the end signal.
    /// </summary>
    private int DisposeTriggers() {
      state = 4;
      LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
      @enum = null;
      state = 4;
      current = null;
      return 0;
    }

    /// <summary>
    /// Releases the sequence early when a consumer stops before the end. The enumerator is disposed
    /// only from states 2 and 3, since it does not exist yet in states 0 and 1. State is set to 4
    /// before Dispose, so a throwing Dispose still ends the loop. The exception is kept, unwrapped
    /// from RuntimeWrappedException if needed, and rethrown after cleanup.
    /// </summary>
    public override void Close() {
      Exception ex = null;
      while (state != 4) {
        try {
          if (state != 0 && state != 1) {
            state = 4;
            LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
          }
          state = 4;
          current = null;
        }
        catch (Exception e) {
          ex = e is RuntimeWrappedException wrapped ? (Exception)wrapped.WrappedException : e;
        }
      }
      if (ex != null) {
        throw ex;
      }
    }

    /// <summary>
    /// Tells the base class whether Close has work to do. Only states 2 and 3, where the trigger
    /// enumerator may be open, return true.
    /// </summary>
    public override bool CheckClose {
      get {
        switch (state) {
          case 0:
          case 1:
          case 4:
            return false;
          default:
            return true;
        }
      }
    }

    /// <summary>
    /// Exposes the item stored by the most recent GenerateNext call that returned 1. It is null
    /// once the sequence has ended.
    /// </summary>
    [DebuggerNonUserCode]
    public override ObjectIndexSearchResult<SymbolContext> LastGenerated => current;

    [DebuggerNonUserCode]
    public override IEnumerator<ObjectIndexSearchResult<SymbolContext>> GetFreshEnumerator() {
      // Builds a new instance from the same captured inputs, so each enumeration starts again at
      // the modify-action result instead of sharing this instance's position.
      return new TriggerIdentifierSequence(options, idacc, triggersWithRanges, triggers, null, 0, null);
    }
  }

  /// <summary>
  /// Curried three-argument function, shared through the singleton Instance, that keeps no per-call
  /// state.
  /// </summary>
  [Serializable]
  internal sealed class ConcreteActionChangeMapper : OptimizedClosures.FSharpFunc<ContainerLevel, Folded<ConcreteActionChange, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> {
    internal static readonly ConcreteActionChangeMapper Instance;

    [DebuggerNonUserCode]
    internal ConcreteActionChangeMapper() {
    }

    public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(ContainerLevel ctx, Folded<ConcreteActionChange, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> cacacc, ImmutableArray<Position> p) {
      // The range is computed eagerly, so empty or inverted positions throw when Invoke is called,
      // even though Select defers the mapping of results.
      var (declStart, declEnd) = GetPositionRange(p);
      // Each folded result is rewritten lazily as it is enumerated, and only concrete
      // modify-action results change.
      return cacacc.Result.Select(new DeclarationRangeMapper((declStart, declEnd)).Invoke);
    }

    /// <summary>
    /// Spans the whole position list: start comes from the first element's StartIndex and stop from
    /// the last element's StopIndex, so positions in between are ignored. For positions 10-15 and
    /// 20-42 the result is (10, 42). An empty list throws, and so does a span whose start is not
    /// below its stop, such as a single position 5-5.
    /// </summary>
    internal static (int Start, int End) GetPositionRange(ImmutableArray<Position> p) {
      if (p.Length == 0) {
        throw new Exception("Unexpected empty positions");
      }
      var firstPos = p[0];
      var lastPos = p[p.Length - 1];
      int start = firstPos.StartIndex;
      int stop = lastPos.StopIndex;
      if (start >= stop) {
        throw new Exception(FormattableString.Invariant($"Invalid positions: start {start} must be less than stop {stop}"));
      }
      return (start, stop);
    }

    /// <summary>
    /// Creating the singleton in the static constructor gives every caller the same instance.
    /// </summary>
    static ConcreteActionChangeMapper() {
      Instance = new ConcreteActionChangeMapper();
    }
  }

  [Serializable]
  internal sealed class DeclarationRangeMapper : FSharpFunc<ObjectIndexSearchResult<SymbolContext>, ObjectIndexSearchResult<SymbolContext>> {
    /// <summary>
    /// Start/stop pair copied into every rewritten modify-action result.
    /// </summary>
    public (int, int) declarationRange;

    [DebuggerNonUserCode]
    internal DeclarationRangeMapper((int, int) declarationRange) {
      this.declarationRange = declarationRange;
    }

    /// <summary>
    /// Converts a ConcreteModifyActionIndex into a ModifyActionIndex with the same item plus
    /// declarationRange. Any other tag, such as NestedTriggerIndex, is returned unchanged, so
    /// trigger results pass through without this range.
    /// </summary>
    public override ObjectIndexSearchResult<SymbolContext> Invoke(ObjectIndexSearchResult<SymbolContext> x) {
      if (x.Tag == ObjectIndexSearchResult<SymbolContext>.Tags.ConcreteModifyActionIndex) {
        ObjectIndexSearchResult<SymbolContext>.ConcreteModifyActionIndex concreteModifyActionIndex = (ObjectIndexSearchResult<SymbolContext>.ConcreteModifyActionIndex)x;
        return ObjectIndexSearchResult<SymbolContext>.NewModifyActionIndex(concreteModifyActionIndex.item, declarationRange);
      }
      return x;
    }
  }

  /// <summary>
  /// First stage of a curried search: a five-argument function whose result is another function
  /// that takes a keyword identifier and positions.
  /// </summary>
  [Serializable]
  internal sealed class ContainerSearchFunction : OptimizedClosures.FSharpFunc<ContainerLevel, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, FSharpOption<Folded<PageLayout, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>>, FSharpOption<Folded<PageActions, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>>, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>>> {
    /// <summary>
    /// The options and the three type functions below are handed on unchanged to each
    /// KeywordSearchFunction this creates.
    /// </summary>
    public Options options;

    public FSharpTypeFunc findTriggersWithRanges;

    public FSharpTypeFunc findProceduresWithRanges;

    public FSharpTypeFunc findEventsWithRanges;

    [DebuggerNonUserCode]
    internal ContainerSearchFunction(Options options, FSharpTypeFunc findTriggersWithRanges, FSharpTypeFunc findProceduresWithRanges, FSharpTypeFunc findEventsWithRanges) {
      this.options = options;
      this.findTriggersWithRanges = findTriggersWithRanges;
      this.findProceduresWithRanges = findProceduresWithRanges;
      this.findEventsWithRanges = findEventsWithRanges;
    }

    [DebuggerNonUserCode]
    public override FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>> Invoke(ContainerLevel ctx, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc, FSharpOption<Folded<PageLayout, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>> placcOpt, FSharpOption<Folded<PageActions, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>> paaccOpt, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> cacc) {
      // Captures all five accumulators together with this instance, and no search happens until
      // the returned function is called.
      return new KeywordSearchFunction(options, findTriggersWithRanges, findProceduresWithRanges, findEventsWithRanges, this, ctx, pacc, placcOpt, paaccOpt, cacc);
    }
  }

  /// <summary>
  /// Second stage of the curried search, holding the container-level accumulators captured by
  /// ContainerSearchFunction.
  /// </summary>
  [Serializable]
  internal sealed class KeywordSearchFunction : OptimizedClosures.FSharpFunc<Identifier, ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> {
    public Options options;

    public FSharpTypeFunc findTriggersWithRanges;

    public FSharpTypeFunc findProceduresWithRanges;

    public FSharpTypeFunc findEventsWithRanges;

    /// <summary>
    /// Source of the options and finder functions that Invoke passes to the sequence.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public ContainerSearchFunction containerSearch;

    public ContainerLevel ctx;

    public Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc;

    public FSharpOption<Folded<PageLayout, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>> placcOpt;

    public FSharpOption<Folded<PageActions, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>> paaccOpt;

    public Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> cacc;

    [DebuggerNonUserCode]
    internal KeywordSearchFunction(Options options, FSharpTypeFunc findTriggersWithRanges, FSharpTypeFunc findProceduresWithRanges, FSharpTypeFunc findEventsWithRanges, ContainerSearchFunction containerSearch, ContainerLevel ctx, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc, FSharpOption<Folded<PageLayout, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>> placcOpt, FSharpOption<Folded<PageActions, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>> paaccOpt, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> cacc) {
      this.options = options;
      this.findTriggersWithRanges = findTriggersWithRanges;
      this.findProceduresWithRanges = findProceduresWithRanges;
      this.findEventsWithRanges = findEventsWithRanges;
      this.containerSearch = containerSearch;
      this.ctx = ctx;
      this.pacc = pacc;
      this.placcOpt = placcOpt;
      this.paaccOpt = paaccOpt;
      this.cacc = cacc;
    }

    /// <summary>
    /// Each call returns a new KeywordSearchSequence, so separate keywords or position lists get
    /// independent enumeration state.
    /// </summary>
    public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(Identifier keywordId, ImmutableArray<Position> pos) {
      ContainerSearchFunction containerSearch = this.containerSearch;
      Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc = this.pacc;
      FSharpOption<Folded<PageLayout, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>> placcOpt = this.placcOpt;
      FSharpOption<Folded<PageActions, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>> paaccOpt = this.paaccOpt;
      Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> cacc = this.cacc;
      // Options and finder functions come from containerSearch, not from this instance's own
      // fields. The seven nulls, the 0 and the final null start the sequence with no lists, no
      // open enumerators, state code 0 and no current item.
      return new KeywordSearchSequence(containerSearch.options, containerSearch.findTriggersWithRanges, containerSearch.findProceduresWithRanges, containerSearch.findEventsWithRanges, pacc, placcOpt, paaccOpt, cacc, keywordId, pos, null, null, null, null, null, null, null, 0, null);
    }
  }

  [Serializable]
  internal sealed partial class KeywordSearchSequence : GeneratedSequenceBase<ObjectIndexSearchResult<SymbolContext>> {
    /// <summary>
    /// State for one keyword search: the inputs captured by the two function stages plus the
    /// working lists, enumerators, state code and current item, all set through the constructor.
    /// </summary>
    public Options options;

    public FSharpTypeFunc findTriggersWithRanges;

    public FSharpTypeFunc findProceduresWithRanges;

    public FSharpTypeFunc findEventsWithRanges;

    public Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc;

    public FSharpOption<Folded<PageLayout, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>> placcOpt;

    public FSharpOption<Folded<PageActions, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>> paaccOpt;

    public Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> cacc;

    public Identifier keywordId;

    public ImmutableArray<Position> pos;

    /// <summary>
    /// Symbol nodes paired with (int, int) ranges. KeywordSearchFunction creates the sequence with
    /// this list and the two below set to null.
    /// </summary>
    public FSharpList<Tuple<ProcedureSymbolNode<SymbolContext>, (int, int)>> procsWithRanges;

    public FSharpList<Tuple<EventSymbolNode<SymbolContext>, (int, int)>> eventsWithRanges;

    public FSharpList<Tuple<TriggerSymbolNode<SymbolContext>, (int, int)>> triggersWithRanges;

    /// <summary>
    /// This field and the next three enumerate trigger tuples, procedure tuples, event tuples and
    /// search results in that order. Each starts null.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerator<Tuple<TriggerSymbolNode<SymbolContext>, (int, int)>> @enum;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerator<Tuple<ProcedureSymbolNode<SymbolContext>, (int, int)>> enum0;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerator<Tuple<EventSymbolNode<SymbolContext>, (int, int)>> enum1;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerator<ObjectIndexSearchResult<SymbolContext>> enum2;

    /// <summary>
    /// Position of the sequence. KeywordSearchFunction always starts it at 0.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int StateCode;

    /// <summary>
    /// Item most recently produced by the sequence, null at creation.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public ObjectIndexSearchResult<SymbolContext> current;


    /// <summary>
    /// Stores every argument as given, with no checks on nulls or list contents.
    /// </summary>
    public KeywordSearchSequence(Options options, FSharpTypeFunc findTriggersWithRanges, FSharpTypeFunc findProceduresWithRanges, FSharpTypeFunc findEventsWithRanges, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc, FSharpOption<Folded<PageLayout, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>> placcOpt, FSharpOption<Folded<PageActions, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>> paaccOpt, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> cacc, Identifier keywordId, ImmutableArray<Position> pos, FSharpList<Tuple<ProcedureSymbolNode<SymbolContext>, (int, int)>> procsWithRanges, FSharpList<Tuple<EventSymbolNode<SymbolContext>, (int, int)>> eventsWithRanges, FSharpList<Tuple<TriggerSymbolNode<SymbolContext>, (int, int)>> triggersWithRanges, IEnumerator<Tuple<TriggerSymbolNode<SymbolContext>, (int, int)>> @enum, IEnumerator<Tuple<ProcedureSymbolNode<SymbolContext>, (int, int)>> enum0, IEnumerator<Tuple<EventSymbolNode<SymbolContext>, (int, int)>> enum1, IEnumerator<ObjectIndexSearchResult<SymbolContext>> enum2, int stateCode, ObjectIndexSearchResult<SymbolContext> current) {
      this.options = options;
      this.findTriggersWithRanges = findTriggersWithRanges;
      this.findProceduresWithRanges = findProceduresWithRanges;
      this.findEventsWithRanges = findEventsWithRanges;
      this.pacc = pacc;
      this.placcOpt = placcOpt;
      this.paaccOpt = paaccOpt;
      this.cacc = cacc;
      this.keywordId = keywordId;
      this.pos = pos;
      this.procsWithRanges = procsWithRanges;
      this.eventsWithRanges = eventsWithRanges;
      this.triggersWithRanges = triggersWithRanges;
      this.@enum = @enum;
      this.enum0 = enum0;
      this.enum1 = enum1;
      this.enum2 = enum2;
      StateCode = stateCode;
      this.current = current;
    }
  }
}
