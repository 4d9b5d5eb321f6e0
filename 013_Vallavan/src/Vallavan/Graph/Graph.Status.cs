/*
 * Models a graph's lifecycle status as seven shared status values told apart by an integer tag,
 * plus a change event that pairs a status with a timestamp and a list of exceptions. Status
 * equality, hashing and ordering all read only the tag, so statuses sort in declaration order from
 * Inactive (0) to Exit (6). The event compares and hashes its three fields, handing each to the
 * status's own methods, the list's structural methods or FSharp.Core generic helpers.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph
{
    [Serializable]
    public sealed class CodeGraphStatus : IEquatable<CodeGraphStatus>, IStructuralEquatable, IComparable<CodeGraphStatus>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// ToString indexes this array by tag, so its order must match the tags given to the static
        /// instances below.
        /// </summary>
        private static readonly string[] caseNames =
        {
            "Inactive",
            "Provisioning",
            "Activating",
            "Active",
            "Deactivating",
            "Failed",
            "Exit"
        };

        /// <summary>
        /// Every comparison, hash, Is* check and name lookup reads only this field.
        /// </summary>
        internal readonly int tag;

        internal static readonly CodeGraphStatus inactive = new CodeGraphStatus(0);
        internal static readonly CodeGraphStatus provisioning = new CodeGraphStatus(1);
        internal static readonly CodeGraphStatus activating = new CodeGraphStatus(2);
        internal static readonly CodeGraphStatus active = new CodeGraphStatus(3);
        internal static readonly CodeGraphStatus deactivating = new CodeGraphStatus(4);
        internal static readonly CodeGraphStatus failed = new CodeGraphStatus(5);
        internal static readonly CodeGraphStatus exit = new CodeGraphStatus(6);

        /// <summary>
        /// ToString only works for tags 0 to 6, because it uses the tag as an index into caseNames.
        /// </summary>
        internal CodeGraphStatus(int tag)
        {
            this.tag = tag;
        }

        public static CodeGraphStatus Inactive => inactive;

        /// <summary>
        /// The Is* checks compare tags rather than references, so they also hold for any separately
        /// built instance with the same tag.
        /// </summary>
        public bool IsInactive => Tag == 0;

        public static CodeGraphStatus Provisioning => provisioning;

        public bool IsProvisioning => Tag == 1;

        public static CodeGraphStatus Activating => activating;

        public bool IsActivating => Tag == 2;

        public static CodeGraphStatus Active => active;

        public bool IsActive => Tag == 3;

        public static CodeGraphStatus Deactivating => deactivating;

        public bool IsDeactivating => Tag == 4;

        public static CodeGraphStatus Failed => failed;

        public bool IsFailed => Tag == 5;

        public static CodeGraphStatus Exit => exit;

        public bool IsExit => Tag == 6;

        public int Tag => tag;

        public override string ToString()
        {
            return caseNames[tag];
        }

        /// <summary>
        /// A null argument counts as smaller than any status. Otherwise the result is the tag
        /// difference: Active (3) against Activating (2) gives 1, so Active sorts later.
        /// </summary>
        public int CompareTo(CodeGraphStatus obj)
        {
            if (obj == null)
            {
                return 1;
            }
            if (tag == obj.tag)
            {
                return 0;
            }
            return tag - obj.tag;
        }

        public int CompareTo(object obj)
        {
            // A null argument reaches the null branch and returns 1; a non-null object of another
            // type makes the cast throw InvalidCastException.
            return CompareTo((CodeGraphStatus)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            // The comparer is ignored, so ordering is always by tag alone.
            return CompareTo((CodeGraphStatus)obj);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            // The hash is the tag itself, so equal statuses hash alike whatever comparer is
            // passed.
            return tag;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// The comparer is unused, so this matches the comparer-free Equals.
        /// </summary>
        public bool Equals(CodeGraphStatus obj, IEqualityComparer comp)
        {
            if (obj == null)
            {
                return false;
            }
            return tag == obj.tag;
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            CodeGraphStatus other = obj as CodeGraphStatus;
            if (other != null)
            {
                return Equals(other, comp);
            }
            return false;
        }

        public bool Equals(CodeGraphStatus obj)
        {
            if (obj == null)
            {
                return false;
            }
            return tag == obj.tag;
        }

        public override bool Equals(object obj)
        {
            CodeGraphStatus other = obj as CodeGraphStatus;
            if (other != null)
            {
                return Equals(other);
            }
            return false;
        }
    }

    [Serializable]
    public sealed class CodeGraphStatusChangedEvent : IEquatable<CodeGraphStatusChangedEvent>, IStructuralEquatable
    {
        internal CodeGraphStatus status;
        internal DateTimeOffset timestamp;
        internal FSharpList<Exception> exceptions;

        public CodeGraphStatus Status => status;

        public DateTimeOffset Timestamp => timestamp;

        public FSharpList<Exception> Exceptions => exceptions;

        /// <summary>
        /// Fields are stored as given. Hashing and Equals call methods on status and exceptions, so
        /// both must be non-null.
        /// </summary>
        public CodeGraphStatusChangedEvent(CodeGraphStatus status, DateTimeOffset timestamp, FSharpList<Exception> exceptions)
        {
            this.status = status;
            this.timestamp = timestamp;
            this.exceptions = exceptions;
        }

        public override string ToString()
        {
            // The status prints as its case name, and each exception is joined with "; " using its
            // own ToString.
            return "{ Status = " + status + "\n"
                + "  Timestamp = " + timestamp + "\n"
                + "  Exceptions = [" + string.Join("; ", exceptions) + "] }";
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            // Fields are mixed in the order exceptions, timestamp, status. Each step computes
            // -1640531527 + fieldHash + (hash << 6) + (hash >> 2). Starting from 0, the first step
            // gives -1640531527 + exceptionsHash.
            int hash = 0;
            hash = -1640531527 + (exceptions.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, timestamp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (status.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(CodeGraphStatusChangedEvent obj, IEqualityComparer comp)
        {
            if (obj == null)
            {
                return false;
            }
            // Status, then timestamp, then exceptions are checked, and the method returns at the
            // first mismatch. The comparer is passed on so the list compares its elements with it.
            if (!status.Equals(obj.status, comp))
            {
                return false;
            }
            if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, timestamp, obj.timestamp))
            {
                return false;
            }
            return exceptions.Equals((object)obj.exceptions, comp);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            CodeGraphStatusChangedEvent other = obj as CodeGraphStatusChangedEvent;
            if (other != null)
            {
                return Equals(other, comp);
            }
            return false;
        }

        public bool Equals(CodeGraphStatusChangedEvent obj)
        {
            if (obj == null)
            {
                return false;
            }
            // The comparer-free path checks the same three fields in the same order, using
            // FSharp.Core's generic equality for the timestamp and the list.
            if (!status.Equals(obj.status))
            {
                return false;
            }
            if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(timestamp, obj.timestamp))
            {
                return false;
            }
            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(exceptions, obj.exceptions);
        }

        public override bool Equals(object obj)
        {
            CodeGraphStatusChangedEvent other = obj as CodeGraphStatusChangedEvent;
            if (other != null)
            {
                return Equals(other);
            }
            return false;
        }
    }
}
