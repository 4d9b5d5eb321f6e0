using System;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

public static partial class AnnotationActivePatterns
{
    /// <summary>At most the first count arguments of an argument tree, in order.</summary>
    internal static FSharpList<Expression> truncateArgs(Expression arguments, int count) =>
        ListModule.OfSeq(arguments.EnumerateArguments().Take(count));

    /// <summary>The text of a string literal; None for any other expression.</summary>
    internal static FSharpOption<string> tryString(Expression arg) =>
        arg is Expression.String s ? FSharpOption<string>.Some(s.item.Item1) : null;

    /// <summary>
    /// An option value such as EventCategory::Sales as the pair (EventCategory, Sales); None for any
    /// other expression.
    /// </summary>
    internal static FSharpOption<Tuple<string, string>> tryEventCategory(Expression arg) =>
        arg is Expression.BinaryOp { item.Item2: BinaryOperator.OptionAccess, item.Item1: Expression.Identifier left, item.Item3: Expression.Identifier right }
            ? FSharpOption<Tuple<string, string>>.Some(Tuple.Create(left.item.Name, right.item.Name))
            : null;
}
