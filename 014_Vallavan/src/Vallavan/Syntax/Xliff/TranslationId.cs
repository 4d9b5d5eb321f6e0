using System;
using System.Collections.Immutable;
using System.Linq;
using System.Text;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax.Xliff;

/// <summary>
/// The kind of one node of an XLIFF trans-unit id ("Table 123 - Field 456 - Property 789").
/// The name is written as is in ids, so the members are spelled as the ids spell them.
/// </summary>
public enum TranslationNodeKind
{
    Table,
    TableExtension,
    Page,
    PageExtension,
    Report,
    ReportExtension,
    Codeunit,
    XmlPort,
    Query,
    EnumType,
    EnumExtensionType,
    Profile,
    PermissionSet,
    PermissionSetExtension,
    Interface,
    Field,
    Control,
    Action,
    Method,
    NamedType,
    EnumValue,
    DataItem,
    Column,
    ReportDataItem,
    ReportColumn,
    QueryDataItem,
    QueryColumn,
    XmlPortNode,
    RequestPage,
    Label,
    View,
    Property,
    Attribute,
}

[CompilationMapping(SourceConstructFlags.Module)]
public static class Typex_TranslationNodeKind
{
    /// <summary>The object type a top-level (object) node names; none for nodes inside an object.</summary>
    public static FSharpValueOption<ObjectType> TryObjectType(TranslationNodeKind kind) => kind switch
    {
        TranslationNodeKind.Table => FSharpValueOption<ObjectType>.NewValueSome(ObjectType.Table),
        TranslationNodeKind.TableExtension => FSharpValueOption<ObjectType>.NewValueSome(ObjectType.TableExtension),
        TranslationNodeKind.Page => FSharpValueOption<ObjectType>.NewValueSome(ObjectType.Page),
        TranslationNodeKind.PageExtension => FSharpValueOption<ObjectType>.NewValueSome(ObjectType.PageExtension),
        TranslationNodeKind.Report => FSharpValueOption<ObjectType>.NewValueSome(ObjectType.Report),
        TranslationNodeKind.ReportExtension => FSharpValueOption<ObjectType>.NewValueSome(ObjectType.ReportExtension),
        TranslationNodeKind.Codeunit => FSharpValueOption<ObjectType>.NewValueSome(ObjectType.Codeunit),
        TranslationNodeKind.XmlPort => FSharpValueOption<ObjectType>.NewValueSome(ObjectType.XmlPort),
        TranslationNodeKind.Query => FSharpValueOption<ObjectType>.NewValueSome(ObjectType.Query),
        TranslationNodeKind.EnumType => FSharpValueOption<ObjectType>.NewValueSome(ObjectType.Enum),
        TranslationNodeKind.EnumExtensionType => FSharpValueOption<ObjectType>.NewValueSome(ObjectType.EnumExtension),
        TranslationNodeKind.Profile => FSharpValueOption<ObjectType>.NewValueSome(ObjectType.Profile),
        TranslationNodeKind.PermissionSet => FSharpValueOption<ObjectType>.NewValueSome(ObjectType.PermissionSet),
        TranslationNodeKind.PermissionSetExtension => FSharpValueOption<ObjectType>.NewValueSome(ObjectType.PermissionSetExtension),
        TranslationNodeKind.Interface => FSharpValueOption<ObjectType>.NewValueSome(ObjectType.Interface),
        _ => FSharpValueOption<ObjectType>.ValueNone,
    };

    /// <summary>The object type of an object node; throws for a node inside an object.</summary>
    public static ObjectType ToObjectType(this TranslationNodeKind kind)
    {
        FSharpValueOption<ObjectType> objectType = TryObjectType(kind);
        if (objectType.IsNone)
        {
            throw new ArgumentException($"The translation node kind {kind} names no object.", nameof(kind));
        }
        return objectType.Value;
    }

    /// <summary>The object node kind of an object type; none for types without translations.</summary>
    public static FSharpValueOption<TranslationNodeKind> TryOfObjectType(ObjectType objectType)
    {
        foreach (TranslationNodeKind kind in Enum.GetValues<TranslationNodeKind>())
        {
            FSharpValueOption<ObjectType> t = TryObjectType(kind);
            if (t.IsSome && t.Value == objectType)
                return FSharpValueOption<TranslationNodeKind>.NewValueSome(kind);
        }
        return FSharpValueOption<TranslationNodeKind>.ValueNone;
    }

    /// <summary>
    /// Whether a node starts a new id (an object node), which the id builder treats as a restart;
    /// known for every kind.
    /// </summary>
    public static FSharpValueOption<bool> TryIsWhitespace(TranslationNodeKind kind) =>
        FSharpValueOption<bool>.NewValueSome(IsWhitespace(kind));

    public static bool IsWhitespace(TranslationNodeKind kind) => TryObjectType(kind).IsSome;

    /// <summary>Reads a kind as ids spell it, without case.</summary>
    public static FSharpValueOption<TranslationNodeKind> TryParse(ReadOnlySpan<char> text) =>
        Enum.TryParse(text, true, out TranslationNodeKind kind) && !int.TryParse(text, out _)
            ? FSharpValueOption<TranslationNodeKind>.NewValueSome(kind)
            : FSharpValueOption<TranslationNodeKind>.ValueNone;
}

/// <summary>The hash that stands for a node's name in ids.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class TranslationNodeHash
{
    /// <summary>
    /// A 32-bit FNV-1a hash over the name's UTF-16 code units, written as an unsigned decimal number.
    /// </summary>
    public static string ofSpan(ReadOnlySpan<char> name)
    {
        uint hash = 2166136261;
        foreach (char c in name)
        {
            hash ^= (byte)c;
            hash *= 16777619;
            hash ^= (byte)(c >> 8);
            hash *= 16777619;
        }
        return hash.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
}

/// <summary>One hashed node of a trans-unit id: its kind and the hash of its name.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public readonly struct TranslationNodeId : IEquatable<TranslationNodeId>
{
    internal readonly TranslationNodeKind kind;
    internal readonly string hash;

    public TranslationNodeId(TranslationNodeKind kind, string hash)
    {
        this.kind = kind;
        this.hash = hash;
    }

    public TranslationNodeKind Kind => kind;
    public string Hash => hash;

    public bool Equals(TranslationNodeId other) => kind == other.kind && string.Equals(hash, other.hash, StringComparison.Ordinal);
    public override bool Equals(object obj) => obj is TranslationNodeId other && Equals(other);
    public override int GetHashCode() => HashCode.Combine(kind, hash);

    /// <summary>"Kind hash", the form ids use and TranslationIdParser reads back.</summary>
    public override string ToString() => $"{kind} {hash}";
}

/// <summary>A node of an id read in place from its text (the id enumerator's items).</summary>
public readonly ref struct TranslationNodeIdRef
{
    internal readonly TranslationNodeKind kind;
    internal readonly ReadOnlySpan<char> hash;

    public TranslationNodeIdRef(TranslationNodeKind kind, ReadOnlySpan<char> hash)
    {
        this.kind = kind;
        this.hash = hash;
    }

    public TranslationNodeKind Kind => kind;
    public ReadOnlySpan<char> Hash => hash;

    public TranslationNodeId ToTranslationNodeId() => new TranslationNodeId(kind, hash.ToString());
}

/// <summary>A whole trans-unit id: its hashed nodes from the object down.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class TranslationId : IEquatable<TranslationId>
{
    internal readonly ImmutableArray<TranslationNodeId> nodes;

    public TranslationId(ImmutableArray<TranslationNodeId> nodes)
    {
        this.nodes = nodes;
    }

    public ImmutableArray<TranslationNodeId> Nodes => nodes;

    public bool Equals(TranslationId other) => other is not null && nodes.SequenceEqual(other.nodes);
    public override bool Equals(object obj) => obj is TranslationId other && Equals(other);

    public override int GetHashCode()
    {
        HashCode h = new HashCode();
        foreach (TranslationNodeId node in nodes) h.Add(node);
        return h.ToHashCode();
    }

    public override string ToString() => string.Join(" - ", nodes.Select(n => n.ToString()));
}

[CompilationMapping(SourceConstructFlags.Module)]
public static class TranslationNodeIdParser
{
    /// <summary>Reads "Kind hash"; throws FormatException for any other text.</summary>
    public static TranslationNodeIdRef parseRef(ReadOnlySpan<char> text)
    {
        ReadOnlySpan<char> trimmed = text.Trim();
        int space = trimmed.IndexOf(' ');
        if (space <= 0)
            throw new FormatException($"Not a translation node id: '{text.ToString()}'.");
        FSharpValueOption<TranslationNodeKind> kind = Typex_TranslationNodeKind.TryParse(trimmed.Slice(0, space));
        ReadOnlySpan<char> hash = trimmed.Slice(space + 1).Trim();
        if (kind.IsNone || hash.Length == 0 || hash.IndexOf(' ') >= 0)
            throw new FormatException($"Not a translation node id: '{text.ToString()}'.");
        return new TranslationNodeIdRef(kind.Value, hash);
    }

    public static TranslationNodeId parse(ReadOnlySpan<char> text) => parseRef(text).ToTranslationNodeId();
}

[CompilationMapping(SourceConstructFlags.Module)]
public static class TranslationIdParser
{
    /// <summary>Reads "Kind hash - Kind hash - ..." into its nodes; throws FormatException on a bad node.</summary>
    public static TranslationId parse(string text)
    {
        var nodes = ImmutableArray.CreateBuilder<TranslationNodeId>();
        foreach (string part in (text ?? "").Split(" - "))
        {
            nodes.Add(TranslationNodeIdParser.parse(part.AsSpan()));
        }
        return new TranslationId(nodes.ToImmutable());
    }

    /// <summary>The first (object) node of an id.</summary>
    public static TranslationNodeId parseFirstNode(string text)
    {
        ReadOnlySpan<char> span = (text ?? "").AsSpan();
        int separator = span.IndexOf(" - ".AsSpan());
        return TranslationNodeIdParser.parse(separator < 0 ? span : span.Slice(0, separator));
    }

    /// <summary>An id of exactly one node; throws FormatException otherwise.</summary>
    public static TranslationNodeId parseExactlyOneNode(ReadOnlySpan<char> text)
    {
        if (text.IndexOf(" - ".AsSpan()) >= 0)
            throw new FormatException($"Expected exactly one translation node: '{text.ToString()}'.");
        return TranslationNodeIdParser.parse(text);
    }
}

[CompilationMapping(SourceConstructFlags.Module)]
public static class Typex_ObjectReference_Xliff
{
    /// <summary>
    /// The object node an id starts with for this object: its kind and the hash of its name. An
    /// object referred to by id, or of a type without translations, has none.
    /// </summary>
    public static FSharpValueOption<TranslationNodeId> ToTranslationNodeId(this ObjectReference objectReference)
    {
        FSharpValueOption<TranslationNodeKind> kind = Typex_TranslationNodeKind.TryOfObjectType(objectReference.Type);
        Reference reference = objectReference.Reference;
        if (kind.IsNone || !reference.IsNameReference || reference.qname.Identifiers.IsDefaultOrEmpty)
        {
            return FSharpValueOption<TranslationNodeId>.ValueNone;
        }
        string name = reference.qname.Identifiers[reference.qname.Identifiers.Length - 1].Name;
        return FSharpValueOption<TranslationNodeId>.NewValueSome(new TranslationNodeId(kind.Value, TranslationNodeHash.ofSpan(name)));
    }
}
