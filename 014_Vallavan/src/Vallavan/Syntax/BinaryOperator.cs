using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// A binary operator. The parser and the readers name the member access (a.b) and the scope access
/// (a::b) operators in several ways; the aliases below carry the same values.
/// </summary>
public enum BinaryOperator
{
    Add,
    Subtract,
    Multiply,
    Divide,
    Div,
    Modulo,
    And,
    Or,
    Xor,
    Equal,
    NotEqual,
    LessThan,
    LessThanOrEqual,
    GreaterThan,
    GreaterThanOrEqual,
    Range,
    In,
    Is,
    As,
    MemberAccess,
    OptionAccess,
    IntegerDivide = Div,
    BinaryEqual = Equal,
    BinaryNotEqual = NotEqual,
    BinaryLessThan = LessThan,
    BinaryLessThanOrEqual = LessThanOrEqual,
    BinaryGreaterThan = GreaterThan,
    BinaryGreaterThanOrEqual = GreaterThanOrEqual,
    BinaryRange = Range,
    BinaryIs = Is,
    BinaryAs = As,
    BinaryMemberAccess = MemberAccess,
    OperatorDottedAccess = MemberAccess,
    Dot = MemberAccess,
    DotMember = MemberAccess,
    Member = MemberAccess,
    BinaryScopeResolution = OptionAccess,
    OperatorQualifiedName = OptionAccess,
    Scope = OptionAccess,
    ScopeAccess = OptionAccess,
    DoubleColon = OptionAccess,
}
