/*
 * Lists the six ways a prism path can fail validation, as data-free cases of a closed class
 * hierarchy with each case held as one static instance. Callers tell cases apart by the Is
 * properties, by Tag against the Tags constants, or by Equals, which like GetHashCode looks only
 * at the tag. ToString maps each tag to a fixed string, and the DebuggerDisplay attribute calls
 * that same method, so debugger text matches error text.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax.PrismPath;

/// <summary>
/// Why a prism path is invalid (PrismPathModule.validateGlobal/validateLocal). ToString gives the
/// case name, which the MCP tools join into their error messages.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{ToString(),nq}")]
public abstract class PrismPathValidationError : IEquatable<PrismPathValidationError>, IStructuralEquatable
{
    /// <summary>
    /// Each constant must equal the number the matching nested class passes to the base
    /// constructor, the number its Is property tests, and the key of its string in the ToString
    /// switch.
    /// </summary>
    public static class Tags
    {
        public const int AtLeastOneStepRequired = 0;
        public const int IllegalInitialStepKind = 1;
        public const int InitialStepMustHaveNameValue = 2;
        public const int IllegalLocalStepKind = 3;
        public const int OverloadStepMustHaveIndexValue = 4;
        public const int StepMustHaveNameValue = 5;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Built once at type initialisation. Every public case property returns one of these, so
    /// repeated failures of the same kind share one object.
    /// </summary>
    internal static readonly PrismPathValidationError _unique_AtLeastOneStepRequired = new _AtLeastOneStepRequired();
    internal static readonly PrismPathValidationError _unique_IllegalInitialStepKind = new _IllegalInitialStepKind();
    internal static readonly PrismPathValidationError _unique_InitialStepMustHaveNameValue = new _InitialStepMustHaveNameValue();
    internal static readonly PrismPathValidationError _unique_IllegalLocalStepKind = new _IllegalLocalStepKind();
    internal static readonly PrismPathValidationError _unique_OverloadStepMustHaveIndexValue = new _OverloadStepMustHaveIndexValue();
    internal static readonly PrismPathValidationError _unique_StepMustHaveNameValue = new _StepMustHaveNameValue();

    /// <summary>
    /// Internal, so no new cases can be derived outside the assembly. Inside it, passing a tag
    /// outside 0 to 5 here would make ToString throw later.
    /// </summary>
    internal PrismPathValidationError(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    /// <summary>The path has no steps.</summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static PrismPathValidationError AtLeastOneStepRequired => _unique_AtLeastOneStepRequired;

    /// <summary>
    /// True only for the instance with tag 0. Each Is property below follows the same test with its
    /// own number from Tags.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsAtLeastOneStepRequired => _tag == 0;

    /// <summary>The first step is neither an object kind nor DataType.</summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static PrismPathValidationError IllegalInitialStepKind => _unique_IllegalInitialStepKind;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsIllegalInitialStepKind => _tag == 1;

    /// <summary>The first step carries an index instead of a name.</summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static PrismPathValidationError InitialStepMustHaveNameValue => _unique_InitialStepMustHaveNameValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsInitialStepMustHaveNameValue => _tag == 2;

    /// <summary>A step after the first names an object kind or DataType.</summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static PrismPathValidationError IllegalLocalStepKind => _unique_IllegalLocalStepKind;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsIllegalLocalStepKind => _tag == 3;

    /// <summary>An Overload step carries a name instead of an index.</summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static PrismPathValidationError OverloadStepMustHaveIndexValue => _unique_OverloadStepMustHaveIndexValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsOverloadStepMustHaveIndexValue => _tag == 4;

    /// <summary>A step other than Overload carries an index instead of a name.</summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
    public static PrismPathValidationError StepMustHaveNameValue => _unique_StepMustHaveNameValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsStepMustHaveNameValue => _tag == 5;

    [Serializable]
    internal sealed class _AtLeastOneStepRequired : PrismPathValidationError
    {
        internal _AtLeastOneStepRequired() : base(0) { }
    }

    [Serializable]
    internal sealed class _IllegalInitialStepKind : PrismPathValidationError
    {
        internal _IllegalInitialStepKind() : base(1) { }
    }

    [Serializable]
    internal sealed class _InitialStepMustHaveNameValue : PrismPathValidationError
    {
        internal _InitialStepMustHaveNameValue() : base(2) { }
    }

    [Serializable]
    internal sealed class _IllegalLocalStepKind : PrismPathValidationError
    {
        internal _IllegalLocalStepKind() : base(3) { }
    }

    [Serializable]
    internal sealed class _OverloadStepMustHaveIndexValue : PrismPathValidationError
    {
        internal _OverloadStepMustHaveIndexValue() : base(4) { }
    }

    [Serializable]
    internal sealed class _StepMustHaveNameValue : PrismPathValidationError
    {
        internal _StepMustHaveNameValue() : base(5) { }
    }

    /// <summary>
    /// The comparer is ignored because no case carries data, and a null argument is unequal.
    /// </summary>
    public bool Equals(PrismPathValidationError obj, IEqualityComparer comp) => obj is not null && _tag == obj._tag;

    /// <summary>
    /// Same tag test as the comparer overload, written out directly rather than delegating.
    /// </summary>
    public bool Equals(PrismPathValidationError obj) => obj is not null && _tag == obj._tag;

    public bool Equals(object obj, IEqualityComparer comp) => obj is PrismPathValidationError o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is PrismPathValidationError o && Equals(o);

    /// <summary>
    /// The hash is the tag, 0 through 5, so equal errors always hash alike.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) => _tag;

    public sealed override int GetHashCode() => _tag;

    /// <summary>
    /// Each arm must stay in step with the Tags numbers. The default arm throws
    /// InvalidOperationException and runs only for a tag outside 0 to 5, which none of the nested
    /// cases passes.
    /// </summary>
    public override string ToString() => _tag switch
    {
        0 => "AtLeastOneStepRequired",
        1 => "IllegalInitialStepKind",
        2 => "InitialStepMustHaveNameValue",
        3 => "IllegalLocalStepKind",
        4 => "OverloadStepMustHaveIndexValue",
        5 => "StepMustHaveNameValue",
        _ => throw new InvalidOperationException(),
    };
}
