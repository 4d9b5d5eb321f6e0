/*
 * Defines the data every tool returns and the enums it reports. Result<T> is a two-case union,
 * Success or Failure. Its members do the null and case checks and then hand the per-field work to
 * the static helpers at the top: CompareFailures and CompareFailuresWithComparer for ordering,
 * HashResultWithComparer for hashing, and EqualsResult and EqualsResultWithComparer for equality.
 * RdfOutput is a second union, Turtle text or a JSON-LD object, with equality and hashing but no
 * ordering. ResultJsonConverterFactory routes every Result type to ResultJsonConverter. The small
 * modules turn a path into text and map workspace and graph states onto the wire enums, and
 * ErrorModule exposes the standard error texts. Equality, hashing and ordering all cover the same
 * six Failure fields, so a field added to Failure must be added to each of them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Core;
using Vallavan.Syntax.PrismPath;
using Vallavan.Services.ModelContextProtocol.Tools;

namespace Vallavan.Services.ModelContextProtocol.Data
{
    public static partial class McpData
    {
        /// <summary>
        /// Orders two failures that already have equal 'error' text. CompareTo checks 'error' with
        /// an ordinal compare first, then calls this. The remaining fields are compared in a fixed
        /// order: errorDetails, code, permanent, retryAfterSeconds, pollUri. Moving a step changes
        /// the sort order of any list of failures.
        /// </summary>
        internal static int CompareFailures<T>(global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Failure thisCast, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Failure objCast, Unit unitVar)
        {
            // Uses the F# generic comparer, so None sorts before any Some and two Some values
            // compare by their strings.
            int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, thisCast._errorDetails, objCast._errorDetails);
            // Any nonzero result is returned as it is, with the sign and size from the option
            // comparer unchanged; only 0 falls through. For example, None against Some "x" returns
            // a negative number here, and the code is never looked at.
            if (num < 0)
            {
                return num;
            }
            else if (num > 0)
            {
                return num;
            }
            // An ErrorCode is compared by its integer value, not by its wire name. Renumbering the
            // enum therefore reorders failures even when the JSON names stay the same.
            int num2;
            global::Vallavan.Services.ModelContextProtocol.Data.McpData.ErrorCode errorCode = thisCast._code;
            global::Vallavan.Services.ModelContextProtocol.Data.McpData.ErrorCode errorCode2 = objCast._code;
            // Gives -1, 0 or 1 without subtracting, so the result is only ever a sign. For
            // example, InvalidPath (2) against ModuleNotFound (9) gives 0 - 1 = -1.
            num2 = ((int)errorCode > (int)errorCode2 ? 1 : 0) - ((int)errorCode < (int)errorCode2 ? 1 : 0);
            // A tie on the code falls through to the permanent flag; any other result ends the
            // comparison.
            if (num2 < 0)
            {
                return num2;
            }
            else if (num2 > 0)
            {
                return num2;
            }
            int num3;
            bool flag = thisCast._permanent;
            bool flag2 = objCast._permanent;
            // false counts as 0 and true as 1, so a transient failure sorts before a permanent
            // one. For example, false against true gives 0 - 1 = -1.
            num3 = ((flag ? 1 : 0) - (flag2 ? 1 : 0));
            if (num3 < 0)
            {
                return num3;
            }
            else if (num3 > 0)
            {
                return num3;
            }
            // An absent retry hint (None) sorts before any number of seconds.
            int num4 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(LanguagePrimitives.GenericComparer, thisCast._retryAfterSeconds, objCast._retryAfterSeconds);
            // For example, None against Some 30 is negative, and Some 10 against Some 30 is
            // negative because the integers compare in order.
            if (num4 < 0)
            {
                return num4;
            }
            else if (num4 > 0)
            {
                return num4;
            }
            // This is the last tie-break. If it also returns 0, the two failures are equal in
            // every compared field.
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, thisCast._pollUri, objCast._pollUri);
        }

        /// <summary>
        /// Same field order as CompareFailures, but the caller supplies the comparer for the option
        /// fields. Keep the two methods in step, or IComparable and IStructuralComparable will
        /// disagree.
        /// </summary>
        internal static int CompareFailuresWithComparer<T>(IComparer comp, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Failure thisCastu, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Failure thatCastu, Unit unitVar)
        {
            // With LanguagePrimitives.GenericComparer passed in, every step gives the same result
            // as in CompareFailures.
            int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, thisCastu._errorDetails, thatCastu._errorDetails);
            if (num < 0)
            {
                return num;
            }
            else if (num > 0)
            {
                return num;
            }
            int num2;
            global::Vallavan.Services.ModelContextProtocol.Data.McpData.ErrorCode errorCode = thisCastu._code;
            global::Vallavan.Services.ModelContextProtocol.Data.McpData.ErrorCode errorCode2 = thatCastu._code;
            // The caller's comparer is not used for the code. The code always compares by its
            // integer value, as in CompareFailures.
            num2 = ((int)errorCode > (int)errorCode2 ? 1 : 0) - ((int)errorCode < (int)errorCode2 ? 1 : 0);
            if (num2 < 0)
            {
                return num2;
            }
            else if (num2 > 0)
            {
                return num2;
            }
            int num3;
            bool flag = thisCastu._permanent;
            bool flag2 = thatCastu._permanent;
            // The flag is compared as 0 or 1 whatever comparer is passed.
            num3 = ((flag ? 1 : 0) - (flag2 ? 1 : 0));
            if (num3 < 0)
            {
                return num3;
            }
            else if (num3 > 0)
            {
                return num3;
            }
            // The retry seconds and the poll URI go through the supplied comparer, as errorDetails
            // did.
            int num4 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, thisCastu._retryAfterSeconds, thatCastu._retryAfterSeconds);
            if (num4 < 0)
            {
                return num4;
            }
            else if (num4 > 0)
            {
                return num4;
            }
            // A 0 here means every field after 'error' matched; 'error' itself was compared by the
            // caller before this method ran.
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, thisCastu._pollUri, thatCastu._pollUri);
        }

        /// <summary>
        /// Structural hash, kept consistent with EqualsResultWithComparer. Values that are equal
        /// must produce the same hash, so a field added to equality must also be folded in here.
        /// </summary>
        internal static int HashResultWithComparer<T>(IEqualityComparer comp, Result<T> @this, Unit unitVar)
        {
            // The case tag seeds the hash (0 for Success, 1 for Failure). This makes a Success and
            // a Failure with similar contents less likely to collide.
            int num = 0;
            if (@this is Result<T>.Success success)
            {
                num = 0;
                int num2 = -1640531527;
                T data = success._data;
                // With num at 0, the shift terms are 0. The hash is then the fixed constant plus
                // the hash of the data.
                num = num2 + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<T>(comp, data) + ((num << 6) + (num >> 2))));
                // For example, data whose hash is 5 gives -1640531527 + 5 = -1640531522.
                return num;
            }
            // This cast assumes Success and Failure are the only cases. The internal constructor
            // of Result prevents other subclasses outside this assembly.
            global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Failure failure = (global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Failure)(object)@this;
            // Folding starts from tag 1, so the first step adds (1<<6)+(1>>2) = 64 + 0 = 64, plus
            // the constant and the pollUri hash.
            num = 1;
            // Fields are folded in reverse declaration order, from pollUri to error. The order
            // matters only for the value, not for correctness. Changing it changes every stored
            // hash.
            num = -1640531527 + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, failure._pollUri) + ((num << 6) + (num >> 2))));
            // For example, a Failure with no pollUri starts from 1, and since None hashes to 0 the
            // first step ends at -1640531527 + 64 = -1640531463. That value then feeds this step.
            num = -1640531527 + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, failure._retryAfterSeconds) + ((num << 6) + (num >> 2))));
            // The bool adds 0 or 1 before mixing.
            num = -1640531527 + ((((failure._permanent ? 1 : 0) + ((num << 6) + (num >> 2)))));
            // The enum is hashed by its integer value, which matches how equality and comparison
            // treat it.
            num = -1640531527 + ((((int)failure._code + ((num << 6) + (num >> 2)))));
            num = -1640531527 + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, failure._errorDetails) + ((num << 6) + (num >> 2))));
            // The error string goes last, through its own hash and not the caller's comparer, so a
            // custom comparer never affects how the message hashes.
            int num3 = -1640531527;
            string error = failure._error;
            string text = error;
            // A null error hashes as 0 instead of throwing. This lets a Failure built with a null
            // message still go into a hash set.
            int num4;
            if (text == null)
            {
                num4 = 0;
            }
            else
            {
                // This is the runtime string hash. It can differ from one process to the next, so
                // never persist it.
                num4 = ((object)text).GetHashCode();
            }
            num = num3 + ((num4 + ((num << 6) + (num >> 2))));
            return num;
        }

        /// <summary>
        /// Equality with a caller-supplied comparer for the data and the option fields. 'error' and
        /// 'code' always use ordinal and enum equality.
        /// </summary>
        internal static bool EqualsResultWithComparer<T>(Result<T> @this, Result<T> obj, IEqualityComparer comp, Unit unitVar)
        {
            // Both sides are reduced to their tag, 0 or 1. When the cases differ, the result is
            // false before any cast.
            int num;
            Result<T> result = @this;
            int num2;
            if (result is Result<T>.Failure)
            {
                num2 = 1;
            }
            else
            {
                num2 = 0;
            }
            num = num2;
            int num3;
            Result<T> result2 = obj;
            int num4;
            if (result2 is Result<T>.Failure)
            {
                num4 = 1;
            }
            else
            {
                num4 = 0;
            }
            num3 = num4;
            if (num == num3)
            {
                Result<T>.Success success;
                Result<T>.Success success2;
                T data;
                T data2;
                // At this point the tags are equal. If this side is Success, the other side is
                // Success too, so the cast on obj cannot fail.
                if (@this is Result<T>.Success)
                {
                    success = (Result<T>.Success)(object)@this;
                    success2 = (Result<T>.Success)(object)obj;
                    data = success._data;
                    data2 = success2._data;
                    // The data goes through the caller's comparer, so nested structural values are
                    // compared with it too.
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<T>(comp, data, data2);
                }
                else
                {
                    // Both casts to Failure hold because the tags matched and this side is not a
                    // Success.
                    global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Failure failure = (global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Failure)(object)@this;
                    global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Failure failure2 = (global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Failure)(object)obj;
                    string error = failure._error;
                    string error2 = failure2._error;
                    // Ordinal, case-sensitive comparison of the prose. Two failures that differ
                    // only in message wording are not equal, even with the same code.
                    if (string.Equals(error, error2))
                    {
                        // Fields are checked from cheap to nested and stop at the first mismatch.
                        // All six fields must match.
                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, failure._errorDetails, failure2._errorDetails))
                        {
                            // Enum equality compares the integer values.
                            if (failure._code == failure2._code)
                            {
                                if (failure._permanent == failure2._permanent)
                                {
                                    // None equals only None; two Some values compare their
                                    // contents through the comparer.
                                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, failure._retryAfterSeconds, failure2._retryAfterSeconds))
                                    {
                                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, failure._pollUri, failure2._pollUri);
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else
            {
                // A Success and a Failure are never equal, whatever they hold.
                return false;
            }
        }

        /// <summary>
        /// Default equality, using F# ER semantics for the data and options. Under ER semantics a
        /// NaN inside the data equals itself, so these values behave as dictionary keys. Callers
        /// must only pass a non-null this; Equals(Result) guards it.
        /// </summary>
        internal static bool EqualsResult<T>(Result<T> @this, Result<T> obj, Unit unitVar)
        {
            // A null obj is never equal to an existing result.
            if (obj is object)
            {
                // The tags are found by the same type test as in EqualsResultWithComparer, and
                // different tags return false.
                int num;
                Result<T> result = @this;
                int num2;
                if (result is Result<T>.Failure)
                {
                    num2 = 1;
                }
                else
                {
                    num2 = 0;
                }
                num = num2;
                int num3;
                Result<T> result2 = obj;
                int num4;
                if (result2 is Result<T>.Failure)
                {
                    num4 = 1;
                }
                else
                {
                    num4 = 0;
                }
                num3 = num4;
                if (num == num3)
                {
                    Result<T>.Success success;
                    Result<T>.Success success2;
                    T data;
                    T data2;
                    if (@this is Result<T>.Success)
                    {
                        success = (Result<T>.Success)(object)@this;
                        success2 = (Result<T>.Success)(object)obj;
                        data = success._data;
                        data2 = success2._data;
                        // ER equality is used here, whereas the comparer overload uses the
                        // comparer it is given. The two can disagree on floating-point NaN within
                        // the data.
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<T>(data, data2);
                    }
                    else
                    {
                        global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Failure failure = (global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Failure)(object)@this;
                        global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Failure failure2 = (global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Failure)(object)obj;
                        string error = failure._error;
                        string error2 = failure2._error;
                        // Same field order and short-circuit as EqualsResultWithComparer. Keep the
                        // two in step.
                        if (string.Equals(error, error2))
                        {
                            // ER equality on the options: None equals None, Some "a" equals Some
                            // "a", and Some "a" differs from None.
                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(failure._errorDetails, failure2._errorDetails))
                            {
                                if (failure._code == failure2._code)
                                {
                                    if (failure._permanent == failure2._permanent)
                                    {
                                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(failure._retryAfterSeconds, failure2._retryAfterSeconds))
                                        {
                                            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(failure._pollUri, failure2._pollUri);
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Success-or-failure result that every tool returns. Serialisation goes through
        /// ResultJsonConverterFactory, and equality, hashing and ordering are structural over the
        /// case and its fields.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.ComponentModel.DescriptionAttribute("Either a successful result or a failure.")]
        [global::System.Text.Json.Serialization.JsonConverter(typeof(global::Vallavan.Services.ModelContextProtocol.Data.McpData.ResultJsonConverterFactory))]
        [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
        public abstract class Result<T> : global::System.IEquatable<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>>, global::System.IComparable, global::System.Collections.IStructuralComparable
        {
            /// <summary>
            /// The internal constructor limits the cases to Success and Failure. The hashing and
            /// equality code casts on that assumption.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<>))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal Result()
            {
            }

            /// <summary>
            /// The only public way to build a Success, because the Success constructor is internal.
            /// </summary>
            [global::System.ComponentModel.DescriptionAttribute("Successful result carrying a value.")]
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public static global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T> NewSuccess(T _data)
            {
                return new global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Success(_data);
            }

            /// <summary>
            /// A type test. Since Success and Failure are the only cases, it is true exactly when
            /// IsFailure is false.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsSuccess
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this is global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Success;
                }
            }

            /// <summary>
            /// Builds a failure. '_code' is the stable part a client branches on, and '_error' is
            /// display prose. '_permanent' together with the optional retry seconds and poll URI
            /// tell a client whether and how to retry.
            /// </summary>
            [global::System.ComponentModel.DescriptionAttribute("Failure result. Branch on 'code', not on the prose in 'error'. See mcp://tools/guide/readiness-errors-retry.")]
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public static global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T> NewFailure(string _error, FSharpOption<string> _errorDetails, global::Vallavan.Services.ModelContextProtocol.Data.McpData.ErrorCode _code, bool _permanent, FSharpOption<int> _retryAfterSeconds, FSharpOption<string> _pollUri)
            {
                // No argument is checked. A null error is stored as given, and a null option
                // argument is the same as None.
                return new global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Failure(_error, _errorDetails, _code, _permanent, _retryAfterSeconds, _pollUri);
            }

            /// <summary>
            /// A type test, the opposite of IsSuccess.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsFailure
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this is global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Failure;
                }
            }

            /// <summary>
            /// 0 for Success and 1 for Failure. It matches the case indices in the
            /// CompilationMapping attributes and the tag the hash seeds from.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public int Tag
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    int num;
                    if (this is global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Failure)
                    {
                        num = 1;
                    }
                    else
                    {
                        num = 0;
                    }
                    return num;
                }
            }

            [global::System.Runtime.CompilerServices.SpecialName]
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                // Text shown for an instance in the debugger. Formatting runs F# printf on every
                // display, so a large data value is slow to inspect.
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>, string>>(new PrintfFormat<FSharpFunc<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
            }

            /// <summary>
            /// Text is produced by the F# %A formatter. Do not parse it, because its layout is not
            /// a wire format.
            /// </summary>
            public override string ToString()
            {
                // The value is formatted anew on every call. For the JSON form the type goes
                // through ResultJsonConverterFactory instead.
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>, string>>(new PrintfFormat<FSharpFunc<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>, string>, Unit, string, string, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Ordering rules: null sorts before any value, and Success sorts before Failure. Two
            /// Successes compare by their data. Two Failures compare by 'error', ordinally, then by
            /// the remaining fields.
            /// </summary>
            public int CompareTo(global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T> obj)
            {
                // This is true for any instance method call. The branch mirrors the null cases of
                // the static form.
                if (this is object)
                {
                    // A null obj skips to the else below and returns 1.
                    if (obj is object)
                    {
                        int num;
                        global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T> result = this;
                        int num2;
                        if (result is global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Failure)
                        {
                            num2 = 1;
                        }
                        else
                        {
                            num2 = 0;
                        }
                        num = num2;
                        int num3;
                        global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T> result2 = obj;
                        int num4;
                        if (result2 is global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Failure)
                        {
                            num4 = 1;
                        }
                        else
                        {
                            num4 = 0;
                        }
                        num3 = num4;
                        // Tags differ, so the order is decided by case alone.
                        if (num == num3)
                        {
                            global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Success success;
                            global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Success success2;
                            IComparer genericComparer;
                            T data;
                            T data2;
                            // The tags are equal and this is a Success, so obj is a Success too
                            // and the cast holds.
                            if (this is global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Success)
                            {
                                success = (global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Success)(object)this;
                                success2 = (global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Success)(object)obj;
                                genericComparer = LanguagePrimitives.GenericComparer;
                                data = success._data;
                                data2 = success2._data;
                                // Data is compared with the F# generic comparer. If T is neither
                                // comparable nor structurally comparable, this throws at run time.
                                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<T>(genericComparer, data, data2);
                            }
                            else
                            {
                                // The tags matched and this is not a Success, so both sides are
                                // Failures.
                                global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Failure failure = (global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Failure)(object)this;
                                global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Failure failure2 = (global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Failure)(object)obj;
                                int num5;
                                string error = failure._error;
                                string error2 = failure2._error;
                                // Ordinal, not culture-aware, so the sort order is the same on
                                // every machine. For example, "B" sorts before "a".
                                num5 = string.CompareOrdinal(error, error2);
                                // Example: "Module not found" against "module not found" differs
                                // at the first character, and 'M' has a lower code than 'm', so
                                // the result is negative and the other fields are never compared.
                                if (num5 < 0)
                                {
                                    return num5;
                                }
                                else if (num5 > 0)
                                {
                                    return num5;
                                }
                                else
                                {
                                    // The messages are equal, so the other fields break the tie.
                                    return CompareFailures(failure, failure2, null);
                                }
                            }
                        }
                        else
                        {
                            // This can only be -1 (Success against Failure) or 1 (Failure against
                            // Success).
                            return num - num3;
                        }
                    }
                    else
                    {
                        // Any result sorts after null.
                        return 1;
                    }
                }
                else if (obj is object)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }

            /// <summary>
            /// The cast throws InvalidCastException for an object that is not a Result&lt;T&gt;. A
            /// null obj reaches the typed overload and sorts below this instance.
            /// </summary>
            public int CompareTo(object obj)
            {
                return this.CompareTo((global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>)obj);
            }

            /// <summary>
            /// Same ordering as CompareTo(Result), but the caller's comparer is used for the data
            /// and the option fields. Here too, an object of another type throws on the cast.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                // A null obj casts to null, which the checks below treat as sorting first.
                global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T> obj2 = (global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>)obj;
                // Follows the same rules as CompareTo(Result): null sorts first, Success sorts
                // before Failure, and then the data or 'error' decides.
                if (this is object)
                {
                    if ((global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>)obj is object)
                    {
                        int num;
                        global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T> result = this;
                        int num2;
                        if (result is global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Failure)
                        {
                            num2 = 1;
                        }
                        else
                        {
                            num2 = 0;
                        }
                        num = num2;
                        int num3;
                        global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T> result2 = obj2;
                        int num4;
                        if (result2 is global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Failure)
                        {
                            num4 = 1;
                        }
                        else
                        {
                            num4 = 0;
                        }
                        num3 = num4;
                        if (num == num3)
                        {
                            global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Success success;
                            global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Success success2;
                            T data;
                            T data2;
                            if (this is global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Success)
                            {
                                success = (global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Success)(object)this;
                                success2 = (global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Success)(object)obj2;
                                data = success._data;
                                data2 = success2._data;
                                // Here the caller's comparer decides between the two data values,
                                // where the other overload always uses the generic comparer.
                                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<T>(comp, data, data2);
                            }
                            else
                            {
                                global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Failure failure = (global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Failure)(object)this;
                                global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Failure failure2 = (global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Failure)(object)obj2;
                                int num5;
                                string error = failure._error;
                                string error2 = failure2._error;
                                // Ordinal, as in the other overload; the comparer is not used for
                                // the error text.
                                num5 = string.CompareOrdinal(error, error2);
                                if (num5 < 0)
                                {
                                    return num5;
                                }
                                else if (num5 > 0)
                                {
                                    return num5;
                                }
                                else
                                {
                                    // Comparison is delegated with the same comparer, so nested
                                    // values see it too.
                                    return CompareFailuresWithComparer(comp, failure, failure2, null);
                                }
                            }
                        }
                        else
                        {
                            return num - num3;
                        }
                    }
                    else
                    {
                        return 1;
                    }
                }
                else if ((global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>)obj is object)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }

            /// <summary>
            /// Hash that matches Equals(object, IEqualityComparer) under the same comparer.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                // Hands off to HashResultWithComparer, which folds the tag and the fields with the
                // given comparer.
                if (this is object)
                {
                    return HashResultWithComparer(comp, this, null);
                }
                else
                {
                    return 0;
                }
            }

            /// <summary>
            /// Sealed so that the cases cannot break the link between Equals and GetHashCode.
            /// </summary>
            public sealed override int GetHashCode()
            {
                // Runs the structural hash with the F# generic equality comparer.
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Returns false whenever exactly one side is null.
            /// </summary>
            public bool Equals(global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T> obj, IEqualityComparer comp)
            {
                if (this is object)
                {
                    if (obj is object)
                    {
                        // Both sides are non-null here, which the casts inside
                        // EqualsResultWithComparer need.
                        return EqualsResultWithComparer(this, obj, comp, null);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return !(obj is object);
                }
            }

            /// <summary>
            /// An object of another type is unequal. It is not an error.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T> result;
                // 'as' gives null for another type and for null, so both return false without a
                // cast exception.
                if ((result = (obj as global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>)) != null)
                {
                    return this.Equals(result, comp);
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// Default typed equality with ER semantics. A null obj is passed on to EqualsResult,
            /// which returns false for it.
            /// </summary>
            public bool Equals(global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T> obj)
            {
                if (this is object)
                {
                    return EqualsResult(this, obj, null);
                }
                else
                {
                    return !(obj is object);
                }
            }

            /// <summary>
            /// Sealed for the same reason as GetHashCode. An object that is not a Result&lt;T&gt;
            /// returns false.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T> result;
                // 'as' yields null for null and for other types, so neither case throws.
                if ((result = (obj as global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>)) != null)
                {
                    return this.Equals(result);
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// The Success case. Its constructor is internal, so code outside the assembly builds
            /// one only through NewSuccess.
            /// </summary>
            [global::System.Serializable]
            [global::System.Runtime.CompilerServices.SpecialName]
            [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
            [global::System.Diagnostics.DebuggerTypeProxy(typeof(global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<>.SuccessDebugView))]
            public class Success : global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>
            {
                /// <summary>
                /// Readonly, so a Success never changes after it is built. This keeps hash-based
                /// collections valid.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly T _data;

                /// <summary>
                /// Stores the value without any check.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<>))]
                [global::System.Diagnostics.DebuggerNonUserCode]
                internal Success(T _data)
                  : base()
                {
                    this._data = _data;
                }

                /// <summary>
                /// The two numbers are the case index and the field position: case 0 (Success),
                /// field 0.
                /// </summary>
                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public T data
                {
                    [global::System.Diagnostics.DebuggerNonUserCode] get => this._data;
                }
            }

            /// <summary>
            /// Failure case. Its six fields take part in equality, hashing and ordering.
            /// </summary>
            [global::System.Serializable]
            [global::System.Runtime.CompilerServices.SpecialName]
            [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
            [global::System.Diagnostics.DebuggerTypeProxy(typeof(global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<>.FailureDebugView))]
            public class Failure : global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>
            {
                /// <summary>
                /// The message may be null. Hashing treats null as 0, and string.Equals treats two
                /// nulls as equal.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly string _error;

                /// <summary>
                /// None when the failure has no details; the JSON converter then leaves
                /// errorDetails out.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly FSharpOption<string> _errorDetails;

                /// <summary>
                /// Compared and hashed by its integer value, and written on the wire by its
                /// JsonStringEnumMemberName.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly global::Vallavan.Services.ModelContextProtocol.Data.McpData.ErrorCode _code;

                /// <summary>
                /// The JSON converter always writes this flag, true or false.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly bool _permanent;

                /// <summary>
                /// None means the failure carries no retry hint in seconds. It does not mean 'retry
                /// now'.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly FSharpOption<int> _retryAfterSeconds;

                /// <summary>
                /// None when there is no URI to poll; the JSON converter then leaves pollUri out.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly FSharpOption<string> _pollUri;

                /// <summary>
                /// Stores the six values without checks, so a Failure can hold a null error or any
                /// ErrorCode integer.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<>))]
                [global::System.Diagnostics.DebuggerNonUserCode]
                internal Failure(string _error, FSharpOption<string> _errorDetails, global::Vallavan.Services.ModelContextProtocol.Data.McpData.ErrorCode _code, bool _permanent, FSharpOption<int> _retryAfterSeconds, FSharpOption<string> _pollUri)
                  : base()
                {
                    this._error = _error;
                    this._errorDetails = _errorDetails;
                    this._code = _code;
                    this._permanent = _permanent;
                    this._retryAfterSeconds = _retryAfterSeconds;
                    this._pollUri = _pollUri;
                }

                /// <summary>
                /// Case 1 (Failure), field 0. The field positions 0 to 5 follow the constructor's
                /// parameter order.
                /// </summary>
                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public string error
                {
                    [global::System.Diagnostics.DebuggerNonUserCode] get => this._error;
                }

                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 1)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public FSharpOption<string> errorDetails
                {
                    [global::System.Diagnostics.DebuggerNonUserCode] get => this._errorDetails;
                }

                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 2)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public global::Vallavan.Services.ModelContextProtocol.Data.McpData.ErrorCode code
                {
                    [global::System.Diagnostics.DebuggerNonUserCode] get => this._code;
                }

                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 3)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public bool permanent
                {
                    [global::System.Diagnostics.DebuggerNonUserCode] get => this._permanent;
                }

                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 4)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public FSharpOption<int> retryAfterSeconds
                {
                    [global::System.Diagnostics.DebuggerNonUserCode] get => this._retryAfterSeconds;
                }

                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 5)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public FSharpOption<string> pollUri
                {
                    [global::System.Diagnostics.DebuggerNonUserCode] get => this._pollUri;
                }
            }

            /// <summary>
            /// Debugger view for a Success, named in its DebuggerTypeProxy attribute; it shows data
            /// in place of the hidden _data field.
            /// </summary>
            [global::System.Runtime.CompilerServices.SpecialName]
            internal class SuccessDebugView
            {
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Success _obj;

                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<>))]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public SuccessDebugView(global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Success obj)
                {
                    this._obj = obj;
                }

                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public T data
                {
                    [global::System.Diagnostics.DebuggerNonUserCode] get => this._obj._data;
                }
            }

            /// <summary>
            /// Debugger view for a Failure, showing the six fields through public properties while
            /// the backing fields stay hidden.
            /// </summary>
            [global::System.Runtime.CompilerServices.SpecialName]
            internal class FailureDebugView
            {
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Failure _obj;

                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<>))]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public FailureDebugView(global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<T>.Failure obj)
                {
                    this._obj = obj;
                }

                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public string error
                {
                    [global::System.Diagnostics.DebuggerNonUserCode] get => this._obj._error;
                }

                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 1)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public FSharpOption<string> errorDetails
                {
                    [global::System.Diagnostics.DebuggerNonUserCode] get => this._obj._errorDetails;
                }

                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 2)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public global::Vallavan.Services.ModelContextProtocol.Data.McpData.ErrorCode code
                {
                    [global::System.Diagnostics.DebuggerNonUserCode] get => this._obj._code;
                }

                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 3)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public bool permanent
                {
                    [global::System.Diagnostics.DebuggerNonUserCode] get => this._obj._permanent;
                }

                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 4)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public FSharpOption<int> retryAfterSeconds
                {
                    [global::System.Diagnostics.DebuggerNonUserCode] get => this._obj._retryAfterSeconds;
                }

                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 5)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public FSharpOption<string> pollUri
                {
                    [global::System.Diagnostics.DebuggerNonUserCode] get => this._obj._pollUri;
                }
            }
        }

        /// <summary>
        /// Lets System.Text.Json pick ResultJsonConverter for Result&lt;T&gt; and for its Success
        /// and Failure subclasses. A value whose static type is a case class still serialises
        /// through the shared converter.
        /// </summary>
        [global::System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
        public class ResultJsonConverterFactory : global::System.Text.Json.Serialization.JsonConverterFactory
        {
            /// <summary>
            /// Accepts a type only if Result&lt;&gt; appears somewhere in its base chain.
            /// </summary>
            public override bool CanConvert(global::System.Type t)
            {
                // Example: Result<string>.Failure and Result<string> are both accepted. string and
                // List<Result<int>> are not, since neither has Result<> in its base chain.
                FSharpValueOption<global::System.Type> fSharpValueOption = tryFindResultBase(t);
                return fSharpValueOption.Tag == FSharpValueOption<global::System.Type>.Tags.ValueSome;
            }

            /// <summary>
            /// Resolves the closed Result&lt;T&gt; first, so a request for Result&lt;T&gt;.Success
            /// still yields ResultJsonConverter&lt;T&gt;, with T taken from the base type.
            /// </summary>
            public override global::System.Text.Json.Serialization.JsonConverter CreateConverter(global::System.Type typeToConvert, global::System.Text.Json.JsonSerializerOptions _options)
            {
                global::System.Type type;
                // Example: a request for Result<int>.Success finds Result<int> as its base, so T
                // is int and the converter is ResultJsonConverter<int>. When no Result base is
                // found, the requested type itself is used.
                FSharpValueOption<global::System.Type> fSharpValueOption = tryFindResultBase(typeToConvert);
                if (fSharpValueOption.Tag != FSharpValueOption<global::System.Type>.Tags.ValueSome)
                {
                    type = typeToConvert;
                }
                else
                {
                    global::System.Type item = fSharpValueOption.Item;
                    type = item;
                }
                global::System.Type type2 = type;
                // T is the only generic argument of Result<T>. It is read from the found base
                // type, not from the requested subclass.
                global::System.Type type3 = type2.GetGenericArguments()[0];
                // The converter is built by reflection. Trimming must keep the generic
                // ResultJsonConverter<> and its parameterless constructor.
                return (global::System.Text.Json.Serialization.JsonConverter)global::System.Activator.CreateInstance(typeof(global::Vallavan.Services.ModelContextProtocol.Data.McpData.ResultJsonConverter<>).MakeGenericType(new global::System.Type[1]
                {
        type3
                }));
            }

            /// <summary>
            /// Walks from t up through its base types and returns the first closed Result&lt;X&gt;.
            /// Returns ValueNone when the chain reaches object without finding one, and also when t
            /// is null.
            /// </summary>
            internal static FSharpValueOption<global::System.Type> tryFindResultBase(global::System.Type t)
            {
                // Starts at t itself, so a closed Result<X> matches at once without stepping up.
                global::System.Type type = t;
                FSharpValueOption<global::System.Type> valueNone = FSharpValueOption<global::System.Type>.ValueNone;
                while (type != null)
                {
                    global::System.Type type2;
                    // Only generic types can match. A case class such as Result<string>.Failure
                    // counts as generic, since it is nested in a generic type, but its definition
                    // is the nested Failure and not Result<>. The walk therefore moves on to its
                    // base, Result<string>, which matches.
                    if (type.IsGenericType)
                    {
                        global::System.Type genericTypeDefinition = type.GetGenericTypeDefinition();
                        // The check is against the open generic definition, so any T matches.
                        type2 = typeof(global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<>);
                        global::System.Type type3;
                        // typeof(Result<>) is already the open definition, so both branches give
                        // Result<> itself.
                        if (type2.IsGenericType)
                        {
                            type3 = type2.GetGenericTypeDefinition();
                        }
                        else
                        {
                            type3 = type2;
                        }
                        // Type equality, so only the exact definition Result<> matches; an
                        // unrelated generic with one parameter does not.
                        if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<global::System.Type>(genericTypeDefinition, type3))
                        {
                            // The closed type is kept, so the caller can read its generic
                            // argument.
                            valueNone = FSharpValueOption<global::System.Type>.NewValueSome(type);
                            break;
                        }
                    }
                    // Steps up before deciding whether to continue. The loop stops when a match
                    // was found or there is no further base type.
                    type = type.BaseType;
                    bool flag;
                    if (valueNone.Tag == FSharpValueOption<global::System.Type>.Tags.ValueNone)
                    {
                        type2 = type;
                        int num;
                        if ((object)type2 == null)
                        {
                            num = 1;
                        }
                        else
                        {
                            num = 0;
                        }
                        flag = num == 0;
                    }
                    else
                    {
                        flag = false;
                    }
                    if (!flag)
                    {
                        break;
                    }
                }
                return valueNone;
            }
        }

        /// <summary>
        /// Graph output in one of two forms, Turtle text or a JSON-LD object. There is no ordering,
        /// only structural equality and hashing.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::Microsoft.FSharp.Core.RequireQualifiedAccess]
        [global::System.ComponentModel.DescriptionAttribute("Discriminated RDF output. The `kind` field selects the populated branch.")]
        [global::System.Text.Json.Serialization.JsonConverter(typeof(global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutputJsonConverter))]
        [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
        public abstract class RdfOutput : global::System.IEquatable<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Collections.IStructuralEquatable
        {
            /// <summary>
            /// Internal, so outside the assembly the only cases are turtle and JsonLd.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal RdfOutput()
            {
            }

            /// <summary>
            /// Wraps Turtle text unchanged. No parsing or checking is done here.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public static global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput Newturtle(string _turtleData)
            {
                return new global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.turtle(_turtleData);
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool Isturtle
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this is global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.turtle;
                }
            }

            /// <summary>
            /// Wraps the JSON-LD object by reference. A change made to that JsonObject later shows
            /// through this value and changes its hash.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public static global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput NewJsonLd(JsonObject _jsonLdData)
            {
                return new global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.JsonLd(_jsonLdData);
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsJsonLd
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this is global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.JsonLd;
                }
            }

            /// <summary>
            /// 1 for JSON-LD and 0 for Turtle. Any case that is not JsonLd counts as Turtle.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public int Tag
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    int num;
                    if (this is global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.JsonLd)
                    {
                        num = 1;
                    }
                    else
                    {
                        num = 0;
                    }
                    return num;
                }
            }

            [global::System.Runtime.CompilerServices.SpecialName]
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput, string>>(new PrintfFormat<FSharpFunc<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput, string>, Unit, string, string>("%+0.8A")).Invoke(this);
            }

            public override string ToString()
            {
                // Display text only; the JSON form goes through RdfOutputJsonConverter.
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput, string>>(new PrintfFormat<FSharpFunc<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput, string>, Unit, string, string, global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Seeds with the tag as Result does. Turtle starts from 0, so its hash is the constant
            /// plus the string hash. JSON-LD starts from 1, so the shift terms add 64.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this is object)
                {
                    int num = 0;
                    global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.turtle turtle;
                    string turtleData;
                    if (this is global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.turtle)
                    {
                        turtle = (global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.turtle)(object)this;
                        num = 0;
                        int num2 = -1640531527;
                        turtleData = turtle._turtleData;
                        string text = turtleData;
                        int num3;
                        // Null Turtle text hashes as 0 rather than throwing.
                        if (text == null)
                        {
                            num3 = 0;
                        }
                        else
                        {
                            num3 = ((object)text).GetHashCode();
                        }
                        // With null text the hash is the constant alone, -1640531527, since the
                        // seed and the text both add 0.
                        num = num2 + ((num3 + ((num << 6) + (num >> 2))));
                        return num;
                    }
                    else
                    {
                        // Any case that is not turtle is taken to be JsonLd.
                        global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.JsonLd obj = (global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.JsonLd)(object)this;
                        num = 1;
                        // The JsonObject is hashed through the caller's comparer. Whether two
                        // separate but identical JSON trees hash alike depends on that comparer
                        // and on JsonObject.
                        num = -1640531527 + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<JsonObject>(comp, obj._jsonLdData) + ((num << 6) + (num >> 2))));
                        return num;
                    }
                }
                else
                {
                    return 0;
                }
            }

            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Two nulls are equal and exactly one null is not. Different cases are unequal, and
            /// otherwise the payloads decide.
            /// </summary>
            public bool Equals(global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput obj, IEqualityComparer comp)
            {
                if (this is object)
                {
                    if (obj is object)
                    {
                        int num;
                        global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput result = this;
                        int num2;
                        if (result is global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.JsonLd)
                        {
                            num2 = 1;
                        }
                        else
                        {
                            num2 = 0;
                        }
                        num = num2;
                        int num3;
                        global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput result2 = obj;
                        int num4;
                        if (result2 is global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.JsonLd)
                        {
                            num4 = 1;
                        }
                        else
                        {
                            num4 = 0;
                        }
                        num3 = num4;
                        // Different cases are never equal, even when they hold the same triples in
                        // the two formats.
                        if (num == num3)
                        {
                            global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.turtle turtle;
                            global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.turtle turtle2;
                            if (this is global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.turtle)
                            {
                                turtle = (global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.turtle)(object)this;
                                turtle2 = (global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.turtle)(object)obj;
                                // Exact ordinal match. Turtle that differs only in whitespace or
                                // triple order is unequal.
                                return string.Equals(turtle._turtleData, turtle2._turtleData);
                            }
                            else
                            {
                                global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.JsonLd obj2 = (global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.JsonLd)(object)this;
                                global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.JsonLd obj3 = (global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.JsonLd)(object)obj;
                                // The JSON-LD objects go through the supplied comparer, whereas
                                // the turtle branch always compares the strings ordinally.
                                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<JsonObject>(comp, obj2._jsonLdData, obj3._jsonLdData);
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return !(obj is object);
                }
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput result;
                // Another type or a null obj gives false rather than an exception.
                if ((result = (obj as global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput)) != null)
                {
                    return this.Equals(result, comp);
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// Default equality: the same checks as the comparer overload, with ER equality for the
            /// JSON-LD object and ordinal string equality for Turtle.
            /// </summary>
            public bool Equals(global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput obj)
            {
                if (this is object)
                {
                    if (obj is object)
                    {
                        int num;
                        global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput result = this;
                        int num2;
                        if (result is global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.JsonLd)
                        {
                            num2 = 1;
                        }
                        else
                        {
                            num2 = 0;
                        }
                        num = num2;
                        int num3;
                        global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput result2 = obj;
                        int num4;
                        if (result2 is global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.JsonLd)
                        {
                            num4 = 1;
                        }
                        else
                        {
                            num4 = 0;
                        }
                        num3 = num4;
                        if (num == num3)
                        {
                            global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.turtle turtle;
                            global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.turtle turtle2;
                            if (this is global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.turtle)
                            {
                                turtle = (global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.turtle)(object)this;
                                turtle2 = (global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.turtle)(object)obj;
                                // Ordinal and exact, as in the comparer overload.
                                return string.Equals(turtle._turtleData, turtle2._turtleData);
                            }
                            else
                            {
                                global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.JsonLd obj2 = (global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.JsonLd)(object)this;
                                global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.JsonLd obj3 = (global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.JsonLd)(object)obj;
                                // JSON-LD data is compared through F# ER equality on JsonObject.
                                // The comparison does not look at RDF meaning.
                                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<JsonObject>(obj2._jsonLdData, obj3._jsonLdData);
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return !(obj is object);
                }
            }

            public sealed override bool Equals(object obj)
            {
                global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput result;
                if ((result = (obj as global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput)) != null)
                {
                    return this.Equals(result);
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// Lowercase case name, kept as it stands. Callers build it through Newturtle and test
            /// it through Isturtle.
            /// </summary>
            [global::System.Serializable]
            [global::System.Runtime.CompilerServices.SpecialName]
            [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
            [global::System.Diagnostics.DebuggerTypeProxy(typeof(global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.TurtleDebugView))]
            public class turtle : global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput
            {
                /// <summary>
                /// May be null; hashing treats null as 0, and two nulls compare equal.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly string _turtleData;

                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput))]
                [global::System.Diagnostics.DebuggerNonUserCode]
                internal turtle(string _turtleData)
                  : base()
                {
                    this._turtleData = _turtleData;
                }

                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public string turtleData
                {
                    [global::System.Diagnostics.DebuggerNonUserCode] get => this._turtleData;
                }
            }

            /// <summary>
            /// The JSON-LD case, holding one JsonObject; its hash and equality go through the F#
            /// generic helpers.
            /// </summary>
            [global::System.Serializable]
            [global::System.Runtime.CompilerServices.SpecialName]
            [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
            [global::System.Diagnostics.DebuggerTypeProxy(typeof(global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.JsonLdDebugView))]
            public class JsonLd : global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput
            {
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly JsonObject _jsonLdData;

                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput))]
                [global::System.Diagnostics.DebuggerNonUserCode]
                internal JsonLd(JsonObject _jsonLdData)
                  : base()
                {
                    this._jsonLdData = _jsonLdData;
                }

                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public JsonObject jsonLdData
                {
                    [global::System.Diagnostics.DebuggerNonUserCode] get => this._jsonLdData;
                }
            }

            /// <summary>
            /// Debugger view for the turtle case, named in its DebuggerTypeProxy attribute, showing
            /// turtleData.
            /// </summary>
            [global::System.Runtime.CompilerServices.SpecialName]
            internal class TurtleDebugView
            {
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.turtle _obj;

                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput))]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public TurtleDebugView(global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.turtle obj)
                {
                    this._obj = obj;
                }

                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public string turtleData
                {
                    [global::System.Diagnostics.DebuggerNonUserCode] get => this._obj._turtleData;
                }
            }

            [global::System.Runtime.CompilerServices.SpecialName]
            internal class JsonLdDebugView
            {
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.JsonLd _obj;

                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput))]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public JsonLdDebugView(global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.JsonLd obj)
                {
                    this._obj = obj;
                }

                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public JsonObject jsonLdData
                {
                    [global::System.Diagnostics.DebuggerNonUserCode] get => this._obj._jsonLdData;
                }
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
        public static class PrismPathModule
        {
            /// <summary>
            /// Always serialises the short form of the path. Code that reads it back must accept
            /// that form.
            /// </summary>
            public static string toData(PrismPath prismPath)
            {
                PrismPath @short = prismPath.Short;
                return @short.ToUriString(false);
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
        public static class ReloadStateModule
        {
            /// <summary>
            /// Maps the workspace reload state by tag: 0 and 1 give Running, 2 gives Completed, 3
            /// gives Failed, and any other tag gives Running. Unknown is never returned.
            /// </summary>
            public static global::Vallavan.Services.ModelContextProtocol.Data.McpData.ReloadState ofReload(WorkspaceReloadState state)
            {
                switch (state.Tag)
                {
                    // Both leading tags share the Running result after the switch.
                    case 0:
                    case 1:
                        break;
                    case 2:
                        return global::Vallavan.Services.ModelContextProtocol.Data.McpData.ReloadState.Completed;
                    case 3:
                        return global::Vallavan.Services.ModelContextProtocol.Data.McpData.ReloadState.Failed;
                    // A tag added later reports Running until it gets its own mapping.
                    default:
                        return global::Vallavan.Services.ModelContextProtocol.Data.McpData.ReloadState.Running;
                }
                return global::Vallavan.Services.ModelContextProtocol.Data.McpData.ReloadState.Running;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
        public static class ReadinessStatusModule
        {
            /// <summary>
            /// Only Loading and Failed are singled out. Every other availability, including a case
            /// added later, reports Active.
            /// </summary>
            public static global::Vallavan.Services.ModelContextProtocol.Data.McpData.ReadinessStatus ofWorkspace(WorkspaceAvailability availability)
            {
                WorkspaceAvailability workspaceAvailability = availability;
                // A type test on the case, not a tag switch: Loading is tested first, then Failed,
                // and anything else falls through to Active.
                if (!(workspaceAvailability is WorkspaceAvailability.Loading))
                {
                    if (workspaceAvailability is WorkspaceAvailability.Failed)
                    {
                        return global::Vallavan.Services.ModelContextProtocol.Data.McpData.ReadinessStatus.Failed;
                    }
                    return global::Vallavan.Services.ModelContextProtocol.Data.McpData.ReadinessStatus.Active;
                }
                return global::Vallavan.Services.ModelContextProtocol.Data.McpData.ReadinessStatus.Loading;
            }

            /// <summary>
            /// Maps code graph availability by tag: 0 gives Active, 1 Loading, 2 NotStarted, 3
            /// Failed, and any other tag Active. This is the only mapping that yields NotStarted.
            /// </summary>
            public static global::Vallavan.Services.ModelContextProtocol.Data.McpData.ReadinessStatus ofCodeGraph(CodeGraphAvailability availability)
            {
                // Tag 0 breaks out to the Active return after the switch; tags 1 to 3 return from
                // inside it.
                switch (availability.Tag)
                {
                    case 0:
                        break;
                    case 1:
                        return global::Vallavan.Services.ModelContextProtocol.Data.McpData.ReadinessStatus.Loading;
                    case 2:
                        return global::Vallavan.Services.ModelContextProtocol.Data.McpData.ReadinessStatus.NotStarted;
                    case 3:
                        return global::Vallavan.Services.ModelContextProtocol.Data.McpData.ReadinessStatus.Failed;
                    default:
                        return global::Vallavan.Services.ModelContextProtocol.Data.McpData.ReadinessStatus.Active;
                }
                return global::Vallavan.Services.ModelContextProtocol.Data.McpData.ReadinessStatus.Active;
            }
        }

        /// <summary>
        /// Standard error texts for Failure.error. Each is read from the telemetry messages on
        /// every access, so the wording lives in one place. Clients branch on ErrorCode, not on
        /// these strings.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
        public static class ErrorModule
        {
            /// <summary>
            /// UnknownError reads the UnspecifiedError message. Several properties below also read
            /// a key with another name, such as GraphServiceLoading reading GraphLoading, so search
            /// by the key when tracing a text.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
            public static string UnknownError
            {
                get
                {
                    return global::Telemetry.ErrorMessages.UnspecifiedError;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
            public static string SourceFileNotFound
            {
                get
                {
                    return global::Telemetry.ErrorMessages.SourceFileNotFound;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
            public static string InvalidPath
            {
                get
                {
                    return global::Telemetry.ErrorMessages.InvalidPath;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
            public static string AlObjectNotFound
            {
                get
                {
                    return global::Telemetry.ErrorMessages.AlObjectNotFound;
                }
            }

            /// <summary>
            /// The name here differs from the telemetry key it reads.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
            public static string MemberDeclarationNotFound
            {
                get
                {
                    return global::Telemetry.ErrorMessages.DeclarationNotLocated;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
            public static string GraphServiceUnavailable
            {
                get
                {
                    return global::Telemetry.ErrorMessages.ServiceUnavailable;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
            public static string GraphServiceLoading
            {
                get
                {
                    return global::Telemetry.ErrorMessages.GraphLoading;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
            public static string InvalidNodeId
            {
                get
                {
                    return global::Telemetry.ErrorMessages.InvalidNodeIds;
                }
            }

            /// <summary>
            /// The name here differs from the telemetry key it reads.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
            public static string NodeIdNotAddressable
            {
                get
                {
                    return global::Telemetry.ErrorMessages.NodeIdsWithoutPrismPath;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
            public static string ModuleNotFound
            {
                get
                {
                    return global::Telemetry.ErrorMessages.ModuleNotFound;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
            public static string MissingRequiredProperty
            {
                get
                {
                    return global::Telemetry.ErrorMessages.RequestPropertyMissing;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
            public static string WorkspaceReloading
            {
                get
                {
                    return global::Telemetry.ErrorMessages.WorkspaceReloading;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
            public static string InvalidRequest
            {
                get
                {
                    return global::Telemetry.ErrorMessages.InvalidRequest;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
            public static string FeatureNotLicensed
            {
                get
                {
                    return global::Telemetry.ErrorMessages.CapabilityNotLicensed;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
            public static string InvalidPattern
            {
                get
                {
                    return global::Telemetry.ErrorMessages.InvalidPatternExpression;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
            public static string SourceOutOfDate
            {
                get
                {
                    return global::Telemetry.ErrorMessages.FileChangedOnDisk;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
            public static string NoDeclarationAtPosition
            {
                get
                {
                    return global::Telemetry.ErrorMessages.NoDeclarationAtPosition;
                }
            }
        }

        /// <summary>
        /// Serialised by wire name through the validating converter. Renaming a
        /// JsonStringEnumMemberName breaks existing clients, and the integers are not the wire
        /// form.
        /// </summary>
        [global::System.Serializable]
        [global::System.ComponentModel.DescriptionAttribute("How a module dependency came to be: declared in the manifest, or implied by another manifest value.")]
        [global::System.Text.Json.Serialization.JsonConverter(typeof(global::Vallavan.Services.ModelContextProtocol.Data.ValidatingJsonStringEnumConverterFactory))]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
        public enum DependencyOrigin
        {
            /// <summary>
            /// 0 is kept as the reserved default, so an uninitialised field shows as Unknown and
            /// not as a real origin.
            /// </summary>
            [global::System.ComponentModel.DescriptionAttribute("Reserved value this server does not emit.")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("Unknown")]
            Unknown = 0,
            [global::System.ComponentModel.DescriptionAttribute("Listed in the manifest's dependencies array.")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("Declared")]
            Declared = 1,
            [global::System.ComponentModel.DescriptionAttribute("Implied by the manifest's application value; the dependency is the Application package or, when that package is not present, Base Application.")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("Application")]
            Application = 2,
            [global::System.ComponentModel.DescriptionAttribute("Implied by the manifest's platform value; the dependency is the System package.")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("Platform")]
            Platform = 3,
            [global::System.ComponentModel.DescriptionAttribute("Propagated from a dependency that declares propagateDependencies.")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("Propagated")]
            Propagated = 4
        }

        /// <summary>
        /// Can be applied many times to one class. Each use names one field of one union case by
        /// their wire names.
        /// </summary>
        [global::System.Serializable]
        [global::System.AttributeUsage(global::System.AttributeTargets.Class, AllowMultiple = true)]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
        public class DuPrismPathFieldAttribute : global::System.Attribute
        {
            internal string fieldWireName;

            internal string caseWireName;

            /// <summary>
            /// The constructor takes the case wire name first and then the field wire name, the
            /// reverse of the field order above.
            /// </summary>
            public DuPrismPathFieldAttribute(string caseWireName, string fieldWireName)
            {
                this.caseWireName = caseWireName;
                this.fieldWireName = fieldWireName;
            }
        }

        /// <summary>
        /// Wire names are the contract clients branch on. The integers only set sort and hash order
        /// inside the server, and reordering them changes how failures sort.
        /// </summary>
        [global::System.Serializable]
        [global::System.ComponentModel.DescriptionAttribute("Stable identifier for the failure condition.")]
        [global::System.Text.Json.Serialization.JsonConverter(typeof(global::Vallavan.Services.ModelContextProtocol.Data.ValidatingJsonStringEnumConverterFactory))]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
        public enum ErrorCode
        {
            /// <summary>
            /// 0 is the value of a default ErrorCode, so an unset code reads as unknown_error.
            /// </summary>
            [global::System.ComponentModel.DescriptionAttribute("An unspecified or unexpected server-side failure.")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("unknown_error")]
            UnknownError = 0,
            /// <summary>
            /// Values run from 0 to 16 with no gaps. Among failures with the same error text and
            /// details, a lower number sorts first, so source_file_not_found (1) comes before
            /// invalid_request (12).
            /// </summary>
            [global::System.ComponentModel.DescriptionAttribute("The referenced source file is not in the workspace.")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("source_file_not_found")]
            SourceFileNotFound = 1,
            [global::System.ComponentModel.DescriptionAttribute("The supplied Prism Path is malformed or unparseable.")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("invalid_path")]
            InvalidPath = 2,
            [global::System.ComponentModel.DescriptionAttribute("The path parsed but names no AL object the workspace declares.")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("al_object_not_found")]
            AlObjectNotFound = 3,
            [global::System.ComponentModel.DescriptionAttribute("The path parsed but names no declaration the object has.")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("declaration_not_found")]
            DeclarationNotFound = 4,
            [global::System.ComponentModel.DescriptionAttribute("The procedural code graph is not running in this host.")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("graph_service_unavailable")]
            GraphServiceUnavailable = 5,
            [global::System.ComponentModel.DescriptionAttribute("The procedural code graph is still being built.")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("graph_service_loading")]
            GraphServiceLoading = 6,
            [global::System.ComponentModel.DescriptionAttribute("One or more node IDs name no node in the current code graph.")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("invalid_node_id")]
            InvalidNodeId = 7,
            [global::System.ComponentModel.DescriptionAttribute("One or more node IDs declare nothing a Prism Path can name.")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("node_id_not_addressable")]
            NodeIdNotAddressable = 8,
            [global::System.ComponentModel.DescriptionAttribute("The supplied moduleId is not a workspace module.")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("module_not_found")]
            ModuleNotFound = 9,
            [global::System.ComponentModel.DescriptionAttribute("A property the input schema marks required was not sent.")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("missing_required_property")]
            MissingRequiredProperty = 10,
            [global::System.ComponentModel.DescriptionAttribute("The workspace symbol index is loading or failed to load.")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("workspace_reloading")]
            WorkspaceReloading = 11,
            [global::System.ComponentModel.DescriptionAttribute("The request did not satisfy the tool's contract.")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("invalid_request")]
            InvalidRequest = 12,
            [global::System.ComponentModel.DescriptionAttribute("The current licence does not enable the tool's feature.")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("feature_not_licensed")]
            FeatureNotLicensed = 13,
            [global::System.ComponentModel.DescriptionAttribute("The supplied pattern expression is not valid.")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("invalid_pattern")]
            InvalidPattern = 14,
            [global::System.ComponentModel.DescriptionAttribute("The file changed on disk after the workspace was indexed; reload_workspace restores it.")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("source_out_of_date")]
            SourceOutOfDate = 15,
            [global::System.ComponentModel.DescriptionAttribute("The file is indexed, but the position falls outside every declaration in it.")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("no_declaration_at_position")]
            NoDeclarationAtPosition = 16
        }

        /// <summary>
        /// No value is reserved here: Workspace is 0, so a default ModuleOrigin reads as Workspace.
        /// </summary>
        [global::System.Serializable]
        [global::System.ComponentModel.DescriptionAttribute("Where a module was discovered.")]
        [global::System.Text.Json.Serialization.JsonConverter(typeof(global::Vallavan.Services.ModelContextProtocol.Data.ValidatingJsonStringEnumConverterFactory))]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
        public enum ModuleOrigin
        {
            [global::System.ComponentModel.DescriptionAttribute("Module was discovered in the workspace itself (i.e. user/project source).")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("Workspace")]
            Workspace = 0,
            [global::System.ComponentModel.DescriptionAttribute("Module was discovered as a required package referenced from the workspace.")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("Package")]
            Package = 1,
            [global::System.ComponentModel.DescriptionAttribute("Module was discovered in the package cache (downloaded symbol package).")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("PackageCache")]
            PackageCache = 2
        }

        /// <summary>
        /// This only chooses how 'position' is read. With Relative and a file declaring several
        /// objects, the offset counts from the first one.
        /// </summary>
        [global::System.Serializable]
        [global::System.ComponentModel.DescriptionAttribute("How the 'position' value is interpreted. Use 'absolute' for an offset from the start of the file (e.g. an editor cursor offset). Use 'relative' for an offset from the start of an AL object declaration. NOTE: 'relative' resolves against the FIRST object declared in the file; use 'absolute' for files that declare more than one object.")]
        [global::System.Text.Json.Serialization.JsonConverter(typeof(global::Vallavan.Services.ModelContextProtocol.Data.ValidatingJsonStringEnumConverterFactory))]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
        public enum PositionKind
        {
            /// <summary>
            /// Absolute is 0, so an unset PositionKind reads positions from the start of the file.
            /// </summary>
            [global::System.ComponentModel.DescriptionAttribute("Position is an absolute 0-based character offset from the start of the file. Use this for positions obtained from an editor cursor or any whole-file scan.")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("absolute")]
            Absolute = 0,
            [global::System.ComponentModel.DescriptionAttribute("Position is a 0-based character offset relative to the start of the AL object declaration. The offset is added to the start position of the FIRST object in the file, so this mode is only safe for files that declare a single AL object.")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("relative")]
            Relative = 1
        }

        /// <summary>
        /// Turtle is value 0, so an unset format defaults to Turtle.
        /// </summary>
        [global::System.Serializable]
        [global::System.ComponentModel.DescriptionAttribute("Output serialization format for an RDF subgraph. 'turtle' (default) returns RDF triples as a Turtle string; 'json-ld' returns the same triple set as a JSON-LD document.")]
        [global::System.Text.Json.Serialization.JsonConverter(typeof(global::Vallavan.Services.ModelContextProtocol.Data.ValidatingJsonStringEnumConverterFactory))]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
        public enum RdfFormat
        {
            [global::System.ComponentModel.DescriptionAttribute("RDF triples in Turtle syntax. Smallest sparse-output size; native to RDF tooling.")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("turtle")]
            Turtle = 0,
            /// <summary>
            /// The wire name contains a hyphen, json-ld, unlike the member name.
            /// </summary>
            [global::System.ComponentModel.DescriptionAttribute("Same triple set as JSON-LD: a subject-grouped JSON document with an `@context` mapping the al/aln/tool prefixes. Pipeable through any JSON tool; round-trips to the same RDF as the Turtle form.")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("json-ld")]
            JsonLd = 1
        }

        /// <summary>
        /// Only Active lets dependent tools run. ReadinessStatusModule never returns Unknown.
        /// </summary>
        [global::System.Serializable]
        [global::System.ComponentModel.DescriptionAttribute("Readiness of a workspace capability. Tools that need the capability run only when it is 'active'; every other value says why they do not.")]
        [global::System.Text.Json.Serialization.JsonConverter(typeof(global::Vallavan.Services.ModelContextProtocol.Data.ValidatingJsonStringEnumConverterFactory))]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
        public enum ReadinessStatus
        {
            /// <summary>
            /// Unknown is 0, so an unset ReadinessStatus reads as unknown.
            /// </summary>
            [global::System.ComponentModel.DescriptionAttribute("Reserved value this server does not emit.")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("unknown")]
            Unknown = 0,
            /// <summary>
            /// Active is also what both mappings return for any case or tag they do not single out.
            /// </summary>
            [global::System.ComponentModel.DescriptionAttribute("Built and ready. Tools that need the capability run.")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("active")]
            Active = 1,
            [global::System.ComponentModel.DescriptionAttribute("Being built. Poll the status resource and retry once it reports 'active'.")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("loading")]
            Loading = 2,
            [global::System.ComponentModel.DescriptionAttribute("Not started in this host, and nothing the server does will start it. Only the code graph reports this.")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("not_started")]
            NotStarted = 3,
            [global::System.ComponentModel.DescriptionAttribute("The build failed. The status resource's 'error' carries the detail; reload_workspace retries the build.")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("failed")]
            Failed = 4
        }

        /// <summary>
        /// ReloadStateModule never produces Unknown. Running also covers the two starting states of
        /// a reload.
        /// </summary>
        [global::System.Serializable]
        [global::System.ComponentModel.DescriptionAttribute("Where a reload_workspace reload stands.")]
        [global::System.Text.Json.Serialization.JsonConverter(typeof(global::Vallavan.Services.ModelContextProtocol.Data.ValidatingJsonStringEnumConverterFactory))]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
        public enum ReloadState
        {
            /// <summary>
            /// Unknown is 0, so an unset ReloadState reads as unknown.
            /// </summary>
            [global::System.ComponentModel.DescriptionAttribute("Reserved value this server does not emit.")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("unknown")]
            Unknown = 0,
            [global::System.ComponentModel.DescriptionAttribute("Still running.")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("running")]
            Running = 1,
            [global::System.ComponentModel.DescriptionAttribute("The new symbol index is installed.")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("completed")]
            Completed = 2,
            [global::System.ComponentModel.DescriptionAttribute("The reload failed. reload_workspace answers it as a failure.")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("failed")]
            Failed = 3
        }

        /// <summary>
        /// Tells a client whether bodies and body-text filters are meaningful for a module. Of
        /// these values the server reports AlSource, SymbolsUnavailable and Unknown.
        /// </summary>
        [global::System.Serializable]
        [global::System.ComponentModel.DescriptionAttribute("Whether the source text behind a module or object is real AL code or symbol metadata extracted from a package.")]
        [global::System.Text.Json.Serialization.JsonConverter(typeof(global::Vallavan.Services.ModelContextProtocol.Data.ValidatingJsonStringEnumConverterFactory))]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
        public enum SourceProvenance
        {
            /// <summary>
            /// Unknown is 0, so an unset provenance reads as Unknown and not as either kind of
            /// source.
            /// </summary>
            [global::System.ComponentModel.DescriptionAttribute("Provenance could not be determined — the workspace index recorded no compilation-unit usage for the module (e.g. it contains no compilation units at all). Treat the source text as unverified rather than assuming either AL or symbol metadata.")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("Unknown")]
            Unknown = 0,
            [global::System.ComponentModel.DescriptionAttribute("Real AL source code. Procedure and trigger bodies are present, so source text and body-text filters behave as expected.")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("AlSource")]
            AlSource = 1,
            [global::System.ComponentModel.DescriptionAttribute("Reserved value this server does not emit. Source availability is decided by what a package physically contains, not by the resourceExposurePolicy or showMyCode a module declares, so no module is reported as withholding source it carries.")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("SymbolsByPolicy")]
            SymbolsByPolicy = 2,
            [global::System.ComponentModel.DescriptionAttribute("Symbol metadata, because the package contains no AL source files. This covers a symbols-only package (e.g. one downloaded from a Business Central server) and one whose publisher's resource exposure policy made the server strip the source before packaging. Source text is a symbol-metadata JSON fragment listing declarations and signatures: procedure bodies are absent, so an empty body means 'unavailable here', not 'does nothing', and body-text filters cannot match.")]
            [global::System.Text.Json.Serialization.JsonStringEnumMemberName("SymbolsUnavailable")]
            SymbolsUnavailable = 3
        }
    }
}
