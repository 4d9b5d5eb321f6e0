/*
 * Models nodes of an object dependency graph as a closed pair of subclasses: Symbolic holds an int
 * symbol id and Syntactic holds an object reference. Callers build nodes through the New factories
 * and tell them apart with Is, Symbol or type tests. ObjectGraphNodeEqualityComparer gives
 * hash-based collections a value equality for nodes, and the extension helpers move between node
 * sequences and symbol ids. NameResolutionProbe keeps shared counters that every thread increments
 * atomically, plus a per-thread state that BeginObject opens and EndObject clears, so repeated
 * resolutions are detected within one object at a time.
 */
using System;
using System.Collections.Generic;
using System.Collections.Frozen;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Microsoft.FSharp.Core;
#nullable disable

namespace Vallavan.Index
{
  /// <summary>
  ///  A node of the object dependency graph: either a *symbolic* node, bearing the interned
  ///  id of a symbol, or a *syntactic* node, bearing an object reference
  ///  (<see cref="Vallavan.Syntax.ObjectReference"/>).
  /// </summary>
  [Serializable]
  [RequireQualifiedAccess]
  [NoEquality,NoComparison]
  [DebuggerDisplay("{DebuggerDisplay}")]
  public abstract class ObjectGraphNode: IEquatable<int>,
    IEquatable<ObjectGraphNode>
  {
    /// <summary>
    /// The constructor is internal, so only types in this assembly can derive; in practice that
    /// means the two nested cases below.
    /// </summary>
    [DebuggerNonUserCode]
    internal ObjectGraphNode()
    {
    }
    [DebuggerNonUserCode]
    public static ObjectGraphNode NewSymbolic(int item)
    {
      // Nodes are built only through these factories, which return the base type so callers branch
      // with the Is… properties or pattern matching.
      return new Symbolic(item);
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsSymbolic
    {
      [DebuggerNonUserCode]
      get
      {
        // The type test also accepts subclasses of Symbolic, since the nested classes are not
        // sealed.
        return (object) this is Symbolic;
      }
    }
    [DebuggerNonUserCode]
    public static ObjectGraphNode NewSyntactic(Vallavan.Syntax.ObjectReference item)
    {
      return new Syntactic(item);
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsSyntactic
    {
      [DebuggerNonUserCode]
      get
      {
        return (object) this is Syntactic;
      }
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag
    {
      [DebuggerNonUserCode]
      get
      {
        // Any node that is not Syntactic reports tag 0, so Symbolic maps to 0 and Syntactic maps
        // to 1.
        return (object) this is Syntactic ? 1 : 0;
      }
    }

    public override string ToString()
    {
        // Symbol is ValueNone for a syntactic node, so the symbol slot prints whatever the
        // option's own ToString gives for the empty case.
        return $"ObjectGraphNode.{this.GetType().Name} {{ Symbol = {this.Symbol} }}";
    }
    public string DebuggerDisplay
    {
      get
      {
        ObjectGraphNode objectGraphNode = this;
        // Anything that is not Syntactic is cast to Symbolic, and the id is formatted with the
        // invariant culture so the text is the same on every machine; id 42 shows as
        // "Symbolic(42)".
        return objectGraphNode is Syntactic syntactic ? "Syntactic(" + syntactic.item.DebuggerDisplay + ")" : "Symbolic(" + ((Symbolic) objectGraphNode).item.ToString((string) null, (IFormatProvider) CultureInfo.InvariantCulture) + ")";
      }
    }

    /// <summary>
    /// Only a symbolic node can match an id; a syntactic node returns false for every int.
    /// </summary>
    public bool Is(int symbol)
    {
      ObjectGraphNode objectGraphNode = this;
      switch (objectGraphNode)
      {
        case Symbolic symbolic:
          return symbolic.item == symbol;
      }
      return false;
    }
    /// <summary>
    /// Returns ValueSome(id) for a symbolic node and ValueNone for a syntactic one; because the
    /// option is a value type, no allocation is needed.
    /// </summary>
    public FSharpValueOption<int> Symbol
    {
      get
      {
        ObjectGraphNode objectGraphNode = this;
        switch (objectGraphNode)
        {
          case Symbolic symbolic:
            return FSharpValueOption<int>.NewValueSome(symbolic.item);
        }
        return FSharpValueOption<int>.ValueNone;
      }
    }
    /// <summary>
    /// Nodes of different cases are never equal. Syntactic nodes compare through the shared
    /// ObjectReferenceEqualityComparer, not through any comparer passed to
    /// ObjectGraphNodeEqualityComparer.New.
    /// </summary>
    bool IEquatable<ObjectGraphNode>.Equals(ObjectGraphNode other)
    {
      ObjectGraphNode objectGraphNode = this;
      if (objectGraphNode is Syntactic syntactic)
      {
        if (other is Syntactic)
          return Vallavan.Syntax.ObjectReferenceEqualityComparer.Instance.Equals(syntactic.item, ((Syntactic) other).item);
        return false;
      }
      switch (objectGraphNode)
      {
        case Symbolic symbolic:
          if (other is Symbolic)
            return symbolic.item == ((Symbolic) other).item;
          break;
      }
      return false;
    }
    /// <summary>
    /// Lets a node be compared straight against a symbol id; it behaves the same as Is(int).
    /// </summary>
    bool IEquatable<int>.Equals(int other)
    {
      ObjectGraphNode objectGraphNode = this;
      switch (objectGraphNode)
      {
        case Symbolic symbolic:
          return symbolic.item == other;
      }
      return false;
    }

    [Serializable]
    [DebuggerTypeProxy(typeof (ObjectGraphNode.SymbolicDebugView))]
    [DebuggerDisplay("{DebuggerDisplay}")]
    public class Symbolic: ObjectGraphNode
    {
      /// <summary>
      /// The field is hidden from the debugger because the debug view proxy exposes the same value
      /// as Item.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int item;
      [DebuggerNonUserCode]
      internal Symbolic(int item)
      {
        this.item = item;
      }
      [DebuggerNonUserCode]
      public int Item
      {
        [DebuggerNonUserCode]
        get
        {
          return this.item;
        }
      }
    }

    [Serializable]
    [DebuggerTypeProxy(typeof (ObjectGraphNode.SyntacticDebugView))]
    [DebuggerDisplay("{DebuggerDisplay}")]
    public class Syntactic: ObjectGraphNode
    {
      /// <summary>
      /// Hidden from the debugger in the same way; the SyntacticDebugView proxy exposes it.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Vallavan.Syntax.ObjectReference item;
      [DebuggerNonUserCode]
      internal Syntactic(Vallavan.Syntax.ObjectReference item)
      {
        this.item = item;
      }
      [DebuggerNonUserCode]
      public Vallavan.Syntax.ObjectReference Item
      {
        [DebuggerNonUserCode]
        get
        {
          return this.item;
        }
      }
    }

    /// <summary>
    /// Each debugger type proxy wraps a single node and shows only Item, so the inspector does not
    /// list the base class's Is…, Tag and DebuggerDisplay members.
    /// </summary>
    internal class SymbolicDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ObjectGraphNode.Symbolic _obj;
      [DebuggerNonUserCode]
      public SymbolicDebugView(ObjectGraphNode.Symbolic obj)
      {
        this._obj = obj;
      }
      [DebuggerNonUserCode]
      public int Item
      {
        [DebuggerNonUserCode]
        get
        {
          return this._obj.item;
        }
      }
    }

    internal class SyntacticDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ObjectGraphNode.Syntactic _obj;
      [DebuggerNonUserCode]
      public SyntacticDebugView(ObjectGraphNode.Syntactic obj)
      {
        this._obj = obj;
      }
      [DebuggerNonUserCode]
      public Vallavan.Syntax.ObjectReference Item
      {
        [DebuggerNonUserCode]
        get
        {
          return this._obj.item;
        }
      }
    }

  }

  [Serializable]
  public class ObjectGraphNodeCollectionExtensions
  {
    /// <summary>
    ///  Select the symbolic graph nodes (omitting syntactic ones).
    /// </summary>
    public static IEnumerable<int> Symbols(IEnumerable<ObjectGraphNode> source)
    {
      // Keeps a symbol only when the node is Symbolic (or derived from it) and yields ids lazily
      // in source order; syntactic nodes are skipped.
      foreach (ObjectGraphNode node in source)
      {
        if (node is ObjectGraphNode.Symbolic symbolic)
          yield return symbolic.item;
      }
    }
    /// <summary>
    ///  Select the symbolic graph nodes (omitting syntactic ones).
    /// </summary>
    public static IEnumerable<int> Symbols(FrozenSet<ObjectGraphNode> source)
    {
      // This overload has the same result but reads each node's Symbol option instead of a type
      // test. A FrozenSet has no guaranteed order, so the ids come out in the set's enumeration
      // order.
      foreach (ObjectGraphNode node in source)
      {
        FSharpValueOption<int> symbol = node.Symbol;
        if (symbol.IsSome)
          yield return symbol.Item;
      }
    }
    /// <summary>
    ///  Lift a collection of symbol identifiers to symbol object graph nodes.
    /// 
    ///  Conversely by <see cref="M:Vallavan.Index.ObjectGraphNodeCollectionExtensions.Symbols(System.Collections.Generic.IEnumerable{Vallavan.Index.ObjectGraphNode})"/>.
    /// </summary>
    public static IEnumerable<ObjectGraphNode> AsGraphNodes(IEnumerable<int> source)
    {
      // The projection is lazy and builds a new Symbolic node on every enumeration, so the
      // resulting nodes are equal by value but not by reference.
      return Enumerable.Select<int, ObjectGraphNode>(source, (Func<int, ObjectGraphNode>) (x => ObjectGraphNode.NewSymbolic(x)));
    }
  }

  /// <summary>
  ///  Equality comparer for <see cref="T:Vallavan.Index.ObjectGraphNode"/>, where symbolic nodes
  ///  (interned-name ids) hash and compare by value, and syntactic nodes use the
  ///  object-reference comparer.
  /// </summary>
  [Serializable]
  [Sealed]
  public sealed partial class ObjectGraphNodeEqualityComparer: EqualityComparer<ObjectGraphNode>
  {
    /// <summary>
    /// GetHashCode and Equals both use this comparer for syntactic nodes, which keeps the two
    /// consistent for whichever comparer was supplied.
    /// </summary>
    internal IEqualityComparer<Vallavan.Syntax.ObjectReference> ObjectRefComparer;
    /// <summary>
    /// The singleton is handed out only after static initialization reports completion through
    /// InitState.
    /// </summary>
    internal static IEqualityComparer<ObjectGraphNode> instance;
    internal static int InitState;
    /// <summary>Without a comparer, syntactic nodes use the shared object-reference comparer.</summary>
    internal ObjectGraphNodeEqualityComparer(FSharpOption<IEqualityComparer<Vallavan.Syntax.ObjectReference>> objectRefEqComparer)
    {
      // F# represents None as null, so leaving the option out falls back to the shared
      // ObjectReferenceEqualityComparer.Instance.
      this.ObjectRefComparer = objectRefEqComparer is null ? Vallavan.Syntax.ObjectReferenceEqualityComparer.Instance : objectRefEqComparer.Value;
    }
    public static IEqualityComparer<ObjectGraphNode> Instance
    {
      get
      {
        // InitState is read with Volatile.Read; any value below 2 goes to FailStaticInit instead
        // of returning the field.
        if (Volatile.Read(ref ObjectGraphNodeEqualityComparer.InitState) < 2)
          LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
        return ObjectGraphNodeEqualityComparer.instance;
      }
    }
    public static IEqualityComparer<ObjectGraphNode> New([OptionalArgument] FSharpOption<IEqualityComparer<Vallavan.Syntax.ObjectReference>> objectRefEqComparer)
    {
      return new ObjectGraphNodeEqualityComparer(objectRefEqComparer);
    }
    /// <summary>
    /// A Syntactic node equals only another Syntactic whose references match under
    /// ObjectRefComparer. A Symbolic node equals only a Symbolic with the same id. A mixed pair
    /// falls through and returns false.
    /// </summary>
    public override bool Equals(ObjectGraphNode x, ObjectGraphNode y)
    {
      ObjectGraphNode objectGraphNode = x;
      if (objectGraphNode is ObjectGraphNode.Syntactic syntactic)
      {
        if (y is ObjectGraphNode.Syntactic)
          return this.ObjectRefComparer.Equals(syntactic.item, ((ObjectGraphNode.Syntactic) y).item);
        return false;
      }
      switch (objectGraphNode)
      {
        case ObjectGraphNode.Symbolic symbolic:
          if (y is ObjectGraphNode.Symbolic)
            return symbolic.item == ((ObjectGraphNode.Symbolic) y).item;
          break;
      }
      return false;
    }
    public override int GetHashCode(ObjectGraphNode x)
    {
      ObjectGraphNode objectGraphNode = x;
      // A symbolic node hashes to its own id, so id 7 hashes to 7. A syntactic node takes its hash
      // from ObjectRefComparer. A null argument fails at the cast to Symbolic.
      return !(objectGraphNode is ObjectGraphNode.Syntactic syntactic) ? ((ObjectGraphNode.Symbolic) objectGraphNode).item : this.ObjectRefComparer.GetHashCode(syntactic.item);
    }
    /// <summary>
    /// The static constructor only resets and reads the setup counter; it does not assign instance
    /// or InitState itself.
    /// </summary>
    static ObjectGraphNodeEqualityComparer()
    {
      App.NameResolution.ObjectGraphNodeSetup.SetupCount = 0;
      _ = App.NameResolution.ObjectGraphNodeSetup.SetupCount;
    }
  }

  /// <summary>
  ///  Identity of one name resolution within an object: the start object (compared by
  ///  reference), the usage's start position and the usage's name (compared ordinally).
  /// </summary>
  [Serializable]
  [Struct,CustomEquality,NoComparison]
  internal struct ResolutionRepeatKey: IEquatable<ResolutionRepeatKey>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal object StartTarget;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int UsageStartPosition;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string UsageLabel;
    internal readonly object Start
    {
      [DebuggerNonUserCode]
      get
      {
        return this.StartTarget;
      }
    }
    internal readonly int UsageStart
    {
      [DebuggerNonUserCode]
      get
      {
        return this.UsageStartPosition;
      }
    }
    internal readonly string UsageName
    {
      [DebuggerNonUserCode]
      get
      {
        return this.UsageLabel;
      }
    }
    /// <summary>
    /// Stores the three parts as given, with no null checks; a null start or name still takes part
    /// in equality and hashing.
    /// </summary>
    internal ResolutionRepeatKey(object start, int usageStart, string usageName)
    {
      this.StartTarget = start;
      this.UsageStartPosition = usageStart;
      this.UsageLabel = usageName;
    }
    public override string ToString()
    {
        return $"ResolutionRepeatKey {{ Start = {this.Start}, UsageStart = {this.UsageStart}, UsageName = {this.UsageName} }}";
    }
    /// <summary>
    /// The start is matched by reference identity, so two distinct start objects with equal
    /// contents give different keys. For example, the same object with position 10 and "x" twice
    /// gives equal keys, while "x" and "X" do not.
    /// </summary>
    internal bool Equals(ResolutionRepeatKey other)
    {
      if (object.ReferenceEquals(this.StartTarget, other.StartTarget) && this.UsageStartPosition == other.UsageStartPosition)
        return string.Equals(this.UsageLabel, other.UsageLabel, StringComparison.Ordinal);
      else
        return false;
    }
    public override bool Equals(object other)
    {
      if (other is ResolutionRepeatKey resolutionRepeatKey)
        return this.Equals(resolutionRepeatKey);
      else
        return false;
    }
    public override int GetHashCode()
    {
      // RuntimeHelpers.GetHashCode hashes by identity to match the ReferenceEquals test.
      // StringComparer.Ordinal matches the ordinal name comparison, so equal keys always hash
      // alike.
      return HashCode.Combine<int, int, int>(RuntimeHelpers.GetHashCode(this.StartTarget), this.UsageStartPosition, StringComparer.Ordinal.GetHashCode(this.UsageLabel));
    }
    bool IEquatable<ResolutionRepeatKey>.Equals(ResolutionRepeatKey other)
    {
      return this.Equals(other);
    }
  }

  /// <summary>
  ///  Per-object probe state: the resolutions recorded so far and the lookup keys
  ///  by counter.
  /// </summary>
  [Serializable]
  [Sealed]
  internal sealed partial class NameResolutionProbeObjectState
  {
    /// <summary>
    /// Holds the keys seen in the current object; a failed Add on this set is what marks a repeat
    /// in PublicResolve.
    /// </summary>
    internal HashSet<ResolutionRepeatKey> ResolutionSet;
    /// <summary>
    /// Maps each counter to a set of lookup key strings for the current object.
    /// </summary>
    internal Dictionary<NameResolutionCounter, HashSet<string>> KeysByCounter;
    internal HashSet<ResolutionRepeatKey> Resolutions
    {
      [DebuggerNonUserCode]
      get
      {
        return this.ResolutionSet;
      }
    }
    internal Dictionary<NameResolutionCounter, HashSet<string>> LookupKeys
    {
      [DebuggerNonUserCode]
      get
      {
        return this.KeysByCounter;
      }
    }
  }

  /// <summary>
  ///  Instrumentation for the `NAME_RESOLUTION_PROBE` experiment.
  /// 
  ///  Counters live in one `long[]` indexed by <see cref="T:Vallavan.Index.NameResolutionCounter"/>, and the
  ///  recording functions are decorated with <c>ConditionalAttribute</c>, so
  ///  unless the define is set their call sites are compiled out.
  /// </summary>
  [Serializable]
  [Sealed,AbstractClass]
  public static class NameResolutionProbe
  {
    /// <summary>
    /// One slot per NameResolutionCounter value. Slots are only ever incremented with Interlocked,
    /// so threads can count at the same time without a lock.
    /// </summary>
    internal static long[] counts;
    internal static object sync;
    /// <summary>
    /// Maps each counter to a set of key strings, shared by all threads.
    /// </summary>
    internal static Dictionary<NameResolutionCounter, HashSet<string>> keysPerPass;
    internal static long[] keysPerObject;
    internal static int InitState;
    [ThreadStatic]
    [DefaultValue]
    internal static FSharpValueOption<NameResolutionProbeObjectState> CurrentObjectState;
    internal static FSharpValueOption<NameResolutionProbeObjectState> objectState
    {
      [DebuggerNonUserCode]
      get
      {
        return CurrentObjectState;
      }
      set
      {
        CurrentObjectState = value;
      }
    }
    /// <summary>
    /// Always false here, so callers cannot use it to tell whether the probe calls were kept at
    /// their call sites.
    /// </summary>
    public static bool IsCompiledIn
    {
      get
      {
        return false;
      }
    }
    [Conditional("NAME_RESOLUTION_PROBE")]
    public static void Count(NameResolutionCounter counter)
    {
      if (Volatile.Read(ref InitState) < 2)
        LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
      // The enum value is cast straight to an array index, so every counter value must lie within
      // the bounds of counts.
      Interlocked.Increment(ref counts[(int) counter]);
    }
    [Conditional("NAME_RESOLUTION_PROBE")]
    public static void CountIf(NameResolutionCounter counter, bool condition)
    {
      // A false condition returns before the init check, so nothing is read or counted in that
      // case.
      if (!condition)
        return;
      if (Volatile.Read(ref InitState) < 2)
        LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
      Interlocked.Increment(ref counts[(int) counter]);
    }
    /// <summary>
    ///  Records one public resolve call. Within the current object, a call whose
    ///  key (start object, <c>usage.Position.StartIndex</c>, <c>usage.Name</c>) was
    ///  already recorded is also counted as a repeat.
    /// </summary>
    [Conditional("NAME_RESOLUTION_PROBE")]
    public static void PublicResolve(object start, Vallavan.Syntax.Identifier usage)
    {
      if (Volatile.Read(ref InitState) < 2)
        LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
      // Slot 0 is incremented for every call, whether or not an object is open on this thread.
      Interlocked.Increment(ref counts[0]);
      // With no BeginObject on this thread, no repeat detection is possible and the call counts
      // only toward slot 0.
      FSharpValueOption<NameResolutionProbeObjectState> state = CurrentObjectState;
      if (!state.IsSome)
        return;
      int usageStart = usage.Position.StartIndex;
      ResolutionRepeatKey resolutionRepeatKey = new ResolutionRepeatKey(start, usageStart, usage.Name);
      // HashSet.Add returns false for a key already present, which marks a repeat. For example,
      // resolving the same usage twice from one start object inside one object adds 2 to slot 0
      // and 1 to slot 1.
      if (!state.Item.ResolutionSet.Add(resolutionRepeatKey))
      {
        if (Volatile.Read(ref InitState) < 2)
          LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
        Interlocked.Increment(ref counts[1]);
      }
    }
    /// <summary>
    /// Starts repeat tracking with fresh sets, replacing any state this thread already held, so
    /// keys from an earlier object never count as repeats.
    /// </summary>
    [Conditional("NAME_RESOLUTION_PROBE")]
    public static void BeginObject()
    {
      objectState = FSharpValueOption<NameResolutionProbeObjectState>.NewValueSome(new NameResolutionProbeObjectState());
    }
    /// <summary>
    /// Clears only this thread's state; the shared counters keep their totals.
    /// </summary>
    [Conditional("NAME_RESOLUTION_PROBE")]
    public static void EndObject()
    {
      objectState = FSharpValueOption<NameResolutionProbeObjectState>.ValueNone;
    }
    /// <summary>
    /// Like the comparer's static constructor, this only resets and reads a setup counter and does
    /// not allocate counts or set InitState.
    /// </summary>
    static NameResolutionProbe()
    {
      App.NameResolution.NameResolutionProbeSetup.SetupCount = 0;
      _ = App.NameResolution.NameResolutionProbeSetup.SetupCount;
    }
  }
}
