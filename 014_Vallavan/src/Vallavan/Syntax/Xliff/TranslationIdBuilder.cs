/*
 * Builds translation ids from ordered node source ids, pools the builders that do so, defines
 * value types for XLIFF source and target text, and enumerates dash-separated id strings. Callers
 * take a builder from TranslationIdBuilderPool.Instance, Append nodes, then read ToTranslationId
 * or a string form. Returning the builder to the pool clears its node list through the policy.
 * XliffSource and XliffTarget are immutable structs with ordinal text comparison and
 * field-by-field equality. TranslationIdEnumerator walks a character span one segment at a time
 * and parses each segment into a node reference when it is read.
 */
using System;
using System.Buffers;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Extensions.ObjectPool;
using Microsoft.FSharp.Collections;
using Vallavan.Basis;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax.Xliff;

[Serializable]
public sealed class TranslationIdBuilder {
    /// <summary>
    /// Ordered node path; Append trims it when a whitespace node arrives, and the pool policy
    /// empties it on return.
    /// </summary>
    internal List<TranslationNodeSourceId> nodes;

    /// <summary>
    /// A whitespace node restarts the path. With nodes [A, B] where A is not whitespace, appending
    /// whitespace W leaves [W]; if A is whitespace, the result is [A, W], keeping only the leading
    /// whitespace node.
    /// </summary>
    public void Append(TranslationNodeSourceId name) {
        // A ValueNone result is treated like a non-whitespace kind, so the node is simply
        // appended.
        var whitespace = Typex_TranslationNodeKind.TryIsWhitespace(name.nodeKind);
        // The Count check guards the nodes[0] read below.
        if (whitespace.IsValueSome && whitespace.Value && nodes.Count > 0) {
            var firstNode = nodes[0];
            if (Typex_TranslationNodeKind.IsWhitespace(firstNode.nodeKind)) {
                nodes.RemoveRange(1, nodes.Count - 1);
            } else {
                nodes.Clear();
            }
        }
        nodes.Add(name);
    }

    public TranslationId ToTranslationId() {
        var nodes = this.nodes;
        // Each node is hashed through its Hashed property, in append order; an empty builder
        // yields an empty array.
        return new TranslationId(nodes.Select(x => x.Hashed).ToImmutableArray());
    }
    /// <summary>
    /// Format the builder as a string.
    /// </summary>
    /// <param name="hashed">Whether to format the hashed names instead of the canonical names.</param>
    /// <returns>
    /// The formatted string, or ValueNone if the formatted string is empty or whitespace.
    /// </returns>
    public FSharpValueOption<string> TryToString(bool hashed) {
        // AsSpan reads the list's backing storage without copying, so the list must not change
        // while formatting runs.
        var str = TranslationIdFormatter.sourcesToString(CollectionsMarshal.AsSpan(this.nodes), hashed);
        if (string.IsNullOrWhiteSpace(str)) {
            return FSharpValueOption<string>.ValueNone;
        }
        return FSharpValueOption<string>.NewValueSome(str);
    }
    /// <summary>
    /// ValueNone becomes an empty string, so whitespace-only output also comes back empty.
    /// </summary>
    public string ToString(bool hashed) {
        var result = TryToString(hashed);
        return result.IsValueSome ? result.Value : "";
    }
    /// <summary>
    /// Defaults to hashed names.
    /// </summary>
    public override string ToString() {
        var result = TryToString(true);
        return result.IsValueSome ? result.Value : "";
    }
}
/// <summary>
/// Stateless pool policy: with no fields, every instance equals every other, compares as 0 and
/// hashes to 0.
/// </summary>
[Serializable]
public readonly struct TranslationIdBuilderPoolPolicy :
    IEquatable<TranslationIdBuilderPoolPolicy>,
    IStructuralEquatable,
    IComparable<TranslationIdBuilderPoolPolicy>,
    IComparable,
    IStructuralComparable,
    IPooledObjectPolicy<TranslationIdBuilder> {

    public int CompareTo(TranslationIdBuilderPoolPolicy obj) {
        return 0;
    }

    public int CompareTo(object obj) {
        return CompareTo((TranslationIdBuilderPoolPolicy)obj);
    }

    public int CompareTo(object obj, IComparer comp) {
        return CompareTo((TranslationIdBuilderPoolPolicy)obj);
    }

    public int GetHashCode(IEqualityComparer comp) {
        return 0;
    }

    public override int GetHashCode() {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(TranslationIdBuilderPoolPolicy obj, IEqualityComparer comp) {
        return true;
    }

    public bool Equals(object obj, IEqualityComparer comp) {
        return obj is TranslationIdBuilderPoolPolicy policy && Equals(policy, comp);
    }

    TranslationIdBuilder IPooledObjectPolicy<TranslationIdBuilder>.Create() {
        return new TranslationIdBuilder();
    }

    /// <summary>
    /// Clearing first means a reused builder carries no nodes from its previous user. Returning
    /// true lets the pool keep the builder.
    /// </summary>
    bool IPooledObjectPolicy<TranslationIdBuilder>.Return(TranslationIdBuilder builder) {
        builder.nodes.Clear();
        return true;
    }

    public bool Equals(TranslationIdBuilderPoolPolicy obj) {
        return true;
    }

    public override bool Equals(object obj) {
        return obj is TranslationIdBuilderPoolPolicy policy && Equals(policy);
    }
}
public static class TranslationIdBuilderPool {
    /// <summary>
    /// The pool is built on the first read of Instance. Lazy's default thread-safety mode builds it
    /// once, even under concurrent first access.
    /// </summary>
    internal static Lazy<Microsoft.Extensions.ObjectPool.ObjectPool<TranslationIdBuilder>> instance = new(create);
    public static Microsoft.Extensions.ObjectPool.ObjectPool<TranslationIdBuilder> Instance => instance.Value;
    internal static Microsoft.Extensions.ObjectPool.ObjectPool<TranslationIdBuilder> create() {
        var provider = new Microsoft.Extensions.ObjectPool.DefaultObjectPoolProvider();
        var policy = new TranslationIdBuilderPoolPolicy();
        return provider.Create<TranslationIdBuilder>(policy);
    }
}
/// <summary>
/// Orders and compares text ordinally; the IComparer and IEqualityComparer arguments are ignored
/// throughout.
/// </summary>
[Serializable]
[DebuggerDisplay("{Text}")]
public readonly struct XliffSource :
    IEquatable<XliffSource>,
    IStructuralEquatable,
    IComparable<XliffSource>,
    IComparable,
    IStructuralComparable {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string text;
    public string Text => text;

    public XliffSource(string text) {
        this.text = text;
    }

    public override string ToString() {
        return $"XliffSource {{ Text = {this.Text} }}";
    }

    public int CompareTo(XliffSource obj) {
        return string.CompareOrdinal(text, obj.text);
    }

    public int CompareTo(object obj) {
        return string.CompareOrdinal(text, ((XliffSource)obj).text);
    }

    public int CompareTo(object obj, IComparer comp) {
        return string.CompareOrdinal(text, ((XliffSource)obj).text);
    }

    /// <summary>
    /// Null text contributes 0, leaving just the constant.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
        return -1640531527 + (text == null ? 0 : text.GetHashCode());
    }

    public override int GetHashCode() {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(XliffSource obj, IEqualityComparer comp) {
        return string.Equals(text, obj.text);
    }

    public bool Equals(object obj, IEqualityComparer comp) {
        return obj is XliffSource source && string.Equals(text, source.text);
    }

    public bool Equals(XliffSource obj) {
        return string.Equals(text, obj.text);
    }

    public override bool Equals(object obj) {
        return obj is XliffSource source && string.Equals(text, source.text);
    }
}
/// <summary>
/// Text plus three optional attributes; equality, ordering and hashing cover all four fields.
/// </summary>
[Serializable]
[DebuggerDisplay("{Text}")]
public readonly struct XliffTarget :
    IEquatable<XliffTarget>,
    IStructuralEquatable,
    IComparable<XliffTarget>,
    IComparable,
    IStructuralComparable {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string text;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpValueOption<string> state;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpValueOption<string> stateQualifier;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpValueOption<string> resName;

    public string Text => text;
    public FSharpValueOption<string> State => state;
    public FSharpValueOption<string> StateQualifier => stateQualifier;
    public FSharpValueOption<string> ResName => resName;

    public XliffTarget(string text, FSharpValueOption<string> state, FSharpValueOption<string> stateQualifier, FSharpValueOption<string> resName) {
        this.text = text;
        this.state = state;
        this.stateQualifier = stateQualifier;
        this.resName = resName;
    }

    public override string ToString() {
        return $"XliffTarget {{ Text = {this.Text}, State = {this.State}, StateQualifier = {this.StateQualifier}, ResName = {this.ResName} }}";
    }

    /// <summary>
    /// Lexicographic order: text ordinally, then state, stateQualifier and resName, each consulted
    /// only when every earlier field ties.
    /// </summary>
    private int CompareWith(XliffTarget other, IComparer comp) {
        var result = string.CompareOrdinal(text, other.text);
        if (result != 0) {
            return result;
        }
        result = state.CompareTo(other.state, comp);
        if (result != 0) {
            return result;
        }
        result = stateQualifier.CompareTo(other.stateQualifier, comp);
        if (result != 0) {
            return result;
        }
        return resName.CompareTo(other.resName, comp);
    }

    public int CompareTo(XliffTarget obj) {
        return CompareWith(obj, LanguagePrimitives.GenericComparer);
    }

    public int CompareTo(object obj) {
        return CompareTo((XliffTarget)obj);
    }

    public int CompareTo(object obj, IComparer comp) {
        return CompareWith((XliffTarget)obj, comp);
    }

    /// <summary>
    /// Folds fields in reverse of compare order, resName first and text last. The running hash is
    /// mixed with shifts at each step, so field order affects the result. Text ignores comp, while
    /// the option fields use it.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
        var hash = 0;
        hash = -1640531527 + (resName.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (stateQualifier.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (state.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + ((text == null ? 0 : text.GetHashCode()) + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    public override int GetHashCode() {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Text uses ordinal string equality, and the option fields use comp; the overload without comp
    /// uses the options' default Equals.
    /// </summary>
    public bool Equals(XliffTarget obj, IEqualityComparer comp) {
        return string.Equals(text, obj.text)
            && state.Equals(obj.state, comp)
            && stateQualifier.Equals(obj.stateQualifier, comp)
            && resName.Equals(obj.resName, comp);
    }

    public bool Equals(object obj, IEqualityComparer comp) {
        return obj is XliffTarget target && Equals(target, comp);
    }

    public bool Equals(XliffTarget obj) {
        return string.Equals(text, obj.text)
            && state.Equals(obj.state)
            && stateQualifier.Equals(obj.stateQualifier)
            && resName.Equals(obj.resName);
    }

    public override bool Equals(object obj) {
        return obj is XliffTarget target && Equals(target);
    }
}
/// <summary>
/// Steps through a span split on " - " separators. Position and Length mark the current segment,
/// including its trailing space and dash, inside the full span.
/// </summary>
public ref struct TranslationIdEnumerator : IDisposable {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ReadOnlySpan<char> sourceSpan;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int spanStart;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int spanLength;
    internal readonly ReadOnlySpan<char> Initial => sourceSpan;
    internal int Position {
        readonly get => spanStart;
        set => spanStart = value;
    }
    internal int Length {
        readonly get => spanLength;
        set => this.spanLength = value;
    }

    /// <summary>
    /// With position -1 the first MoveNext starts at index 0. Any other position resumes one
    /// character past position plus length.
    /// </summary>
    internal TranslationIdEnumerator(ReadOnlySpan<char> initial, int position, int length) {
        this.sourceSpan = initial;
        this.spanStart = position;
        this.spanLength = length;
    }
    public override string ToString() {
        return $"{{ Initial = \"{sourceSpan.ToString()}\"; Position = {spanStart}; Length = {spanLength} }}";
    }

    /// <summary>
    /// Returns a copy, so foreach advances the copy and leaves this value's position unchanged.
    /// </summary>
    public TranslationIdEnumerator GetEnumerator() => this;
    public bool MoveNext() {
        // Stops on an empty span, or once the previous segment ended exactly at the span's end.
        if (sourceSpan.Length == 0 || spanStart + spanLength == sourceSpan.Length)
            return false;
        // Skips the previous segment and one more character, the space after its dash.
        Position = spanStart == -1 ? 0 : spanStart + spanLength + 1;
        var span = sourceSpan.Slice(start: spanStart);
        // Trace for "a - b" from position -1: Position becomes 0 and the dash is at 2, so Length
        // is 3, covering "a -". The next call moves Position to 4.
        var minus = span.IndexOf('-');
        if (minus == -1) {
            // With no dash left, the rest is yielded only if it contains a space. Otherwise
            // Position jumps to the end and enumeration stops, so a trailing "b" with no space is
            // not returned.
            if (span.IndexOf(' ') != -1) {
                Length = sourceSpan.Length - spanStart;
                return true;
            } else {
                Position = sourceSpan.Length;
                return false;
            }
        }
        // Length runs through the dash itself; CurrentSpan trims it back off.
        Length = minus + 1;
        return true;
    }
    /// <summary>
    /// A segment reaching the span's end is taken whole. Other segments drop their last two
    /// characters, the space and the dash, so "a -" reads as "a".
    /// </summary>
    public ReadOnlySpan<char> CurrentSpan => this.spanStart + this.spanLength == this.sourceSpan.Length
        ? this.sourceSpan.Slice(this.spanStart, this.spanLength)
        : this.sourceSpan.Slice(this.spanStart, this.spanLength - 2); // remove the dash
    /// <summary>
    /// Parses again on every access; nothing is cached.
    /// </summary>
    public TranslationNodeIdRef Current => TranslationNodeIdParser.parseRef(this.CurrentSpan);
    /// <summary>
    /// Restores the position -1, length 0 state, from which MoveNext starts again at index 0.
    /// </summary>
    void IDisposable.Dispose() {
        this.Position = -1;
        this.Length = 0;
    }
}
