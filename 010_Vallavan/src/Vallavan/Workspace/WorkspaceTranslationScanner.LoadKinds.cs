/*
 * Defines three closed sets of cases as immutable classes with value equality and ordering: a load
 * kind (three cases), a location kind (two) and an LZ4 stream mode (two plain cases plus one
 * carrying a recycle flag). Each case has an integer tag. Plain cases are shared static instances
 * returned by properties, and callers test them with the Is properties or Tag. Equality and
 * hashing use the tag alone, and ordering subtracts tags, so cases sort in declaration order. The
 * structural overloads ignore the supplied comparer and defer to the plain methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.IO.Compression;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace
{
    public static partial class WorkspaceTranslationScanner
    {
        // ─── Load kinds ─────────────────────────────────────────────────

        [Serializable]
        [RequireQualifiedAccess]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public sealed class LoadKind : IEquatable<LoadKind>, IStructuralEquatable, IComparable<LoadKind>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// The only state (0 Full, 1 Metadata, 2 MetadataStrict), so it drives equality,
            /// hashing, ordering and text.
            /// </summary>
            internal readonly int _tag;

            /// <summary>
            /// Created once when the type is initialised; the static properties return these same
            /// instances.
            /// </summary>
            internal static readonly LoadKind _unique_Full = new LoadKind(0);
            internal static readonly LoadKind _unique_Metadata = new LoadKind(1);
            internal static readonly LoadKind _unique_MetadataStrict = new LoadKind(2);

            internal LoadKind(int _tag)
            {
                this._tag = _tag;
            }

            public static LoadKind Full => _unique_Full;

            /// <summary>
            /// Tests the tag rather than reference identity, so an instance built through the
            /// internal constructor with tag 0 also counts as Full.
            /// </summary>
            public bool IsFull => Tag == 0;

            public static LoadKind Metadata => _unique_Metadata;

            public bool IsMetadata => Tag == 1;

            public static LoadKind MetadataStrict => _unique_MetadataStrict;

            public bool IsMetadataStrict => Tag == 2;

            public int Tag => _tag;

            internal object __DebugDisplay() => ToString();

            public override string ToString()
            {
                // Tags 1 and 2 are named explicitly; tag 0 and any other value fall through to
                // "Full".
                switch (_tag)
                {
                    case 1: return "Metadata";
                    case 2: return "MetadataStrict";
                    default: return "Full";
                }
            }

            /// <summary>
            /// Null sorts below every instance (returns 1); otherwise the result is the tag
            /// difference, e.g. Full against MetadataStrict gives 0 - 2 = -2.
            /// </summary>
            public int CompareTo(LoadKind obj)
            {
                if (obj is null)
                    return 1;
                if (_tag == obj._tag)
                    return 0;
                return _tag - obj._tag;
            }

            /// <summary>
            /// The cast throws InvalidCastException for a non-null object of another type; null
            /// passes through and yields 1.
            /// </summary>
            public int CompareTo(object obj) => CompareTo((LoadKind)obj);

            public int CompareTo(object obj, IComparer comp) => CompareTo((LoadKind)obj);

            /// <summary>
            /// The comparer is ignored; hashing by tag matches tag-based Equals.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) => _tag;

            public override int GetHashCode() => _tag;

            public bool Equals(LoadKind obj, IEqualityComparer comp) => Equals(obj);

            public bool Equals(object obj, IEqualityComparer comp)
                => obj is LoadKind other && Equals(other, comp);

            /// <summary>
            /// Null is never equal; two instances are equal exactly when their tags match.
            /// </summary>
            public bool Equals(LoadKind obj) => !(obj is null) && _tag == obj._tag;

            public override bool Equals(object obj) => obj is LoadKind other && Equals(other);
        }

        // ─── Location kinds ─────────────────────────────────────────────

        [Serializable]
        [RequireQualifiedAccess]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public sealed class LocationKind : IEquatable<LocationKind>, IStructuralEquatable, IComparable<LocationKind>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// 0 Workspace, 1 PackageCache, with the same tag-based scheme as LoadKind.
            /// </summary>
            internal readonly int _tag;

            internal static readonly LocationKind _unique_Workspace = new LocationKind(0);
            internal static readonly LocationKind _unique_PackageCache = new LocationKind(1);

            internal LocationKind(int _tag)
            {
                this._tag = _tag;
            }

            public static LocationKind Workspace => _unique_Workspace;

            public bool IsWorkspace => Tag == 0;

            public static LocationKind PackageCache => _unique_PackageCache;

            public bool IsPackageCache => Tag == 1;

            public int Tag => _tag;

            internal object __DebugDisplay() => ToString();

            /// <summary>
            /// Only tag 1 prints "PackageCache"; every other tag prints "Workspace".
            /// </summary>
            public override string ToString() => _tag == 1 ? "PackageCache" : "Workspace";

            /// <summary>
            /// Workspace sorts before PackageCache: 0 - 1 = -1.
            /// </summary>
            public int CompareTo(LocationKind obj)
            {
                if (obj is null)
                    return 1;
                if (_tag == obj._tag)
                    return 0;
                return _tag - obj._tag;
            }

            public int CompareTo(object obj) => CompareTo((LocationKind)obj);

            public int CompareTo(object obj, IComparer comp) => CompareTo((LocationKind)obj);

            public int GetHashCode(IEqualityComparer comp) => _tag;

            public override int GetHashCode() => _tag;

            public bool Equals(LocationKind obj, IEqualityComparer comp) => Equals(obj);

            public bool Equals(object obj, IEqualityComparer comp)
                => obj is LocationKind other && Equals(other, comp);

            public bool Equals(LocationKind obj) => !(obj is null) && _tag == obj._tag;

            public override bool Equals(object obj) => obj is LocationKind other && Equals(other);
        }

        // ─── LZ4 stream modes ───────────────────────────────────────────

        [Serializable]
        [RequireQualifiedAccess]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public abstract partial class LZ4StreamMode : IEquatable<LZ4StreamMode>, IStructuralEquatable, IComparable<LZ4StreamMode>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Direct and Buffer carry no data, so one shared instance each suffices; NewMemoryCopy
            /// builds a new instance on every call.
            /// </summary>
            internal static readonly LZ4StreamMode _unique_Direct = new _Direct();
            internal static readonly LZ4StreamMode _unique_Buffer = new _Buffer();

            internal LZ4StreamMode() { }

            public static LZ4StreamMode Direct => _unique_Direct;

            public bool IsDirect => this is _Direct;

            public static LZ4StreamMode Buffer => _unique_Buffer;

            public bool IsBuffer => this is _Buffer;

            public static LZ4StreamMode NewMemoryCopy(bool _recycle)
                => new MemoryCopy(_recycle);

            public bool IsMemoryCopy => this is MemoryCopy;

            /// <summary>
            /// Derived from the runtime subclass rather than stored: MemoryCopy 2, _Buffer 1,
            /// anything else 0.
            /// </summary>
            public int Tag
            {
                get
                {
                    if (this is MemoryCopy)
                        return 2;
                    if (this is _Buffer)
                        return 1;
                    return 0;
                }
            }

            internal object __DebugDisplay() => ToString();

            public override string ToString()
            {
                // The flag is written in lower case, e.g. NewMemoryCopy(true) prints "MemoryCopy
                // true".
                if (this is MemoryCopy copy)
                    return "MemoryCopy " + (copy._recycle ? "true" : "false");
                if (this is _Buffer)
                    return "Buffer";
                return "Direct";
            }

            /// <summary>
            /// Orders by Tag first, so Buffer against MemoryCopy gives 1 - 2 = -1; two MemoryCopy
            /// values then compare by flag, with true against false giving 1 - 0 = 1.
            /// </summary>
            public int CompareTo(LZ4StreamMode obj)
            {
                if (obj is null)
                    return 1;
                int thisTag = Tag;
                int otherTag = obj.Tag;
                if (thisTag != otherTag)
                    return thisTag - otherTag;
                if (this is MemoryCopy thisCopy)
                {
                    // Equal tags of 2 mean obj is also a MemoryCopy, so this cast succeeds.
                    var otherCopy = (MemoryCopy)obj;
                    return (thisCopy._recycle ? 1 : 0) - (otherCopy._recycle ? 1 : 0);
                }
                // Two Direct or two Buffer values compare equal.
                return 0;
            }

            /// <summary>
            /// As with the other kinds, a non-null object of another type makes this cast throw
            /// InvalidCastException.
            /// </summary>
            public int CompareTo(object obj) => CompareTo((LZ4StreamMode)obj);
        }
    }
}
