/*
 * Represents the outcome of probing a task as one of three cases: Ok with a TResult, Timeout with
 * a TimeSpan, or Exception with a System.Exception. Every constructor is internal, so callers
 * build values only through NewOk, NewTimeout and NewException, and read them with the Is*
 * properties, Tag or a type test on the nested case classes. Equality and hashing first separate
 * values by case and then compare or hash the single payload. As a result, two probes are equal
 * only when they are the same case with equal contents.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis.Tasks;

[Serializable]
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
[RequireQualifiedAccess]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class TaskProbe<TResult> : IEquatable<TaskProbe<TResult>>, IStructuralEquatable
{
    /// <summary>
    /// The internal constructor makes the three nested case classes the only subclasses.
    /// DynamicDependency keeps fields, properties and nested types from being trimmed, because the
    /// %A printing below reads them reflectively.
    /// </summary>
    [DynamicDependency(
        DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
        DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes |
        DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
        typeof(TaskProbe<>))]
    internal TaskProbe() { }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static TaskProbe<TResult> NewOk(TResult item) => new Ok(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsOk => this is Ok;

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static TaskProbe<TResult> NewTimeout(TimeSpan item) => new Timeout(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTimeout => this is Timeout;

    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static TaskProbe<TResult> NewException(System.Exception item) => new Exception(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsException => this is Exception;

    /// <summary>
    /// Numbers match the UnionCase indices: 2 for Exception, 1 for Timeout and 0 for anything else,
    /// so Ok is the fall-through case.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag
        => this is Exception ? 2
            : this is Timeout ? 1
            : 0;

    internal object __DebugDisplay()
        => ExtraTopLevelOperators.PrintFormatToString(
                new PrintfFormat<FSharpFunc<TaskProbe<TResult>, string>, Unit, string, string, string>("%+0.8A"))
            .Invoke(this);

    public override string ToString()
        => ExtraTopLevelOperators.PrintFormatToString(
                new PrintfFormat<FSharpFunc<TaskProbe<TResult>, string>, Unit, string, string, TaskProbe<TResult>>("%+A"))
            .Invoke(this);

    /// <summary>
    /// Mixes the case into the payload hash on top of a fixed constant. The tag term (tag &lt;&lt;
    /// 6) + (tag &gt;&gt; 2) adds 0 for Ok, 64 for Timeout and 128 for Exception. For example, a
    /// Timeout whose TimeSpan hashes to 10 gives -1640531527 + 74 = -1640531453.
    /// </summary>
    private static int hashWithTag(int tag, int itemHash)
        => -1640531527 + (itemHash + ((tag << 6) + (tag >> 2)));

    /// <summary>
    /// Hashes the payload with the supplied comparer, so for the same comparer the result agrees
    /// with Equals(object, IEqualityComparer).
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
        => this switch
        {
            Timeout timeout => hashWithTag(1, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, timeout.item)),
            Exception exception => hashWithTag(2, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, exception.item)),
            _ => hashWithTag(0, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, ((Ok)this).item)),
        };

    public sealed override int GetHashCode()
        => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(TaskProbe<TResult> obj, IEqualityComparer comp)
    {
        // Checking Tag first makes the casts of obj to the matching case class below unable to
        // fail. A null argument is simply unequal.
        if (obj is null || Tag != obj.Tag)
        {
            return false;
        }

        return this switch
        {
            Timeout timeout => LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, timeout.item, ((Timeout)obj).item),
            Exception exception => LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, exception.item, ((Exception)obj).item),
            _ => LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, ((Ok)this).item, ((Ok)obj).item),
        };
    }

    public bool Equals(object obj, IEqualityComparer comp)
        => obj is TaskProbe<TResult> probe && Equals(probe, comp);

    public bool Equals(TaskProbe<TResult> obj)
    {
        if (obj is null || Tag != obj.Tag)
        {
            return false;
        }

        // Payloads are compared with F# equivalence-relation equality, under which NaN equals
        // itself. Exception payloads use their own Equals, which for System.Exception is reference
        // equality unless a derived type overrides it.
        return this switch
        {
            Timeout timeout => LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(timeout.item, ((Timeout)obj).item),
            Exception exception => LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(exception.item, ((Exception)obj).item),
            _ => LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(((Ok)this).item, ((Ok)obj).item),
        };
    }

    public sealed override bool Equals(object obj)
        => obj is TaskProbe<TResult> probe && Equals(probe);

    /// <summary>
    /// The payload sits in an internal readonly field that equality, hashing and Item all read.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Ok : TaskProbe<TResult>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly TResult item;

        [DynamicDependency(
            DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
            DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
            typeof(TaskProbe<>))]
        internal Ok(TResult item) => this.item = item;

        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public TResult Item => this.item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Timeout : TaskProbe<TResult>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly TimeSpan item;

        [DynamicDependency(
            DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
            DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
            typeof(TaskProbe<>))]
        internal Timeout(TimeSpan item) => this.item = item;

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public TimeSpan Item => this.item;
    }

    /// <summary>
    /// Because this class is named Exception, code inside TaskProbe must write System.Exception to
    /// mean the system type.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Exception : TaskProbe<TResult>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly System.Exception item;

        [DynamicDependency(
            DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
            DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
            typeof(TaskProbe<>))]
        internal Exception(System.Exception item) => this.item = item;

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public System.Exception Item => this.item;
    }
}
