using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace
{
    public static partial class AppExpressionEvaluator
    {
        /// <summary>The expression's text when every variable in it has a value; None otherwise.</summary>
        internal static FSharpOption<string> tryMergeSegments(AppExpression expr)
        {
            foreach (AppExpressionSegment segment in expr.Segments)
            {
                if (!segment.IsBound)
                {
                    return null;
                }
            }
            return FSharpOption<string>.Some(mergeSegments(expr.Segments));
        }

        /// <summary>
        /// Binds the expression's variables (environment variables first, then the definitions in
        /// <paramref name="env"/>) until a pass binds nothing more; variables left free stay free.
        /// </summary>
        public static AppExpression evaluatePropertyExpression(AppExpression expr, ImmutableDictionary<string, AppExpression> env)
        {
            AppExpression current = expr;
            for (FSharpOption<AppExpression> next = evaluateExpression(current, env); next != null; next = evaluateExpression(current, env))
            {
                current = next.Value;
            }
            return current;
        }
    }
}

namespace PackageCacheAsync
{
    internal static class AppExpressionRegistry
    {
        /// <summary>Variable names are compared as environment variable names are on Windows: ignoring case.</summary>
        internal static readonly StringComparer VariableNameComparer = StringComparer.OrdinalIgnoreCase;
    }
}
