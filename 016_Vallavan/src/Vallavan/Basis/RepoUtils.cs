/*
 * Extension helpers in the F# module style for sequences, enumerators, spans, arrays, F# results
 * and value options, each a static function that takes its data argument last. Most are thin
 * wrappers over SeqModule, LINQ or the F# option and result types. Nested closure classes turn
 * captured arguments into FSharpFunc or Func objects for those calls. Random helpers draw from
 * Random.Shared or a caller-supplied Random. The Result helpers pair with FSharpResult<T,
 * Exception>: @catch and catchFrom capture thrown exceptions as Error values, while @get and
 * throwOnError throw them again.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Linq;
using System.Runtime.ExceptionServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis
{
    [global::Microsoft.FSharp.Core.RequireQualifiedAccess, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static class Seq
    {
        [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new[] { 1, 1 })]
        public static bool hasEquatable<T>(T item, IEnumerable<T> xs) where T: IEquatable<T>
        {
            // SeqModule.Exists stops at the first element whose Equals(item) returns true, so a
            // match early in a long or infinite sequence ends enumeration there.
            return SeqModule.Exists<T>(new ItemEqualityPredicate<T>(item), xs);
        }

        [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new[] { 1, 1 })]
        public static IEnumerable<T> orderByRandom<T>(Random rnd, IEnumerable<T> xs)
        {
            // The input is copied into a fresh array first, so the caller's collection is never
            // reordered; the shuffled array itself is returned.
            T[] arr = SeqModule.ToArray<T>(xs);
            rnd.Shuffle<T>(arr);
            return arr;
        }

        [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new[] { 1, 1 })]
        public static IEnumerable<T> orderByRandomSeed<T>(int seed, IEnumerable<T> xs)
        {
            // The same seed and the same input order give the same shuffled order on repeated
            // calls, unlike orderByRandom with a shared Random.
            return global::Vallavan.Basis.Seq.orderByRandom<T>(new global::System.Random(seed), xs);
        }
        [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new[] { 1, 1 })]
        public static int lengthBy<T>([global::Microsoft.FSharp.Core.InlineIfLambda] FSharpFunc<T, bool> criteria, IEnumerable<T> sequence)
        {
            // Counts by filtering and then measuring, so the whole sequence is enumerated even
            // when nothing matches; an empty sequence gives 0.
            return SeqModule.Length<T>(SeqModule.Where<T>(criteria, sequence));
        }

        [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new[] { 1, 1 })]
        public static IEnumerable<U> chooseV<T, U>([global::Microsoft.FSharp.Core.InlineIfLambda] FSharpFunc<T, FSharpValueOption<U>> chooser, IEnumerable<T> items)
        {
            // Lazy iterator: chooser runs only while the result is enumerated, and runs again on
            // every new enumeration.
            foreach (T current in items)
            {
                FSharpValueOption<U> fsharpValueOption = chooser.Invoke(current);
                if (fsharpValueOption.IsValueSome)
                {
                    yield return fsharpValueOption.Value;
                }
            }
        }

        public static IEnumerable<T> require<T>(IEnumerable<FSharpOption<T>> seq)
        {
            // Choose with an identity function keeps the value of each Some and drops each None,
            // which F# represents as null.
            return SeqModule.Choose<FSharpOption<T>, T>(IdentityOptionFunc<T>.Instance, seq);
        }

        public static IEnumerable<T> requireValue<T>(IEnumerable<FSharpValueOption<T>> seq)
        {
            // Same filtering as require but for struct options; also lazy and re-run on each
            // enumeration.
            foreach (FSharpValueOption<T> fsharpValueOption in seq)
            {
                if (fsharpValueOption.IsValueSome)
                {
                    yield return fsharpValueOption.Value;
                }
            }
        }

        [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new[] { 2, 1 })]
        public static IEnumerable<T> distinctByWithComparer<Key, T>(IEqualityComparer<Key> comparer, FSharpFunc<T, Key> projection, IEnumerable<T> source)
        {
            // KeyProjector adapts the F# projection to a LINQ Func; DistinctBy keeps the first
            // element seen for each key, with keys equated by comparer.
            return Enumerable.DistinctBy<T, Key>(source, new Func<T, Key>(new KeyProjector<Key, T>(projection).Invoke), comparer);
        }

        [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new[] { 1, 1 })]
        public static IEnumerable<TResult> ofType<TResult>(Unit unitVar0, IEnumerable<object> source)
        {
            // The unit argument is ignored; only elements whose runtime type is TResult are kept.
            return Enumerable.OfType<TResult>(source);
        }

        /// <summary>
        /// Lexicographic comparison of two enumerators: the first unequal pair decides, and if one
        /// runs out first it is the smaller. Example: [1,2] vs [1,2,3] gives -1, [1,3] vs [1,2,9]
        /// gives the sign of comparing 3 with 2.
        /// </summary>
        internal static int CompareSequences<T>(IComparer<T> comparer, IEnumerator<T> xe, IEnumerator<T> ye, Unit unitVar0)
        {
            while (true)
            {
                // Both enumerators are advanced on every pass before either result is checked, so
                // they stay in step.
                bool flag = xe.MoveNext();
                bool flag2 = ye.MoveNext();
                if (!flag)
                {
                    if (flag2)
                    {
                        return -1;
                    }
                    return 0;
                }

                if (!flag2)
                {
                    return 1;
                }

                int num = comparer.Compare(xe.Current, ye.Current);
                if (num != 0)
                {
                    return num;
                }
            }
        }

        [Serializable]
        internal sealed class ItemEqualityPredicate<T> : FSharpFunc<T, bool> where T : IEquatable<T>
        {
            public T item;
            [DebuggerNonUserCode]
            internal ItemEqualityPredicate(T item)
            {
                this.item = item;
            }

            public override bool Invoke(T x)
            {
                return x.Equals(this.item);
            }
        }

        [Serializable]
        internal sealed class IdentityOptionFunc<T> : FSharpFunc<FSharpOption<T>, FSharpOption<T>>
        {
            [DebuggerNonUserCode]
            internal IdentityOptionFunc()
            {
            }

            public override FSharpOption<T> Invoke(FSharpOption<T> x)
            {
                return x;
            }

            internal static readonly IdentityOptionFunc<T> Instance = new IdentityOptionFunc<T>();
        }

        [Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto), global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class KeyProjector<Key, T>
        {
            public FSharpFunc<T, Key> projection;
            public KeyProjector(FSharpFunc<T, Key> projection)
            {
                this.projection = projection;
            }

            internal Key Invoke(T arg)
            {
                return this.projection.Invoke(arg);
            }
        }
    }
    [global::Microsoft.FSharp.Core.RequireQualifiedAccess, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static class Enumerator
    {
        [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new[] { 1, 1 })]
        public static void iterWhile<T>([global::Microsoft.FSharp.Core.InlineIfLambda]FSharpFunc<T, bool> action, IEnumerator<T> enumerator)
        {
            bool flag = true;
            // Enumeration stops right after the first element for which action returns false; that
            // element is still consumed from the enumerator.
            while (flag && enumerator.MoveNext())
            {
                flag = action.Invoke(enumerator.Current);
            }
        }

        [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new[] { 1, 1 })]
        public static void iteriWhile<T>([global::Microsoft.FSharp.Core.InlineIfLambda]FSharpFunc<int, FSharpFunc<T, bool>> action, IEnumerator<T> enumerator)
        {
            bool flag = true;
            int num = 0;
            while (flag && enumerator.MoveNext())
            {
                // The index counts the elements passed to action, starting at 0; InvokeFast
                // applies the curried action to both arguments at once.
                flag = FSharpFunc<int, T>.InvokeFast<bool>(action, num, enumerator.Current);
                num++;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new[] { 1, 1 })]
        public static FSharpValueOption<T> tryItemV<T>(int index, IEnumerator<T> enumerator)
        {
            // Walks forward, counting index down to 0. Example: index 2 over a, b, c returns c
            // after three MoveNext calls. The enumerator is left advanced past the returned item,
            // and a negative index never reaches 0, so it consumes everything and returns
            // ValueNone.
            while (enumerator.MoveNext())
            {
                if (index == 0)
                {
                    return FSharpValueOption<T>.NewValueSome(enumerator.Current);
                }
                index = index - 1;
            }
            return FSharpValueOption<T>.ValueNone;
        }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static class Span
    {
        public static T anyOne<T>(Span<T> span)
        {
            // An empty span has no element to pick, so it throws instead of calling Next(0).
            if (span.Length == 0)
            {
                throw new ArgumentOutOfRangeException("Span is empty");
            }
            // Next(n) returns 0 to n-1, so every element is equally likely; Random.Shared cannot
            // be seeded.
            return span[Random.Shared.Next(span.Length)];
        }

        public static FSharpList<T> toList<T>(Span<T> span)
        {
            if (span.Length == 0)
            {
                return FSharpList<T>.Empty;
            }
            FSharpList<T> empty = FSharpList<T>.Empty;
            int num = span.Length - 1;
            // Walks from the last element back to the first because Cons prepends. Example:
            // [a;b;c] builds c, then b::c, then a::b::c, keeping the span's order.
            for (int i = num; i >= 0; i--)
            {
                T item = span[i];
                empty = FSharpList<T>.Cons(item, empty);
            }
            return empty;
        }

        public static ImmutableArray<T> toBlock<T>(Span<T> span)
        {
            if (span.Length == 0)
            {
                return ImmutableArray<T>.Empty;
            }
            int length = span.Length;
            // The builder is created with capacity equal to the span length, so adding every
            // element fills it exactly.
            var builder = ImmutableArray.CreateBuilder<T>(length);
            int num = length - 1;
            int num2 = 0;
            // Copies indices 0 through length-1 in order; the guard is always true here because
            // empty spans returned earlier.
            if (num >= num2)
            {
                do
                {
                    builder.Add(span[num2]);
                    num2++;
                }
                while (num2 != num + 1);
            }
            // The filled builder is handed to BlockBuilder.moveOrCopyToImmutable to produce the
            // ImmutableArray.
            return BlockBuilder.moveOrCopyToImmutable(builder);
        }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static class Array
    {
        public static T anyOne<T>(T[] arr)
        {
            // Same empty check and uniform pick as Span.anyOne, for arrays.
            if (arr.Length == 0)
            {
                throw new ArgumentOutOfRangeException("Array is empty");
            }
            return arr[Random.Shared.Next(arr.Length)];
        }
    }
    [global::Microsoft.FSharp.Core.RequireQualifiedAccess, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static class Result
    {
        public static bool isError<a, b>(FSharpResult<a, b> result)
        {
            if (result.IsError)
            {
                return true;
            }
            return false;
        }

        public static bool isOk<a, b>(FSharpResult<a, b> result)
        {
            if (result.IsOk)
            {
                return true;
            }
            return false;
        }

        public static FSharpOption<T> tryOk<T, a>(FSharpResult<T, a> result)
        {
            if (result.IsError)
            {
                // F# None is represented as null, so an Error gives None here and an Ok value is
                // wrapped as Some by implicit conversion.
                return null;
            }
            return result.ResultValue;
        }

        public static FSharpOption<TError> tryError<a, TError>(FSharpResult<a, TError> result)
        {
            // Mirror of tryOk: Ok gives None, Error gives Some of the error value.
            if (result.IsOk)
            {
                return null;
            }
            return result.ErrorValue;
        }

        [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new[] { 1, 1 })]
        public static void iterOk<T, TError>([global::Microsoft.FSharp.Core.InlineIfLambda]FSharpFunc<T, Unit> action, FSharpResult<T, TError> result)
        {
            // action runs only for Ok; an Error is ignored with no side effect.
            if (result.IsError)
            {
                return;
            }
            action.Invoke(result.ResultValue);
        }

        [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new[] { 1, 1 })]
        public static void iterError<TError, T>([global::Microsoft.FSharp.Core.InlineIfLambda]FSharpFunc<TError, Unit> action, FSharpResult<T, TError> result)
        {
            if (result.IsOk)
            {
                return;
            }
            action.Invoke(result.ErrorValue);
        }

        [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new[] { 1, 1 })]
        public static FSharpOption<T> mapOk<T, TError>([global::Microsoft.FSharp.Core.InlineIfLambda]FSharpFunc<T, T> mapping, FSharpResult<T, TError> result)
        {
            // Returns an option rather than a result: None for Error, otherwise Some of the mapped
            // Ok value.
            if (result.IsError)
            {
                return null;
            }
            return mapping.Invoke(result.ResultValue);
        }

        [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new[] { 1, 1 })]
        public static FSharpOption<T> mapError<TError, T>([global::Microsoft.FSharp.Core.InlineIfLambda]FSharpFunc<TError, T> mapping, FSharpResult<T, TError> result)
        {
            // Returns None for Ok; for Error, the mapped error value wrapped as Some.
            if (result.IsOk)
            {
                return null;
            }
            return mapping.Invoke(result.ErrorValue);
        }

        public static FSharpResult<T, Exception> @catch<T>([global::Microsoft.FSharp.Core.InlineIfLambda]FSharpFunc<Unit, T> action)
        {
            try
            {
                // F# unit is passed as null. Any exception from action becomes an Error, so the
                // caller sees no throw.
                T item = action.Invoke(null);
                return FSharpResult<T, Exception>.NewOk(item);
            }
            catch (Exception ex)
            {
                return FSharpResult<T, Exception>.NewError(ex);
            }
        }

        [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new[] { 1, 1 })]
        public static FSharpResult<T, Exception> catchFrom<U, T>([global::Microsoft.FSharp.Core.InlineIfLambda]FSharpFunc<U, T> eval, FSharpResult<U, Exception> arg)
        {
            FSharpResult<T, Exception> fsharpResult;
            // An incoming Error is passed through unchanged and eval is not called; only
            // exceptions from eval itself are caught.
            if (arg.IsError)
            {
                Exception item = arg.ErrorValue;
                fsharpResult = FSharpResult<T, Exception>.NewError(item);
            }
            else
            {
                U obj = arg.ResultValue;
                try
                {
                    T item2 = eval.Invoke(obj);
                    fsharpResult = FSharpResult<T, Exception>.NewOk(item2);
                }
                catch (Exception ex)
                {
                    fsharpResult = FSharpResult<T, Exception>.NewError(ex);
                }
            }
            return fsharpResult;
        }

        public static T @get<T>(FSharpResult<T, Exception> arg)
        {
            T result;
            if (arg.IsOk)
            {
                result = arg.ResultValue;
            }
            else
            {
                Exception ex = arg.ErrorValue;
                // ExceptionDispatchInfo rethrows the stored exception with its original stack
                // trace kept; the throw after it never runs but lets the branch end without a
                // value.
                ExceptionDispatchInfo.Capture(ex).Throw();
                throw Operators.Failure("Unreachable code detected.");
            }
            return result;
        }

        public static void throwOnError<T>(FSharpResult<T, Exception> arg)
        {
            // Ok values are discarded; only an Error has an effect, rethrowing its exception with
            // the original stack trace.
            if (arg.IsError)
            {
                Exception ex = arg.ErrorValue;
                ExceptionDispatchInfo.Capture(ex).Throw();
                throw Operators.Failure("Unreachable code detected.");
            }
        }
    }
    [global::Microsoft.FSharp.Core.RequireQualifiedAccess, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static class ValueOption
    {
        public static FSharpValueOption<T> ofOption<T>(FSharpOption<T> option)
        {
            // A null FSharpOption is F# None, so it maps to ValueNone; otherwise the value is
            // copied into a struct option.
            if (option == null)
            {
                return FSharpValueOption<T>.ValueNone;
            }
            T value = option.Value;
            return FSharpValueOption<T>.NewValueSome(value);
        }

        [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new[] { 1, 1 })]
        public static bool hasEquatable<T>(T item, FSharpValueOption<T> opt) where T: IEquatable<T>
        {
            // ValueNone never equals anything, so it returns false without calling Equals.
            if (opt.IsValueNone)
            {
                return false;
            }
            T value = opt.Value;
            T x = value;
            return x.Equals(item);
        }

        public static FSharpValueOption<T> flatten<T>(FSharpValueOption<FSharpValueOption<T>> voption)
        {
            // An outer ValueNone yields ValueNone; otherwise the inner option is returned as is,
            // whether it is some or none.
            if (voption.IsValueNone)
            {
                return FSharpValueOption<T>.ValueNone;
            }
            return voption.Value;
        }

        [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new[] { 1, 1 })]
        public static FSharpValueOption<T> orElseWith<T>([global::Microsoft.FSharp.Core.InlineIfLambda]FSharpFunc<Unit, FSharpValueOption<T>> ifNoneThunk, FSharpValueOption<T> voption)
        {
            // The thunk runs only when voption is ValueNone, so a costly fallback is evaluated
            // only when needed.
            if (voption.IsValueNone)
            {
                return ifNoneThunk.Invoke(null);
            }
            return voption;
        }

        public static FSharpValueOption<T> ofReference<T>(T value) where T: class
        {
            // A null reference becomes ValueNone; any other reference becomes ValueSome.
            if (value == null)
            {
                return FSharpValueOption<T>.ValueNone;
            }
            return FSharpValueOption<T>.NewValueSome(value);
        }

        [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new[] { 1, 1 })]
        public static FSharpOption<U> mapToOption<T, U>([global::Microsoft.FSharp.Core.InlineIfLambda]FSharpFunc<T, U> mapping, FSharpValueOption<T> option)
        {
            if (option.IsValueNone)
            {
                // Converts from a struct option to a reference option: ValueNone gives null
                // (None), otherwise the mapped value wrapped as Some.
                return null;
            }
            return mapping.Invoke(option.Value);
        }
    }

}
