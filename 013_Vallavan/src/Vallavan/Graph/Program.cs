/*
 * Models a closed set of four graph insight queries (user action, commit, event publisher, Rimd)
 * as subclasses of one abstract base; each case holds an int node id, and Rimd also holds a nested
 * RimdInsightQuery. The New* factories build the cases, and each case's constructor stores a fixed
 * integer tag in the base. Comparison, equality and hashing are structural: they check the tag
 * first, then the case's fields, and Rimd passes the work on to its nested query. StartNode,
 * SearchDirection and InsightKind read the case to give a caller one start node, one edge
 * direction and one insight kind.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;
using Vallavan.License;

namespace Vallavan.Graph
{
    [Serializable]
    public abstract class InsightQuery : IEquatable<InsightQuery>, IStructuralEquatable, IComparable<InsightQuery>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// The tag values set the order between cases, because CompareCore subtracts tags:
        /// UserAction &lt; Commit &lt; EventPublisher &lt; Rimd.
        /// </summary>
        private const int UserActionTag = 0;
        private const int CommitTag = 1;
        private const int EventPublisherTag = 2;
        private const int RimdTag = 3;

        /// <summary>
        /// Public copies of the private tag values, so callers can switch on Tag without type
        /// tests.
        /// </summary>
        public static class Tags
        {
            public const int UserAction = UserActionTag;
            public const int Commit = CommitTag;
            public const int EventPublisher = EventPublisherTag;
            public const int Rimd = RimdTag;
        }

        internal readonly int _tag;

        /// <summary>
        /// Being internal, this constructor keeps any subclass inside this assembly, so the four
        /// nested cases are the only kinds built here.
        /// </summary>
        internal InsightQuery(int tag)
        {
            _tag = tag;
        }

        public static InsightQuery NewUserAction(int target)
        {
            return new UserAction(target);
        }

        public bool IsUserAction => Tag == UserActionTag;

        public static InsightQuery NewCommit(int source)
        {
            return new Commit(source);
        }

        public bool IsCommit => Tag == CommitTag;

        public static InsightQuery NewEventPublisher(int source)
        {
            return new EventPublisher(source);
        }

        public bool IsEventPublisher => Tag == EventPublisherTag;

        public static InsightQuery NewRimd(int source, RimdInsightQuery query)
        {
            return new Rimd(source, query);
        }

        public bool IsRimd => Tag == RimdTag;

        public int Tag => _tag;

        public override string ToString()
        {
            // Prints the derived StartNode, SearchDirection and InsightKind rather than the raw
            // fields, so a Rimd's nested query does not show in the text.
            return $"InsightQuery.{this.GetType().Name} {{ StartNode = {this.StartNode}, SearchDirection = {this.SearchDirection}, InsightKind = {this.InsightKind} }}";
        }

        public int CompareTo(InsightQuery obj)
        {
            return CompareCore(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            // The cast throws InvalidCastException when obj is not an InsightQuery, while a null
            // obj casts to null and sorts below this instance.
            return CompareTo((InsightQuery)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            return CompareCore((InsightQuery)obj, comp);
        }

        /// <summary>
        /// A null other counts as smaller, so the result is 1. When the tags differ, the tag
        /// difference is returned: Commit (1) against Rimd (3) gives -2. When the tags match, the
        /// result comes from the case's fields.
        /// </summary>
        private int CompareCore(InsightQuery other, IComparer comp)
        {
            if (other == null)
            {
                return 1;
            }
            if (_tag != other._tag)
            {
                return _tag - other._tag;
            }
            switch (this)
            {
                case UserAction self when other is UserAction that:
                    return CompareInts(self._target, that._target);
                case Commit self when other is Commit that:
                    return CompareInts(self._source, that._source);
                case EventPublisher self when other is EventPublisher that:
                    return CompareInts(self._source, that._source);
                case Rimd self when other is Rimd that:
                    // Rimd orders by source node first and looks at the nested query only when the
                    // sources are equal, passing it the same comparer.
                    int result = CompareInts(self._source, that._source);
                    if (result != 0)
                    {
                        return result;
                    }
                    return self._query.CompareTo(that._query, comp);
                default:
                    return 0;
            }
        }

        private static int CompareInts(int left, int right)
        {
            // Gives -1, 0 or 1 without subtracting, so unlike left - right it cannot overflow. For
            // example, left 3 and right 7 gives 0 - 1 = -1.
            return (left > right ? 1 : 0) - (left < right ? 1 : 0);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            // The case tag is hashed together with the field, so equal ids in different cases need
            // not collide. Rimd first combines its tag with the nested query's hash, then combines
            // that with the source.
            switch (this)
            {
                case UserAction userAction:
                    return CombineHash(UserActionTag, userAction._target);
                case Commit commit:
                    return CombineHash(CommitTag, commit._source);
                case EventPublisher eventPublisher:
                    return CombineHash(EventPublisherTag, eventPublisher._source);
                case Rimd rimd:
                    return CombineHash(CombineHash(RimdTag, rimd._query.GetHashCode(comp)), rimd._source);
                default:
                    return 0;
            }
        }

        private static int CombineHash(int seed, int value)
        {
            // Runs in unchecked int arithmetic, so large values wrap. For example, seed 1 and
            // value 5: (1 << 6) + (1 >> 2) = 64, 64 + 5 = 69, and -1640531527 + 69 = -1640531458.
            return -1640531527 + (value + ((seed << 6) + (seed >> 2)));
        }

        public sealed override int GetHashCode()
        {
            // Being sealed, this override cannot be replaced in a subclass, so the hash stays tied
            // to the structural Equals below.
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Mirrors CompareCore. A null obj or a different tag gives false, and otherwise the case's
        /// fields are compared, with comp passed into Rimd's nested query.
        /// </summary>
        public bool Equals(InsightQuery obj, IEqualityComparer comp)
        {
            if (obj == null || _tag != obj._tag)
            {
                return false;
            }
            switch (this)
            {
                case UserAction self when obj is UserAction that:
                    return self._target == that._target;
                case Commit self when obj is Commit that:
                    return self._source == that._source;
                case EventPublisher self when obj is EventPublisher that:
                    return self._source == that._source;
                case Rimd self when obj is Rimd that:
                    return self._source == that._source && self._query.Equals(that._query, comp);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Gives false for null and for any object that is not an InsightQuery.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is InsightQuery other && Equals(other, comp);
        }

        /// <summary>
        /// The default branch covers UserAction by casting, and it reads the target field, because
        /// that case names its node target rather than source.
        /// </summary>
        public int StartNode
        {
            get
            {
                switch (this)
                {
                    case Commit commit:
                        return commit._source;
                    case EventPublisher eventPublisher:
                        return eventPublisher._source;
                    case Rimd rimd:
                        return rimd._source;
                    default:
                        return ((UserAction)this)._target;
                }
            }
        }

        /// <summary>
        /// UserAction queries follow incoming edges toward the node, while Commit, EventPublisher
        /// and Rimd queries follow outgoing edges from it.
        /// </summary>
        public FlowDirection SearchDirection
        {
            get
            {
                switch (Tag)
                {
                    case CommitTag:
                    case EventPublisherTag:
                    case RimdTag:
                        return FlowDirection.Out;
                    default:
                        return FlowDirection.In;
                }
            }
        }

        /// <summary>
        /// Each tag maps to the InsightKind of the same name, and any tag not listed falls to
        /// UserAction.
        /// </summary>
        public InsightKind InsightKind
        {
            get
            {
                switch (Tag)
                {
                    case CommitTag:
                        return Vallavan.Graph.InsightKind.Commit;
                    case EventPublisherTag:
                        return Vallavan.Graph.InsightKind.EventPublisher;
                    case RimdTag:
                        return Vallavan.Graph.InsightKind.Rimd;
                    default:
                        return Vallavan.Graph.InsightKind.UserAction;
                }
            }
        }

        /// <summary>
        /// Works like the comparer overload, except that Rimd's nested query is checked with its
        /// own Equals and not with a given comparer.
        /// </summary>
        public bool Equals(InsightQuery obj)
        {
            if (obj == null || _tag != obj._tag)
            {
                return false;
            }
            switch (this)
            {
                case UserAction self when obj is UserAction that:
                    return self._target == that._target;
                case Commit self when obj is Commit that:
                    return self._source == that._source;
                case EventPublisher self when obj is EventPublisher that:
                    return self._source == that._source;
                case Rimd self when obj is Rimd that:
                    return self._source == that._source && self._query.Equals(that._query);
                default:
                    return false;
            }
        }

        public sealed override bool Equals(object obj)
        {
            return obj is InsightQuery other && Equals(other);
        }

        /// <summary>
        /// The user action case, whose single node id is named target.
        /// </summary>
        [Serializable]
        public class UserAction : InsightQuery
        {
            internal readonly int _target;

            internal UserAction(int target) : base(UserActionTag)
            {
                _target = target;
            }

            public int target => _target;
        }

        [Serializable]
        public class Commit : InsightQuery
        {
            internal readonly int _source;

            internal Commit(int source) : base(CommitTag)
            {
                _source = source;
            }

            public int source => _source;
        }

        [Serializable]
        public class EventPublisher : InsightQuery
        {
            internal readonly int _source;

            internal EventPublisher(int source) : base(EventPublisherTag)
            {
                _source = source;
            }

            public int source => _source;
        }

        /// <summary>
        /// The only case with two fields. Equality, hashing and ordering all look at source first,
        /// then at the nested query.
        /// </summary>
        [Serializable]
        public class Rimd : InsightQuery
        {
            internal readonly int _source;
            internal readonly RimdInsightQuery _query;

            internal Rimd(int source, RimdInsightQuery query) : base(RimdTag)
            {
                _source = source;
                _query = query;
            }

            public int source => _source;

            public RimdInsightQuery query => _query;
        }
    }
}
