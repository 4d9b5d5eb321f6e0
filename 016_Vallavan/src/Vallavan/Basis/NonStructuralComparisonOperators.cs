/*
 * Comparison, equality and hashing helpers that avoid F# structural comparison. The operator-named
 * methods defer to F# dynamic primitives, which pick the operation at runtime from the argument
 * types. Each ByFunction counterpart applies a caller-supplied curried operator instead. nsCompare
 * and CreateCustomComparer return a function already holding the left operand, which yields -1, 1
 * or 0 for each right operand.
 */
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
namespace Vallavan.Basis;
[CompilationMapping(SourceConstructFlags.Module)]
public static class NonStructuralComparisonOperators
{
    /// <summary>
    /// Holds the left operand x. Invoke(e2) tests x &lt; e2 first, then x &gt; e2, and returns 0
    /// when neither holds. For example, nsCompare(3).Invoke(5) gives -1 and nsCompare(5).Invoke(3)
    /// gives 1.
    /// </summary>
    [Serializable]
    internal sealed class ValueComparer<a> : FSharpFunc<a, Int32>
    {
        public a x;
        [DebuggerNonUserCode]
        internal ValueComparer(a x)
        {
            this.x = x;
        }
        public override Int32 Invoke(a e2)
        {
            if (LanguagePrimitives.LessThanDynamic<a, a, bool>(x, e2))
            {
                return -1;
            }
            else if (LanguagePrimitives.GreaterThanDynamic<a, a, bool>(x, e2))
            {
                return 1;
            }
            return 0;
        }
    }
    /// <summary>
    /// Uses the value's own GetHashCode rather than F# structural hashing, so a null reference x
    /// throws NullReferenceException.
    /// </summary>
    public static int nsHash<a>(a x)
    {
        a obj = x;
        return obj.GetHashCode();
    }
    /// <summary>
    /// Returns a curried comparer; a new ValueComparer is allocated on every call.
    /// </summary>
    public static FSharpFunc<a, int> nsCompare<a>(a x)
    {
        return new ValueComparer<a>(x);
    }
    /// <summary>
    /// Follows the same -1, 1, 0 scheme as ValueComparer, but uses the supplied curried less-than
    /// and greater-than functions. Less-than is tried first, so if both functions return true for a
    /// pair, the result is -1.
    /// </summary>
    [Serializable]
    internal sealed class CustomValueComparer<a> : FSharpFunc<a, int>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<a, FSharpFunc<a, bool>> op_GreaterThan;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<a, FSharpFunc<a, bool>> op_LessThan;
        public a x;
        [DebuggerNonUserCode]
        internal CustomValueComparer(FSharpFunc<a, FSharpFunc<a, bool>> op_GreaterThan, FSharpFunc<a, FSharpFunc<a, bool>> op_LessThan, a x)
        {
            this.op_GreaterThan = op_GreaterThan;
            this.op_LessThan = op_LessThan;
            this.x = x;
        }
        public override Int32 Invoke(a e2)
        {
            if (FSharpFunc<a, a>.InvokeFast<bool>(op_LessThan, x, e2))
            {
                return -1;
            }
            else if (FSharpFunc<a, a>.InvokeFast<bool>(op_GreaterThan, x, e2))
            {
                return 1;
            }
            return 0;
        }
    }
    /// <summary>
    /// Note the parameter order: greater-than comes before less-than, and the left operand x is
    /// last.
    /// </summary>
    public static FSharpFunc<a, int> CreateCustomComparer<a>(FSharpFunc<a, FSharpFunc<a, bool>> op_GreaterThan, FSharpFunc<a, FSharpFunc<a, bool>> op_LessThan, a x)
    {
        return new CustomValueComparer<a>(op_GreaterThan, op_LessThan, x);
    }
    /// <summary>
    /// Resolves equality at runtime through the dynamic primitive instead of requiring a statically
    /// known equality operator.
    /// </summary>
    [CompilationArgumentCounts([1, 1])]
    [SpecialName]
    public static bool op_EqualsAmp<a>(a c, a b)
    {
        return LanguagePrimitives.EqualityDynamic<a, a, bool>(c, b);
    }
    /// <summary>
    /// InvokeFast applies both curried arguments in one call when the function supports it.
    /// </summary>
    [CompilationArgumentCounts([1, 1])]
    [SpecialName]
    public static bool EqualityByFunction<a>(FSharpFunc<a, FSharpFunc<a, bool>> op_Equality, a c, a b)
    {
        return FSharpFunc<a, a>.InvokeFast<bool>(op_Equality, c, b);
    }
    [CompilationArgumentCounts([1, 1])]
    [SpecialName]
    public static bool op_LessGreaterAmp<a>(a c, a b)
    {
        return LanguagePrimitives.InequalityDynamic<a, a, bool>(c, b);
    }
    [CompilationArgumentCounts([1, 1])]
    [SpecialName]
    public static bool InequalityByFunction<a>(FSharpFunc<a, FSharpFunc<a, bool>> op_Inequality, a c, a b)
    {
        return FSharpFunc<a, a>.InvokeFast<bool>(op_Inequality, c, b);
    }
    /// <summary>
    /// The ordering operators take operands of two type parameters, a and b, so a mixed-type pair
    /// is handed straight to the dynamic primitive.
    /// </summary>
    [CompilationArgumentCounts([1, 1])]
    [SpecialName]
    public static bool op_LessAmp<a, b>(a c, b e)
    {
        return LanguagePrimitives.LessThanDynamic<a, b, bool>(c, e);
    }
    [CompilationArgumentCounts([1, 1])]
    [SpecialName]
    public static bool LessThanByFunction<a, b>(FSharpFunc<a, FSharpFunc<b, bool>> op_LessThan, a c, b e)
    {
        return FSharpFunc<a, b>.InvokeFast<bool>(op_LessThan, c, e);
    }
    [CompilationArgumentCounts([1, 1])]
    [SpecialName]
    public static bool op_GreaterAmp<a, b>(a c, b e)
    {
        return LanguagePrimitives.GreaterThanDynamic<a, b, bool>(c, e);
    }
    [CompilationArgumentCounts([1, 1])]
    [SpecialName]
    public static bool GreaterThanByFunction<a, b>(FSharpFunc<a, FSharpFunc<b, bool>> op_GreaterThan, a c, b e)
    {
        return FSharpFunc<a, b>.InvokeFast<bool>(op_GreaterThan, c, e);
    }
    /// <summary>
    /// Less-or-equal and greater-or-equal call their own primitives rather than combining the
    /// strict and equality tests.
    /// </summary>
    [CompilationArgumentCounts([1, 1])]
    [SpecialName]
    public static bool op_LessEqualsAmp<a, b>(a c, b e)
    {
        return LanguagePrimitives.LessThanOrEqualDynamic<a, b, bool>(c, e);
    }
    [CompilationArgumentCounts([1, 1])]
    [SpecialName]
    public static bool LessThanOrEqualByFunction<a, b>(FSharpFunc<a, FSharpFunc<b, bool>> op_LessThanOrEqual, a c, b e)
    {
        return FSharpFunc<a, b>.InvokeFast<bool>(op_LessThanOrEqual, c, e);
    }
    [CompilationArgumentCounts([1, 1])]
    [SpecialName]
    public static bool op_GreaterEqualsAmp<a, b>(a c, b e)
    {
        return LanguagePrimitives.GreaterThanOrEqualDynamic<a, b, bool>(c, e);
    }
    [CompilationArgumentCounts([1, 1])]
    [SpecialName]
    public static bool GreaterThanOrEqualByFunction<a, b>(FSharpFunc<a, FSharpFunc<b, bool>> op_GreaterThanOrEqual, a c, b e)
    {
        return FSharpFunc<a, b>.InvokeFast<bool>(op_GreaterThanOrEqual, c, e);
    }
}
