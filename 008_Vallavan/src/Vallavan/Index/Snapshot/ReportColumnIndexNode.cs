/*
 * Keeps a report column's identifier and its source expression with that expression's position,
 * and keys the column by where the identifier starts.
 */
using System;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

[Serializable]
public partial class ReportColumnIndexNode<TContext> : AbstractContainerIndexNode<TContext>
{
  internal Position sourceExpressionPosition;
  internal Expression sourceExpression;
  internal Identifier id;
  public int Key
  {
    get
    {
      // Two columns whose identifiers start at the same offset get the same key.
      return this.id.Position.StartIndex;
    }
  }
}
