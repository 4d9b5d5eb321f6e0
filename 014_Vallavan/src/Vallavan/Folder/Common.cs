/*
 * Bridges C# delegates and F# curried functions so that the fold's callback records can be built
 * and called from C#. func wraps a Func in one of the Fn closure classes to produce an F# curried
 * function, and invoke applies such a function to all its arguments at once. combine and
 * resultOrZero merge child results, and resultOrZero treats an absent option, which F# represents
 * as null, as zero. The Fn classes derive from FSharp.Core's optimized closure types, which lets
 * invoke pass several arguments in one call instead of building a closure per argument.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Folder;

/// <summary>
/// Helpers shared by the fold and the ready-made combiners: building curried F# functions from
/// delegates, calling curried functions with all their arguments, and combining child results.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class Common
{
    /// <summary>The zero result when no child results are given, else the results appended in order.</summary>
    public static A combine<A>(A zero, Func<A, A, A> append, params A[] results)
    {
        // With no results, zero comes back unchanged. Otherwise zero is never used and the results
        // are folded left from the first one, so r1, r2, r3 give append(append(r1, r2), r3), and a
        // single result comes back as it is.
        if (results.Length == 0)
            return zero;
        A acc = results[0];
        for (int i = 1; i < results.Length; i++)
            acc = append(acc, results[i]);
        return acc;
    }

    /// <summary>The result of an optional folded child, or zero when the child is absent.</summary>
    public static A resultOrZero<S, A>(A zero, FSharpOption<Folded<S, A>> folded) =>
        folded == null ? zero : folded.Value.Result;

    /// <summary>
    /// Arities one to five map straight onto Fn1 to Fn5, giving one closure object per function.
    /// </summary>
    public static FSharpFunc<T1, R> func<T1, R>(Func<T1, R> f) => new Fn1<T1, R>(f);
    public static FSharpFunc<T1, FSharpFunc<T2, R>> func<T1, T2, R>(Func<T1, T2, R> f) => new Fn2<T1, T2, R>(f);
    public static FSharpFunc<T1, FSharpFunc<T2, FSharpFunc<T3, R>>> func<T1, T2, T3, R>(Func<T1, T2, T3, R> f) => new Fn3<T1, T2, T3, R>(f);
    public static FSharpFunc<T1, FSharpFunc<T2, FSharpFunc<T3, FSharpFunc<T4, R>>>> func<T1, T2, T3, T4, R>(Func<T1, T2, T3, T4, R> f) => new Fn4<T1, T2, T3, T4, R>(f);
    public static FSharpFunc<T1, FSharpFunc<T2, FSharpFunc<T3, FSharpFunc<T4, FSharpFunc<T5, R>>>>> func<T1, T2, T3, T4, T5, R>(Func<T1, T2, T3, T4, T5, R> f) => new Fn5<T1, T2, T3, T4, T5, R>(f);
    /// <summary>
    /// No Fn class goes beyond five arguments, so a six-argument function is built as an Fn5 whose
    /// result is a further closure. The first five values stay captured in the inner lambda until
    /// the sixth arrives, and only then is f called.
    /// </summary>
    public static FSharpFunc<T1, FSharpFunc<T2, FSharpFunc<T3, FSharpFunc<T4, FSharpFunc<T5, FSharpFunc<T6, R>>>>>> func<T1, T2, T3, T4, T5, T6, R>(Func<T1, T2, T3, T4, T5, T6, R> f) =>
        new Fn5<T1, T2, T3, T4, T5, FSharpFunc<T6, R>>((a, b, c, d, e) => new Fn1<T6, R>(g => f(a, b, c, d, e, g)));
    /// <summary>
    /// Same split: an Fn5 for the first five arguments, then an Fn2 that takes the sixth and
    /// seventh together.
    /// </summary>
    public static FSharpFunc<T1, FSharpFunc<T2, FSharpFunc<T3, FSharpFunc<T4, FSharpFunc<T5, FSharpFunc<T6, FSharpFunc<T7, R>>>>>>> func<T1, T2, T3, T4, T5, T6, T7, R>(Func<T1, T2, T3, T4, T5, T6, T7, R> f) =>
        new Fn5<T1, T2, T3, T4, T5, FSharpFunc<T6, FSharpFunc<T7, R>>>((a, b, c, d, e) => new Fn2<T6, T7, R>((g, h) => f(a, b, c, d, e, g, h)));
    /// <summary>
    /// For eight arguments the remainder after the first five is an Fn3 taking the sixth to eighth.
    /// </summary>
    public static FSharpFunc<T1, FSharpFunc<T2, FSharpFunc<T3, FSharpFunc<T4, FSharpFunc<T5, FSharpFunc<T6, FSharpFunc<T7, FSharpFunc<T8, R>>>>>>>> func<T1, T2, T3, T4, T5, T6, T7, T8, R>(Func<T1, T2, T3, T4, T5, T6, T7, T8, R> f) =>
        new Fn5<T1, T2, T3, T4, T5, FSharpFunc<T6, FSharpFunc<T7, FSharpFunc<T8, R>>>>((a, b, c, d, e) => new Fn3<T6, T7, T8, R>((g, h, i) => f(a, b, c, d, e, g, h, i)));

    public static R invoke<T1, R>(FSharpFunc<T1, R> f, T1 a) => f.Invoke(a);
    /// <summary>
    /// InvokeFast calls the multi-argument Invoke directly when f is the matching optimized
    /// closure, as every Fn2 to Fn5 is. For any other F# function it applies the arguments one at a
    /// time.
    /// </summary>
    public static R invoke<T1, T2, R>(FSharpFunc<T1, FSharpFunc<T2, R>> f, T1 a, T2 b) => FSharpFunc<T1, T2>.InvokeFast(f, a, b);
    public static R invoke<T1, T2, T3, R>(FSharpFunc<T1, FSharpFunc<T2, FSharpFunc<T3, R>>> f, T1 a, T2 b, T3 c) => FSharpFunc<T1, T2>.InvokeFast(f, a, b, c);
    public static R invoke<T1, T2, T3, T4, R>(FSharpFunc<T1, FSharpFunc<T2, FSharpFunc<T3, FSharpFunc<T4, R>>>> f, T1 a, T2 b, T3 c, T4 d) => FSharpFunc<T1, T2>.InvokeFast(f, a, b, c, d);
    public static R invoke<T1, T2, T3, T4, T5, R>(FSharpFunc<T1, FSharpFunc<T2, FSharpFunc<T3, FSharpFunc<T4, FSharpFunc<T5, R>>>>> f, T1 a, T2 b, T3 c, T4 d, T5 e) => FSharpFunc<T1, T2>.InvokeFast(f, a, b, c, d, e);
    /// <summary>
    /// From six arguments on, the call is split the way func builds the function: InvokeFast with
    /// the first five yields the closure for the rest, which then takes the remaining values. The
    /// parameters after e are named g, h, i because f names the function.
    /// </summary>
    public static R invoke<T1, T2, T3, T4, T5, T6, R>(FSharpFunc<T1, FSharpFunc<T2, FSharpFunc<T3, FSharpFunc<T4, FSharpFunc<T5, FSharpFunc<T6, R>>>>>> f, T1 a, T2 b, T3 c, T4 d, T5 e, T6 g) => FSharpFunc<T1, T2>.InvokeFast(f, a, b, c, d, e).Invoke(g);
    public static R invoke<T1, T2, T3, T4, T5, T6, T7, R>(FSharpFunc<T1, FSharpFunc<T2, FSharpFunc<T3, FSharpFunc<T4, FSharpFunc<T5, FSharpFunc<T6, FSharpFunc<T7, R>>>>>>> f, T1 a, T2 b, T3 c, T4 d, T5 e, T6 g, T7 h) => FSharpFunc<T6, T7>.InvokeFast(FSharpFunc<T1, T2>.InvokeFast(f, a, b, c, d, e), g, h);
    public static R invoke<T1, T2, T3, T4, T5, T6, T7, T8, R>(FSharpFunc<T1, FSharpFunc<T2, FSharpFunc<T3, FSharpFunc<T4, FSharpFunc<T5, FSharpFunc<T6, FSharpFunc<T7, FSharpFunc<T8, R>>>>>>>> f, T1 a, T2 b, T3 c, T4 d, T5 e, T6 g, T7 h, T8 i) => FSharpFunc<T6, T7>.InvokeFast(FSharpFunc<T1, T2>.InvokeFast(f, a, b, c, d, e), g, h, i);

    /// <summary>
    /// Plain one-argument closure whose Invoke forwards to the wrapped delegate.
    /// </summary>
    [Serializable]
    internal sealed class Fn1<T1, R> : FSharpFunc<T1, R>
    {
        readonly Func<T1, R> f;
        internal Fn1(Func<T1, R> f) => this.f = f;
        public override R Invoke(T1 a) => f(a);
    }

    /// <summary>
    /// Deriving from the optimized two-argument closure lets InvokeFast pass both arguments at
    /// once. Applying only the first argument is handled by the base class, which returns a closure
    /// waiting for the second.
    /// </summary>
    [Serializable]
    internal sealed class Fn2<T1, T2, R> : OptimizedClosures.FSharpFunc<T1, T2, R>
    {
        readonly Func<T1, T2, R> f;
        internal Fn2(Func<T1, T2, R> f) => this.f = f;
        public override R Invoke(T1 a, T2 b) => f(a, b);
    }

    [Serializable]
    internal sealed class Fn3<T1, T2, T3, R> : OptimizedClosures.FSharpFunc<T1, T2, T3, R>
    {
        readonly Func<T1, T2, T3, R> f;
        internal Fn3(Func<T1, T2, T3, R> f) => this.f = f;
        public override R Invoke(T1 a, T2 b, T3 c) => f(a, b, c);
    }

    [Serializable]
    internal sealed class Fn4<T1, T2, T3, T4, R> : OptimizedClosures.FSharpFunc<T1, T2, T3, T4, R>
    {
        readonly Func<T1, T2, T3, T4, R> f;
        internal Fn4(Func<T1, T2, T3, T4, R> f) => this.f = f;
        public override R Invoke(T1 a, T2 b, T3 c, T4 d) => f(a, b, c, d);
    }

    /// <summary>
    /// Fn5 is the widest wrapper, and the six- to eight-argument func overloads reuse it as their
    /// outer layer.
    /// </summary>
    [Serializable]
    internal sealed class Fn5<T1, T2, T3, T4, T5, R> : OptimizedClosures.FSharpFunc<T1, T2, T3, T4, T5, R>
    {
        readonly Func<T1, T2, T3, T4, T5, R> f;
        internal Fn5(Func<T1, T2, T3, T4, T5, R> f) => this.f = f;
        public override R Invoke(T1 a, T2 b, T3 c, T4 d, T5 e) => f(a, b, c, d, e);
    }
}
