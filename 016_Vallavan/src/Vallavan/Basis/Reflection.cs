/*
 * Reads attributes through reflection from properties, enum members and F# union cases, returning
 * F# options in which null stands for None. Union case lookups go through UnionCaseAttributes. For
 * each (T, TAttr) pair, its static fields build a tag reader and an array holding each case's
 * first TAttr. Each later lookup is then only an array index by the value's tag. getAllUnionCases
 * builds one value per union case.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Reflection;
using System;
using System.ComponentModel;
using System.Linq;

namespace Vallavan.Basis
{
    public static partial class Reflection
    {
        public static bool isDiagnosticProperty(System.Reflection.PropertyInfo prop) =>
            !SeqModule.IsEmpty(System.Reflection.CustomAttributeExtensions.GetCustomAttributes<DiagnosticAttribute>(prop));

        /// <summary>
        /// Each case gets a fresh object array as long as its field list, so every field argument
        /// passed to MakeUnion is null.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<T> getAllUnionCases<T>() =>
            FSharpType.GetUnionCases(typeof(T), null).Select(x => (T)FSharpValue.MakeUnion(x, new object[x.GetFields().Length], null));

        public static FSharpOption<TAttr> tryGetUnionCaseAttribute<T, TAttr>(T value) where TAttr : Attribute =>
            UnionCaseAttributes<T, TAttr>.TryGet(value);

        public static FSharpOption<string> tryGetPropertyDisplayName(System.Reflection.PropertyInfo prop) =>
            System.Reflection.CustomAttributeExtensions.GetCustomAttributes<DisplayNameAttribute>(prop).FirstOrDefault() is DisplayNameAttribute a
                ? FSharpOption<string>.Some(a.DisplayName)
                : null;

        public static FSharpOption<string> tryGetEnumMemberDisplayName(Enum enumValue) =>
            tryGetEnumMemberAttribute<System.ComponentModel.DataAnnotations.DisplayAttribute>(enumValue) is { } a
                ? FSharpOption<string>.Some(a.Value.Name)
                : null;

        public static FSharpOption<string> tryGetUnionCaseDisplayName<T>(T value) =>
            tryGetUnionCaseAttribute<T, DisplayNameAttribute>(value) is { } a
                ? FSharpOption<string>.Some(a.Value.DisplayName)
                : null;

        internal class UnionCaseAttributes<T, TAttr> where TAttr : Attribute
        {
            internal static readonly FSharpFunc<object, int> tagOf =
                FSharpValue.PreComputeUnionTagReader(typeof(T), null);

            /// <summary>
            /// TryGet indexes this array by the tag that tagOf reads from a value.
            /// </summary>
            internal static readonly FSharpOption<TAttr>[] byTag =
                System.Array.ConvertAll(FSharpType.GetUnionCases(typeof(T), null), unionCase =>
                {
                    object[] attributes = unionCase.GetCustomAttributes(typeof(TAttr));
                    // When a case carries several TAttr attributes, only the first returned is
                    // kept; a case with none maps to null, meaning None.
                    return attributes.Length == 0 ? null : FSharpOption<TAttr>.Some((TAttr)attributes[0]);
                });

            /// <summary>
            /// The tag reader and array are built once per T and TAttr pair, so each call costs one
            /// tag read and one array lookup.
            /// </summary>
            internal static FSharpOption<TAttr> TryGet(T value) => byTag[tagOf.Invoke(value)];
        }
    }
} // :> namespace Vallavan.Basis
