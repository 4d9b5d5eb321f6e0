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
				Folding.PositionalFoldHelpers.SpanningNodes(ctx, p, SeqModule.Append(identifier.Invoke(ctx).Invoke(id), argsacc.Result)));
			var combiners = new Combiners<NodePath, IEnumerable<PositionalNode>>(d.StmtCombiners,
				new ExpCombiners<NodePath, IEnumerable<PositionalNode>>(e.fExpressionEmpty, e.fIdentifierSequence, e.fExpressionSequence, identifier, e.fQualifiedName, e.fBigInt, e.fBracketedExp, call, e.fDate, e.fDateTime, e.fFalse, e.fInt, e.fUnaryOp, e.fBinaryOp, e.fConditional, e.fArrayRef, e.fIn, e.fReal, e.fString, e.fTime, e.fTrue),
				d.CodeCombiners, d.PropertyCombiners, d.PageCombiners, d.ReportCombiners, d.TableCombiners, d.QueryCombiners, d.XmlPortCombiners, d.EnumCombiners, d.DotNetCombiners, d.ObjectCombiners);
			var builder = NodePathContextBuilder.enm(new NodePathContextBuilder.NodePathContextBuilderOptions(true, true, false, true, FSharpOption<WorkspaceSymbolIndex>.Some(doc), null));
			PositionalNode[] children = Folder.Folder.fold(obj, top, builder, RecursionControlModule.FullyRecursive, SystemFields.None, Enumerable.Empty<PositionalNode>(), combiners).ToArray();
			// The root spans the whole object (positions count from the object's start), so a key
			// anywhere in the object outside every node finds the root.
			Position start = new Position(0, 0, 0, 0);
			Position stop = children.Length == 0 ? start : children.MaxBy(n => n.stopPosition.StopIndex).stopPosition;
			if (doc.TryAlObject(objectSymbol) is { Value: var found } && found.Item2.StopPosition.StopIndex + 1 - found.Item2.StartPosition.StartIndex is var length && length > stop.StopIndex)
				stop = new Position(stop.Line, stop.Column, length, length);
			return new PositionalNode(top, start, null, stop, ListModule.OfArray(children));
		}
	}
}
