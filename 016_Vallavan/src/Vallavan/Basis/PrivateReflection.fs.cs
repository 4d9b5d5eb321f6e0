/*
 * Builds one value for each case of union T through F# reflection, passing null for every field.
 * This suits cases that carry no data. SeqModule.Map is lazy, so the values are created only as
 * the sequence is enumerated.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Reflection;
using System;
using System.Collections.Generic;

namespace Vallavan.Basis;

///     Use dotnet reflection to create every case of a discriminated union
internal static class PrivateReflection
{
    internal static IEnumerable<T> getAllUnionCases<T>()
    {
        var cases = FSharpType.GetUnionCases(typeof(T), null);

        return SeqModule.Map(UnionCaseMaker<T>.Instance, cases);
    }

    [Serializable]
    internal sealed class UnionCaseMaker<T> : FSharpFunc<UnionCaseInfo, T>
    {
        internal UnionCaseMaker()
        {
        }

        public override T Invoke(UnionCaseInfo x)
        {
            // ZeroCreate sizes the array to the case's field count and fills it with nulls. For
            // example, a case with two fields receives [null; null].
            return Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<T>(FSharpValue.MakeUnion(x, Microsoft.FSharp.Collections.ArrayModule.ZeroCreate<object>(x.GetFields().Length), null));
        }

        internal static readonly UnionCaseMaker<T> Instance = new UnionCaseMaker<T>();
    }
}
