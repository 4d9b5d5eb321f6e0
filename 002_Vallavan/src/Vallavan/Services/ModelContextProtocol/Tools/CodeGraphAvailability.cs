/*
 * Models the code graph's state as a four-case tagged union. Active and NotStarted are shared
 * singletons that carry no data. Loading carries a message and an optional progress percent, and
 * Failed carries an error text. Every instance stores its case number in _tag (0 Active, 1
 * Loading, 2 NotStarted, 3 Failed), and the Is* properties, equality, hashing and ordering all
 * switch on that number. Callers get values through Active, NotStarted, NewLoading and NewFailed,
 * because every constructor is internal. The nested view classes expose the case fields to the
 * debugger.
 */
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.ModelContextProtocol.Tools
{
    [Microsoft.FSharp.Core.RequireQualifiedAccess]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Serializable]
    public class CodeGraphAvailability : System.IEquatable<CodeGraphAvailability>, System.Collections.IStructuralEquatable, System.IComparable<CodeGraphAvailability>, System.IComparable, System.Collections.IStructuralComparable
    {
        /// <summary>
        /// The case number is fixed at construction, and every comparison, hash and Is* check reads
        /// it. It must match the object's class: 1 for Loading, 3 for Failed, and 0 or 2 only for
        /// plain base instances.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly int _tag;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly CodeGraphAvailability _unique_Active = new CodeGraphAvailability(0);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly CodeGraphAvailability _unique_NotStarted = new CodeGraphAvailability(2);

        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CodeGraphAvailability))]
        internal CodeGraphAvailability(int _tag)
        {
            this._tag = _tag;
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public static CodeGraphAvailability Active
        {
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            get { return _unique_Active; }
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsActive
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.Tag == 0; }
        }
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
        [System.Diagnostics.DebuggerNonUserCode]
        public static CodeGraphAvailability NewLoading(string _message, FSharpOption<double> _progressPercent) { return new CodeGraphAvailability.Loading(_message, _progressPercent); }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsLoading
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.Tag == 1; }
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public static CodeGraphAvailability NotStarted
        {
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
            [System.Diagnostics.DebuggerNonUserCode]
            get { return _unique_NotStarted; }
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsNotStarted
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.Tag == 2; }
        }
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 3)]
        [System.Diagnostics.DebuggerNonUserCode]
        public static CodeGraphAvailability NewFailed(string _error) { return new CodeGraphAvailability.Failed(_error); }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsFailed
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.Tag == 3; }
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public int Tag
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return _tag; }
        }

        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerNonUserCode]
        internal object __DebugDisplay() { return ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<CodeGraphAvailability, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<CodeGraphAvailability, string>, Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this); }
        /// <summary>
        /// "%+A" prints the case name followed by its fields, for example the message and progress
        /// of a Loading value.
        /// </summary>
        public override string ToString() { return ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<CodeGraphAvailability, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<CodeGraphAvailability, string>, Microsoft.FSharp.Core.Unit, string, string, CodeGraphAvailability>("%+A")).Invoke(this); }
        /// <summary>
        /// Passes LanguagePrimitives.GenericComparer to the comparer overload, and that comparer is
        /// what orders the progress options.
        /// </summary>
        public int CompareTo(CodeGraphAvailability obj) { return null == this ? (null == obj ? 0 : -1) : ((CodeGraphAvailability)this).CompareTo((object)obj, Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer); }
        /// <summary>
        /// A non-null argument of another type throws InvalidCastException here. A null argument
        /// reaches the comparer overload, which returns 1.
        /// </summary>
        public int CompareTo(object obj) { return ((CodeGraphAvailability)this).CompareTo((CodeGraphAvailability)obj); }
        /// <summary>
        /// Orders first by tag, so Active &lt; Loading &lt; NotStarted &lt; Failed whatever their
        /// fields hold. Within the same case, Loading compares the message ordinally and then the
        /// progress, Failed compares the error ordinally, and the data-less cases are equal.
        /// </summary>
        public int CompareTo(object obj, System.Collections.IComparer comp)
        {
            CodeGraphAvailability objTyped = (CodeGraphAvailability)obj;
            if (null == this) { return null == objTyped ? 0 : -1; }
            // A null argument sorts before any instance.
            if (null == objTyped) { return 1; }
            int num = this._tag;
            int num2 = objTyped._tag;
            if (num == num2)
            {
                switch (((CodeGraphAvailability)this).Tag)
                {
                    case 0:
                        {
                            return 0;
                        }
                    case 1:
                        {
                            CodeGraphAvailability.Loading loading = (CodeGraphAvailability.Loading)this;
                            CodeGraphAvailability.Loading loading2 = (CodeGraphAvailability.Loading)(object)objTyped;
                            int num3;
                            // Ordinal, culture-free comparison; for example "a" against "b" gives
                            // a negative result, and a null message sorts before any non-null one.
                            num3 = System.String.CompareOrdinal(loading._message, loading2._message);
                            if (num3 < 0) { return num3; }
                            else if (num3 > 0) { return num3; }
                            else { return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<double>>(comp, loading._progressPercent, loading2._progressPercent); }
                        }
                    case 2:
                        {
                            return 0;
                        }
                    case 3:
                        {
                            CodeGraphAvailability.Failed failed = (CodeGraphAvailability.Failed)this;
                            CodeGraphAvailability.Failed failed2 = (CodeGraphAvailability.Failed)(object)objTyped;
                            return System.String.CompareOrdinal(failed._error, failed2._error);
                        }
                    default:
                        {
                            return 0;
                        }
                }
            }
            else
            {
                // Values from different cases return the tag difference, so Active (0) against
                // Failed (3) gives -3; only the sign is meaningful to callers.
                return num - num2;
            }
        }
        /// <summary>
        /// The data-less cases hash to their tag, 0 or 2. Loading and Failed start from their tag
        /// and fold in each field by adding it to the running value shifted left by 6 plus shifted
        /// right by 2, plus the constant -1640531527. Values that Equals treats as the same thus
        /// hash the same.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            if (null == this) { return 0; } else { int num;
                switch (((CodeGraphAvailability)this).Tag)
                {
                    case 0:
                        {
                            return this._tag;
                        }
                    case 1:
                        {
                            CodeGraphAvailability.Loading loading = (CodeGraphAvailability.Loading)this;
                            // The seed is the tag 1; the progress hash is mixed in first and the
                            // message second, and changing that order changes every Loading hash.
                            num = 1;
                            num = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<double>>(comp, loading._progressPercent) + (((int)num << 6) + ((int)num >> 2)));
                            num = -1640531527 + ((loading._message == null ? 0 : (loading._message).GetHashCode()) + (((int)num << 6) + ((int)num >> 2)));
                            return num;
                        }
                    case 2:
                        {
                            return this._tag;
                        }
                    case 3:
                        {
                            CodeGraphAvailability.Failed failed = (CodeGraphAvailability.Failed)this;
                            num = 3;
                            // Worked case with a null error: num = 3, then -1640531527 + (0 +
                            // (3<<6) + (3>>2)) = -1640531527 + (0 + 192 + 0) = -1640531335.
                            num = -1640531527 + ((failed._error == null ? 0 : (failed._error).GetHashCode()) + (((int)num << 6) + ((int)num >> 2)));
                            return num;
                        }
                    default:
                        {
                            return this._tag;
                        }
                }
            }
        }
        /// <summary>
        /// Uses GenericEqualityComparer for hashing. Plain Equals uses the ER comparer, but the two
        /// agree on everything except NaN progress, whose hash is the same either way.
        /// </summary>
        public sealed override int GetHashCode() { return ((CodeGraphAvailability)this).GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer); }
        /// <summary>
        /// Different tags are never equal. Loading needs ordinal-equal messages (two nulls count as
        /// equal) and then progress equal under comp. Failed compares only its error, and Active or
        /// NotStarted match on tag alone.
        /// </summary>
        public bool Equals(CodeGraphAvailability obj, IEqualityComparer comp)
        {
            if (null == this) { return null == obj; }
            else if (null == obj) { return false; }
            else
            {
                int num = this._tag;
                int num2 = obj._tag;
                if (num == num2)
                {
                    switch (((CodeGraphAvailability)this).Tag)
                    {
                        case 0:
                            {
                                return true;
                            }
                        case 1:
                            {
                                CodeGraphAvailability.Loading loading = (CodeGraphAvailability.Loading)this;
                                CodeGraphAvailability.Loading loading2 = (CodeGraphAvailability.Loading)(object)obj;
                                // The message is checked first, so the progress comparison runs
                                // only when the messages already match.
                                if (System.String.Equals(loading._message, loading2._message)) { return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<double>>(comp, loading._progressPercent, loading2._progressPercent); } else { return false; }
                            }
                        case 2:
                            {
                                return true;
                            }
                        case 3:
                            {
                                CodeGraphAvailability.Failed failed = (CodeGraphAvailability.Failed)this;
                                CodeGraphAvailability.Failed failed2 = (CodeGraphAvailability.Failed)(object)obj;
                                return System.String.Equals(failed._error, failed2._error);
                            }
                        default:
                            {
                                return true;
                            }
                    }
                }
                else { return false; }
            }
        }
        /// <summary>
        /// Null or another type returns false instead of throwing.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            CodeGraphAvailability objTyped = obj as CodeGraphAvailability;
            if (null != objTyped) { return ((CodeGraphAvailability)this).Equals(objTyped, comp); }
            else return false;
        }
        /// <summary>
        /// The ER comparer treats NaN as equal to NaN, so a Loading value with NaN progress still
        /// equals itself; dictionaries and sets rely on that.
        /// </summary>
        public bool Equals(CodeGraphAvailability obj) { return ((CodeGraphAvailability)this).Equals(obj, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityERComparer); }
        /// <summary>
        /// Routes through the typed Equals, so object-based equality keeps the same NaN rule as the
        /// typed form.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            CodeGraphAvailability objTyped = obj as CodeGraphAvailability;
            if (null != objTyped) { return ((CodeGraphAvailability)this).Equals(objTyped); }
            else return false;
        }
        /// <summary>
        /// Loading is the tag-1 case. Its message and progress are readonly and set once in the
        /// constructor.
        /// </summary>
        [System.Serializable]
        [System.Diagnostics.DebuggerTypeProxy(typeof(CodeGraphAvailability.LoadingView))]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [System.Runtime.CompilerServices.SpecialName]
        public class Loading : CodeGraphAvailability
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly string _message;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly FSharpOption<double> _progressPercent;

            [System.Diagnostics.DebuggerNonUserCode]
            [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CodeGraphAvailability))]
            internal Loading(string _message, FSharpOption<double> _progressPercent) : base(1)
            {
                this._message = _message;
                this._progressPercent = _progressPercent;
            }

            /// <summary>
            /// The lowercase names mirror the union case's field names; the mapping (1, 0) marks
            /// case 1, field 0.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public string message
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get { return this._message; }
            }

            /// <summary>
            /// None reads as null here, so check for it before reading Value.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 1)]
            [System.Diagnostics.DebuggerNonUserCode]
            public FSharpOption<double> progressPercent
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get { return this._progressPercent; }
            }
        }


        /// <summary>
        /// Failed is the tag-3 case and holds only the error text.
        /// </summary>
        [System.Serializable]
        [System.Diagnostics.DebuggerTypeProxy(typeof(CodeGraphAvailability.FailedView))]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [System.Runtime.CompilerServices.SpecialName]
        public class Failed : CodeGraphAvailability
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly string _error;

            [System.Diagnostics.DebuggerNonUserCode]
            [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CodeGraphAvailability))]
            internal Failed(string _error) : base(3)
            {
                this._error = _error;
            }

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public string error
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get { return this._error; }
            }
        }

        /// <summary>
        /// DebuggerTypeProxy on Loading names this class, so the debugger shows message and
        /// progressPercent read from the wrapped case.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class LoadingView
        {

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal CodeGraphAvailability.Loading _obj;

            [System.Diagnostics.DebuggerNonUserCode]
            [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CodeGraphAvailability))]
            public LoadingView(CodeGraphAvailability.Loading obj) { this._obj = obj; }

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public string message
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get { return _obj._message; }
            }

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 1)]
            [System.Diagnostics.DebuggerNonUserCode]
            public FSharpOption<double> progressPercent
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get { return _obj._progressPercent; }
            }
        }

        /// <summary>
        /// The debugger proxy for Failed; it shows only the error read from the wrapped case.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class FailedView
        {

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal CodeGraphAvailability.Failed _obj;

            [System.Diagnostics.DebuggerNonUserCode]
            [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CodeGraphAvailability))]
            public FailedView(CodeGraphAvailability.Failed obj) { this._obj = obj; }

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public string error
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get { return _obj._error; }
            }
        }

    }
}
