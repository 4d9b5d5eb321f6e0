/*
 * Turns parsed AL syntax back into AL source text. formatExpression is the recursive core:
 * identifiers and calls go through AlQuoting, operators map to their keywords, and literals are
 * mostly echoed from the text already stored. Filters, condition lists, CalcFormula and
 * TableRelation values are built on top of it, nesting expressions inside const(…), filter(…) and
 * where(…). Each method returns one string and never changes its input.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System.Globalization;
using System.Linq;

namespace Vallavan.Syntax;

/// <summary>Formats syntax back to AL source text (for outlines and property values).</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class AlCode
{
    /// <summary>
    /// Every operator listed maps to its AL spelling. Any other value, OptionAccess included, falls
    /// to "::".
    /// </summary>
    internal static string binaryOperatorText(BinaryOperator op) => op switch
    {
        BinaryOperator.Add => "+",
        BinaryOperator.Subtract => "-",
        BinaryOperator.Multiply => "*",
        BinaryOperator.Divide => "/",
        BinaryOperator.Div => "div",
        BinaryOperator.Modulo => "mod",
        BinaryOperator.And => "and",
        BinaryOperator.Or => "or",
        BinaryOperator.Xor => "xor",
        BinaryOperator.Equal => "=",
        BinaryOperator.NotEqual => "<>",
        BinaryOperator.LessThan => "<",
        BinaryOperator.LessThanOrEqual => "<=",
        BinaryOperator.GreaterThan => ">",
        BinaryOperator.GreaterThanOrEqual => ">=",
        BinaryOperator.Range => "..",
        BinaryOperator.In => "in",
        BinaryOperator.Is => "is",
        BinaryOperator.As => "as",
        BinaryOperator.MemberAccess => ".",
        _ => "::",
    };

    /// <summary>An AL string literal: the text in single quotes, quotes inside doubled.</summary>
    internal static string stringLiteral(string s) => "'" + s.Replace("'", "''") + "'";

    /// <summary>The expression as AL source text.</summary>
    public static string formatExpression(Expression e)
    {
        switch (e)
        {
            case Expression.Identifier i:
                // The name is quoted only when AlQuoting decides it has to be.
                return AlQuoting.quotedWhenRequired(i.Item.Name);
            case Expression.String s:
                // For example, the text it's becomes 'it''s' through stringLiteral.
                return stringLiteral(s.Item.Item1);
            case Expression.Integer n:
                // Formatting with the invariant culture keeps the digits and the minus sign the
                // same on every machine.
                return n.Item.Item1.ToString(CultureInfo.InvariantCulture);
            case Expression.BigInt n:
                // Big integers, reals, dates, times and datetimes are already stored as text, so
                // they are returned as they are.
                return n.Item.Item1;
            case Expression.Real n:
                return n.Item.Item1;
            case Expression.Date d:
                return d.Item.Item1;
            case Expression.Time t:
                return t.Item.Item1;
            case Expression.DateTime d:
                return d.Item.Item1;
            case Expression.UnaryOp u:
                // Not gets a trailing space so that "not x" does not run together; minus and any
                // other operator are written straight before the operand.
                return (u.Item.Item1 == UnaryOperator.Not ? "not " : u.Item.Item1 == UnaryOperator.Minus ? "-" : "+") + formatExpression(u.Item.Item2);
            case Expression.BinaryOp b:
            {
                var op = b.Item.Item2;
                var text = binaryOperatorText(op);
                // Member access, option access and ranges are written without spaces, giving a.b,
                // a::b and 1..5. Every other operator is spaced, as in x + 1.
                if (op == BinaryOperator.MemberAccess || op == BinaryOperator.OptionAccess || op == BinaryOperator.Range)
                {
                    return formatExpression(b.Item.Item1) + text + formatExpression(b.Item.Item3);
                }
                return formatExpression(b.Item.Item1) + " " + text + " " + formatExpression(b.Item.Item3);
            }
            case Expression.Call c:
                // The argument list is one expression. Several arguments arrive as an
                // ExpressionSequence and come out comma-separated, as in f(a, b).
                return AlQuoting.quotedWhenRequired(c.Item.Item1.Name) + "(" + formatExpression(c.Item.Item2) + ")";
            case Expression.ArrayRef a:
                return formatExpression(a.Item.Item1) + "[" + formatExpression(a.Item.Item2) + "]";
            case Expression.In i:
                // The right side is wrapped in brackets, so x in 1..5 comes out as x in [1..5].
                return formatExpression(i.Item.Item1) + " in [" + formatExpression(i.Item.Item2) + "]";
            case Expression.Conditional c:
                return formatExpression(c.Item.Item1) + " ? " + formatExpression(c.Item.Item2) + " : " + formatExpression(c.Item.Item3);
            case Expression.ExpressionSequence s:
                return formatExpression(s.Item.Item1) + ", " + formatExpression(s.Item.Item2);
            case Expression.BracketedExpression b:
                return "(" + formatExpression(b.Item.Item1) + ")";
            default:
                // Boolean literals are written as words. Any case not matched above gives an empty
                // string.
                return e.IsTrue ? "true" : e.IsFalse ? "false" : "";
        }
    }

    /// <summary>
    /// The name text comes from QualifiedName.ToAlString, called with null.
    /// </summary>
    internal static string formatName(QualifiedName name) => name.ToAlString(null);

    /// <summary>
    /// The filter parts are joined with their operators and no added spaces, and parentheses are
    /// kept only where the parsed filter had them. An unknown case gives an empty string.
    /// </summary>
    internal static string formatFilter(FilterExpression f) => f switch
    {
        FilterExpression.AtomicFilterExpression a => formatExpression(a.Expression),
        FilterExpression.UnaryFilterExpression u => u.Operator + formatExpression(u.Expression),
        FilterExpression.RangeFromFilterExpression r => formatExpression(r.Expression) + "..",
        FilterExpression.SimpleBinaryFilterExpression s => formatExpression(s.Left) + s.Operator + formatExpression(s.Right),
        FilterExpression.CompositeBinaryFilterExpression c => formatFilter(c.Left) + c.Operator + formatFilter(c.Right),
        FilterExpression.ParenthesizedFilterExpression p => "(" + formatFilter(p.Item) + ")",
        _ => "",
    };

    /// <summary>
    /// The FIELD cases go from most to least specific. Both flags set gives
    /// field(filter(upperlimit(X))), so that case has to stay first. A missing option skips all
    /// three guarded cases and gives plain field(X).
    /// </summary>
    internal static string formatConditionExpression(ConditionExpression c) => c switch
    {
        ConditionExpression.CONST k => "const(" + formatExpression(k.Item) + ")",
        ConditionExpression.FILTER f => "filter(" + formatFilter(f.Item) + ")",
        ConditionExpression.FIELD f when f.Item2 != null && f.Item2.Value.Filter && f.Item2.Value.UpperLimit => "field(filter(upperlimit(" + AlQuoting.quotedWhenRequired(f.Item1.Name) + ")))",
        ConditionExpression.FIELD f when f.Item2 != null && f.Item2.Value.Filter => "field(filter(" + AlQuoting.quotedWhenRequired(f.Item1.Name) + "))",
        ConditionExpression.FIELD f when f.Item2 != null && f.Item2.Value.UpperLimit => "field(upperlimit(" + AlQuoting.quotedWhenRequired(f.Item1.Name) + "))",
        ConditionExpression.FIELD f => "field(" + AlQuoting.quotedWhenRequired(f.Item1.Name) + ")",
        ConditionExpression.DataItemField d => "field(" + AlQuoting.quotedWhenRequired(d.Item1.Name) + "." + AlQuoting.quotedWhenRequired(d.Item2.Name) + ")",
        _ => "",
    };

    /// <summary>
    /// Each condition becomes Field = expression, and the conditions are joined with ", ". An empty
    /// list gives an empty string.
    /// </summary>
    internal static string formatConditions(FSharpList<Condition> conditions) =>
        string.Join(", ", conditions.Select(c => AlQuoting.quotedWhenRequired(c.Field.Name) + " = " + formatConditionExpression(c.Expression)));

    /// <summary>A CalcFormula as AL text: Method(Table.Field where(...)), with a minus sign when reversed.</summary>
    public static string formatCalcFormula(CalcFormula formula)
    {
        // Any method tag not listed gives "sum".
        var method = formula.Method.Tag switch
        {
            CalcMethod.Tags.Average => "average",
            CalcMethod.Tags.Count => "count",
            CalcMethod.Tags.Exist => "exist",
            CalcMethod.Tags.Lookup => "lookup",
            CalcMethod.Tags.Max => "max",
            CalcMethod.Tags.Min => "min",
            _ => "sum",
        };
        // The where clause is left out entirely when there are no conditions, so no empty where()
        // appears.
        var where = formula.Conditions.IsEmpty ? "" : " where(" + formatConditions(formula.Conditions) + ")";
        // For a reversed sum over T.F with one condition the result is -sum(T.F where(X =
        // const(1))), with the names written as formatName gives them.
        return (formula.Reverse ? "-" : "") + method + "(" + formatName(formula.Field) + where + ")";
    }

    /// <summary>A TableRelation as AL text: its branches (if (...) Table.Field where(...)) joined by else.</summary>
    public static string formatTableRelations(FSharpList<TableRelation> relations) =>
        string.Join(" else ", relations.Select(r =>
            (r.Conditions.IsEmpty ? "" : "if (" + formatConditions(r.Conditions) + ") ")
            + formatName(r.RelatedTableField)
            + (r.Filters.IsEmpty ? "" : " where(" + formatConditions(r.Filters) + ")")));
}
