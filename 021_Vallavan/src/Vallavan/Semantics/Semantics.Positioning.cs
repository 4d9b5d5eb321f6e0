/*
 * Models a tree of source regions: each node pairs a NodePath with a start position, an optional
 * code-start position and a stop position, and owns a list of child nodes. Lookups walk the tree
 * recursively. TryFind descends through children before testing the node itself, so the deepest
 * region covering an index wins. get_CheckIntegrity recursively checks that every code position
 * and every child lies inside its parent's bounds, and it throws with a printed dump of the nodes
 * when one does not.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Semantics
{
	[Serializable]
	[DebuggerDisplay("{Context}")]
	[CompilationMapping(SourceConstructFlags.RecordType)]
	public sealed partial class PositionalNode
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal NodePath context;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal Position startPosition;

		/// <summary>
		/// When present, the code position must satisfy two checks in get_CheckIntegrity: its
		/// StartIndex is no lower than startPosition.StartIndex, and its StopIndex is no higher
		/// than stopPosition.StopIndex.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal FSharpOption<Position> codeStartPosition;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal Position stopPosition;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal FSharpList<PositionalNode> children;

		[CompilationMapping(SourceConstructFlags.Field, 0)]
		public NodePath Context
		{
			[DebuggerNonUserCode]
			get
			{
				return context;
			}
		}

		[CompilationMapping(SourceConstructFlags.Field, 1)]
		public Position StartPosition
		{
			[DebuggerNonUserCode]
			get
			{
				return startPosition;
			}
		}

		[CompilationMapping(SourceConstructFlags.Field, 2)]
		public FSharpOption<Position> CodeStartPosition
		{
			[DebuggerNonUserCode]
			get
			{
				return codeStartPosition;
			}
		}

		[CompilationMapping(SourceConstructFlags.Field, 3)]
		public Position StopPosition
		{
			[DebuggerNonUserCode]
			get
			{
				return stopPosition;
			}
		}

		[CompilationMapping(SourceConstructFlags.Field, 4)]
		public FSharpList<PositionalNode> Children
		{
			[DebuggerNonUserCode]
			get
			{
				return children;
			}
		}

		[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PositionalNode))]
		public PositionalNode(NodePath context, Position startPosition, FSharpOption<Position> codeStartPosition, Position stopPosition, FSharpList<PositionalNode> children)
		{
			this.context = context;
			this.startPosition = startPosition;
			this.codeStartPosition = codeStartPosition;
			this.stopPosition = stopPosition;
			this.children = children;
		}

		public static IEnumerable<Position> Positions(IEnumerable<PositionalNode> nodes)
		{
			// Concatenates each node's own Positions() sequence in input order; an empty input
			// yields an empty sequence.
			return SeqModule.Concat<IEnumerable<Position>, Position>(SeqModule.Map<PositionalNode, IEnumerable<Position>>(FuncConvert.FromFunc<PositionalNode, IEnumerable<Position>>(node => node.Positions()), nodes));
		}

		/// <summary>
		/// Searches children first, so the innermost match is returned: with a parent spanning
		/// [0,50) and a childless child spanning [10,20), index 15 gives the child, 30 gives the
		/// parent, and 60 gives None.
		/// </summary>
		public FSharpOption<PositionalNode> TryFind(int index)
		{
			// TryPick stops at the first child whose subtree contains the index, so overlapping
			// siblings resolve to the earlier one in the list.
			if (SeqModule.TryPick<PositionalNode, PositionalNode>(FuncConvert.FromFunc<PositionalNode, FSharpOption<PositionalNode>>(child => child.TryFind(index)), children) is FSharpOption<PositionalNode> result)
			{
				return result;
			}
			if (Contains(index))
			{
				return FSharpOption<PositionalNode>.Some(this);
			}
			// A null FSharpOption is F#'s None.
			return null;
		}

		[SpecialName]
		public void get_CheckIntegrity()
		{
			// Validation is skipped when there is no code position.
			if (codeStartPosition is FSharpOption<Position> fSharpOption)
			{
				Position value = fSharpOption.Value;
				if (value.StartIndex < startPosition.StartIndex)
				{
					throw new System.Exception("Code start position lower than start position in object " + FormattableString.Invariant($"{context.Object.NameReference}:\r\n{Print()}"));
				}
				Position value3 = fSharpOption.Value;
				if (value3.StopIndex > stopPosition.StopIndex)
				{
					throw new System.Exception("Code stop position greater than stop position in object " + FormattableString.Invariant($"{context.Object.NameReference}:\r\n{Print()}"));
				}
			}
			FSharpList<PositionalNode> fSharpList = children;
			// The loop walks the F# list cell by cell. It stops at the empty list, whose
			// TailOrNull is null, so every element is visited once.
			for (FSharpList<PositionalNode> fSharpList2 = fSharpList.TailOrNull; fSharpList2 != null; fSharpList = fSharpList2, fSharpList2 = fSharpList.TailOrNull)
			{
				PositionalNode child = fSharpList.HeadOrDefault;
				Position position = child.startPosition;
				if (position.StartIndex < startPosition.StartIndex)
				{
					throw new System.Exception("Child start position lower than parent start position in object " + FormattableString.Invariant($"{context.Object.NameReference}:\r\nChild:\r\n{child.Print()}\r\nParent:\r\n{Print()}"));
				}
				Position childStop = child.stopPosition;
				if (childStop.StopIndex > stopPosition.StopIndex)
				{
					throw new System.Exception("Child stop position greater than parent stop position in object " + FormattableString.Invariant($"{context.Object.NameReference}:\r\nChild:\r\n{child.Print()}\r\nParent:\r\n{Print()}"));
				}
				// Recursing after the bounds checks validates grandchildren against their own
				// parent, not against this node.
				child.get_CheckIntegrity();
			}
		}

		public bool Contains(int index)
		{
			// The range is half-open and mixes the start's StartIndex with the stop's StopIndex:
			// for StartIndex 10 and StopIndex 20, indices 10 through 19 match and 20 does not.
			return startPosition.StartIndex <= index && index < stopPosition.StopIndex;
		}

		public override string ToString()
		{
			FSharpOption<Position> fSharpOption = codeStartPosition;
			// With no code position the label segment is an empty string, so the text reads "start
			// - stop".
			string arg = (fSharpOption == null) ? "" : " - " + Folding.PositionalFoldHelpers.PositionLabel("code", fSharpOption.Value);
			Position position = stopPosition;
			string text = Folding.PositionalFoldHelpers.PositionLabel("start", startPosition) + arg + " - " + Folding.PositionalFoldHelpers.PositionLabel("stop", position);
			NodePath path = context;
			FSharpList<PositionalNode> fSharpList = children;
			// Only the child count is printed; children are not expanded here, whereas Print is
			// used for a full dump.
			return path.PathLabel(false, true, null) + " @ " + text + " | " + fSharpList.Length.ToString(null, CultureInfo.InvariantCulture) + " children";
		}

		public string Print()
		{
			StringBuilder stringBuilder = new StringBuilder();
			// Delegates the recursive rendering to WriteTo, passing 0 as its second argument.
			WriteTo(stringBuilder, 0);
			return stringBuilder.ToString();
		}
	}
}
