/*
 * Turns fold results into positional nodes for several kinds of named syntax elements. Each class
 * is an F# function value, so F# code can pass it into a fold as a callback. Every callback ends
 * the same way. It takes the `Result` of the folded accumulator it is given and passes three
 * things to `PositionalFoldHelpers.SpanningNodes`: the node path, the positions and those nodes.
 * Four-argument callbacks get all their arguments in one `Invoke`. The five-argument enum and
 * identified-reference callbacks stop before the positions. They return an `AtPositions` object
 * that stores the earlier arguments until the position array is applied. Every class keeps one
 * shared stateless `Instance`, so callers never need to allocate one.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Collections.Concurrent;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Reflection;
using Vallavan;
using Vallavan.Semantics;
using Vallavan.Folder;
namespace Folding
{
	internal static partial class PositionalFoldClosures
	{
		/// <summary>
		/// Callback for an element whose accumulator folds a triple of property, procedure
		/// declaration and event declaration. It takes the node path, a name, that accumulator and
		/// the positions, and its base `OptimizedClosures` type lets F# apply all four arguments in
		/// a single call.
		/// </summary>
		[Serializable]
		internal sealed class NamedProcedureEventNodes : OptimizedClosures.FSharpFunc<NodePath, String, Vallavan.Folder.Folded<Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration>, IEnumerable<PositionalNode>>, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<PositionalNode>>
		{
			 [DebuggerNonUserCode]
			internal NamedProcedureEventNodes(
			)
			{}
			
			
			/// <summary>
			/// The `name` argument is part of the callback's shape, but the nodes come only from
			/// `ctx`, `p` and `bacc.Result`.
			/// </summary>
			public override IEnumerable<PositionalNode> Invoke(NodePath ctx, String name, Vallavan.Folder.Folded<Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration>, IEnumerable<PositionalNode>> bacc, ImmutableArray<Vallavan.Syntax.Position> p)
			{ IEnumerable<PositionalNode> nodes = bacc.Result;
			// `SpanningNodes` takes an `IEnumerable` of positions, so the `ImmutableArray` struct
			// is boxed by this cast before the call.
			return global::Folding.PositionalFoldHelpers.SpanningNodes(ctx, (IEnumerable<Vallavan.Syntax.Position>)p, nodes); }
			 
			/// <summary>
			/// The class has no fields, so a single shared instance serves every fold that uses it.
			/// </summary>
			internal static readonly PositionalFoldClosures.NamedProcedureEventNodes Instance = new PositionalFoldClosures.NamedProcedureEventNodes();
		}
		
		/// <summary>
		/// Enum callback with interfaces, curried after its fifth argument. The position array has
		/// to come in a second application.
		/// </summary>
		[Serializable]
		internal sealed class EnumInterfaceNodes : OptimizedClosures.FSharpFunc<NodePath, int, string, FSharpList<Vallavan.Syntax.ObjectReference>, Vallavan.Folder.Folded<Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.EnumValue>, IEnumerable<PositionalNode>>, FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<PositionalNode>>>
		{
			 [DebuggerNonUserCode]
			internal EnumInterfaceNodes(
			)
			{}
			
			
			/// <summary>
			/// Does no work yet. It stores all five arguments in a new
			/// `EnumInterfaceNodesAtPositions`, and applying that object to the positions produces
			/// the nodes. Each call allocates one such object.
			/// </summary>
			[DebuggerNonUserCode]
			public override FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<PositionalNode>> Invoke(NodePath ctx, int id, string name, FSharpList<Vallavan.Syntax.ObjectReference> interfaces, Vallavan.Folder.Folded<Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.EnumValue>, IEnumerable<PositionalNode>> bacc)
			{ return new PositionalFoldClosures.EnumInterfaceNodesAtPositions(this, ctx, id, name, interfaces, bacc); }
			 
			internal static readonly PositionalFoldClosures.EnumInterfaceNodes Instance = new PositionalFoldClosures.EnumInterfaceNodes();
		}
		
		/// <summary>
		/// Second stage of `EnumInterfaceNodes`. It holds the first five arguments as public fields
		/// until `Invoke` receives the positions.
		/// </summary>
		[Serializable]
		internal sealed class EnumInterfaceNodesAtPositions : FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<PositionalNode>>
		{
			/// <summary>
			/// Points back to the function that created this object, and is hidden from debugger
			/// views.
			/// </summary>
			[DebuggerBrowsable( DebuggerBrowsableState.Never)]
			public PositionalFoldClosures.EnumInterfaceNodes owner;
			 public NodePath ctx;
			 public int id;
			 public string name;
			 public FSharpList<Vallavan.Syntax.ObjectReference> interfaces;
			 /// <summary>
			 /// The folded accumulator over property and enum-value pairs. Its `Result` is read
			 /// only when `Invoke` runs, not when this object is built.
			 /// </summary>
			 public Vallavan.Folder.Folded<Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.EnumValue>, IEnumerable<PositionalNode>> bacc;
			 [DebuggerNonUserCode]
			internal EnumInterfaceNodesAtPositions(PositionalFoldClosures.EnumInterfaceNodes owner, NodePath ctx, int id, string name, FSharpList<Vallavan.Syntax.ObjectReference> interfaces, Vallavan.Folder.Folded<Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.EnumValue>, IEnumerable<PositionalNode>> bacc)
			{ this.owner = owner;
			this.ctx = ctx;
			this.id = id;
			this.name = name;
			this.interfaces = interfaces;
			this.bacc = bacc; }
			
			
			/// <summary>
			/// Copies `ctx` and `bacc` into locals and then follows the same path as the direct
			/// callbacks: accumulator result, boxed positions and path go to `SpanningNodes`.
			/// </summary>
			public override IEnumerable<PositionalNode> Invoke(ImmutableArray<Vallavan.Syntax.Position> p)
			{ NodePath path = ctx;
			Vallavan.Folder.Folded<Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.EnumValue>, IEnumerable<PositionalNode>> folded = bacc;
			IEnumerable<PositionalNode> nodes = folded.Result;
			return global::Folding.PositionalFoldHelpers.SpanningNodes(path, (IEnumerable<Vallavan.Syntax.Position>)p, nodes); }
		}
		
		/// <summary>
		/// Same two-stage shape as `EnumInterfaceNodes`. It takes a single object reference in
		/// place of the list of interfaces.
		/// </summary>
		[Serializable]
		internal sealed class EnumReferenceNodes : OptimizedClosures.FSharpFunc<NodePath, int, string, Vallavan.Syntax.ObjectReference, Vallavan.Folder.Folded<Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.EnumValue>, IEnumerable<PositionalNode>>, FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<PositionalNode>>>
		{
			 [DebuggerNonUserCode]
			internal EnumReferenceNodes(
			)
			{}
			
			
			/// <summary>
			/// Returns a new `EnumReferenceNodesAtPositions` that holds these five arguments.
			/// Applying it to a position array gives the nodes.
			/// </summary>
			[DebuggerNonUserCode]
			public override FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<PositionalNode>> Invoke(NodePath ctx, int id, string name, Vallavan.Syntax.ObjectReference oref, Vallavan.Folder.Folded<Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.EnumValue>, IEnumerable<PositionalNode>> bacc)
			{ return new PositionalFoldClosures.EnumReferenceNodesAtPositions(this, ctx, id, name, oref, bacc); }
			 
			internal static readonly PositionalFoldClosures.EnumReferenceNodes Instance = new PositionalFoldClosures.EnumReferenceNodes();
		}
		
		/// <summary>
		/// Holds the enum-reference arguments until the positions are supplied. Its fields mirror
		/// the parameters of the creating `Invoke` one for one.
		/// </summary>
		[Serializable]
		internal sealed class EnumReferenceNodesAtPositions : FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<PositionalNode>>
		{
			[DebuggerBrowsable( DebuggerBrowsableState.Never)]
			public PositionalFoldClosures.EnumReferenceNodes owner;
			 public NodePath ctx;
			 public int id;
			 public string name;
			 public Vallavan.Syntax.ObjectReference oref;
			 public Vallavan.Folder.Folded<Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.EnumValue>, IEnumerable<PositionalNode>> bacc;
			 [DebuggerNonUserCode]
			internal EnumReferenceNodesAtPositions(PositionalFoldClosures.EnumReferenceNodes owner, NodePath ctx, int id, string name, Vallavan.Syntax.ObjectReference oref, Vallavan.Folder.Folded<Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.EnumValue>, IEnumerable<PositionalNode>> bacc)
			{ this.owner = owner;
			this.ctx = ctx;
			this.id = id;
			this.name = name;
			this.oref = oref;
			this.bacc = bacc; }
			
			
			/// <summary>
			/// Reads the stored path and accumulator at call time. If the fields were reassigned in
			/// between, the new values would be used.
			/// </summary>
			public override IEnumerable<PositionalNode> Invoke(ImmutableArray<Vallavan.Syntax.Position> p)
			{ NodePath path = ctx;
			Vallavan.Folder.Folded<Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.EnumValue>, IEnumerable<PositionalNode>> folded = bacc;
			IEnumerable<PositionalNode> nodes = folded.Result;
			return global::Folding.PositionalFoldHelpers.SpanningNodes(path, (IEnumerable<Vallavan.Syntax.Position>)p, nodes); }
		}
		
		/// <summary>
		/// Property callback over a plain property accumulator rather than a tuple. It is applied
		/// to all four arguments at once.
		/// </summary>
		[Serializable]
		internal sealed class NamedPropertyNodes : OptimizedClosures.FSharpFunc<NodePath, String, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<PositionalNode>>, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<PositionalNode>>
		{
			 [DebuggerNonUserCode]
			internal NamedPropertyNodes(
			)
			{}
			
			
			/// <summary>
			/// Builds the nodes from `pracc.Result` together with the path and positions.
			/// </summary>
			public override IEnumerable<PositionalNode> Invoke(NodePath ctx, String name, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<PositionalNode>> pracc, ImmutableArray<Vallavan.Syntax.Position> p)
			{ IEnumerable<PositionalNode> nodes = pracc.Result;
			return global::Folding.PositionalFoldHelpers.SpanningNodes(ctx, (IEnumerable<Vallavan.Syntax.Position>)p, nodes); }
			 
			internal static readonly PositionalFoldClosures.NamedPropertyNodes Instance = new PositionalFoldClosures.NamedPropertyNodes();
		}
		
		/// <summary>
		/// Like `NamedPropertyNodes`, with an object reference between the name and the
		/// accumulator. Five arguments arrive in one `Invoke`, so no second stage is needed.
		/// </summary>
		[Serializable]
		internal sealed class NamedReferencePropertyNodes : OptimizedClosures.FSharpFunc<NodePath, String, Vallavan.Syntax.ObjectReference, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<PositionalNode>>, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<PositionalNode>>
		{
			 [DebuggerNonUserCode]
			internal NamedReferencePropertyNodes(
			)
			{}
			
			
			public override IEnumerable<PositionalNode> Invoke(NodePath ctx, String name, Vallavan.Syntax.ObjectReference oref, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<PositionalNode>> pracc, ImmutableArray<Vallavan.Syntax.Position> p)
			{ IEnumerable<PositionalNode> nodes = pracc.Result;
			return global::Folding.PositionalFoldHelpers.SpanningNodes(ctx, (IEnumerable<Vallavan.Syntax.Position>)p, nodes); }
			 
			internal static readonly PositionalFoldClosures.NamedReferencePropertyNodes Instance = new PositionalFoldClosures.NamedReferencePropertyNodes();
		}
		
		/// <summary>
		/// Property callback that receives a numeric id and a name ahead of the accumulator. It
		/// takes all five arguments, positions included, in one call.
		/// </summary>
		[Serializable]
		internal sealed class IdentifiedPropertyNodes : OptimizedClosures.FSharpFunc<NodePath, int, string, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<PositionalNode>>, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<PositionalNode>>
		{
			 [DebuggerNonUserCode]
			internal IdentifiedPropertyNodes(
			)
			{}
			
			
			public override IEnumerable<PositionalNode> Invoke(NodePath ctx, int id, string name, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<PositionalNode>> pracc, ImmutableArray<Vallavan.Syntax.Position> p)
			{ IEnumerable<PositionalNode> nodes = pracc.Result;
			return global::Folding.PositionalFoldHelpers.SpanningNodes(ctx, (IEnumerable<Vallavan.Syntax.Position>)p, nodes); }
			 
			internal static readonly PositionalFoldClosures.IdentifiedPropertyNodes Instance = new PositionalFoldClosures.IdentifiedPropertyNodes();
		}
		
		/// <summary>
		/// Unlike `IdentifiedPropertyNodes`, this one adds an object reference, which makes six
		/// arguments in all. It therefore stops after five and returns a function waiting for the
		/// positions.
		/// </summary>
		[Serializable]
		internal sealed class IdentifiedReferencePropertyNodes : OptimizedClosures.FSharpFunc<NodePath, int, string, Vallavan.Syntax.ObjectReference, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<PositionalNode>>, FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<PositionalNode>>>
		{
			 [DebuggerNonUserCode]
			internal IdentifiedReferencePropertyNodes(
			)
			{}
			
			
			/// <summary>
			/// Packs the five arguments into an `IdentifiedReferencePropertyNodesAtPositions`. The
			/// call that supplies the positions produces the nodes.
			/// </summary>
			[DebuggerNonUserCode]
			public override FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<PositionalNode>> Invoke(NodePath ctx, int id, string name, Vallavan.Syntax.ObjectReference oref, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<PositionalNode>> pracc)
			{ return new PositionalFoldClosures.IdentifiedReferencePropertyNodesAtPositions(this, ctx, id, name, oref, pracc); }
			 
			internal static readonly PositionalFoldClosures.IdentifiedReferencePropertyNodes Instance = new PositionalFoldClosures.IdentifiedReferencePropertyNodes();
		}
		
		/// <summary>
		/// Second stage of `IdentifiedReferencePropertyNodes`. Its `pracc` field carries the
		/// property accumulator until the positions arrive.
		/// </summary>
		[Serializable]
		internal sealed class IdentifiedReferencePropertyNodesAtPositions : FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<PositionalNode>>
		{
			[DebuggerBrowsable( DebuggerBrowsableState.Never)]
			public PositionalFoldClosures.IdentifiedReferencePropertyNodes owner;
			 public NodePath ctx;
			 public int id;
			 public string name;
			 public Vallavan.Syntax.ObjectReference oref;
			 public Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<PositionalNode>> pracc;
			 [DebuggerNonUserCode]
			internal IdentifiedReferencePropertyNodesAtPositions(PositionalFoldClosures.IdentifiedReferencePropertyNodes owner, NodePath ctx, int id, string name, Vallavan.Syntax.ObjectReference oref, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<PositionalNode>> pracc)
			{ this.owner = owner;
			this.ctx = ctx;
			this.id = id;
			this.name = name;
			this.oref = oref;
			this.pracc = pracc; }
			
			
			/// <summary>
			/// Takes the stored path and property accumulator and hands them, with the boxed
			/// positions, to `SpanningNodes`.
			/// </summary>
			public override IEnumerable<PositionalNode> Invoke(ImmutableArray<Vallavan.Syntax.Position> p)
			{ NodePath path = ctx;
			Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<PositionalNode>> folded = pracc;
			IEnumerable<PositionalNode> nodes = folded.Result;
			return global::Folding.PositionalFoldHelpers.SpanningNodes(path, (IEnumerable<Vallavan.Syntax.Position>)p, nodes); }
		}
		
		/// <summary>
		/// Has the same signature and body as `NamedPropertyNodes`, but as a separate class with
		/// its own shared instance.
		/// </summary>
		[Serializable]
		internal sealed class NamedMemberPropertyNodes : OptimizedClosures.FSharpFunc<NodePath, String, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<PositionalNode>>, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<PositionalNode>>
		{
			 [DebuggerNonUserCode]
			internal NamedMemberPropertyNodes(
			)
			{}
			
			
			public override IEnumerable<PositionalNode> Invoke(NodePath ctx, String name, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<PositionalNode>> pracc, ImmutableArray<Vallavan.Syntax.Position> p)
			{ IEnumerable<PositionalNode> nodes = pracc.Result;
			return global::Folding.PositionalFoldHelpers.SpanningNodes(ctx, (IEnumerable<Vallavan.Syntax.Position>)p, nodes); }
			 
			internal static readonly PositionalFoldClosures.NamedMemberPropertyNodes Instance = new PositionalFoldClosures.NamedMemberPropertyNodes();
		}
		
		/// <summary>
		/// Callback for an element whose accumulator folds property and assembly pairs. All four
		/// arguments are applied in one call.
		/// </summary>
		[Serializable]
		internal sealed class NamedAssemblyNodes : OptimizedClosures.FSharpFunc<NodePath, String, Vallavan.Folder.Folded<Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.DotNetAssembly>, IEnumerable<PositionalNode>>, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<PositionalNode>>
		{
			 [DebuggerNonUserCode]
			internal NamedAssemblyNodes(
			)
			{}
			
			
			/// <summary>
			/// The nodes come from `bacc.Result`, spanned by `SpanningNodes` over the given path
			/// and positions.
			/// </summary>
			public override IEnumerable<PositionalNode> Invoke(NodePath ctx, String name, Vallavan.Folder.Folded<Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.DotNetAssembly>, IEnumerable<PositionalNode>> bacc, ImmutableArray<Vallavan.Syntax.Position> p)
			{ IEnumerable<PositionalNode> nodes = bacc.Result;
			return global::Folding.PositionalFoldHelpers.SpanningNodes(ctx, (IEnumerable<Vallavan.Syntax.Position>)p, nodes); }
			 
			internal static readonly PositionalFoldClosures.NamedAssemblyNodes Instance = new PositionalFoldClosures.NamedAssemblyNodes();
		}
	}
}
