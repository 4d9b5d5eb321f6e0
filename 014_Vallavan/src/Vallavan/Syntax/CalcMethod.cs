/*
 * Lists the seven ways a CalcFormula can compute its value, Average through Sum, each as one
 * shared instance behind a static property. The tag stored in every instance selects the case for
 * Tag, the Is* tests, equality and hashing. The Tags constants, the numbers the nested classes
 * pass to the base constructor and the Is* comparisons must stay the same. CalcFormula.Table reads
 * IsCount and IsExist to decide whether the formula's field path ends with a field name.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The method of a CalcFormula.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class CalcMethod : IEquatable<CalcMethod>, IStructuralEquatable
{
    /// <summary>
    /// Case numbers in declaration order, from Average at 0 to Sum at 6; adding or reordering a
    /// case means renumbering the nested classes and the Is* checks to match.
    /// </summary>
    public static class Tags
    {
        public const int Average = 0;
        public const int Count = 1;
        public const int Exist = 2;
        public const int Lookup = 3;
        public const int Max = 4;
        public const int Min = 5;
        public const int Sum = 6;
    }

    /// <summary>
    /// Read through Tag and the Is* properties; hidden from the debugger because those already show
    /// it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Created once during type initialisation, so each static property returns the same object
    /// every time.
    /// </summary>
    internal static readonly CalcMethod _unique_Average = new _Average();
    internal static readonly CalcMethod _unique_Count = new _Count();
    internal static readonly CalcMethod _unique_Exist = new _Exist();
    internal static readonly CalcMethod _unique_Lookup = new _Lookup();
    internal static readonly CalcMethod _unique_Max = new _Max();
    internal static readonly CalcMethod _unique_Min = new _Min();
    internal static readonly CalcMethod _unique_Sum = new _Sum();

    /// <summary>
    /// Internal, so no code outside this assembly can add cases.
    /// </summary>
    internal CalcMethod(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static CalcMethod Average => _unique_Average;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsAverage => _tag == 0;

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static CalcMethod Count => _unique_Count;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsCount => _tag == 1;

    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static CalcMethod Exist => _unique_Exist;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsExist => _tag == 2;

    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static CalcMethod Lookup => _unique_Lookup;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsLookup => _tag == 3;

    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static CalcMethod Max => _unique_Max;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsMax => _tag == 4;

    [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
    public static CalcMethod Min => _unique_Min;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsMin => _tag == 5;

    [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
    public static CalcMethod Sum => _unique_Sum;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsSum => _tag == 6;

    [Serializable]
    internal sealed class _Average : CalcMethod
    {
        internal _Average() : base(0) { }
    }

    [Serializable]
    internal sealed class _Count : CalcMethod
    {
        internal _Count() : base(1) { }
    }

    [Serializable]
    internal sealed class _Exist : CalcMethod
    {
        internal _Exist() : base(2) { }
    }

    [Serializable]
    internal sealed class _Lookup : CalcMethod
    {
        internal _Lookup() : base(3) { }
    }

    [Serializable]
    internal sealed class _Max : CalcMethod
    {
        internal _Max() : base(4) { }
    }

    [Serializable]
    internal sealed class _Min : CalcMethod
    {
        internal _Min() : base(5) { }
    }

    [Serializable]
    internal sealed class _Sum : CalcMethod
    {
        internal _Sum() : base(6) { }
    }

    /// <summary>
    /// Equal exactly when the tags match; comp is unused because the cases carry no data, and null
    /// gives false.
    /// </summary>
    public bool Equals(CalcMethod obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        if (_tag != obj._tag) return false;
        return true;
    }

    public bool Equals(CalcMethod obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is CalcMethod o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is CalcMethod o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Returns the tag, from 0 for Average to 6 for Sum, which matches tag-only equality.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        return _tag;
    }

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<CalcMethod, string>>(new PrintfFormat<FSharpFunc<CalcMethod, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// The text comes from FSharp.Core's %A-style structured formatting rather than from a
    /// hand-written table of names.
    /// </summary>
    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<CalcMethod, string>>(new PrintfFormat<FSharpFunc<CalcMethod, string>, Unit, string, string, CalcMethod>("%+A")).Invoke(this);
    }
}
