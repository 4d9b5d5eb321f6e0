using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// A unary operator. Negative and OperatorNeg are the parser's names for Minus, Positive for Plus.
/// </summary>
public enum UnaryOperator
{
    Not,
    Minus,
    Plus,
    Negative = Minus,
    OperatorNeg = Minus,
    Positive = Plus,
}
