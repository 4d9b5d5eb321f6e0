/*
 * Builds content-addressed identity keys from ordered text parts. Each composer passes a fixed tag
 * word and its parts to sha, which joins them with NUL, hashes the UTF-8 bytes with SHA-256 and
 * wraps the lowercase hex digest in KeyHex; the composer then wraps that in a typed key. Some keys
 * feed others: ObjectKey and QualifiedRefKey fold in a ModuleKey's hex, and EdgeKey folds in two
 * NodeKey hexes, so those inputs must exist first. composeSubtreeContentHash sorts child hashes
 * with OrdinalStringComparer before hashing, so child order does not change the result. Every key
 * type here equates and orders by ordinal comparison of its hex string, and the wrapper structs
 * delegate to KeyHex.
 */
namespace Vallavan.Services.Dump.Canonical;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

/// <summary>
/// Content-addressed identity helpers. Pure functions only: every key composer
/// hashes its tagged, ordered parts with SHA-256 and wraps the lowercase-hex digest
/// in a typed single-case key.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static partial class Identity
{
    // Hashes the parts joined with a NUL separator and returns the lowercase hex
    // SHA-256 digest of their UTF-8 bytes.
    internal static KeyHex sha(IEnumerable<string> parts)
    {
        // The NUL separator keeps part boundaries in the hashed input, so parts "ab","c" and
        // "a","bc" hash differently. For composeEdgeKey the joined text is edge, source hex,
        // label, target hex and ordinal with a NUL between each, so changing only the ordinal from
        // "0" to "1" changes the digest. An empty sequence joins to an empty string, and
        // string.Join treats a null element as empty, so a null part and an empty part give the
        // same key.
        var joined = string.Join('\0', parts);
        // SHA-256 gives 32 bytes, so the hex is 64 lowercase characters. Every composer goes
        // through this line, so changing the encoding, the separator or the letter case changes
        // every key, and keys computed before such a change no longer match keys computed after
        // it.
        var hex    = Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(joined)));

        // Each composer puts a different fixed tag first ("object", "qedRef", "edge", "subtree"),
        // so two composers given otherwise identical parts still yield different digests.
        return KeyHex.NewKeyHex(hex);
    }

    // -- individual key composers (pure convenience wrappers over typed identifiers) --

    /// <summary>
    /// Composes the canonical <see cref="ObjectKey"/> for an object by combining an
    /// existing <see cref="ModuleKey"/> with the object's qualified name plus its
    /// type tag. Two objects with the same qualified name but different type tags
    /// hash to different <see cref="ObjectKey"/> values.
    /// </summary>
    public static ObjectKey composeObjectKey(ModuleKey moduleKey, string objectType, string qualifiedName) =>
        ObjectKey.NewObjectKey(sha(new[] { "object", moduleKey.item.item, objectType, qualifiedName }));

    /// <summary>
    /// Composes the canonical <see cref="QualifiedRefKey"/> for a qualifiable
    /// reference as seen from one module.
    /// </summary>
    public static QualifiedRefKey composeQualifiedRefKey(ModuleKey moduleKey, QualifiableRefKey qableRef) =>
        QualifiedRefKey.NewQualifiedRefKey(sha(new[] { "qedRef", moduleKey.item.item, qableRef.item.item }));

    /// <summary>
    /// Composes the canonical <see cref="EdgeKey"/> from a source node, an edge
    /// label, the target node, and an ordering discriminator. The ordinal keeps two
    /// distinct edges between the same pair of nodes (e.g. multiple calls from
    /// method A to method B at different call sites) addressable without
    /// conflating them.
    /// </summary>
    public static EdgeKey composeEdgeKey(NodeKey source, string label, NodeKey target, string ordinal) =>
        EdgeKey.NewEdgeKey(sha(new[] { "edge", source.item.item, label, target.item.item, ordinal }));

    /// <summary>
    /// Composes a Merkle-style subtree content hash from a node's own local content
    /// fingerprint plus its children's content hashes. Child order does not matter:
    /// the child hashes are sorted ordinally before hashing, so two callers that have
    /// discovered the same children in different enumeration orders still produce
    /// the same subtree hash.
    /// </summary>
    public static KeyHex composeSubtreeContentHash(string localContentHash, IEnumerable<string> childContentHashes)
    {
        // Seq.sortWith reads all the children and orders them ordinally, then String.concat joins
        // them with "|". Example: children "b2","a1" become "a1|b2", the same text as when they
        // arrive as "a1","b2". Duplicates are kept, so children "a1","a1" give "a1|a1", which
        // differs from a single "a1". With no children the joined part is empty.
        var sortedJoined = StringModule.Concat(
            "|",
            SeqModule.SortWith(OrdinalStringComparer.Instance, childContentHashes));

        // Example: local "L" with children "y","x" hashes "subtree", "L" and "x|y" joined by NUL.
        // A KeyHex is returned, so the Item string of one call can be passed as a child hash to
        // the call for the parent node, building the tree hash bottom-up.
        return sha(new[] { "subtree", localContentHash, sortedJoined });
    }

    /// <summary>
    /// Lowercase-hex SHA-256 digest that backs every identity key. Compares and
    /// equates ordinally.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public readonly struct KeyHex :
        IEquatable<KeyHex>,
        IStructuralEquatable,
        IComparable<KeyHex>,
        IComparable,
        IStructuralComparable
    {
        /// <summary>
        /// Holds the digest text. In default(KeyHex) this is null; the equality members treat two
        /// nulls as equal, the hash members use 0 for it, and ToString returns null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item;

        /// <summary>
        /// NewKeyHex accepts any string without checking that it is hex or lowercase. Equality and
        /// ordering are only consistent with the digests if callers pass text produced by sha.
        /// </summary>
        private                                KeyHex(string item) => this.item = item;

        [DebuggerNonUserCode]
        public              static KeyHex      NewKeyHex(string item) => new KeyHex(item);
        /// <summary>
        /// Item, Value and ToString all return this same underlying string.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field)]
        [DebuggerNonUserCode]
        public              string             Item => item;
        /// <summary>
        /// Constant 0, because the key has a single case.
        /// </summary>
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public              int                Tag  => 0;

        /// <summary>
        /// Backs the DebuggerDisplay attribute: the debugger shows this value formatted with the
        /// %+0.8A structured pattern, and nq drops the surrounding quotes.
        /// </summary>
        [SpecialName]
        [DebuggerNonUserCode]
        internal            object             __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<KeyHex, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);

        /// <summary>
        /// Returns the bare hex. The wrapper keys below format themselves in a structured form
        /// instead, so use their Hex property when the digest text is wanted.
        /// </summary>
        public override     string             ToString() => item;
        /// <summary>
        /// For two lowercase hex strings of equal length, ordinal order matches comparing the
        /// digest bytes as unsigned big-endian numbers, because '0'-'9' sort below 'a'-'f' in char
        /// codes. Example: "0f…" sorts before "a0…".
        /// </summary>
        public              int                CompareTo(KeyHex obj) => string.CompareOrdinal(item, obj.item);
        /// <summary>
        /// Unboxes obj, so a null argument or one of another type throws from the cast instead of
        /// returning a sign.
        /// </summary>
        public              int                CompareTo(object obj) => CompareTo((KeyHex)obj);
        /// <summary>
        /// The comparer argument is not consulted; the order is ordinal whatever comparer is
        /// passed. That is why the wrapper keys can hand GenericComparer through without changing
        /// the order.
        /// </summary>
        public              int                CompareTo(object obj, IComparer comp) => string.CompareOrdinal(item, ((KeyHex)obj).item);
        /// <summary>
        /// The shift terms are both zero and comp is unused, so the result is the string's hash
        /// plus a constant offset, or the offset alone for a null item. String hash codes are
        /// randomised per process in .NET, so this number is only meaningful within one run and
        /// cannot stand in for the hex.
        /// </summary>
        public              int                GetHashCode(IEqualityComparer comp) => -1640531527 + ((item == null ? 0 : item.GetHashCode()) + ((0 << 6) + (0 >> 2)));
        /// <summary>
        /// Routes through the comparer overload so both entry points return the same number.
        /// </summary>
        public override     int                GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        /// <summary>
        /// Case-sensitive ordinal check: hex that differs from a key only in letter case is a
        /// different key, so digests from elsewhere must be lowercase to match.
        /// </summary>
        public              bool               Equals(KeyHex obj, IEqualityComparer comp) => string.Equals(item, obj.item);
        /// <summary>
        /// A boxed key of any other type, including a wrapper holding the same hex, gives false.
        /// </summary>
        public              bool               Equals(object obj, IEqualityComparer comp) => obj is KeyHex ? string.Equals(item, ((KeyHex)obj).item) : false;

        public              string             Value            => item;

        public              bool               Equals(KeyHex obj) => string.Equals(item, obj.item);
        /// <summary>
        /// A ModuleKey or other wrapper passed here is not a KeyHex, so it is unequal even when it
        /// wraps this exact digest.
        /// </summary>
        public override     bool               Equals(object obj) {
            if (obj is KeyHex) {
                return  string.Equals(item, ((KeyHex)obj).item);
            }

            return      false;
        }
    }

    /// <summary>
    /// Content-addressed identifier for one compiled module.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public readonly struct ModuleKey :
        IEquatable<ModuleKey>,
        IStructuralEquatable,
        IComparable<ModuleKey>,
        IComparable,
        IStructuralComparable
    {
        /// <summary>
        /// Wrapping KeyHex rather than string keeps module keys apart from other key types in typed
        /// code, even though all of them hold digest text. composeObjectKey and
        /// composeQualifiedRefKey read the string through item.item.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly KeyHex item;

        private                               ModuleKey(KeyHex item) => this.item = item;

        [DebuggerNonUserCode]
        public              static ModuleKey  NewModuleKey(KeyHex item) => new ModuleKey(item);
        [CompilationMapping(SourceConstructFlags.Field)]
        [DebuggerNonUserCode]
        public              KeyHex            Item => item;
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public              int               Tag  => 0;

        [SpecialName]
        [DebuggerNonUserCode]
        internal            object            __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ModuleKey, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);

        /// <summary>
        /// Formats the whole key through F# structured printing on each call, so the text wraps the
        /// hex rather than being the bare hex. Use Hex for lookups and storage.
        /// </summary>
        public override     string            ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ModuleKey, string>, Unit, string, string, ModuleKey>("%+A")).Invoke(this);
        /// <summary>
        /// Boxes the inner KeyHex and calls its comparer overload, which ignores GenericComparer
        /// and compares ordinally. ModuleKeys therefore sort exactly as their hex strings do.
        /// </summary>
        public              int               CompareTo(ModuleKey obj) => item.CompareTo(obj.item, LanguagePrimitives.GenericComparer);
        /// <summary>
        /// Unboxing throws for null or for an object of another key type.
        /// </summary>
        public              int               CompareTo(object obj) => CompareTo((ModuleKey)obj);
        public              int               CompareTo(object obj, IComparer comp) => item.CompareTo(((ModuleKey)obj).item, comp);
        /// <summary>
        /// The OR with 0 and the zero shift terms leave the value unchanged, so the result is the
        /// KeyHex hash plus the offset once more, wrapping on overflow. Equal keys hash equally,
        /// but a ModuleKey and the KeyHex it wraps get different hash codes.
        /// </summary>
        public              int               GetHashCode(IEqualityComparer comp) => -1640531527 + (item.GetHashCode(comp) + ((0 << 6) + (0 >> 2))) | 0;
        public override     int               GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        /// <summary>
        /// Reads both strings directly rather than calling KeyHex.Equals; it is the same ordinal
        /// check, and comp is unused.
        /// </summary>
        public              bool              Equals(ModuleKey obj, IEqualityComparer comp) => string.Equals(item.item, obj.item.item);
        public              bool              Equals(object obj, IEqualityComparer comp) => obj is ModuleKey ? Equals((ModuleKey)obj, comp) : false;

        /// <summary>
        /// Reaches through both wrapper levels to return the digest string itself.
        /// </summary>
        public              string            Hex              => this.item.item;

        /// <summary>
        /// Unwraps both sides to their strings and compares them ordinally. Two default ModuleKeys
        /// are equal because both strings are null.
        /// </summary>
        public              bool              Equals(ModuleKey obj) {
            var x = item;
            var y = obj.item;

            return string.Equals(x.item, y.item);
        }
        /// <summary>
        /// False for null, for a bare KeyHex and for any other key type, even one holding the same
        /// hex.
        /// </summary>
        public override     bool              Equals(object obj) {
            if (obj is ModuleKey) {
                return  Equals((ModuleKey)obj);
            }

            return      false;
        }
    }

    /// <summary>
    /// Content-addressed identifier for one source file.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public readonly struct FilePathKey :
        IEquatable<FilePathKey>,
        IStructuralEquatable,
        IComparable<FilePathKey>,
        IComparable,
        IStructuralComparable
    {
        /// <summary>
        /// Same wrapper layout as ModuleKey. The separate type stops a file key being passed where
        /// a module key is expected, although a FilePathKey and a ModuleKey with equal Hex strings
        /// would still compare equal as strings.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly KeyHex item;

        private                                FilePathKey(KeyHex item) => this.item = item;

        [DebuggerNonUserCode]
        public              static FilePathKey NewFilePathKey(KeyHex item) => new FilePathKey(item);
        [CompilationMapping(SourceConstructFlags.Field)]
        [DebuggerNonUserCode]
        public              KeyHex             Item => item;
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public              int                Tag  => 0;

        [SpecialName]
        [DebuggerNonUserCode]
        internal            object             __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<FilePathKey, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);

        public override     string             ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<FilePathKey, string>, Unit, string, string, FilePathKey>("%+A")).Invoke(this);
        /// <summary>
        /// Sorts by the inner hex ordinally, so a sorted list of file keys follows digest order,
        /// not path order.
        /// </summary>
        public              int                CompareTo(FilePathKey obj) => item.CompareTo(obj.item, LanguagePrimitives.GenericComparer);
        public              int                CompareTo(object obj) => CompareTo((FilePathKey)obj);
        public              int                CompareTo(object obj, IComparer comp) => item.CompareTo(((FilePathKey)obj).item, comp);
        /// <summary>
        /// Same derivation as the other wrappers: inner KeyHex hash plus the offset, so it suits
        /// in-process dictionaries and sets only.
        /// </summary>
        public              int                GetHashCode(IEqualityComparer comp) => -1640531527 + (item.GetHashCode(comp) + ((0 << 6) + (0 >> 2))) | 0;
        public override     int                GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        /// <summary>
        /// comp is ignored; equality is decided by the two hex strings alone.
        /// </summary>
        public              bool               Equals(FilePathKey obj, IEqualityComparer comp) => string.Equals(item.item, obj.item.item);
        public              bool               Equals(object obj, IEqualityComparer comp) => obj is FilePathKey ? Equals((FilePathKey)obj, comp) : false;

        /// <summary>
        /// The digest text itself, without the structured formatting that ToString adds.
        /// </summary>
        public              string             Hex              => this.item.item;

        /// <summary>
        /// Equal when both wrapped strings are ordinally equal, including both null.
        /// </summary>
        public              bool               Equals(FilePathKey obj) {
            var x = item;
            var y = obj.item;

            return string.Equals(x.item, y.item);
        }
        /// <summary>
        /// Keys of other types with the same hex are not equal to this one.
        /// </summary>
        public override     bool               Equals(object obj) {
            if (obj is FilePathKey) {
                return  Equals((FilePathKey)obj);
            }

            return      false;
        }
    }

    /// <summary>
    /// Content-addressed namespace identifier.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public readonly struct NamespaceKey :
        IEquatable<NamespaceKey>,
        IStructuralEquatable,
        IComparable<NamespaceKey>,
        IComparable,
        IStructuralComparable
    {
        /// <summary>
        /// Same single-field wrapper; the namespace key's hex is whatever KeyHex the caller passes
        /// to NewNamespaceKey.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly KeyHex item;

        private                                 NamespaceKey(KeyHex item) => this.item = item;

        [DebuggerNonUserCode]
        public              static NamespaceKey NewNamespaceKey(KeyHex item) => new NamespaceKey(item);
        [CompilationMapping(SourceConstructFlags.Field)]
        [DebuggerNonUserCode]
        public              KeyHex              Item => item;
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public              int                 Tag  => 0;

        [SpecialName]
        [DebuggerNonUserCode]
        internal            object              __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<NamespaceKey, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);

        public override     string              ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<NamespaceKey, string>, Unit, string, string, NamespaceKey>("%+A")).Invoke(this);
        /// <summary>
        /// Ordering delegates to KeyHex, whose comparer overload compares ordinally whatever
        /// comparer it receives.
        /// </summary>
        public              int                 CompareTo(NamespaceKey obj) => item.CompareTo(obj.item, LanguagePrimitives.GenericComparer);
        public              int                 CompareTo(object obj) => CompareTo((NamespaceKey)obj);
        public              int                 CompareTo(object obj, IComparer comp) => item.CompareTo(((NamespaceKey)obj).item, comp);
        /// <summary>
        /// Depends only on the inner string, so two NamespaceKeys with the same hex land in the
        /// same hash bucket.
        /// </summary>
        public              int                 GetHashCode(IEqualityComparer comp) => -1640531527 + (item.GetHashCode(comp) + ((0 << 6) + (0 >> 2))) | 0;
        public override     int                 GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        public              bool                Equals(NamespaceKey obj, IEqualityComparer comp) => string.Equals(item.item, obj.item.item);
        public              bool                Equals(object obj, IEqualityComparer comp) => obj is NamespaceKey ? Equals((NamespaceKey)obj, comp) : false;

        /// <summary>
        /// Use this, not ToString, when the raw digest is needed.
        /// </summary>
        public              string              Hex              => this.item.item;

        /// <summary>
        /// Compares the inner strings, not the KeyHex values, giving the same ordinal result with
        /// one less call.
        /// </summary>
        public              bool                Equals(NamespaceKey obj) {
            var x = item;
            var y = obj.item;

            return string.Equals(x.item, y.item);
        }
        /// <summary>
        /// False for null or for boxed values of any other type.
        /// </summary>
        public override     bool                Equals(object obj) {
            if (obj is NamespaceKey) {
                return  Equals((NamespaceKey)obj);
            }

            return      false;
        }
    }

    /// <summary>
    /// Identity of a qualifiable reference before it is bound to a module. Combined
    /// with a <see cref="ModuleKey"/> by <see cref="composeQualifiedRefKey"/> to form
    /// a <see cref="QualifiedRefKey"/>.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public readonly struct QualifiableRefKey :
        IEquatable<QualifiableRefKey>,
        IStructuralEquatable,
        IComparable<QualifiableRefKey>,
        IComparable,
        IStructuralComparable
    {
        /// <summary>
        /// composeQualifiedRefKey hashes this field's string as its third part, after the tag and
        /// the module hex.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly KeyHex item;

        private                                      QualifiableRefKey(KeyHex item) => this.item = item;

        [DebuggerNonUserCode]
        public              static QualifiableRefKey NewQualifiableRefKey(KeyHex item) => new QualifiableRefKey(item);
        [CompilationMapping(SourceConstructFlags.Field)]
        [DebuggerNonUserCode]
        public              KeyHex                   Item => item;
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public              int                      Tag  => 0;

        [SpecialName]
        [DebuggerNonUserCode]
        internal            object                   __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<QualifiableRefKey, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);

        public override     string                   ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<QualifiableRefKey, string>, Unit, string, string, QualifiableRefKey>("%+A")).Invoke(this);
        /// <summary>
        /// Orders by the inner hex ordinally; GenericComparer is passed along but not used.
        /// </summary>
        public              int                      CompareTo(QualifiableRefKey obj) => item.CompareTo(obj.item, LanguagePrimitives.GenericComparer);
        public              int                      CompareTo(object obj) => CompareTo((QualifiableRefKey)obj);
        public              int                      CompareTo(object obj, IComparer comp) => item.CompareTo(((QualifiableRefKey)obj).item, comp);
        /// <summary>
        /// Inner KeyHex hash plus the offset; not stable across processes.
        /// </summary>
        public              int                      GetHashCode(IEqualityComparer comp) => -1640531527 + (item.GetHashCode(comp) + ((0 << 6) + (0 >> 2))) | 0;
        public override     int                      GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        public              bool                     Equals(QualifiableRefKey obj, IEqualityComparer comp) => string.Equals(item.item, obj.item.item);
        public              bool                     Equals(object obj, IEqualityComparer comp) => obj is QualifiableRefKey ? Equals((QualifiableRefKey)obj, comp) : false;

        /// <summary>
        /// The digest string that composeQualifiedRefKey feeds into the hash.
        /// </summary>
        public              string                   Hex              => this.item.item;

        /// <summary>
        /// Ordinal equality of the two hex strings.
        /// </summary>
        public              bool                     Equals(QualifiableRefKey obj) {
            var x = item;
            var y = obj.item;

            return string.Equals(x.item, y.item);
        }
        /// <summary>
        /// Wrapper keys of other types never match here, even with identical hex.
        /// </summary>
        public override     bool                     Equals(object obj) {
            if (obj is QualifiableRefKey) {
                return  Equals((QualifiableRefKey)obj);
            }

            return      false;
        }
    }

    /// <summary>
    /// Canonical identifier for a qualified reference: a
    /// <see cref="QualifiableRefKey"/> bound to the <see cref="ModuleKey"/> it is
    /// seen from. Kept distinct from <see cref="ObjectKey"/>.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public readonly struct QualifiedRefKey :
        IEquatable<QualifiedRefKey>,
        IStructuralEquatable,
        IComparable<QualifiedRefKey>,
        IComparable,
        IStructuralComparable
    {
        /// <summary>
        /// Built by composeQualifiedRefKey from "qedRef", the module hex and the qualifiable-ref
        /// hex. The same qualifiable reference seen from two modules therefore gets two different
        /// keys.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly KeyHex item;

        private                                    QualifiedRefKey(KeyHex item) => this.item = item;

        [DebuggerNonUserCode]
        public              static QualifiedRefKey NewQualifiedRefKey(KeyHex item) => new QualifiedRefKey(item);
        [CompilationMapping(SourceConstructFlags.Field)]
        [DebuggerNonUserCode]
        public              KeyHex                 Item => item;
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public              int                    Tag  => 0;

        [SpecialName]
        [DebuggerNonUserCode]
        internal            object                 __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<QualifiedRefKey, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);

        public override     string                 ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<QualifiedRefKey, string>, Unit, string, string, QualifiedRefKey>("%+A")).Invoke(this);
        /// <summary>
        /// Sorts by digest text, so the order carries no meaning about modules or references.
        /// </summary>
        public              int                    CompareTo(QualifiedRefKey obj) => item.CompareTo(obj.item, LanguagePrimitives.GenericComparer);
        public              int                    CompareTo(object obj) => CompareTo((QualifiedRefKey)obj);
        public              int                    CompareTo(object obj, IComparer comp) => item.CompareTo(((QualifiedRefKey)obj).item, comp);
        /// <summary>
        /// Inner KeyHex hash plus the offset; usable only within one process.
        /// </summary>
        public              int                    GetHashCode(IEqualityComparer comp) => -1640531527 + (item.GetHashCode(comp) + ((0 << 6) + (0 >> 2))) | 0;
        public override     int                    GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        public              bool                   Equals(QualifiedRefKey obj, IEqualityComparer comp) => string.Equals(item.item, obj.item.item);
        public              bool                   Equals(object obj, IEqualityComparer comp) => obj is QualifiedRefKey ? Equals((QualifiedRefKey)obj, comp) : false;

        /// <summary>
        /// The digest produced by composeQualifiedRefKey.
        /// </summary>
        public              string                 Hex              => this.item.item;

        /// <summary>
        /// Ordinal comparison of the two wrapped strings.
        /// </summary>
        public              bool                   Equals(QualifiedRefKey obj) {
            var x = item;
            var y = obj.item;

            return string.Equals(x.item, y.item);
        }
        /// <summary>
        /// False for null, a bare KeyHex or any other key type.
        /// </summary>
        public override     bool                   Equals(object obj) {
            if (obj is QualifiedRefKey) {
                return  Equals((QualifiedRefKey)obj);
            }

            return      false;
        }
    }

    /// <summary>
    /// Canonical identifier for a defined object. Distinct from
    /// <see cref="QualifiedRefKey"/> so a defining object and a qualified reference
    /// to it never collide.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public readonly struct ObjectKey :
        IEquatable<ObjectKey>,
        IStructuralEquatable,
        IComparable<ObjectKey>,
        IComparable,
        IStructuralComparable
    {
        /// <summary>
        /// Built by composeObjectKey. Example: module m, type "table", name "dbo.T" hashes
        /// "object", m's hex, "table" and "dbo.T" joined by NUL; the same name with type "view"
        /// gives a different key. Because the parts are hashed in a fixed position, swapping the
        /// type and name strings also changes the key.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly KeyHex item;

        private                              ObjectKey(KeyHex item) => this.item = item;

        [DebuggerNonUserCode]
        public              static ObjectKey NewObjectKey(KeyHex item) => new ObjectKey(item);
        [CompilationMapping(SourceConstructFlags.Field)]
        [DebuggerNonUserCode]
        public              KeyHex           Item => item;
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public              int              Tag  => 0;

        [SpecialName]
        [DebuggerNonUserCode]
        internal            object           __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ObjectKey, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);

        public override     string           ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ObjectKey, string>, Unit, string, string, ObjectKey>("%+A")).Invoke(this);
        /// <summary>
        /// Ordinal order of the digest text; GenericComparer is passed through and ignored.
        /// </summary>
        public              int              CompareTo(ObjectKey obj) => item.CompareTo(obj.item, LanguagePrimitives.GenericComparer);
        public              int              CompareTo(object obj) => CompareTo((ObjectKey)obj);
        public              int              CompareTo(object obj, IComparer comp) => item.CompareTo(((ObjectKey)obj).item, comp);
        /// <summary>
        /// Inner KeyHex hash plus the offset, wrapping on overflow.
        /// </summary>
        public              int              GetHashCode(IEqualityComparer comp) => -1640531527 + (item.GetHashCode(comp) + ((0 << 6) + (0 >> 2))) | 0;
        public override     int              GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        public              bool             Equals(ObjectKey obj, IEqualityComparer comp) => string.Equals(item.item, obj.item.item);
        public              bool             Equals(object obj, IEqualityComparer comp) => obj is ObjectKey ? Equals((ObjectKey)obj, comp) : false;

        /// <summary>
        /// The digest composeObjectKey produced.
        /// </summary>
        public              string           Hex              => this.item.item;

        /// <summary>
        /// Equal only when both hex strings match ordinally.
        /// </summary>
        public              bool             Equals(ObjectKey obj) {
            var x = item;
            var y = obj.item;

            return string.Equals(x.item, y.item);
        }
        /// <summary>
        /// A QualifiedRefKey with the same hex is still not equal, since the type check fails
        /// first.
        /// </summary>
        public override     bool             Equals(object obj) {
            if (obj is ObjectKey) {
                return  Equals((ObjectKey)obj);
            }

            return      false;
        }
    }

    /// <summary>
    /// Canonical identifier for a graph node.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public readonly struct NodeKey :
        IEquatable<NodeKey>,
        IStructuralEquatable,
        IComparable<NodeKey>,
        IComparable,
        IStructuralComparable
    {
        /// <summary>
        /// composeEdgeKey reads two of these through item.item, source first and target second, so
        /// an edge A to B and an edge B to A get different keys.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly KeyHex item;

        private                            NodeKey(KeyHex item) => this.item = item;

        [DebuggerNonUserCode]
        public              static NodeKey NewNodeKey(KeyHex item) => new NodeKey(item);
        [CompilationMapping(SourceConstructFlags.Field)]
        [DebuggerNonUserCode]
        public              KeyHex         Item => item;
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public              int            Tag  => 0;

        [SpecialName]
        [DebuggerNonUserCode]
        internal            object         __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<NodeKey, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);

        public override     string         ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<NodeKey, string>, Unit, string, string, NodeKey>("%+A")).Invoke(this);
        /// <summary>
        /// Node keys sort by digest text ordinally.
        /// </summary>
        public              int            CompareTo(NodeKey obj) => item.CompareTo(obj.item, LanguagePrimitives.GenericComparer);
        public              int            CompareTo(object obj) => CompareTo((NodeKey)obj);
        public              int            CompareTo(object obj, IComparer comp) => item.CompareTo(((NodeKey)obj).item, comp);
        /// <summary>
        /// Inner KeyHex hash plus the offset; valid only within one process.
        /// </summary>
        public              int            GetHashCode(IEqualityComparer comp) => -1640531527 + (item.GetHashCode(comp) + ((0 << 6) + (0 >> 2))) | 0;
        public override     int            GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        public              bool           Equals(NodeKey obj, IEqualityComparer comp) => string.Equals(item.item, obj.item.item);
        public              bool           Equals(object obj, IEqualityComparer comp) => obj is NodeKey ? Equals((NodeKey)obj, comp) : false;

        /// <summary>
        /// The node digest that composeEdgeKey hashes as the source or target part.
        /// </summary>
        public              string         Hex              => this.item.item;

        /// <summary>
        /// Ordinal equality of the wrapped strings.
        /// </summary>
        public              bool           Equals(NodeKey obj) {
            var x = item;
            var y = obj.item;

            return string.Equals(x.item, y.item);
        }
        /// <summary>
        /// False for null or any type other than NodeKey.
        /// </summary>
        public override     bool           Equals(object obj) {
            if (obj is NodeKey) {
                return  Equals((NodeKey)obj);
            }

            return      false;
        }
    }

    /// <summary>
    /// Canonical identifier for a graph edge. Folds the source node key, the edge
    /// label, the target node key, and an ordinal into one hashed value (see
    /// <see cref="composeEdgeKey"/>).
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public readonly struct EdgeKey :
        IEquatable<EdgeKey>,
        IStructuralEquatable,
        IComparable<EdgeKey>,
        IComparable,
        IStructuralComparable
    {
        /// <summary>
        /// The ordinal is hashed as text, so "1" and "01" give different edge keys; callers must
        /// format the same call-site ordinal the same way each time for the key to be reproducible.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly KeyHex item;

        private                            EdgeKey(KeyHex item) => this.item = item;

        [DebuggerNonUserCode]
        public              static EdgeKey NewEdgeKey(KeyHex item) => new EdgeKey(item);
        [CompilationMapping(SourceConstructFlags.Field)]
        [DebuggerNonUserCode]
        public              KeyHex         Item => item;
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public              int            Tag  => 0;

        [SpecialName]
        [DebuggerNonUserCode]
        internal            object         __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<EdgeKey, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);

        public override     string         ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<EdgeKey, string>, Unit, string, string, EdgeKey>("%+A")).Invoke(this);
        /// <summary>
        /// Edge keys sort by digest, not by source, label or ordinal.
        /// </summary>
        public              int            CompareTo(EdgeKey obj) => item.CompareTo(obj.item, LanguagePrimitives.GenericComparer);
        public              int            CompareTo(object obj) => CompareTo((EdgeKey)obj);
        public              int            CompareTo(object obj, IComparer comp) => item.CompareTo(((EdgeKey)obj).item, comp);
        /// <summary>
        /// Inner KeyHex hash plus the offset; not to be persisted.
        /// </summary>
        public              int            GetHashCode(IEqualityComparer comp) => -1640531527 + (item.GetHashCode(comp) + ((0 << 6) + (0 >> 2))) | 0;
        public override     int            GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        public              bool           Equals(EdgeKey obj, IEqualityComparer comp) => string.Equals(item.item, obj.item.item);
        public              bool           Equals(object obj, IEqualityComparer comp) => obj is EdgeKey ? Equals((EdgeKey)obj, comp) : false;

        /// <summary>
        /// The digest composeEdgeKey produced.
        /// </summary>
        public              string         Hex              => this.item.item;

        /// <summary>
        /// Ordinal comparison of both wrapped strings.
        /// </summary>
        public              bool           Equals(EdgeKey obj) {
            var x = item;
            var y = obj.item;

            return string.Equals(x.item, y.item);
        }
        /// <summary>
        /// False for null or for boxed values of other key types.
        /// </summary>
        public override     bool           Equals(object obj) {
            if (obj is EdgeKey) {
                return  Equals((EdgeKey)obj);
            }

            return      false;
        }
    }

    // Ordinal string comparison as a curried F# function, used to sort child hashes.
    [Serializable]
    internal sealed class OrdinalStringComparer : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<string, string, int>
    {
        /// <summary>
        /// The class keeps no state, so this one shared instance serves every sort.
        /// </summary>
        internal static readonly OrdinalStringComparer Instance = new OrdinalStringComparer();

        [DebuggerNonUserCode]
        internal OrdinalStringComparer()
        {
        }

        /// <summary>
        /// Orders by char codes without culture rules, so the sort order, and with it each subtree
        /// hash, does not change with the current culture. CompareOrdinal puts null before any
        /// non-null string.
        /// </summary>
        public override int Invoke(string a, string b) => string.CompareOrdinal(a, b);
    }
}
