/*
 * Defines record-shaped value and reference types for dependency edges between integer source ids
 * and ObjectGraphNode targets, plus helpers that walk the forward and reverse dependency maps.
 * ObjectGraphUsage is a (source, kind) pair that orders, compares and hashes by source first and
 * then by kind. The two aggregate structs pair one end with a Flags64 set of kinds, and
 * ObjectGraphTriple holds a full edge. Their Generalized properties convert them into the shared
 * graph types, and an integer source always becomes ObjectGraphNode.NewSymbolic.
 * ObjectDependencyGraphOptions bundles both frozen maps with comparers and a node formatter.
 * UsingsImpl reads the forward map keyed by id, UsagesImpl reads the reverse map keyed by node,
 * and Sorter adapts an IComparer for F# sequence sorting.
 */
using System;
using System.Collections;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using App.NameResolution;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Syntax;
using Graph = Vallavan.Basis.Graph;

namespace Vallavan.Index;
/// <summary>
/// Single node dependency among the global object universe.
/// </summary>
[Serializable]
[StructAttribute]
[DebuggerDisplay("{Source}<=={Type}")]
[CompilationMapping(SourceConstructFlags.RecordType)]
public readonly struct ObjectGraphUsage : 
	IEquatable<ObjectGraphUsage>,
	IStructuralEquatable,
	IComparable<ObjectGraphUsage>,
	IComparable,
	IStructuralComparable
{
#pragma warning disable IDE1006 // Naming Styles

	/// <summary>
	/// Integer id of the source end; CompareTo and both Equals overloads check it before
	/// dependencyKind.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly int sourceId;

	/// <summary>
	/// Kind of the single dependency; ordering uses its underlying integer value, not its name.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly ObjectDependencyKind dependencyKind;


	[CompilationMapping(SourceConstructFlags.Field, 0)]
	public int Source
	{
		[DebuggerNonUserCode]
		get
		{
			return sourceId;
		}
	}


	[CompilationMapping(SourceConstructFlags.Field, 1)]
	public ObjectDependencyKind Type
	{
		[DebuggerNonUserCode]
		get
		{
			return dependencyKind;
		}
	}

#pragma warning restore IDE1006 // Naming Styles
	/// <summary>
	/// Single node dependency among the global object universe.
	/// </summary>
	[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Index.ObjectGraphUsage))]
	public ObjectGraphUsage(int source, ObjectDependencyKind type)
	{
		// Any integer and any kind value are stored as given, with no range check.
		sourceId = source;
		dependencyKind = type;
	}


	public override string ToString()
	{
		// F# "%+A" structured formatting prints the record with its field names; a new
		// PrintfFormat is built on every call.
		return ExtraTopLevelOperators.PrintFormatToString(
			(PrintfFormat<FSharpFunc<ObjectGraphUsage, string>, Unit, string, string>)
			new PrintfFormat<FSharpFunc<ObjectGraphUsage, string>, Unit, string, string, global::Vallavan.Index.ObjectGraphUsage>("%+A")).Invoke(this);
	}


	/// <summary>
	/// Orders by source id, then by kind, so sorted usages group by source.
	/// </summary>
	public int CompareTo(ObjectGraphUsage obj)
	{
		int result;

		int source = sourceId;
		int otherSource = obj.sourceId;
		// The (a > b) - (a < b) form yields only -1, 0 or 1 and avoids subtraction, which would
		// overflow for ids near int.MinValue or int.MaxValue. Example: source 3 against 5 gives 0
		// - 1 = -1, and 5 against 5 gives 0, which falls through to the kind comparison.
		result = ((source > otherSource) ? 1 : 0) - ((source < otherSource) ? 1 : 0);
		if (result != 0)
		{
			return result;
		}
		else
		{
			ObjectDependencyKind type = dependencyKind;
			ObjectDependencyKind otherType = obj.dependencyKind;
			// Kinds are compared by their enum integer values, so kinds with the same source
			// follow declaration value order.
			return ((int)type > (int)otherType ? 1 : 0) - ((int)type < (int)otherType ? 1 : 0);
		}
	}


	public int CompareTo(object obj)
	{
		// Unboxing throws InvalidCastException for a boxed value of another type and
		// NullReferenceException for null.
		return CompareTo((ObjectGraphUsage)obj);
	}


	/// <summary>
	/// The comparer argument is ignored, so this gives the same order as
	/// CompareTo(ObjectGraphUsage).
	/// </summary>
	public int CompareTo(object obj, IComparer comp)
	{
		ObjectGraphUsage other = (ObjectGraphUsage)obj;
		int result;

		int source = sourceId;
		int otherSource = other.sourceId;
		result = ((source > otherSource) ? 1 : 0) - ((source < otherSource) ? 1 : 0);
		if (result != 0)
		{
			return result;
		}
		else
		{
			ObjectDependencyKind type = dependencyKind;
			ObjectDependencyKind otherType = other.dependencyKind;
			return ((int)type > (int)otherType ? 1 : 0) - ((int)type < (int)otherType ? 1 : 0);
		}
	}


	/// <summary>
	/// The comparer argument is ignored. The kind is mixed in first and the source second, each
	/// step adding a fixed constant and shifted copies of the running hash. Pairs that are equal
	/// field by field always get equal hashes, which keeps hashing consistent with Equals.
	/// </summary>
	public int GetHashCode(IEqualityComparer comp)
	{
		int hash = 0;

		hash = -1640531527 + ((int)dependencyKind + ((hash << 6) + (hash >> 2)));
		hash = -1640531527 + (sourceId + ((hash << 6) + (hash >> 2)));
		return hash;
	}

	public override int GetHashCode()
	{
		// The F# generic comparer is passed only to satisfy the signature; the overload does not
		// use it, so both hash methods agree.
		return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
	}


	/// <summary>
	/// The comparer argument is ignored; equality is plain field-wise comparison, source first.
	/// </summary>
	public bool Equals(ObjectGraphUsage obj, IEqualityComparer comp)
	{
		if (sourceId != obj.sourceId)
		{
			return false;
		}
		else
		{
			return dependencyKind == obj.dependencyKind;
		}
	}


	public bool Equals(object obj, IEqualityComparer comp)
	{
		// A boxed value of another type, or null, is unequal rather than an error.
		if (obj is ObjectGraphUsage other)
		{
			return Equals(other, comp);
		}
		else
		{
			return false;
		}
	}


	/// <summary>
	/// Uses the same field-wise rule as the comparer overload, so both equality paths agree.
	/// </summary>
	public bool Equals(ObjectGraphUsage obj)
	{
		if (sourceId != obj.sourceId)
		{
			return false;
		}
		else
		{
			return dependencyKind == obj.dependencyKind;
		}
	}


	public override bool Equals(object obj)
	{
		// Null or any other type gives false, unlike CompareTo(object), which throws on those
		// inputs.
		if (obj is ObjectGraphUsage other)
		{
			return Equals(other);
		}
		else
		{
			return false;
		}
	}
}


/// <summary>
/// Dependent upon <inlineCode>ObjectGraphNode</inlineCode> and <inlineCode>ObjectDependencyKind</inlineCode>.
/// Single node-multiple dependency among the global object universe.
/// </summary>
[Serializable]
[StructAttribute]
[DebuggerDisplay("{Target}")]
[CompilationMapping(SourceConstructFlags.RecordType)]
public readonly struct ObjectGraphUsingAggregate
{
#pragma warning disable IDE1006 // Naming Styles

	/// <summary>
	/// Node at the far end of every dependency this aggregate summarises.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly ObjectGraphNode targetNode;

	/// <summary>
	/// Several kinds can be set at once, so one value stands for all edges to targetNode.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly global::Vallavan.Basis.Flags64<ObjectDependencyKind> typeFlags;


	[CompilationMapping(SourceConstructFlags.Field, 0)]
	public ObjectGraphNode Target
	{
		[DebuggerNonUserCode]
		get
		{
			return targetNode;
		}
	}


	/// <summary>
	/// One or more bits representing a variety of kinds of dependencies. Semantics depend on the use-case and are not fixed by
	/// this definition.
	/// </summary>
	[CompilationMapping(SourceConstructFlags.Field, 1)]
	public global::Vallavan.Basis.Flags64<ObjectDependencyKind> Types
	{
		[DebuggerNonUserCode]
		get
		{
			return typeFlags;
		}
	}

#pragma warning restore IDE1006 // Naming Styles
	/// <summary>
	/// Dependent upon <inlineCode>ObjectGraphNode</inlineCode> and <inlineCode>ObjectDependencyKind</inlineCode>.
	/// Single node-multiple dependency among the global object universe.
	/// </summary>
	[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Index.ObjectGraphUsingAggregate))]
	public ObjectGraphUsingAggregate(ObjectGraphNode target, global::Vallavan.Basis.Flags64<ObjectDependencyKind> types)
	{
		// Stores both values unchanged; an empty flag set is accepted.
		targetNode = target;
		typeFlags = types;
	}


	public override string ToString()
	{
		return ExtraTopLevelOperators.PrintFormatToString(
			(PrintfFormat<FSharpFunc<ObjectGraphUsingAggregate, string>, Unit, string, string>)
			new PrintfFormat<FSharpFunc<ObjectGraphUsingAggregate, string>, Unit, string, string, global::Vallavan.Index.ObjectGraphUsingAggregate>("%+A")).Invoke(this);
	}


	/// <summary>
	/// The target node is passed through as is, while ObjectGraphUsageAggregate must wrap its
	/// integer source; both produce the same AggregateObjectGraphDependency type.
	/// </summary>
	public AggregateObjectGraphDependency Generalized
	{
		get
		{
			return new AggregateObjectGraphDependency(targetNode, typeFlags);
		}
	}
}


/// <summary>
/// Dependent upon <inlineCode>ObjectDependencyKind</inlineCode>.
/// Multiple dependency aggregate among objects bound to a given executable unit in the global universe.
/// </summary>
[Serializable]
[StructAttribute]
[DebuggerDisplay("{Source}")]
[CompilationMapping(SourceConstructFlags.RecordType)]
public readonly struct ObjectGraphUsageAggregate
{
#pragma warning disable IDE1006 // Naming Styles

	/// <summary>
	/// Integer id of the source end; it is only turned into a node in Generalized.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly int sourceId;

	/// <summary>
	/// Set of dependency kinds from sourceId, held as bits in a Flags64.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly global::Vallavan.Basis.Flags64<ObjectDependencyKind> typeFlags;


	[CompilationMapping(SourceConstructFlags.Field, 0)]
	public int Source
	{
		[DebuggerNonUserCode]
		get
		{
			return sourceId;
		}
	}


	/// <summary>
	/// One or more bits representing a variety of kinds of dependencies. Semantics depend on the use-case and are not fixed by
	/// this definition.
	/// </summary>
	[CompilationMapping(SourceConstructFlags.Field, 1)]
	public global::Vallavan.Basis.Flags64<ObjectDependencyKind> Types
	{
		[DebuggerNonUserCode]
		get
		{
			return typeFlags;
		}
	}

#pragma warning restore IDE1006 // Naming Styles
	/// <summary>
	/// Dependent upon <inlineCode>ObjectDependencyKind</inlineCode>.
	/// Multiple dependency aggregate among objects bound to a given executable unit in the global universe.
	/// </summary>
	[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Index.ObjectGraphUsageAggregate))]
	public ObjectGraphUsageAggregate(int source, global::Vallavan.Basis.Flags64<ObjectDependencyKind> types)
	{
		// Stores both values unchanged; no check ties the id to an existing node.
		sourceId = source;
		typeFlags = types;
	}


	public override string ToString()
	{
		return ExtraTopLevelOperators.PrintFormatToString(
			(PrintfFormat<FSharpFunc<ObjectGraphUsageAggregate, string>, Unit, string, string>)
			new PrintfFormat<FSharpFunc<ObjectGraphUsageAggregate, string>, Unit, string, string, global::Vallavan.Index.ObjectGraphUsageAggregate>("%+A")).Invoke(this);
	}


	public AggregateObjectGraphDependency Generalized
	{
		get
		{
			// The integer id is wrapped as a symbolic node so it fits the node-keyed shared type.
			// Example: source 7 with flags F becomes (NewSymbolic(7), F).
			return new AggregateObjectGraphDependency(ObjectGraphNode.NewSymbolic(sourceId), typeFlags);
		}
	}
}


/// <summary>
/// Dependent upon <inlineCode>ObjectGraphNode</inlineCode> and <inlineCode>ObjectDependencyKind</inlineCode>.
/// Triple dependency object graph among the global object universe.
/// </summary>
[Serializable]
[NoEqualityAttribute]
[NoComparisonAttribute]
[DebuggerDisplay("{Source}=={Dependency}==>{Target}")]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ObjectGraphTriple
{
#pragma warning disable IDE1006 // Naming Styles

	/// <summary>
	/// Integer id of the edge's source. The class is marked NoEquality and NoComparison, so
	/// instances have no structural equality or ordering.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly int sourceId;

	/// <summary>
	/// The single kind carried by this edge.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly ObjectDependencyKind dependencyKind;

	/// <summary>
	/// Node the edge points to.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly ObjectGraphNode targetNode;


	[CompilationMapping(SourceConstructFlags.Field, 0)]
	public int Source
	{
		[DebuggerNonUserCode]
		get
		{
			return sourceId;
		}
	}


	[CompilationMapping(SourceConstructFlags.Field, 1)]
	public ObjectDependencyKind Dependency
	{
		[DebuggerNonUserCode]
		get
		{
			return dependencyKind;
		}
	}


	[CompilationMapping(SourceConstructFlags.Field, 2)]
	public ObjectGraphNode Target
	{
		[DebuggerNonUserCode]
		get
		{
			return targetNode;
		}
	}

#pragma warning restore IDE1006 // Naming Styles
	/// <summary>
	/// Dependent upon <inlineCode>ObjectGraphNode</inlineCode> and <inlineCode>ObjectDependencyKind</inlineCode>.
	/// Triple dependency object graph among the global object universe.
	/// </summary>
	[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Index.ObjectGraphTriple))]
	public ObjectGraphTriple(int source, ObjectDependencyKind dependency, ObjectGraphNode target)
	{
		// Stores all three parts unchanged, with no validation.
		sourceId = source;
		dependencyKind = dependency;
		targetNode = target;
	}


	public override string ToString()
	{
		return ExtraTopLevelOperators.PrintFormatToString(
			(PrintfFormat<FSharpFunc<ObjectGraphTriple, string>, Unit, string, string>)
			new PrintfFormat<FSharpFunc<ObjectGraphTriple, string>, Unit, string, string, global::Vallavan.Index.ObjectGraphTriple>("%+A")).Invoke(this);
	}


	public Basis.Graph.Triple<ObjectGraphNode, ObjectDependencyKind> Generalized
	{
		get
		{
			// Keeps edge direction: the symbolic source comes first, then the kind, then the
			// target.
			return new Basis.Graph.Triple<ObjectGraphNode, ObjectDependencyKind>(ObjectGraphNode.NewSymbolic(sourceId), dependencyKind, targetNode);
		}
	}


	/// <summary>
	/// Rightmost argument becomes the symbol.
	/// </summary>
	public Basis.Graph.Triple<ObjectGraphNode, ObjectDependencyKind> GeneralizedInverse
	{
		get
		{
			// Swaps the ends but keeps the kind. Example: source 4, kind k, target t gives (t, k,
			// NewSymbolic(4)), so the wrapped integer ends up last.
			return new Basis.Graph.Triple<ObjectGraphNode, ObjectDependencyKind>(targetNode, dependencyKind, ObjectGraphNode.NewSymbolic(sourceId));
		}
	}
}


/// <summary>
/// Dependent upon <inlineCode>ObjectGraphNode</inlineCode>.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ObjectDependencyGraphOptions
{
#pragma warning disable IDE1006 // Naming Styles

	/// <summary>
	/// Forward lookup: source id, then kind, then the set of target nodes.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly FrozenDictionary<int, FrozenDictionary<ObjectDependencyKind, FrozenSet<ObjectGraphNode>>> forwardMap;

	/// <summary>
	/// Reverse lookup: target node, then kind, then the set of source ids. Nothing here checks that
	/// it mirrors forwardMap.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly FrozenDictionary<ObjectGraphNode, FrozenDictionary<ObjectDependencyKind, FrozenSet<int>>> reverseIndex;

	/// <summary>
	/// Comparer for ObjectReference values, stored for callers and not used in this file.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly IEqualityComparer<ObjectReference> objectReferenceComparer;

	/// <summary>
	/// Comparer for graph nodes, stored for callers and not used in this file.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly IEqualityComparer<ObjectGraphNode> nodeComparer;

	/// <summary>
	/// F# function from a node paired with an optional bool to a formattable reference.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly FSharpFunc<Tuple<ObjectGraphNode, FSharpOption<bool>>, IFormattableObjectReference> nodeFormatter;


	[CompilationMapping(SourceConstructFlags.Field, 0)]
	public FrozenDictionary<int, FrozenDictionary<ObjectDependencyKind, FrozenSet<ObjectGraphNode>>> Map
	{
		[DebuggerNonUserCode]
		get
		{
			return forwardMap;
		}
	}


	[CompilationMapping(SourceConstructFlags.Field, 1)]
	public FrozenDictionary<ObjectGraphNode, FrozenDictionary<ObjectDependencyKind, FrozenSet<int>>> ReverseMap
	{
		[DebuggerNonUserCode]
		get
		{
			return reverseIndex;
		}
	}


	[CompilationMapping(SourceConstructFlags.Field, 2)]
	public IEqualityComparer<ObjectReference> ObjectReferenceEqualityComparer
	{
		[DebuggerNonUserCode]
		get
		{
			return objectReferenceComparer;
		}
	}


	[CompilationMapping(SourceConstructFlags.Field, 3)]
	public IEqualityComparer<ObjectGraphNode> NodeEqualityComparer
	{
		[DebuggerNonUserCode]
		get
		{
			return nodeComparer;
		}
	}


	[CompilationMapping(SourceConstructFlags.Field, 4)]
	public FSharpFunc<Tuple<ObjectGraphNode, FSharpOption<bool>>, IFormattableObjectReference> FormatNode
	{
		[DebuggerNonUserCode]
		get
		{
			return nodeFormatter;
		}
	}

#pragma warning restore IDE1006 // Naming Styles
	/// <summary>
	/// Dependent upon <inlineCode>ObjectGraphNode</inlineCode>.
	/// </summary>
	[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Index.ObjectDependencyGraphOptions))]
	public ObjectDependencyGraphOptions(FrozenDictionary<int, FrozenDictionary<ObjectDependencyKind, FrozenSet<ObjectGraphNode>>> map, FrozenDictionary<ObjectGraphNode, FrozenDictionary<ObjectDependencyKind, FrozenSet<int>>> reverseMap, IEqualityComparer<ObjectReference> objectReferenceEqualityComparer, IEqualityComparer<ObjectGraphNode> nodeEqualityComparer, FSharpFunc<Tuple<ObjectGraphNode, FSharpOption<bool>>, IFormattableObjectReference> formatNode)
	{
		// Stores references without copying. The frozen collections cannot be changed after
		// creation, so sharing them is not a concern.
		forwardMap = map;
		reverseIndex = reverseMap;
		objectReferenceComparer = objectReferenceEqualityComparer;
		nodeComparer = nodeEqualityComparer;
		nodeFormatter = formatNode;
	}


	public override string ToString()
	{
		return ExtraTopLevelOperators.PrintFormatToString(
			(PrintfFormat<FSharpFunc<ObjectDependencyGraphOptions, string>, Unit, string, string>)
			new PrintfFormat<FSharpFunc<ObjectDependencyGraphOptions, string>, Unit, string, string, global::Vallavan.Index.ObjectDependencyGraphOptions>("%+A")).Invoke(this);
	}
}


/// <summary>
/// Static functions that read the forward map, starting from an integer source id.
/// </summary>
[Serializable]
[AbstractClassAttribute]
[CompilationMapping(SourceConstructFlags.Module)]
internal abstract class UsingsImpl
{
	/// <summary>
	/// Choose all target objects to which the symbol has the (disjunctive) given <paramref name="dependencyType">dependency type or types</paramref>.
	/// </summary>
	internal static IEnumerable<TResult> Choose<TResult>(FrozenDictionary<int, FrozenDictionary<ObjectDependencyKind, FrozenSet<ObjectGraphNode>>> graph, int source, [InlineIfLambda] FSharpFunc<Tuple<int, ObjectDependencyKind, ObjectGraphNode>, FSharpValueOption<TResult>> chooser, [OptionalArgument] FSharpOption<ObjectDependencyKind> dependencyType)
	{
		// The graph, the source, the chooser and the optional kind are the real inputs. The
		// trailing defaults, nulls and zero fill the remaining constructor parameters of the
		// sequence object. The chooser receives (source, kind, target) tuples, and each ValueSome
		// result is yielded.
		return new App.NameResolution.DependencyGraphSequences.ChooseNodesSequence<TResult>(graph, source, chooser, dependencyType, default(ObjectDependencyKind), default(ObjectDependencyKind), null, null, null, 0, default(TResult));
	}


	/// <summary>
	/// Same walk as Choose, but split into a filter predicate and a map. Each (source, kind,
	/// target) tuple is tested by filter and passed to map; both take the same tuple shape as the
	/// chooser.
	/// </summary>
	internal static IEnumerable<TResult> Search<TResult>(FrozenDictionary<int, FrozenDictionary<ObjectDependencyKind, FrozenSet<ObjectGraphNode>>> graph, int source, [InlineIfLambda] FSharpFunc<Tuple<int, ObjectDependencyKind, ObjectGraphNode>, bool> filter, [InlineIfLambda] FSharpFunc<Tuple<int, ObjectDependencyKind, ObjectGraphNode>, TResult> map, [OptionalArgument] FSharpOption<ObjectDependencyKind> dependencyType)
	{
		return new App.NameResolution.DependencyGraphSequences.FilterMapNodesSequence<TResult>(graph, source, filter, map, dependencyType, default(ObjectDependencyKind), default(ObjectDependencyKind), null, null, null, 0, default(TResult));
	}
}


/// <summary>
/// Mirror of UsingsImpl over the reverse map, starting from a node instead of an integer id.
/// </summary>
[Serializable]
[AbstractClassAttribute]
[CompilationMapping(SourceConstructFlags.Module)]
internal abstract class UsagesImpl
{
	internal static IEnumerable<TResult> Choose<TResult>(FrozenDictionary<ObjectGraphNode, FrozenDictionary<ObjectDependencyKind, FrozenSet<int>>> graph, ObjectGraphNode source, [InlineIfLambda] FSharpFunc<Tuple<int, ObjectDependencyKind, ObjectGraphNode>, FSharpValueOption<TResult>> chooser, [OptionalArgument] FSharpOption<ObjectDependencyKind> dependencyType)
	{
		// The callbacks still receive (int, kind, node) tuples, the same shape as the forward
		// helpers, so code written for one direction can be reused for the other.
		return new App.NameResolution.DependencyGraphSequences.DependencyChooser<TResult>(graph, source, chooser, dependencyType, default(ObjectDependencyKind), default(ObjectDependencyKind), null, null, null, 0, default(TResult));
	}


	internal static IEnumerable<Result> Search<Result>(FrozenDictionary<ObjectGraphNode, FrozenDictionary<ObjectDependencyKind, FrozenSet<int>>> graph, ObjectGraphNode source, [InlineIfLambda] FSharpFunc<Tuple<int, ObjectDependencyKind, ObjectGraphNode>, bool> filter, [InlineIfLambda] FSharpFunc<Tuple<int, ObjectDependencyKind, ObjectGraphNode>, Result> map, [OptionalArgument] FSharpOption<ObjectDependencyKind> dependencyType)
	{
		// Filter-then-map counterpart of Choose for the reverse map; the trailing arguments fill
		// the sequence object's remaining constructor parameters, as in the other helpers.
		return new App.NameResolution.DependencyGraphSequences.DependencyFilterMapper<Result>(graph, source, filter, map, dependencyType, default(ObjectDependencyKind), default(ObjectDependencyKind), null, null, null, 0, default(Result));
	}
}


/// <summary>
/// Sorting helper that lets .NET comparers be used with F# sequence functions.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.Module)]
internal class Sorter
{
	/// <summary>
	/// Marks the method as taking two curried arguments when called from F#.
	/// </summary>
	[CompilationArgumentCounts(new int[]{ 1, 1 })]
	internal static IEnumerable<T> SortWith<T>(IComparer<T> comparer, IEnumerable<T> xs)
	{
		// SeqModule.SortWith expects an F# comparison function, so the IComparer is wrapped in
		// ComparerFunction before the input sequence is sorted.
		return SeqModule.SortWith<T>(new App.NameResolution.DependencyGraphSequences.ComparerFunction<T>(comparer), xs);
	}
}
