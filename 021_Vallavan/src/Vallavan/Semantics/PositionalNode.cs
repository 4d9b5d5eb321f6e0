using System.Collections.Generic;
using System.Text;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Semantics
{
	public sealed partial class PositionalNode
	{
		/// <summary>The start position (the fold reads it under this name).</summary>
		internal Position cnv => startPosition;

		/// <summary>The code start position, if any.</summary>
		internal FSharpOption<Position> cnw => codeStartPosition;

		/// <summary>The stop position.</summary>
		internal Position cnx => stopPosition;

		/// <summary>The nodes found inside this one.</summary>
		internal FSharpList<PositionalNode> cny => children;

		/// <summary>This node's own positions: start, code start (when there is one), stop.</summary>
		public IEnumerable<Position> Positions() =>
			Folding.FoldClosures.PositionSequenceFactory.Instance.Invoke(this);

		/// <summary>This node's label on one line, indented by depth, then its children one level deeper.</summary>
		internal void WriteTo(StringBuilder sb, int depth)
		{
			sb.Append(' ', depth * 2).AppendLine(ToString());
			for (FSharpList<PositionalNode> rest = children; !rest.IsEmpty; rest = rest.Tail)
				rest.Head.WriteTo(sb, depth + 1);
		}
	}
}
