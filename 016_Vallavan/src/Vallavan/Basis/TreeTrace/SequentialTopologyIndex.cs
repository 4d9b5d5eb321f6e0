/*
 * A single-case F# struct union, At, that wraps one int index. Equality, hashing and ordering all
 * use that int alone, so two values built from the same number are interchangeable.
 * default(SequentialTopologyIndex) holds 0.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Vallavan.Basis.TreeTrace;

[global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
[global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
[global::System.Serializable]
[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
public readonly struct SequentialTopologyIndex : IEquatable<SequentialTopologyIndex>, IStructuralEquatable, IComparable<SequentialTopologyIndex>, IComparable, IStructuralComparable
{
    /// <summary>
    /// The wrapped index, returned by both Item and Value.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int item;

    private SequentialTopologyIndex(int item)
    {
        this.item = item;
    }

    /// <summary>
    /// Apart from default, the only way to build a value; any int is accepted, negatives included.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static SequentialTopologyIndex NewAt(int item) =>
        new SequentialTopologyIndex(item);

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Item =>
        item;

    /// <summary>
    /// Always 0, because the union has a single case.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public int Tag =>
        0;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal object __DebugDisplay() =>
        PrintFormatToString<FSharpFunc<SequentialTopologyIndex, string>>(new PrintfFormat<FSharpFunc<SequentialTopologyIndex, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);

    public override string ToString() =>
        PrintFormatToString<FSharpFunc<SequentialTopologyIndex, string>>(new PrintfFormat<FSharpFunc<SequentialTopologyIndex, string>, Unit, string, string, SequentialTopologyIndex>("%+A")).Invoke(this);

    /// <summary>
    /// Takes the sign from two comparisons instead of subtracting, so the result is always -1, 0 or
    /// 1 and cannot overflow. Example: 3 against 7 gives 0 - 1 = -1, and 7 against 3 gives 1 - 0 =
    /// 1.
    /// </summary>
    public int CompareTo(SequentialTopologyIndex obj)
    {
        int item1 = item;
        int item2 = obj.item;

        int c = (item1 > item2 ? 1 : 0) - (item1 < item2 ? 1 : 0);

        return c;
    }

    /// <summary>
    /// Unboxing cast: null, or a boxed value of another type, throws rather than giving a result.
    /// </summary>
    public int CompareTo(object obj) =>
        CompareTo((SequentialTopologyIndex)obj);

    /// <summary>
    /// comp is not used; the order is plain int order.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        var objTyped = (SequentialTopologyIndex)obj;

        int item1 = item;
        int item2 = objTyped.item;

        int c = (item1 > item2 ? 1 : 0) - (item1 < item2 ? 1 : 0);

        return c;
    }

    /// <summary>
    /// h starts at 0, so both shifts yield 0 and the result is the item plus the fixed constant;
    /// equal items therefore hash alike.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        int h = 0;

        h = (((h << 6) + (h >> 2)) + item) + -1640531527;

        return h;
    }

    public override int GetHashCode() =>
        GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// comp is ignored; values are equal when their ints match.
    /// </summary>
    public bool Equals(SequentialTopologyIndex obj, IEqualityComparer comp)
    {
        int item1 = item;
        int item2 = obj.item;

        return item1 == item2;
    }

    /// <summary>
    /// null or a boxed value of another type returns false instead of throwing.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
        if (obj is SequentialTopologyIndex)
        {
            var objTyped = (SequentialTopologyIndex)obj;

            int item1 = item;
            int item2 = objTyped.item;

            return item1 == item2;
        }
        else
        {
            return false;
        }
    }

    public int Value => item;

    public bool Equals(SequentialTopologyIndex obj)
    {
        int item1 = item;
        int item2 = obj.item;

        return item1 == item2;
    }

    /// <summary>
    /// The type test comes first, so null or another type gives false; otherwise the ints are
    /// compared.
    /// </summary>
    public override bool Equals(object obj)
    {
        bool output;

        if (obj is SequentialTopologyIndex)
        {
            var objTyped = (SequentialTopologyIndex)obj;
            var objVal = objTyped;
            int item1 = item;
            int item2 = objVal.item;

            output = item1 == item2;
        }
        else
        {
            output = false;
        }

        return output;
    }
}
