using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;

namespace Vallavan.Semantics
{
	public sealed partial class PositionalNode
	{
		/// <summary>The path of the syntax node this positional node stands for.</summary>
		public NodePath Path => context;

		/// <summary>Where the node's code starts, when it has code (None otherwise).</summary>
		public FSharpOption<Position> ParseInfo => codeStartPosition;

		/// <summary>
		/// The positional tree of one object: a root at the object's top path spanning every node
		/// found, whose children are the nodes of its identifiers and calls (a call holds the
		/// nodes of its name and arguments), each at the node path the fold gives it.
		/// </summary>
		public static PositionalNode BuildTree(Guid module, int objectSymbol, AlObject obj, WorkspaceSymbolIndex doc)
		{
			NodePath top = NodePath.NewTop(new ObjectMetadataStep(module, objectSymbol));
			Combiners<NodePath, IEnumerable<PositionalNode>> d = SuperCombiner.ContextSeqCombiners<NodePath, PositionalNode>(top);
			ExpCombiners<NodePath, IEnumerable<PositionalNode>> e = d.ExpCombiners;
			var identifier = FuncConvert.FromFunc<NodePath, Identifier, IEnumerable<PositionalNode>>((ctx, id) =>
				id.Position == null ? Enumerable.Empty<PositionalNode>() : new[] { new PositionalNode(ctx, id.Position, null, id.Position, FSharpList<PositionalNode>.Empty) });
			var call = FuncConvert.FromFunc<NodePath, Identifier, Folded<Expression, IEnumerable<PositionalNode>>, System.Collections.Immutable.ImmutableArray<Position>, IEnumerable<PositionalNode>>((ctx, id, argsacc, p) =>
				q.aoc.dlu(ctx, p, SeqModule.Append(identifier.Invoke(ctx).Invoke(id), argsacc.Result)));
			var combiners = new Combiners<NodePath, IEnumerable<PositionalNode>>(d.StmtCombiners,
				new ExpCombiners<NodePath, IEnumerable<PositionalNode>>(e.fExpressionEmpty, e.fIdentifierSequence, e.fExpressionSequence, identifier, e.fQualifiedName, e.fBigInt, e.fBracketedExp, call, e.fDate, e.fDateTime, e.fFalse, e.fInt, e.fUnaryOp, e.fBinaryOp, e.fConditional, e.fArrayRef, e.fIn, e.fReal, e.fString, e.fTime, e.fTrue),
				d.CodeCombiners, d.PropertyCombiners, d.PageCombiners, d.ReportCombiners, d.TableCombiners, d.QueryCombiners, d.XmlPortCombiners, d.EnumCombiners, d.DotNetCombiners, d.ObjectCombiners);
			var builder = NodePathContextBuilder.enm(new NodePathContextBuilder.NodePathContextBuilderOptions(true, true, false, true, FSharpOption<WorkspaceSymbolIndex>.Some(doc), null));
			PositionalNode[] children = Folder.Folder.fold(obj, top, builder, RecursionControlModule.FullyRecursive, SystemFields.None, Enumerable.Empty<PositionalNode>(), combiners).ToArray();
			// The root spans from the first node's start to the last node's stop (an object
			// without nodes gets an empty span at 0), so a key outside every node finds the root.
			Position start = children.Length == 0 ? new Position(0, 0, 0, 0) : children.MinBy(n => n.startPosition.StartIndex).startPosition;
			Position stop = children.Length == 0 ? start : children.MaxBy(n => n.stopPosition.StopIndex).stopPosition;
			return new PositionalNode(top, start, null, stop, ListModule.OfArray(children));
		}
	}
}
