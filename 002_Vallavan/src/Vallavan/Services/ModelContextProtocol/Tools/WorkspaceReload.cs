/*
 * Two related types are defined here. ReloadRefusal is a closed two-case value: a single shared
 * Unsupported instance, or an InitialLoadRunning case carrying an optional percentage. Its
 * equality, hashing and ordering look first at which case a value is, then at the percentage.
 * WorkspaceReload tracks one reload request through a fixed id, a task that resolves to either a
 * ReloadSummary or an error string, and a current state. That state is read and written through
 * Volatile, so it can be polled from other threads while the reload runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
namespace Vallavan.Services.ModelContextProtocol.Tools
{
    /// <summary>
    /// Abstract base whose only subclasses are the nested _Unsupported and InitialLoadRunning. Each
    /// case is identified by runtime type checks, and Tag maps those cases to 0 and 1.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.RequireQualifiedAccessAttribute]
    [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
    public abstract class ReloadRefusal : global::System.IEquatable<ReloadRefusal>, global::System.Collections.IStructuralEquatable, global::System.IComparable<ReloadRefusal>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly ReloadRefusal _unique_Unsupported = new _Unsupported();
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ReloadRefusal))]
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ReloadRefusal() { }
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static ReloadRefusal Unsupported
        {
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                // Returns the cached instance without allocating, so reference equality also holds
                // between Unsupported values taken from here.
                return _unique_Unsupported;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsUnsupported
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                // Tests the runtime type, not reference identity, so any _Unsupported instance
                // answers true.
                return this is ReloadRefusal._Unsupported;
            }
        }
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public static ReloadRefusal NewInitialLoadRunning(FSharpOption<double> _percent)
        {
            // Allocates a new case on each call. Two calls with the same percent produce values
            // that are Equals but are different references.
            return new InitialLoadRunning(_percent);
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsInitialLoadRunning
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this is ReloadRefusal.InitialLoadRunning;
            }
        }
        /// <summary>
        /// Discriminator for 'ReloadRefusal' to support usage from other .NET languages
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public int Tag
        {
            // Tag comes from the runtime type alone: 1 for InitialLoadRunning, otherwise 0.
            // _Unsupported is the only other subclass, so Unsupported always reports 0.
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                int num;
                if (this is ReloadRefusal.InitialLoadRunning)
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
            // Gives the debugger a structured rendering through F# %A formatting, with the value's
            // case and fields spelled out.
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ReloadRefusal, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<ReloadRefusal, string>, Unit, string, string, string>("%+0.8A"))
                                                                        .Invoke(this);
        }
        public override string ToString()
        {
            // Prints the value in F# structured form, showing the case name and, for
            // InitialLoadRunning, its percent option.
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ReloadRefusal, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<ReloadRefusal, string>, Unit, string, string, ReloadRefusal>("%+A"))
                                                                        .Invoke(this);
        }
        /// <summary>
        /// Orders by tag first, then by percent when both are InitialLoadRunning. A null argument
        /// sorts below any value, giving 1.
        /// </summary>
        public int CompareTo(ReloadRefusal obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int num;
                    ReloadRefusal reloadRefusal = this;
                    int num2;
                    // Tags are recomputed inline for both sides, with the same 0/1 mapping as the
                    // Tag property.
                    if (reloadRefusal is InitialLoadRunning)
                    {
                        num2 = 1;
                    }
                    else
                    {
                        num2 = 0;
                    }
                    num = num2;
                    int num3;
                    ReloadRefusal reloadRefusal2 = obj;
                    int num4;
                    if (reloadRefusal2 is InitialLoadRunning)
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
                        if (this is InitialLoadRunning)
                        {
                            InitialLoadRunning initialLoadRunning = (InitialLoadRunning)this;
                            InitialLoadRunning initialLoadRunning2 = (InitialLoadRunning)obj;
                            // Compares the two options with F# generic comparison: None sorts
                            // before any Some, and two Some values are ordered by their number.
                            return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, initialLoadRunning._percent, initialLoadRunning2._percent);
                        }
                        return 0;
                    }
                    // Tags are only 0 or 1, so the difference is -1 or 1. For example, Unsupported
                    // against InitialLoadRunning gives 0 - 1 = -1, so every Unsupported sorts
                    // before every InitialLoadRunning.
                    return num - num3;
                }
                return 1;
            }
            if (obj != null)
            {
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// The cast throws InvalidCastException when obj is not a ReloadRefusal. A null obj passes
        /// through the cast as null and compares as 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((ReloadRefusal)obj);
        }
        /// <summary>
        /// Same ordering as the typed CompareTo, but the percent payloads are compared with the
        /// caller's comparer instead of the default generic one.
        /// </summary>
        public int CompareTo(object obj, global::System.Collections.IComparer comp)
        {
            ReloadRefusal reloadRefusal = (ReloadRefusal)obj;
            if (this != null)
            {
                if (reloadRefusal != null)
                {
                    int num;
                    ReloadRefusal reloadRefusal2 = this;
                    int num2;
                    if (reloadRefusal2 is InitialLoadRunning)
                    {
                        num2 = 1;
                    }
                    else
                    {
                        num2 = 0;
                    }
                    num = num2;
                    int num3;
                    ReloadRefusal reloadRefusal3 = reloadRefusal;
                    int num4;
                    if (reloadRefusal3 is InitialLoadRunning)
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
                        if (this is InitialLoadRunning)
                        {
                            InitialLoadRunning initialLoadRunning = (InitialLoadRunning)this;
                            InitialLoadRunning initialLoadRunning2 = (InitialLoadRunning)reloadRefusal;
                            // The supplied comparer decides how the two percent options rank
                            // against each other.
                            return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, initialLoadRunning._percent, initialLoadRunning2._percent);
                        }
                        return 0;
                    }
                    return num - num3;
                }
                return 1;
            }
            if ((ReloadRefusal)obj != null)
            {
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// For InitialLoadRunning the hash mixes the percent hash into a seed. With num = 1 the
        /// shift term is (1 &lt;&lt; 6) + (1 &gt;&gt; 2) = 64 + 0 = 64, so the result is
        /// -1640531527 + (hash(percent) + 64).
        /// </summary>
        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                int num = 0;
                if (this is InitialLoadRunning)
                {
                    InitialLoadRunning initialLoadRunning = (InitialLoadRunning)this;
                    num = 1;
                    num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, initialLoadRunning._percent) + ((num << 6) + (num >> 2)));
                    // Returns early, so the tag computation below only runs for Unsupported and
                    // yields 0 there. Every Unsupported value therefore hashes to 0.
                    return num;
                }
                ReloadRefusal reloadRefusal = this;
                int num2;
                if (reloadRefusal is InitialLoadRunning)
                {
                    num2 = 1;
                }
                else
                {
                    num2 = 0;
                }
                return num2;
            }
            return 0;
        }
        public sealed override int GetHashCode()
        {
            // Uses the F# generic equality comparer so that hashing agrees with the structural
            // Equals below. Equal values then land in the same hash bucket.
            return GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// Values are equal only when both the tag and, for InitialLoadRunning, the percent match.
        /// A null argument gives false, and different cases give false without looking at any
        /// payload.
        /// </summary>
        public bool Equals(ReloadRefusal obj, global::System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int num;
                    ReloadRefusal reloadRefusal = this;
                    int num2;
                    if (reloadRefusal is InitialLoadRunning)
                    {
                        num2 = 1;
                    }
                    else
                    {
                        num2 = 0;
                    }
                    num = num2;
                    int num3;
                    ReloadRefusal reloadRefusal2 = obj;
                    int num4;
                    if (reloadRefusal2 is InitialLoadRunning)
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
                        if (this is InitialLoadRunning)
                        {
                            InitialLoadRunning initialLoadRunning = (InitialLoadRunning)this;
                            InitialLoadRunning initialLoadRunning2 = (InitialLoadRunning)obj;
                            // Percent equality is decided by the supplied comparer, which lets
                            // callers choose how the optional doubles are matched.
                            return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, initialLoadRunning._percent, initialLoadRunning2._percent);
                        }
                        return true;
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }
        /// <summary>
        /// Any obj that is null or not a ReloadRefusal is unequal. Only real ReloadRefusal values
        /// reach the structural check.
        /// </summary>
        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
        {
            ReloadRefusal reloadRefusal = obj as ReloadRefusal;
            if (reloadRefusal != null)
            {
                return Equals(reloadRefusal, comp);
            }
            return false;
        }
        /// <summary>
        /// Follows the same case-then-payload rule as the comparer overload, with fixed F# equality
        /// semantics for the payload.
        /// </summary>
        public bool Equals(ReloadRefusal obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int num;
                    ReloadRefusal reloadRefusal = this;
                    int num2;
                    if (reloadRefusal is InitialLoadRunning)
                    {
                        num2 = 1;
                    }
                    else
                    {
                        num2 = 0;
                    }
                    num = num2;
                    int num3;
                    ReloadRefusal reloadRefusal2 = obj;
                    int num4;
                    if (reloadRefusal2 is InitialLoadRunning)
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
                        if (this is InitialLoadRunning)
                        {
                            InitialLoadRunning initialLoadRunning = (InitialLoadRunning)this;
                            InitialLoadRunning initialLoadRunning2 = (InitialLoadRunning)obj;
                            // Uses F# equivalence-relation equality, so NaN counts as equal to
                            // NaN. Two InitialLoadRunning(Some nan) values are therefore Equals,
                            // which keeps Equals reflexive for hashed collections.
                            return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(initialLoadRunning._percent, initialLoadRunning2._percent);
                        }
                        return true;
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }
        public sealed override bool Equals(object obj)
        {
            // An as-cast filters out nulls and other types before the typed Equals runs.
            ReloadRefusal reloadRefusal = obj as ReloadRefusal;
            if (reloadRefusal != null)
            {
                return Equals(reloadRefusal);
            }
            return false;
        }
        [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [global::System.Diagnostics.DebuggerTypeProxy(typeof(ReloadRefusal.UnsupportedDebugView))]
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        internal class _Unsupported : ReloadRefusal
        {
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ReloadRefusal))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal _Unsupported()
            {
            }
        }
        [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [global::System.Diagnostics.DebuggerTypeProxy(typeof(ReloadRefusal.InitialLoadRunningDebugView))]
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        public class InitialLoadRunning : ReloadRefusal
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly FSharpOption<double> _percent;
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ReloadRefusal))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal InitialLoadRunning(FSharpOption<double> _percent)
            {
                this._percent = _percent;
            }
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public FSharpOption<double> percent
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return _percent;
                }
            }
        }
        [global::System.Runtime.CompilerServices.SpecialName]
        internal class UnsupportedDebugView
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal _Unsupported _obj;
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ReloadRefusal))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public UnsupportedDebugView(_Unsupported obj)
            {
                _obj = obj;
            }
        }
        [global::System.Runtime.CompilerServices.SpecialName]
        internal class InitialLoadRunningDebugView
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal InitialLoadRunning _obj;
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ReloadRefusal))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public InitialLoadRunningDebugView(InitialLoadRunning obj)
            {
                _obj = obj;
            }
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public FSharpOption<double> percent
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    // Reads the wrapped case's field directly, so the debugger shows the same
                    // option the public percent property returns.
                    return _obj._percent;
                }
            }
        }
    }
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
    [global::Microsoft.FSharp.Core.SealedAttribute()]
    public sealed class WorkspaceReload
    {
        /// <summary>
        /// Set once in the constructor and never reassigned in this class.
        /// </summary>
        internal int id;
        /// <summary>
        /// Holds either Ok with a ReloadSummary or Error with a message string. Internal access
        /// lets code in the assembly complete it while callers only see the task.
        /// </summary>
        internal TaskCompletionSource<FSharpResult<ReloadSummary, string>> completion;
        /// <summary>
        /// Accessed only through Volatile.Read and Volatile.Write in this class. A thread polling
        /// State therefore sees writes made by SetState on another thread.
        /// </summary>
        internal WorkspaceReloadState state;
        /// <summary>A new reload starts Queued; its outcome is set once, when it ends.</summary>
        internal WorkspaceReload(int id)
        {
            this.id = id;
            // RunContinuationsAsynchronously makes code awaiting Completion resume on the thread
            // pool rather than inline on the thread that completes the source. Without it, that
            // thread would wait for awaiters to finish before continuing.
            completion = new TaskCompletionSource<FSharpResult<ReloadSummary, string>>(TaskCreationOptions.RunContinuationsAsynchronously);
            // Queued is written with a plain store here. The object is not yet shared with other
            // threads during construction, so no barrier is needed.
            state = WorkspaceReloadState.Queued;
        }
        public int Id => id;
        /// <summary>
        /// Every call returns the same task. Awaiting it yields the final Ok summary or Error
        /// message, and it stays pending until the source is completed.
        /// </summary>
        public Task<FSharpResult<ReloadSummary, string>> Completion => completion.Task;
        public WorkspaceReloadState State
        {
            get
            {
                // Acquire read paired with the release write in SetState. Anything written before
                // SetState is visible to a reader that observes the new state.
                return Volatile.Read(ref state);
            }
        }
        internal void SetState(WorkspaceReloadState value)
        {
            // Stores the value with release semantics and no transition check, so any state may
            // follow any other. When two threads call this concurrently, the later write wins.
            Volatile.Write(ref state, value);
        }
    }
}
