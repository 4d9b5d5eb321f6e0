/*
 * Defines a two-case action tree, where a node is either a named leaf with an optional caption and
 * an optional integer source, or a named group holding an ordered list of child nodes. It also
 * defines ActionGroup, which pairs an area name with a list of such nodes. Both types compare by
 * value: equality, hashing and ordering look at field contents, and ActionNode first splits on its
 * integer Tag before comparing fields. Hashes fold fields through a shared Mix step, and the
 * structural overloads hand the caller's comparer on to the child list.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Analysis;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.WorkspaceQuery
{
    /// <summary>Action reference or named group of actions</summary>
    [Serializable]
    [RequireQualifiedAccess]
    [DebuggerDisplay("{DebugDisplay(),nq}")]
    public abstract class ActionNode : IEquatable<ActionNode>, IStructuralEquatable, IComparable<ActionNode>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// The internal constructor keeps other assemblies from adding cases; Tag, hashing,
        /// equality and the casts below treat every node that is not a Group as a Leaf.
        /// </summary>
        internal ActionNode()
        {
        }

        /// <summary>
        /// Nothing is checked here, so a null name is stored as is and later contributes 0 to the
        /// hash.
        /// </summary>
        public static ActionNode NewLeaf(string _name, FSharpOption<string> _caption, FSharpOption<int> _source)
        {
            return new Leaf(_name, _caption, _source);
        }

        /// <summary>
        /// The list is kept by reference, and an empty list gives a group with no children.
        /// </summary>
        public static ActionNode NewGroup(string _name, FSharpList<ActionNode> _items)
        {
            return new Group(_name, _items);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsLeaf => this is Leaf;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsGroup => this is Group;

        /// <summary>
        /// Case number used for ordering and for the quick mismatch check in Equals: Leaf is 0 and
        /// Group is 1, so any leaf sorts before any group.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Tag => this is Group ? 1 : 0;

        /// <summary>
        /// Renders the node with F# structured %A formatting for the debugger display attribute.
        /// </summary>
        internal object DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ActionNode, string>>(
                new PrintfFormat<FSharpFunc<ActionNode, string>, Unit, string, string, ActionNode>("%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            // Only the case name is shown, e.g. a group yields "ActionNode.Group"; field values
            // are left out.
            return $"ActionNode.{this.GetType().Name}";
        }

        /// <summary>
        /// Folds one value into a running hash by adding the value, the hash shifted left by 6, the
        /// hash shifted right by 2 and a fixed constant. For hash 0 and value 5 this gives
        /// -1640531527 + 5 = -1640531522, so the order of Mix calls changes the result.
        /// </summary>
        private static int Mix(int hash, int value)
        {
            return -1640531527 + (value + ((hash << 6) + (hash >> 2)));
        }

        public int CompareTo(ActionNode obj)
        {
            // Any node sorts after null.
            if (obj == null)
            {
                return 1;
            }
            int thisTag = Tag;
            int otherTag = obj.Tag;
            if (thisTag == otherTag)
            {
                // Same case: field-by-field ordering is delegated to WorkspaceComparers2.
                return WorkspaceComparers2.CompareActionNode(this, obj, null);
            }
            // Different cases: the tag difference decides, so a Leaf against a Group gives 0 - 1 =
            // -1.
            return thisTag - otherTag;
        }

        public int CompareTo(object obj)
        {
            // A non-ActionNode argument makes the cast throw InvalidCastException; a null argument
            // casts to null and returns 1.
            return CompareTo((ActionNode)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            ActionNode other = (ActionNode)obj;
            if (other == null)
            {
                return 1;
            }
            int thisTag = Tag;
            int otherTag = other.Tag;
            if (thisTag == otherTag)
            {
                // Same case: delegates with the caller's comparer, so the fields are compared with
                // it rather than with the default.
                return WorkspaceComparers2.CompareActionNodeWith(comp, this, other, null);
            }
            return thisTag - otherTag;
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int hash;
            // The leaf hash starts from 0 and mixes source, caption, then name; the group branch
            // starts from 1, so the two cases begin from different seeds.
            if (this is Leaf leaf)
            {
                hash = 0;
                hash = Mix(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, leaf._source));
                hash = Mix(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, leaf._caption));
                // A null name contributes 0.
                hash = Mix(hash, leaf._name == null ? 0 : leaf._name.GetHashCode());
                return hash;
            }
            Group group = (Group)this;
            hash = 1;
            // The child list is hashed structurally with the same comparer, so nested groups are
            // folded into the result.
            hash = Mix(hash, group._items.GetHashCode(comp));
            hash = Mix(hash, group._name == null ? 0 : group._name.GetHashCode());
            return hash;
        }

        public sealed override int GetHashCode()
        {
            // Default hashing goes through the structural overload with the library's generic
            // equality comparer.
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(ActionNode obj, IEqualityComparer comp)
        {
            // A tag mismatch returns false early, and a match means both nodes are the same case,
            // so the casts below succeed.
            if (obj == null || Tag != obj.Tag)
            {
                return false;
            }
            if (this is Leaf leaf)
            {
                Leaf otherLeaf = (Leaf)obj;
                // Names use ordinal string equality, and captions and sources are option values
                // compared through comp; each check runs only if the one before it passed.
                return string.Equals(leaf._name, otherLeaf._name)
                    && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, leaf._caption, otherLeaf._caption)
                    && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, leaf._source, otherLeaf._source);
            }
            Group group = (Group)this;
            Group otherGroup = (Group)obj;
            // Groups match only when the names are equal and the child lists are equal element by
            // element in the same order.
            return string.Equals(group._name, otherGroup._name)
                && group._items.Equals(otherGroup._items, comp);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            // The as cast yields null for other types, so they give false instead of throwing as
            // CompareTo(object) does.
            ActionNode other = obj as ActionNode;
            if (other != null)
            {
                return Equals(other, comp);
            }
            return false;
        }

        public bool Equals(ActionNode obj)
        {
            if (obj == null || Tag != obj.Tag)
            {
                return false;
            }
            if (this is Leaf leaf)
            {
                Leaf otherLeaf = (Leaf)obj;
                // This overload uses the library's default generic equality for the option fields
                // instead of a caller's comparer.
                return string.Equals(leaf._name, otherLeaf._name)
                    && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(leaf._caption, otherLeaf._caption)
                    && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(leaf._source, otherLeaf._source);
            }
            Group group = (Group)this;
            Group otherGroup = (Group)obj;
            return string.Equals(group._name, otherGroup._name)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(group._items, otherGroup._items);
        }

        public sealed override bool Equals(object obj)
        {
            ActionNode other = obj as ActionNode;
            if (other != null)
            {
                return Equals(other);
            }
            return false;
        }

        /// <summary>Leaf action reference node with optional caption and source index</summary>
        [Serializable]
        [DebuggerTypeProxy(typeof(LeafDebugView))]
        [DebuggerDisplay("{DebugDisplay(),nq}")]
        public class Leaf : ActionNode
        {
            /// <summary>
            /// These fields are readonly and set only in the constructor, so a leaf keeps the same
            /// hash and equality for its whole life.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string _name;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpOption<string> _caption;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpOption<int> _source;

            internal Leaf(string _name, FSharpOption<string> _caption, FSharpOption<int> _source)
            {
                this._name = _name;
                this._caption = _caption;
                this._source = _source;
            }

            public string name => _name;

            public FSharpOption<string> caption => _caption;

            public FSharpOption<int> source => _source;
        }

        /// <summary>Group action with nested actions</summary>
        [Serializable]
        [DebuggerTypeProxy(typeof(GroupDebugView))]
        [DebuggerDisplay("{DebugDisplay(),nq}")]
        public class Group : ActionNode
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string _name;
            /// <summary>
            /// Children in order; order matters to equality, hashing and comparison.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpList<ActionNode> _items;

            internal Group(string _name, FSharpList<ActionNode> _items)
            {
                this._name = _name;
                this._items = _items;
            }

            public string name => _name;

            public FSharpList<ActionNode> items => _items;
        }

        /// <summary>
        /// Debugger proxy that shows the leaf's hidden fields as plain properties.
        /// </summary>
        internal class LeafDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Leaf _obj;

            public LeafDebugView(Leaf obj)
            {
                _obj = obj;
            }

            public string name => _obj._name;

            public FSharpOption<string> caption => _obj._caption;

            public FSharpOption<int> source => _obj._source;
        }

        /// <summary>
        /// Debugger proxy that shows the group's name and children as plain properties.
        /// </summary>
        internal class GroupDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Group _obj;

            public GroupDebugView(Group obj)
            {
                _obj = obj;
            }

            public string name => _obj._name;

            public FSharpList<ActionNode> items => _obj._items;
        }
    }

    [Serializable]
    public sealed class ActionGroup : IEquatable<ActionGroup>, IStructuralEquatable, IComparable<ActionGroup>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Unlike the node fields, these are not readonly, so code in this assembly can reassign
        /// them; equality, hashing and ordering read their current values.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string areaName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<ActionNode> nodes;

        public string AreaName => areaName;

        public FSharpList<ActionNode> Items => nodes;

        public ActionGroup(string areaName, FSharpList<ActionNode> items)
        {
            this.areaName = areaName;
            nodes = items;
        }

        public override string ToString()
        {
            // The items part is whatever the list's own ToString returns.
            return $"ActionGroup {{ AreaName = {this.AreaName}, Items = {this.Items} }}";
        }

        private static int Mix(int hash, int value)
        {
            return -1640531527 + (value + ((hash << 6) + (hash >> 2)));
        }

        public int CompareTo(ActionGroup obj)
        {
            if (obj == null)
            {
                return 1;
            }
            // Area names order first by ordinal comparison, where null sorts before any string;
            // only on a tie do the node lists decide.
            int result = string.CompareOrdinal(areaName, obj.areaName);
            if (result != 0)
            {
                return result;
            }
            // The node lists compare element by element with the library's generic comparer.
            return nodes.CompareTo(obj.nodes, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            // The cast throws for a non-ActionGroup argument, and a null argument returns 1.
            return CompareTo((ActionGroup)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            ActionGroup other = (ActionGroup)obj;
            if (other == null)
            {
                return 1;
            }
            int result = string.CompareOrdinal(areaName, other.areaName);
            if (result != 0)
            {
                return result;
            }
            // Same order as above, but the caller's comparer is passed to the list.
            return nodes.CompareTo(other.nodes, comp);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            // Seed 0, then the node list hash, then the area name, where null contributes 0.
            int hash = 0;
            hash = Mix(hash, nodes.GetHashCode(comp));
            hash = Mix(hash, areaName == null ? 0 : areaName.GetHashCode());
            return hash;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(ActionGroup obj, IEqualityComparer comp)
        {
            if (obj == null)
            {
                return false;
            }
            // The ordinal area-name check runs first and short-circuits before the list
            // comparison.
            return string.Equals(areaName, obj.areaName) && nodes.Equals(obj.nodes, comp);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            ActionGroup other = obj as ActionGroup;
            if (other != null)
            {
                return Equals(other, comp);
            }
            return false;
        }

        public bool Equals(ActionGroup obj)
        {
            if (obj == null)
            {
                return false;
            }
            // Without a comparer, the node lists fall back to the library's default generic
            // equality.
            return string.Equals(areaName, obj.areaName)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(nodes, obj.nodes);
        }

        public sealed override bool Equals(object obj)
        {
            // The as cast yields null for other types, so they give false instead of throwing.
            ActionGroup other = obj as ActionGroup;
            if (other != null)
            {
                return Equals(other);
            }
            return false;
        }
    }
}
