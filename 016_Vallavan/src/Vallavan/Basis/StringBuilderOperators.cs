/*
 * Adds append shorthands for StringBuilder, optionally placing a platform newline before or after
 * the value.
 */
using System;
using System.Text;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

[AutoOpen]
public static class StringBuilderOperators
{
	/// <summary>
	/// Puts the newline before the value and returns the builder so calls can chain.
	/// </summary>
	public static StringBuilder op_DividePlus<t>(StringBuilder left, t right)
	{
		return left.Append(Environment.NewLine).Append(right);
	}

	public static StringBuilder op_PlusPlus<t>(StringBuilder left, t right)
	{
		return left.Append(right);
	}

	public static void op_AdditionAssignment<t>(StringBuilder left, t right)
	{
		left.Append(right);
	}

	public static void op_PlusDivideEquals<t>(StringBuilder left, t right)
	{
		left.Append(right).Append(Environment.NewLine);
	}
}
