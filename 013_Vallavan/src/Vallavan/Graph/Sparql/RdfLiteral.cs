/*
 * Represents a literal as its text plus an optional datatype held in an F# value option. Equality,
 * ordering and hashing all use both fields. Ordering compares the text ordinally first and looks
 * at the datatype only on a tie. The structural overloads pass the caller's comparer to the
 * datatype part only, and the text is always compared ordinally. Two literals with the same text
 * but different datatypes, or one with a datatype and one without, are therefore distinct keys.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph.Sparql;

[global::System.Serializable]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
[global::Microsoft.FSharp.Core.Struct]
public readonly struct RdfLiteral : global::System.IEquatable<global::Vallavan.Graph.Sparql.RdfLiteral>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::Vallavan.Graph.Sparql.RdfLiteral>, global::System.IComparable, global::System.Collections.IStructuralComparable
{
    /// <summary>
    /// The literal's text. It may be null after default(RdfLiteral) or when null is passed to the
    /// constructor.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly string literalValue;
    /// <summary>
    /// ValueNone means no datatype. Because it is a value option, it never adds a heap allocation
    /// for the option itself.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly global::Microsoft.FSharp.Core.FSharpValueOption<string> literalDataType;

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public string Value {[global::System.Diagnostics.DebuggerNonUserCode] get => literalValue; }
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public global::Microsoft.FSharp.Core.FSharpValueOption<string> DataType {[global::System.Diagnostics.DebuggerNonUserCode] get => literalDataType; }

    /// <summary>
    /// Stores both fields without validation. Pairing of text and datatype is left to the caller.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Graph.Sparql.RdfLiteral))]
    public RdfLiteral(string value, global::Microsoft.FSharp.Core.FSharpValueOption<string> dataType)
    {
        literalValue = value;
        literalDataType = dataType;
    }

    public override string ToString()
        => global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Graph.Sparql.RdfLiteral, string>>((global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Graph.Sparql.RdfLiteral, string>, global::Microsoft.FSharp.Core.Unit, string, string>)(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Graph.Sparql.RdfLiteral, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Graph.Sparql.RdfLiteral>("%+A"))).Invoke(this);

    /// <summary>
    /// The nested conditional returns t1 whenever it is non-zero. For example, "1" against "2"
    /// gives a negative result whatever the datatypes are. Only when the texts are ordinally equal
    /// is the datatype compared, using the FSharp.Core generic comparer.
    /// </summary>
    public int CompareTo(global::Vallavan.Graph.Sparql.RdfLiteral obj)
    {
        var t1 = System.String.CompareOrdinal(literalValue, obj.literalValue);
        return t1 < 0
            ? t1
            : t1 > 0
            ? t1
            : literalDataType.CompareTo((object)obj.literalDataType, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer);
    }

    /// <summary>
    /// Unboxing throws InvalidCastException for other types and NullReferenceException for null.
    /// </summary>
    public int CompareTo(object obj)
        => CompareTo((global::Vallavan.Graph.Sparql.RdfLiteral)obj);

    /// <summary>
    /// Same ordering as the typed overload, except that the datatype tie-break uses the supplied
    /// comparer. The text part stays ordinal whatever comp is.
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp)
    {
        var obj2 = (global::Vallavan.Graph.Sparql.RdfLiteral)obj;
        var t1 = System.String.CompareOrdinal(literalValue, obj2.literalValue);
        return t1 < 0
            ? t1
            : t1 > 0
            ? t1
            : literalDataType.CompareTo((object)obj2.literalDataType, comp);
    }

    /// <summary>
    /// Mixes the datatype hash first and the text hash second. With hash starting at 0, step one
    /// gives h1 = constant + datatypeHash. Step two gives constant + textHash + (h1 &lt;&lt; 6) +
    /// (h1 &gt;&gt; 2). Swapping the steps changes every value. The datatype hash honours comp, but
    /// the text hash does not.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
        var hash = 0;
        hash = -1640531527 + (literalDataType.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + ((literalValue == null ? 0 : literalValue.GetHashCode()) + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    /// <summary>
    /// Uses the FSharp.Core generic equality comparer, which keeps this hash consistent with
    /// Equals(RdfLiteral).
    /// </summary>
    public override int GetHashCode() => GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Both fields must match: the text ordinally and the datatype under comp.
    /// </summary>
    public bool Equals(global::Vallavan.Graph.Sparql.RdfLiteral obj, global::System.Collections.IEqualityComparer comp)
        => global::System.String.Equals(literalValue, obj.literalValue)
        && literalDataType.Equals((object)obj.literalDataType, comp);

    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
        => obj is global::Vallavan.Graph.Sparql.RdfLiteral other && Equals(other, comp);

    /// <summary>
    /// Compares the datatype with FSharp.Core generic equality, so ValueNone equals ValueNone and
    /// ValueSome values compare by their strings.
    /// </summary>
    public bool Equals(global::Vallavan.Graph.Sparql.RdfLiteral obj)
        => global::System.String.Equals(literalValue, obj.literalValue) && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(literalDataType, obj.literalDataType);

    /// <summary>
    /// Returns false for null or a non-RdfLiteral rather than throwing.
    /// </summary>
    public override bool Equals(object obj)
        => obj is global::Vallavan.Graph.Sparql.RdfLiteral other && Equals(other);
}
