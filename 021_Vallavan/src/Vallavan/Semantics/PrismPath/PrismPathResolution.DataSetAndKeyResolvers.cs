/*
 * Each nested class is a stateless F# function object that takes the node path and the
 * already-folded results of a syntax node's children, then returns the F# unit value. Most are
 * shared through a static Instance singleton created once. Classes deriving from
 * OptimizedClosures.FSharpFunc override the multi-argument Invoke, so a caller supplying every
 * argument at once pays for no intermediate partial applications. Three resolvers take five
 * arguments and return a second closure that stores those arguments and waits for the position
 * array. In compiled F#, unit is represented as null, which is why most bodies just return null.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Syntax;

namespace Vallavan.Semantics.PrismPath;
public static partial class PrismPathResolution
{
	/// <summary>
	/// Handles a report-data-items node: it takes the node path, a Positioning, a folded identifier
	/// and folded report data items. The folded children are ignored and unit is returned.
	/// </summary>
	[Serializable]
	internal sealed class ReportDataItemsResolver : OptimizedClosures.FSharpFunc<NodePath, Positioning, Folded<Identifier, Unit>, Folded<ReportDataItems, Unit>, Unit>
	{
		[DebuggerNonUserCode]
		internal ReportDataItemsResolver()
		{
		}

		public override Unit Invoke(NodePath ctx, Positioning pos, Folded<Identifier, Unit> idacc, Folded<ReportDataItems, Unit> rdiacc)
		{
			// Returning null yields F# unit, so callers that sequence resolvers get a valid Unit
			// result even though none of the accumulators are inspected.
			return null;
		}

		/// <summary>
		/// One shared instance is enough because the class has no fields, so every caller can reuse
		/// it without allocating.
		/// </summary>
		internal static readonly ReportDataItemsResolver Instance = new ReportDataItemsResolver();
	}

	/// <summary>
	/// Takes an identifier accumulator and a property accumulator for the same node path and
	/// produces unit without combining them.
	/// </summary>
	[Serializable]
	internal sealed class IdentifierPropertyResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<Identifier, Unit>, Folded<Property, Unit>, Unit>
	{
		[DebuggerNonUserCode]
		internal IdentifierPropertyResolver()
		{
		}

		public override Unit Invoke(NodePath ctx, Folded<Identifier, Unit> idacc, Folded<Property, Unit> pacc)
		{
			return null;
		}

		internal static readonly IdentifierPropertyResolver Instance = new IdentifierPropertyResolver();
	}

	/// <summary>
	/// Single-argument resolver over just the node path, for nodes with no folded children to
	/// combine; it derives from plain FSharpFunc because it needs no multi-argument optimisation.
	/// </summary>
	[Serializable]
	internal sealed class NoOpResolver1 : FSharpFunc<NodePath, Unit>
	{
		[DebuggerNonUserCode]
		internal NoOpResolver1()
		{
		}

		public override Unit Invoke(NodePath ctx)
		{
			return null;
		}

		internal static readonly NoOpResolver1 Instance = new NoOpResolver1();
	}

	/// <summary>
	/// Combines two folded data-set changes under one node path; both accumulators are accepted but
	/// only unit comes back.
	/// </summary>
	[Serializable]
	internal sealed class DataSetChangePairResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<DataSetChange, Unit>, Folded<DataSetChange, Unit>, Unit>
	{
		[DebuggerNonUserCode]
		internal DataSetChangePairResolver()
		{
		}

		public override Unit Invoke(NodePath ctx, Folded<DataSetChange, Unit> dsc1acc, Folded<DataSetChange, Unit> dsc2acc)
		{
			return null;
		}

		internal static readonly DataSetChangePairResolver Instance = new DataSetChangePairResolver();
	}

	/// <summary>
	/// Unlike the pair resolvers above, this one passes its child's folded result through instead
	/// of discarding it.
	/// </summary>
	[Serializable]
	internal sealed class ConcreteDataSetChangeResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<ConcreteDataSetChange, Unit>, ImmutableArray<Position>, Unit>
	{
		[DebuggerNonUserCode]
		internal ConcreteDataSetChangeResolver()
		{
		}

		public override Unit Invoke(NodePath ctx, Folded<ConcreteDataSetChange, Unit> cdscacc, ImmutableArray<Position> pos)
		{
			// The folded change's Result is returned as the node's own Unit value, and the
			// position array is not read. For example, a child folded to unit yields unit here.
			return cdscacc.Result;
		}

		internal static readonly ConcreteDataSetChangeResolver Instance = new ConcreteDataSetChangeResolver();
	}

	/// <summary>
	/// Same shape as NoOpResolver1: a node-path-only function returning unit; it is a separate
	/// singleton type of its own.
	/// </summary>
	[Serializable]
	internal sealed class NoOpResolver2 : FSharpFunc<NodePath, Unit>
	{
		[DebuggerNonUserCode]
		internal NoOpResolver2()
		{
		}

		public override Unit Invoke(NodePath ctx)
		{
			return null;
		}

		internal static readonly NoOpResolver2 Instance = new NoOpResolver2();
	}

	/// <summary>
	/// Accepts the folded results of two keys under one path and returns unit without reading
	/// either.
	/// </summary>
	[Serializable]
	internal sealed class KeyPairResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<Key, Unit>, Folded<Key, Unit>, Unit>
	{
		[DebuggerNonUserCode]
		internal KeyPairResolver()
		{
		}

		public override Unit Invoke(NodePath ctx, Folded<Key, Unit> k1acc, Folded<Key, Unit> k2acc)
		{
			return null;
		}

		internal static readonly KeyPairResolver Instance = new KeyPairResolver();
	}

	/// <summary>
	/// Five-argument resolver whose result is itself a function of the position array, so a full
	/// application takes six arguments in two steps.
	/// </summary>
	[Serializable]
	internal sealed class FieldListResolver : OptimizedClosures.FSharpFunc<NodePath, bool, Identifier, Folded<global::Microsoft.FSharp.Collections.FSharpList<Identifier>, Unit>, Folded<Property, Unit>, FSharpFunc<ImmutableArray<Position>, Unit>>
	{
		[DebuggerNonUserCode]
		internal FieldListResolver()
		{
		}

		[DebuggerNonUserCode]
		public override FSharpFunc<ImmutableArray<Position>, Unit> Invoke(NodePath ctx, bool e, Identifier n, Folded<global::Microsoft.FSharp.Collections.FSharpList<Identifier>, Unit> fieldsacc, Folded<Property, Unit> pacc)
		{
			// Binds the five arguments into a new FieldListPositionResolver and allocates one per
			// call. This resolver itself does no work until the returned closure is invoked with
			// positions.
			return new FieldListPositionResolver(this, ctx, e, n, fieldsacc, pacc);
		}

		internal static readonly FieldListResolver Instance = new FieldListResolver();
	}

	/// <summary>
	/// Closure produced by FieldListResolver; it holds the captured arguments as public fields so
	/// the later Invoke can reach them once the positions arrive.
	/// </summary>
	[Serializable]
	internal sealed class FieldListPositionResolver : FSharpFunc<ImmutableArray<Position>, Unit>
	{
		/// <summary>
		/// Back-reference to the resolver that built this closure, hidden from debugger views so
		/// the watch window shows only the captured arguments.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FieldListResolver parent;

		public NodePath ctx;

		public bool e;

		public Identifier n;

		public Folded<global::Microsoft.FSharp.Collections.FSharpList<Identifier>, Unit> fieldsacc;

		public Folded<Property, Unit> pacc;

		/// <summary>
		/// Copies each argument into its field unchanged; no validation is done here, so null
		/// accumulators are stored as given.
		/// </summary>
		[DebuggerNonUserCode]
		internal FieldListPositionResolver(FieldListResolver parent, NodePath ctx, bool e, Identifier n, Folded<global::Microsoft.FSharp.Collections.FSharpList<Identifier>, Unit> fieldsacc, Folded<Property, Unit> pacc)
		{
			this.parent = parent;
			this.ctx = ctx;
			this.e = e;
			this.n = n;
			this.fieldsacc = fieldsacc;
			this.pacc = pacc;
		}

		/// <summary>
		/// The second stage of the curried call; the captured fields and the positions are left
		/// unread and unit is returned.
		/// </summary>
		public override Unit Invoke(ImmutableArray<Position> p)
		{
			return null;
		}
	}

	/// <summary>
	/// Pass-through resolver for a single key: the node's value is whatever the key's fold
	/// produced.
	/// </summary>
	[Serializable]
	internal sealed class KeyResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<Key, Unit>, ImmutableArray<Position>, Unit>
	{
		[DebuggerNonUserCode]
		internal KeyResolver()
		{
		}

		public override Unit Invoke(NodePath ctx, Folded<Key, Unit> kacc, ImmutableArray<Position> p)
		{
			// Forwards kacc.Result and ignores both the node path and the positions.
			return kacc.Result;
		}

		internal static readonly KeyResolver Instance = new KeyResolver();
	}

	/// <summary>
	/// Takes two folded fields for one path and returns unit without reading either.
	/// </summary>
	[Serializable]
	internal sealed class FieldPairResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<Field, Unit>, Folded<Field, Unit>, Unit>
	{
		[DebuggerNonUserCode]
		internal FieldPairResolver()
		{
		}

		public override Unit Invoke(NodePath ctx, Folded<Field, Unit> f1acc, Folded<Field, Unit> f2acc)
		{
			return null;
		}

		internal static readonly FieldPairResolver Instance = new FieldPairResolver();
	}

	/// <summary>
	/// Receives a tuple of an int, an Identifier and a TypeDefinition alongside type-definition and
	/// property accumulators and positions, and returns unit from all five inputs.
	/// </summary>
	[Serializable]
	internal sealed class TypeDefinitionResolver : OptimizedClosures.FSharpFunc<NodePath, Tuple<int, Identifier, TypeDefinition>, Folded<TypeDefinition, Unit>, Folded<Property, Unit>, ImmutableArray<Position>, Unit>
	{
		[DebuggerNonUserCode]
		internal TypeDefinitionResolver()
		{
		}

		/// <summary>
		/// The tuple fh is passed as one reference-typed argument rather than three separate ones,
		/// so callers must build the Tuple before invoking.
		/// </summary>
		public override Unit Invoke(NodePath ctx, Tuple<int, Identifier, TypeDefinition> fh, Folded<TypeDefinition, Unit> tdacc, Folded<Property, Unit> pacc, ImmutableArray<Position> p)
		{
			return null;
		}

		internal static readonly TypeDefinitionResolver Instance = new TypeDefinitionResolver();
	}

	/// <summary>
	/// Two-argument resolver for a system field; the SystemField value arrives unfolded, directly
	/// as a syntax value, unlike the Folded arguments elsewhere.
	/// </summary>
	[Serializable]
	internal sealed class SystemFieldResolver : OptimizedClosures.FSharpFunc<NodePath, SystemField, Unit>
	{
		[DebuggerNonUserCode]
		internal SystemFieldResolver()
		{
		}

		public override Unit Invoke(NodePath ctx, SystemField sf)
		{
			return null;
		}

		internal static readonly SystemFieldResolver Instance = new SystemFieldResolver();
	}

	/// <summary>
	/// Combines one folded system field with a folded list of system fields, matching a cons-style
	/// list node; the result is unit.
	/// </summary>
	[Serializable]
	internal sealed class SystemFieldListResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<SystemField, Unit>, Folded<global::Microsoft.FSharp.Collections.FSharpList<SystemField>, Unit>, Unit>
	{
		[DebuggerNonUserCode]
		internal SystemFieldListResolver()
		{
		}

		public override Unit Invoke(NodePath ctx, Folded<SystemField, Unit> sfacc, Folded<global::Microsoft.FSharp.Collections.FSharpList<SystemField>, Unit> sfsacc)
		{
			return null;
		}

		internal static readonly SystemFieldListResolver Instance = new SystemFieldListResolver();
	}

	/// <summary>
	/// Same inputs as IdentifierPropertyResolver plus a position array, taken in a single
	/// four-argument call rather than curried.
	/// </summary>
	[Serializable]
	internal sealed class IdentifierPropertyPositionResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<Identifier, Unit>, Folded<Property, Unit>, ImmutableArray<Position>, Unit>
	{
		[DebuggerNonUserCode]
		internal IdentifierPropertyPositionResolver()
		{
		}

		public override Unit Invoke(NodePath ctx, Folded<Identifier, Unit> idacc, Folded<Property, Unit> pacc, ImmutableArray<Position> p)
		{
			return null;
		}

		internal static readonly IdentifierPropertyPositionResolver Instance = new IdentifierPropertyPositionResolver();
	}

	/// <summary>
	/// Pass-through resolver for a single field, returning the field's folded result for its
	/// parent.
	/// </summary>
	[Serializable]
	internal sealed class FieldResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<Field, Unit>, ImmutableArray<Position>, Unit>
	{
		[DebuggerNonUserCode]
		internal FieldResolver()
		{
		}

		public override Unit Invoke(NodePath ctx, Folded<Field, Unit> facc, ImmutableArray<Position> p)
		{
			// facc.Result becomes the node's Unit result; ctx and p do not affect it.
			return facc.Result;
		}

		internal static readonly FieldResolver Instance = new FieldResolver();
	}

	/// <summary>
	/// A further node-path-only resolver with the same behaviour as NoOpResolver1 and
	/// NoOpResolver2.
	/// </summary>
	[Serializable]
	internal sealed class NoOpResolver3 : FSharpFunc<NodePath, Unit>
	{
		[DebuggerNonUserCode]
		internal NoOpResolver3()
		{
		}

		public override Unit Invoke(NodePath ctx)
		{
			return null;
		}

		internal static readonly NoOpResolver3 Instance = new NoOpResolver3();
	}

	/// <summary>
	/// Takes two folded field groups for one path and returns unit.
	/// </summary>
	[Serializable]
	internal sealed class FieldGroupPairResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<FieldGroup, Unit>, Folded<FieldGroup, Unit>, Unit>
	{
		[DebuggerNonUserCode]
		internal FieldGroupPairResolver()
		{
		}

		public override Unit Invoke(NodePath ctx, Folded<FieldGroup, Unit> fg1acc, Folded<FieldGroup, Unit> fg2acc)
		{
			return null;
		}

		internal static readonly FieldGroupPairResolver Instance = new FieldGroupPairResolver();
	}

	/// <summary>
	/// Like FieldListResolver, but the second argument is an optional number rather than a bool, so
	/// an absent number arrives as None.
	/// </summary>
	[Serializable]
	internal sealed class NumberedFieldListResolver : OptimizedClosures.FSharpFunc<NodePath, FSharpOption<int>, Identifier, Folded<global::Microsoft.FSharp.Collections.FSharpList<Identifier>, Unit>, Folded<Property, Unit>, FSharpFunc<ImmutableArray<Position>, Unit>>
	{
		[DebuggerNonUserCode]
		internal NumberedFieldListResolver()
		{
		}

		[DebuggerNonUserCode]
		public override FSharpFunc<ImmutableArray<Position>, Unit> Invoke(NodePath ctx, FSharpOption<int> no, Identifier id, Folded<global::Microsoft.FSharp.Collections.FSharpList<Identifier>, Unit> fieldsacc, Folded<Property, Unit> pacc)
		{
			// Defers all work to the returned closure by capturing the five arguments in a
			// NumberedFieldListPositionResolver.
			return new NumberedFieldListPositionResolver(this, ctx, no, id, fieldsacc, pacc);
		}

		internal static readonly NumberedFieldListResolver Instance = new NumberedFieldListResolver();
	}

	/// <summary>
	/// Second-stage closure for NumberedFieldListResolver, storing its arguments until the
	/// positions are supplied.
	/// </summary>
	[Serializable]
	internal sealed class NumberedFieldListPositionResolver : FSharpFunc<ImmutableArray<Position>, Unit>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public NumberedFieldListResolver parent;

		public NodePath ctx;

		/// <summary>
		/// Optional number from the first stage. F# represents None as null, so this field may be
		/// null without that being an error.
		/// </summary>
		public FSharpOption<int> no;

		public Identifier id;

		public Folded<global::Microsoft.FSharp.Collections.FSharpList<Identifier>, Unit> fieldsacc;

		public Folded<Property, Unit> pacc;

		[DebuggerNonUserCode]
		internal NumberedFieldListPositionResolver(NumberedFieldListResolver parent, NodePath ctx, FSharpOption<int> no, Identifier id, Folded<global::Microsoft.FSharp.Collections.FSharpList<Identifier>, Unit> fieldsacc, Folded<Property, Unit> pacc)
		{
			this.parent = parent;
			this.ctx = ctx;
			this.no = no;
			this.id = id;
			this.fieldsacc = fieldsacc;
			this.pacc = pacc;
		}

		/// <summary>
		/// Completes the curried call by taking the positions; nothing captured is read and unit is
		/// returned.
		/// </summary>
		public override Unit Invoke(ImmutableArray<Position> p)
		{
			return null;
		}
	}

	/// <summary>
	/// Five-argument curried resolver for a field-group modification, taking an identifier
	/// accumulator, the modification value, a folded identifier list and a property accumulator.
	/// </summary>
	[Serializable]
	internal sealed class FieldGroupModificationResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<Identifier, Unit>, FieldGroupModification, Folded<global::Microsoft.FSharp.Collections.FSharpList<Identifier>, Unit>, Folded<Property, Unit>, FSharpFunc<ImmutableArray<Position>, Unit>>
	{
		[DebuggerNonUserCode]
		internal FieldGroupModificationResolver()
		{
		}

		[DebuggerNonUserCode]
		public override FSharpFunc<ImmutableArray<Position>, Unit> Invoke(NodePath ctx, Folded<Identifier, Unit> aidacc, FieldGroupModification fgm, Folded<global::Microsoft.FSharp.Collections.FSharpList<Identifier>, Unit> fieldsacc, Folded<Property, Unit> pacc)
		{
			// Captures the arguments into a FieldGroupModificationPositionResolver, which is what
			// finally receives the positions.
			return new FieldGroupModificationPositionResolver(this, ctx, aidacc, fgm, fieldsacc, pacc);
		}

		internal static readonly FieldGroupModificationResolver Instance = new FieldGroupModificationResolver();
	}

	/// <summary>
	/// Second-stage closure holding the field-group modification inputs until the position array
	/// arrives.
	/// </summary>
	[Serializable]
	internal sealed class FieldGroupModificationPositionResolver : FSharpFunc<ImmutableArray<Position>, Unit>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FieldGroupModificationResolver parent;

		public NodePath ctx;

		public Folded<Identifier, Unit> aidacc;

		/// <summary>
		/// The modification is stored as the raw syntax value rather than as a folded result,
		/// matching how the first stage received it.
		/// </summary>
		public FieldGroupModification fgm;

		public Folded<global::Microsoft.FSharp.Collections.FSharpList<Identifier>, Unit> fieldsacc;

		public Folded<Property, Unit> pacc;

		[DebuggerNonUserCode]
		internal FieldGroupModificationPositionResolver(FieldGroupModificationResolver parent, NodePath ctx, Folded<Identifier, Unit> aidacc, FieldGroupModification fgm, Folded<global::Microsoft.FSharp.Collections.FSharpList<Identifier>, Unit> fieldsacc, Folded<Property, Unit> pacc)
		{
			this.parent = parent;
			this.ctx = ctx;
			this.aidacc = aidacc;
			this.fgm = fgm;
			this.fieldsacc = fieldsacc;
			this.pacc = pacc;
		}

		/// <summary>
		/// The final step of the two-stage call returns unit without consulting the stored fields
		/// or p.
		/// </summary>
		public override Unit Invoke(ImmutableArray<Position> p)
		{
			return null;
		}
	}

	/// <summary>
	/// Pass-through resolver for a single field group: it returns fgacc.Result and ignores the path
	/// and positions.
	/// </summary>
	[Serializable]
	internal sealed class FieldGroupResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<FieldGroup, Unit>, ImmutableArray<Position>, Unit>
	{
		[DebuggerNonUserCode]
		internal FieldGroupResolver()
		{
		}

		public override Unit Invoke(NodePath ctx, Folded<FieldGroup, Unit> fgacc, ImmutableArray<Position> p)
		{
			return fgacc.Result;
		}

		internal static readonly FieldGroupResolver Instance = new FieldGroupResolver();
	}

	/// <summary>
	/// Pass-through resolver for a single query element, forwarding eacc.Result as the node's
	/// value.
	/// </summary>
	[Serializable]
	internal sealed class QueryElementResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<QueryElement, Unit>, ImmutableArray<Position>, Unit>
	{
		[DebuggerNonUserCode]
		internal QueryElementResolver()
		{
		}

		public override Unit Invoke(NodePath ctx, Folded<QueryElement, Unit> eacc, ImmutableArray<Position> p)
		{
			return eacc.Result;
		}

		internal static readonly QueryElementResolver Instance = new QueryElementResolver();
	}

	/// <summary>
	/// Fourth node-path-only resolver; like the other three, it returns unit for any path.
	/// </summary>
	[Serializable]
	internal sealed class NoOpResolver4 : FSharpFunc<NodePath, Unit>
	{
		[DebuggerNonUserCode]
		internal NoOpResolver4()
		{
		}

		public override Unit Invoke(NodePath ctx)
		{
			return null;
		}

		internal static readonly NoOpResolver4 Instance = new NoOpResolver4();
	}

	/// <summary>
	/// Takes two folded query elements under one path and returns unit.
	/// </summary>
	[Serializable]
	internal sealed class QueryElementPairResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<QueryElement, Unit>, Folded<QueryElement, Unit>, Unit>
	{
		[DebuggerNonUserCode]
		internal QueryElementPairResolver()
		{
		}

		public override Unit Invoke(NodePath ctx, Folded<QueryElement, Unit> e1acc, Folded<QueryElement, Unit> e2acc)
		{
			return null;
		}

		internal static readonly QueryElementPairResolver Instance = new QueryElementPairResolver();
	}

	[Serializable]
	internal sealed partial class AbstractQueryElementResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<AbstractQueryElement, Unit>, ImmutableArray<Position>, Unit>
	{
		/// <summary>
		/// Resolver for an abstract query element with the same three-argument shape as
		/// QueryElementResolver; this class is declared partial.
		/// </summary>
		[DebuggerNonUserCode]
		internal AbstractQueryElementResolver()
		{
		}

		/// <summary>
		/// Unlike QueryElementResolver, this body does not forward eacc.Result; it returns null,
		/// the F# unit value.
		/// </summary>
		public override Unit Invoke(NodePath ctx, Folded<AbstractQueryElement, Unit> eacc, ImmutableArray<Position> p) => null;
	}
}
