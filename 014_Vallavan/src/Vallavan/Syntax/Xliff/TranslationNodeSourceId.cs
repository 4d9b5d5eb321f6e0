using System;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Vallavan.Basis;

namespace Vallavan.Syntax.Xliff;

/// <summary>
/// A lazily-hashed name or value of a node in the translation tree.
/// </summary>
[Serializable]
[DebuggerDisplay("{Kind} {CanonicalName}")]
public readonly struct TranslationNodeSourceId : IEquatable<TranslationNodeSourceId> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly TranslationNodeKind nodeKind;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string nodeName;

    /// <summary>
    /// The kind of node. This indicates how to canonicalize the name.
    /// </summary>
    public TranslationNodeKind Kind => nodeKind;

    /// <summary>
    /// The name of this node.
    /// </summary>
    public string Name => nodeName;

    /// <summary>
    /// Directly construct a node source id from a kind.
    /// </summary>
    /// <param name="kind">The kind of id to construct.</param>
    /// <param name="name">The un-hashed name.</param>
    public TranslationNodeSourceId(TranslationNodeKind kind, string name) {
        // The name is stored as given; canonicalization happens on each read of CanonicalName, so
        // nothing is hashed or rewritten at construction.
        nodeKind = kind;
        nodeName = name;
    }

    public override string ToString() {
        return $"TranslationNodeSourceId {{ Kind = {this.Kind}, Name = {this.Name}, CanonicalName = {this.CanonicalName}, Hashed = {this.Hashed}, TranslationKey = {this.TranslationKey}, DebugTranslationKey = {this.DebugTranslationKey}, TryObjectReference = {this.TryObjectReference} }}";
    }

    /// <summary>
    /// Get the canonical name of this node.
    /// </summary>
    public string CanonicalName {
        get {
            var kind = nodeKind;
            var name = nodeName;
            // Only attribute names are canonicalized. Every other kind keeps its name verbatim, so
            // two such names that differ in any character are distinct ids.
            return kind switch {
                TranslationNodeKind.Attribute => AlPropertyMetadataIndex.canonicalizeName(name),
                _ => name
            };
        }
    }

    public override int GetHashCode() {
        // This hashes the kind and the canonical name with the same invariant-culture rules that
        // Equals uses, so equal ids always produce the same hash code.
        return HashCode.Combine(nodeKind.GetHashCode(), StringComparer.InvariantCulture.GetHashCode(CanonicalName));
    }

    public override bool Equals(object other) {
        return other is TranslationNodeSourceId otherId && ((IEquatable<TranslationNodeSourceId>)this).Equals(otherId);
    }

    /// <summary>
    /// Hash this name.
    /// </summary>
    public TranslationNodeId Hashed => new TranslationNodeId(nodeKind, TranslationNodeHash.ofSpan(CanonicalName));

    public string TranslationKey {
        get {
            var kind = nodeKind;
            // This key holds the kind and the hash of the canonical name, so names that
            // canonicalize to the same text share one key.
            return $"{kind} {TranslationNodeHash.ofSpan(CanonicalName)}";
        }
    }

    public string DebugTranslationKey {
        get {
            var kind = nodeKind;
            // This is the readable form of TranslationKey, with the canonical name in place of its
            // hash.
            return $"{kind} {CanonicalName}";
        }
    }

    public FSharpOption<ObjectReference> TryObjectReference {
        get {
            var objectType = Typex_TranslationNodeKind.TryObjectType(nodeKind);
            // Kinds without an object type have no reference and return None.
            if (!objectType.IsValueSome) {
                return FSharpOption<ObjectReference>.None;
            }
            // The identifier does not come from parsed source, so it gets an all-zero position.
            var identifier = new Identifier(Typex_String.ToIdentifierText(CanonicalName), new Position(0, 0, 0, 0));
            var reference = Reference.NewNameReference(new QualifiedName(ImmutableArray.Create(identifier)));
            return FSharpOption<ObjectReference>.Some(Typex_ObjectReference.Create(objectType.Value, reference));
        }
    }

    bool IEquatable<TranslationNodeSourceId>.Equals(TranslationNodeSourceId other) {
        // Both sides are canonicalized before comparison. This means attribute names that
        // canonicalize alike are equal even when their raw Name values differ.
        return nodeKind == other.nodeKind
            && CanonicalName.AsSpan().Equals(other.CanonicalName.AsSpan(), StringComparison.InvariantCulture);
    }
}
