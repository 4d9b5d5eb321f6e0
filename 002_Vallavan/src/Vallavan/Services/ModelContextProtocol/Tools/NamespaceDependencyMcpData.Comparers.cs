/*
 * Completes the ordering of FindNamespaceDependenciesResult after its earlier fields: each
 * remaining field is compared in turn and the first nonzero difference is returned.
 */
using System.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Data;

namespace Vallavan.Services.ModelContextProtocol.Tools;

public static partial class NamespaceDependencyMcpData
{
  internal static int CompareResultsRemainder(FindNamespaceDependenciesResult left, FindNamespaceDependenciesResult right, int n, Unit unitVar)
  {
    return CompareResultsRemainderWithComparer(LanguagePrimitives.GenericComparer, left, right, n, unitVar);
  }

  /// <summary>
  /// The fields after namespace and direction, in declaration order: transitive, total count,
  /// dependencies, pagination. A positive result of the earlier fields is returned unchanged.
  /// </summary>
  internal static int CompareResultsRemainderWithComparer(IComparer comp, FindNamespaceDependenciesResult left, FindNamespaceDependenciesResult right, int n, Unit unitVar)
  {
    // Only a positive earlier result returns early; zero or a negative value continues with the
    // remaining fields.
    if (n > 0)
    {
      return n;
    }
    // false orders before true: a transitive left against a non-transitive right gives 1 - 0 = 1.
    int num = (left.transitive ? 1 : 0) - (right.transitive ? 1 : 0);
    if (num != 0)
    {
      return num;
    }
    // Two comparisons instead of a subtraction keep the result to -1, 0 or 1 and cannot overflow;
    // 3 against 8 gives 0 - 1 = -1.
    num = (left.totalCount > right.totalCount ? 1 : 0) - (left.totalCount < right.totalCount ? 1 : 0);
    if (num != 0)
    {
      return num;
    }
    num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, left.dependencies, right.dependencies);
    if (num != 0)
    {
      return num;
    }
    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, left.pagination, right.pagination);
  }
}
