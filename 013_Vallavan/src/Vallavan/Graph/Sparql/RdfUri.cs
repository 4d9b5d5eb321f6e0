/*
 * Holds URI text as a plain string in a readonly struct. Identity, ordering and hashing all use
 * that raw text: ordinal equality and ordinal comparison, with any comparer arguments ignored. The
 * text is parsed into a System.Uri only on demand through the Uri property. Two RdfUri values can
 * therefore be unequal even when their parsed Uris are equal.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph.Sparql;

[global::System.Serializable]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
[global::Microsoft.FSharp.Core.Struct]
public readonly struct RdfUri : global::System.IEquatable<global::Vallavan.Graph.Sparql.RdfUri>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::Vallavan.Graph.Sparql.RdfUri>, global::System.IComparable, global::System.Collections.IStructuralComparable
{
    /// <summary>
    /// The only state. default(RdfUri) leaves it null, which comparison and hashing accept.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly string uriText;

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public string Value {[global::System.Diagnostics.DebuggerNonUserCode] get => uriText; }

    /// <summary>
    /// Stores the text as given, without parsing or normalizing it, so invalid or relative text is
    /// accepted here.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Graph.Sparql.RdfUri))]
    public RdfUri(string value)
    {
        uriText = value;
    }

    /// <summary>
    /// Produces the FSharp.Core "%+A" structured rendering of the struct, not the bare URI text.
    /// </summary>
    public override string ToString()
        => global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Graph.Sparql.RdfUri, string>>((global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Graph.Sparql.RdfUri, string>, global::Microsoft.FSharp.Core.Unit, string, string>)(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Graph.Sparql.RdfUri, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Graph.Sparql.RdfUri>("%+A"))).Invoke(this);

    public int CompareTo(global::Vallavan.Graph.Sparql.RdfUri obj)
        => global::System.String.CompareOrdinal(uriText, obj.uriText);

    public int CompareTo(object obj)
        => global::System.String.CompareOrdinal(uriText, ((global::Vallavan.Graph.Sparql.RdfUri)obj).uriText);

    /// <summary>
    /// The comparer is ignored, so sorting with any structural comparer gives the same ordinal
    /// order.
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp)
        => global::System.String.CompareOrdinal(uriText, ((global::Vallavan.Graph.Sparql.RdfUri)obj).uriText);

    /// <summary>
    /// With hash at 0, the shift terms vanish and the result is the constant plus the text's hash,
    /// or the constant alone for null.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
        var hash = 0;
        return (-1640531527 + ((uriText == null ? 0 : uriText.GetHashCode()) + ((hash << 6) + (hash >> 2))));
    }

    public override int GetHashCode() => GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(global::Vallavan.Graph.Sparql.RdfUri obj, global::System.Collections.IEqualityComparer comp) => global::System.String.Equals(uriText, obj.uriText);

    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
        => obj is global::Vallavan.Graph.Sparql.RdfUri other && global::System.String.Equals(uriText, other.uriText);

    /// <summary>
    /// Parses the text again on every read and returns a new Uri each time. new Uri(string) throws
    /// UriFormatException for relative or malformed text and ArgumentNullException for null.
    /// </summary>
    public global::System.Uri Uri { get => new System.Uri(uriText); }

    public bool Equals(global::Vallavan.Graph.Sparql.RdfUri obj) => global::System.String.Equals(uriText, obj.uriText);

    /// <summary>
    /// Returns false for null or any other type, while CompareTo(object) throws in those cases.
    /// </summary>
    public override bool Equals(object obj)
        => obj is global::Vallavan.Graph.Sparql.RdfUri other && global::System.String.Equals(uriText, other.uriText);
}
