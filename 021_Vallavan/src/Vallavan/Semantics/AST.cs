/*
 * Models two things: a closed set of eight table lifecycle triggers and a page control paired with
 * optional content. Each trigger is a shared instance carrying an integer tag, and that tag alone
 * drives its name, ordering, equality and hash. Names convert both ways, with parsing matched
 * case-insensitively. The page control is compared by value over both of its fields.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Semantics
{
    /// <summary>
    /// A trigger that fires at points during a table's lifecycle.
    /// </summary>
    [Serializable]
    public sealed class TableExtensionTrigger :
        IEquatable<TableExtensionTrigger>,
        IStructuralEquatable,
        IComparable<TableExtensionTrigger>,
        IComparable,
        IStructuralComparable
    {
        /// <summary>
        /// Only state of a trigger, 0 to 7 in declaration order. Equality, hashing, ordering, Name
        /// and every Is property read it.
        /// </summary>
        internal readonly int _tag;

        /// <summary>
        /// Each case is built once and handed out by the matching static property, so parsing or
        /// naming a trigger returns these same instances.
        /// </summary>
        internal static readonly TableExtensionTrigger _unique_OnBeforeInsert = new TableExtensionTrigger(0);
        internal static readonly TableExtensionTrigger _unique_OnAfterInsert = new TableExtensionTrigger(1);
        internal static readonly TableExtensionTrigger _unique_OnBeforeModify = new TableExtensionTrigger(2);
        internal static readonly TableExtensionTrigger _unique_OnAfterModify = new TableExtensionTrigger(3);
        internal static readonly TableExtensionTrigger _unique_OnBeforeDelete = new TableExtensionTrigger(4);
        internal static readonly TableExtensionTrigger _unique_OnAfterDelete = new TableExtensionTrigger(5);
        internal static readonly TableExtensionTrigger _unique_OnBeforeRename = new TableExtensionTrigger(6);
        internal static readonly TableExtensionTrigger _unique_OnAfterRename = new TableExtensionTrigger(7);

        /// <summary>
        /// The tag is not range-checked. A tag outside 0 to 7 makes every Is property false and
        /// Name fall through to "OnBeforeInsert".
        /// </summary>
        internal TableExtensionTrigger(int tag)
        {
            this._tag = tag;
        }

        public static TableExtensionTrigger OnBeforeInsert => _unique_OnBeforeInsert;
        public bool IsOnBeforeInsert => Tag == 0;

        public static TableExtensionTrigger OnAfterInsert => _unique_OnAfterInsert;
        public bool IsOnAfterInsert => Tag == 1;

        public static TableExtensionTrigger OnBeforeModify => _unique_OnBeforeModify;
        public bool IsOnBeforeModify => Tag == 2;

        public static TableExtensionTrigger OnAfterModify => _unique_OnAfterModify;
        public bool IsOnAfterModify => Tag == 3;

        public static TableExtensionTrigger OnBeforeDelete => _unique_OnBeforeDelete;
        public bool IsOnBeforeDelete => Tag == 4;

        public static TableExtensionTrigger OnAfterDelete => _unique_OnAfterDelete;
        public bool IsOnAfterDelete => Tag == 5;

        public static TableExtensionTrigger OnBeforeRename => _unique_OnBeforeRename;
        public bool IsOnBeforeRename => Tag == 6;

        public static TableExtensionTrigger OnAfterRename => _unique_OnAfterRename;
        public bool IsOnAfterRename => Tag == 7;

        public int Tag => _tag;

        public string Name
        {
            get
            {
                // The default branch covers tag 0 as well as any other value, so Name always
                // returns one of the eight names.
                switch (Tag)
                {
                    case 1: return "OnAfterInsert";
                    case 2: return "OnBeforeModify";
                    case 3: return "OnAfterModify";
                    case 4: return "OnBeforeDelete";
                    case 5: return "OnAfterDelete";
                    case 6: return "OnBeforeRename";
                    case 7: return "OnAfterRename";
                    default: return "OnBeforeInsert";
                }
            }
        }

        /// <summary>
        /// Matching is ordinal and case-insensitive, so "onafterdelete" yields OnAfterDelete. A
        /// null or unmatched name matches no case and reaches the throw, which names the rejected
        /// input.
        /// </summary>
        public static TableExtensionTrigger OfName(string name)
        {
            if (string.Equals("OnBeforeInsert", name, StringComparison.OrdinalIgnoreCase))
                return OnBeforeInsert;
            if (string.Equals("OnAfterInsert", name, StringComparison.OrdinalIgnoreCase))
                return OnAfterInsert;
            if (string.Equals("OnBeforeModify", name, StringComparison.OrdinalIgnoreCase))
                return OnBeforeModify;
            if (string.Equals("OnAfterModify", name, StringComparison.OrdinalIgnoreCase))
                return OnAfterModify;
            if (string.Equals("OnBeforeDelete", name, StringComparison.OrdinalIgnoreCase))
                return OnBeforeDelete;
            if (string.Equals("OnAfterDelete", name, StringComparison.OrdinalIgnoreCase))
                return OnAfterDelete;
            if (string.Equals("OnBeforeRename", name, StringComparison.OrdinalIgnoreCase))
                return OnBeforeRename;
            if (string.Equals("OnAfterRename", name, StringComparison.OrdinalIgnoreCase))
                return OnAfterRename;
            throw new Exception($"Invalid name of table extension trigger: '{name}'");
        }

        public override string ToString() => Name;

        /// <summary>
        /// Order follows the tags, so insert sorts before modify, then delete, then rename, and
        /// Before sorts before After for the same operation. For example, OnBeforeInsert against
        /// OnAfterModify gives 0 - 3 = -3. Any instance sorts after null.
        /// </summary>
        public int CompareTo(TableExtensionTrigger obj)
        {
            if (obj == null)
                return 1;
            return _tag - obj._tag;
        }

        /// <summary>
        /// The cast throws InvalidCastException for a non-trigger, while null casts to null and
        /// compares as 1.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((TableExtensionTrigger)obj);

        /// <summary>
        /// The comparer is ignored and ordering stays by tag.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) => CompareTo((TableExtensionTrigger)obj);

        /// <summary>
        /// The comparer is ignored and the hash is the tag itself, so equal triggers hash alike.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) => _tag;

        /// <summary>
        /// Routes through the comparer overload, which returns the tag, so both hash paths agree.
        /// </summary>
        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// The comparer is ignored and equality reduces to tag equality.
        /// </summary>
        public bool Equals(TableExtensionTrigger obj, IEqualityComparer comp) => Equals(obj);

        public bool Equals(object obj, IEqualityComparer comp) =>
            obj is TableExtensionTrigger other && Equals(other, comp);

        /// <summary>
        /// Compares tags rather than references, so a trigger built with an existing tag still
        /// equals the shared instance.
        /// </summary>
        public bool Equals(TableExtensionTrigger obj) => obj != null && _tag == obj._tag;

        public override bool Equals(object obj) =>
            obj is TableExtensionTrigger other && Equals(other);
    }

    /// <summary>
    /// A control within a page, with optional referenced content.
    /// </summary>
    [Serializable]
    public sealed class PageControlNode
    {
        public Identifier Identifier { get; }
        /// <summary>
        /// None when the control references no content. In .NET, F# represents None as null, which
        /// the members below must tolerate.
        /// </summary>
        public FSharpOption<QualifiedObjectReference> Content { get; }

        public PageControlNode(Identifier identifier,
                               FSharpOption<QualifiedObjectReference> content)
        {
            this.Identifier = identifier;
            this.Content = content;
        }

        /// <summary>Equal by value, as the record it is: the control a path names is the one a name resolves to.</summary>
        public override bool Equals(object obj) => obj is PageControlNode other && Identifier.Equals(other.Identifier) && Equals(Content, other.Content);

        /// <summary>
        /// Hashes the same two fields Equals compares, keeping the two consistent. HashCode.Combine
        /// accepts a null Content for None.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(Identifier, Content);

        public override string ToString()
        {
            // A None Content is null and interpolates as empty text, so it prints as "Content = ".
            return $"PageControlNode {{ Identifier = {this.Identifier}, Content = {this.Content} }}";
        }
    }
}
