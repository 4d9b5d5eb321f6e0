/*
 * Models a static-analysis result as one of four cases (Commit, Rimd, UserAction and
 * EventPublisher), each wrapping a single analysis item. Callers build values through the NewX
 * factories. Each factory constructs a nested subclass that passes a fixed integer tag to the base
 * constructor. Every member that branches on the case switches on that tag and then downcasts to
 * the matching subclass to read its item. Equality and hashing compare the tag and then delegate
 * to the wrapped item, while ordering is handed to an external comparison helper. NavigationKey
 * turns any case into a labelled navigation key, and nested debug-view classes expose each item to
 * the debugger.
 */
#nullable enable

namespace Vallavan.Services.WorkspaceQuery
{
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Microsoft.FSharp.Core;

    /// <remarks>
    /// Represents the result of static analysis for a commit, RIMD, user action, or event publisher.
    /// </remarks>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [RequireQualifiedAccess]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class StaticAnalysisResult :
        IEquatable<StaticAnalysisResult>,
        IStructuralEquatable,
        IComparable<StaticAnalysisResult>,
        IComparable,
        IStructuralComparable
    {
        /// <summary>
        /// Case discriminator, set once by the constructor: 0 is Commit, 1 is Rimd, 2 is UserAction
        /// and 3 is EventPublisher. The Is properties, Equals, GetHashCode and NavigationKey all
        /// read it, so each case subclass and the tag it passes must stay in step.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Int32 _tag;

        /// <summary>
        /// The constructor is internal, so only code in this assembly, in practice the four nested
        /// case classes, can create instances. The DynamicDependency attribute keeps this type's
        /// fields, properties and nested types from being removed by trimming.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(StaticAnalysisResult))]
        [DebuggerNonUserCode]
        internal StaticAnalysisResult(Int32 _tag)
        {
            this._tag = _tag;
        }

        /// <summary>
        /// The factories are the public way to build a value, and each returns the base type.
        /// Callers then test IsX or Tag, or pattern-match on the nested class, to recover the case.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        [DebuggerNonUserCode]
        public static StaticAnalysisResult NewCommit(Vallavan.Graph.NodeAnalysisResult item) => new Commit(item);

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Boolean IsCommit { [DebuggerNonUserCode] get => Tag == 0; }

        /// <summary>
        /// Rimd is the only case whose item is a RimdAnalysisResult; the other three all wrap
        /// NodeAnalysisResult and are told apart only by the tag.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        [DebuggerNonUserCode]
        public static StaticAnalysisResult NewRimd(Vallavan.Graph.RimdAnalysisResult item) => new Rimd(item);

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Boolean IsRimd { [DebuggerNonUserCode] get => Tag == 1; }

        /// <summary>
        /// UserAction wraps the same item type as Commit, so a UserAction and a Commit built from
        /// the same item are still distinct values.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        [DebuggerNonUserCode]
        public static StaticAnalysisResult NewUserAction(Vallavan.Graph.NodeAnalysisResult item) => new UserAction(item);

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Boolean IsUserAction { [DebuggerNonUserCode] get => Tag == 2; }

        [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
        [DebuggerNonUserCode]
        public static StaticAnalysisResult NewEventPublisher(Vallavan.Graph.NodeAnalysisResult item) => new EventPublisher(item);

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Boolean IsEventPublisher { [DebuggerNonUserCode] get => Tag == 3; }

        /// <summary>
        /// Public read of the discriminator. Its values match the indices given in the UnionCase
        /// attributes on the factories.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Int32 Tag { [DebuggerNonUserCode] get => _tag; }

        /// <summary>
        /// Backs the DebuggerDisplay attribute on this class and on each case. It formats the value
        /// with FSharp.Core structured %A printing, using a different format string from ToString.
        /// </summary>
        [SpecialName]
        [DebuggerNonUserCode]
        internal Object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<StaticAnalysisResult, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);

        /// <summary>
        /// Text form uses FSharp.Core %A structured printing, so it shows the case name together
        /// with the printed item.
        /// </summary>
        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<StaticAnalysisResult, string>, Unit, string, string, StaticAnalysisResult>("%+A")).Invoke(this);

        /// <summary>
        /// Ordering is not computed here. Any non-null receiver passes itself and obj to
        /// ComparisonHelpers.CompareAnalysisResults, so that helper decides how cases and items
        /// rank and how a null obj is treated.
        /// </summary>
        public Int32 CompareTo(StaticAnalysisResult obj)
        {
            if (this is { } leftItem)
            {
                return global::Analysis.ComparisonHelpers.CompareAnalysisResults(leftItem, obj, null);
            }

            // The remaining branches cover a null receiver: it sorts before any value (-1) and
            // ties with another null (0).
            if (obj is object)
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// A non-null argument that is not a StaticAnalysisResult makes the cast throw
        /// InvalidCastException. A null argument passes through as a null StaticAnalysisResult.
        /// </summary>
        public Int32 CompareTo(Object obj) => CompareTo((StaticAnalysisResult)obj);

        public Int32 CompareTo(Object obj, IComparer comp)
        {
            // The cast runs before any check, so a wrong-typed obj throws here even though the
            // helper is later handed the uncast object as well.
            var that = (StaticAnalysisResult)obj;
            if (this is { } leftItem)
            {
                // Forwards the caller's comparer together with both the raw and the typed
                // argument, so the helper can compare items through comp.
                return global::Analysis.ComparisonHelpers.CompareAnalysisResultsWith(comp, leftItem, obj, that, null);
            }

            if ((StaticAnalysisResult)obj is object)
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Each case hashes its item with comp and then adds a tag-dependent offset, so equal items
        /// held by different cases usually land on different hashes.
        /// </summary>
        public Int32 GetHashCode(IEqualityComparer comp)
        {
            if (this is { } leftItem)
            {
                // Overwritten in every case branch below; the initial 0 is only read if no branch
                // runs, which returns before using it.
                var tagOrdinal = 0;
                switch (Tag)
                {
                    case 0:
                    {
                        // The downcast is valid because tag 0 is only ever passed by the Commit
                        // constructor; the same holds for each later case and its tag.
                        Commit rightItem = (Commit)leftItem;
                        tagOrdinal = 0;
                        // Worked numbers: for tag 0 the offset is (0<<6)+(0>>2)=0, so the hash is
                        // -1640531527 plus the item hash. Tag 1 adds 64, tag 2 adds 128 and tag 3
                        // adds 192, because the right shift by 2 is 0 for every tag below 4.
                        return -1640531527 + (rightItem.item.GetHashCode(comp) + ((tagOrdinal << 6) + (tagOrdinal >> 2)));
                    }

                    case 1:
                    {
                        Rimd rightItem = (Rimd)leftItem;
                        tagOrdinal = 1;
                        return -1640531527 + (rightItem.item.GetHashCode(comp) + ((tagOrdinal << 6) + (tagOrdinal >> 2)));
                    }

                    case 2:
                    {
                        UserAction rightItem = (UserAction)leftItem;
                        tagOrdinal = 2;
                        return -1640531527 + (rightItem.item.GetHashCode(comp) + ((tagOrdinal << 6) + (tagOrdinal >> 2)));
                    }

                    case 3:
                    {
                        EventPublisher rightItem = (EventPublisher)leftItem;
                        tagOrdinal = 3;
                        return -1640531527 + (rightItem.item.GetHashCode(comp) + ((tagOrdinal << 6) + (tagOrdinal >> 2)));
                    }

                }
            }

            // Reached for a tag outside 0–3 or a null receiver, both of which hash to 0.
            return 0;
        }

        /// <summary>
        /// Sealed, so no case can override it. It routes through FSharp.Core's generic equality
        /// comparer so the parameterless hash follows the same item-hashing path as
        /// GetHashCode(comp).
        /// </summary>
        public sealed override Int32 GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Two values are equal only when both are non-null, share a tag and hold items equal under
        /// comp. For example, a Commit and a UserAction wrapping the same NodeAnalysisResult are
        /// unequal.
        /// </summary>
        public Boolean Equals(StaticAnalysisResult obj, IEqualityComparer comp)
        {
            if (this is { } leftItem)
            {
                if (obj is { } staticAnalysisResult)
                {
                    // Matching the tags first is what makes the paired downcasts in each branch
                    // below valid.
                    if (_tag == staticAnalysisResult._tag)
                    {
                        switch (Tag)
                        {
                            case 0:
                            {
                                Commit leftCommit = (Commit)leftItem;
                                Commit rightCommit = (Commit)staticAnalysisResult;
                                return leftCommit.item.Equals(rightCommit.item, comp);
                            }

                            case 1:
                            {
                                Rimd leftRimd = (Rimd)leftItem;
                                Rimd rightRimd = (Rimd)staticAnalysisResult;
                                return leftRimd.item.Equals(rightRimd.item, comp);
                            }

                            case 2:
                            {
                                UserAction leftUserAction = (UserAction)leftItem;
                                UserAction rightUserAction = (UserAction)staticAnalysisResult;
                                return leftUserAction.item.Equals(rightUserAction.item, comp);
                            }

                            case 3:
                            {
                                EventPublisher leftEventPublisher = (EventPublisher)leftItem;
                                EventPublisher rightEventPublisher = (EventPublisher)staticAnalysisResult;
                                return leftEventPublisher.item.Equals(rightEventPublisher.item, comp);
                            }

                        }
                    }

                    // Also reached when both tags match but lie outside 0–3, so such values are
                    // never equal.
                    return false;
                }

                return false;
            }

            // A null receiver equals only a null argument.
            return obj is null;
        }

        /// <summary>
        /// Any argument that is not a StaticAnalysisResult, including null, is unequal without
        /// consulting comp.
        /// </summary>
        public Boolean Equals(Object objTemp, IEqualityComparer comp)
        {
            var objCached = this;
            return objTemp is StaticAnalysisResult objTempTyped && objCached.Equals(objTempTyped, comp);
        }

        /// <summary>
        /// Builds a navigation key from the item's ProceduralObjectSymbol and ProceduralLocalKey,
        /// resolved against the given symbol index. Every case reads the same two members from its
        /// item, so only the descriptive label passed as Some differs between cases.
        /// </summary>
        public Vallavan.Semantics.NavigationKey NavigationKey(Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols)
        {
            switch (Tag)
            {
                case 0:
                {
                    Commit commitResult = (Commit)this;
                    Vallavan.Graph.NodeAnalysisResult result = commitResult.item;
                    return Vallavan.Semantics.NavigationKey.Create(symbols, result.ProceduralObjectSymbol, result.ProceduralLocalKey, FSharpOption<string>.Some("Graph commit result"));
                }

                case 1:
                {
                    Rimd rimdResult = (Rimd)this;
                    Vallavan.Graph.RimdAnalysisResult result = rimdResult.item;
                    return Vallavan.Semantics.NavigationKey.Create(symbols, result.ProceduralObjectSymbol, result.ProceduralLocalKey, FSharpOption<string>.Some("Graph RIMD result"));
                }

                case 2:
                {
                    UserAction userActionResult = (UserAction)this;
                    Vallavan.Graph.NodeAnalysisResult result = userActionResult.item;
                    return Vallavan.Semantics.NavigationKey.Create(symbols, result.ProceduralObjectSymbol, result.ProceduralLocalKey, FSharpOption<string>.Some("Graph UserAction result"));
                }

                // Handles tag 3 and treats every tag other than 0–2 as EventPublisher. The cast
                // throws InvalidCastException if the value is some other type.
                default:
                {
                    EventPublisher eventPublisherResult = (EventPublisher)this;
                    Vallavan.Graph.NodeAnalysisResult result = eventPublisherResult.item;
                    return Vallavan.Semantics.NavigationKey.Create(symbols, result.ProceduralObjectSymbol, result.ProceduralLocalKey, FSharpOption<string>.Some("Graph EventPublisher result"));
                }
            }
        }

        /// <summary>
        /// Same structure as Equals(obj, comp), but items are compared with their own Equals and no
        /// comparer. IEquatable callers and Equals(object) both arrive here.
        /// </summary>
        public Boolean Equals(StaticAnalysisResult obj)
        {
            if (this is { } leftItem)
            {
                if (obj is { } staticAnalysisResult)
                {
                    if (_tag == staticAnalysisResult._tag)
                    {
                        switch (Tag)
                        {
                            case 0:
                            {
                                Commit leftCommit = (Commit)leftItem;
                                Commit rightCommit = (Commit)staticAnalysisResult;
                                return leftCommit.item.Equals(rightCommit.item);
                            }

                            case 1:
                            {
                                Rimd leftRimd = (Rimd)leftItem;
                                Rimd rightRimd = (Rimd)staticAnalysisResult;
                                return leftRimd.item.Equals(rightRimd.item);
                            }

                            case 2:
                            {
                                UserAction leftUserAction = (UserAction)leftItem;
                                UserAction rightUserAction = (UserAction)staticAnalysisResult;
                                return leftUserAction.item.Equals(rightUserAction.item);
                            }

                            case 3:
                            {
                                EventPublisher leftEventPublisher = (EventPublisher)leftItem;
                                EventPublisher rightEventPublisher = (EventPublisher)staticAnalysisResult;
                                return leftEventPublisher.item.Equals(rightEventPublisher.item);
                            }

                        }
                    }

                    return false;
                }

                return false;
            }

            return obj is null;
        }

        /// <summary>
        /// Sealed, like GetHashCode, so equality stays defined by the tag-and-item rule for every
        /// case. A null or non-StaticAnalysisResult argument is unequal.
        /// </summary>
        public sealed override Boolean Equals(Object obj) => obj is StaticAnalysisResult staticAnalysisResult && Equals(staticAnalysisResult);

        /// <summary>
        /// Case class for tag 0. Its constructor fixes the tag, the item is stored once and exposed
        /// read-only through Item, and the debugger inspects it through CommitDebugView.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(StaticAnalysisResult.CommitDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Commit : StaticAnalysisResult
        {
            /// <summary>
            /// Internal rather than private because the base class's Equals, GetHashCode and
            /// NavigationKey, and the debug view, read it directly.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Vallavan.Graph.NodeAnalysisResult item;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(StaticAnalysisResult))]
            [DebuggerNonUserCode]
            internal Commit(Vallavan.Graph.NodeAnalysisResult item) : base(0)
            {
                this.item = item;
            }

            /// <summary>
            /// The Field mapping (case 0, field 0) marks this as the first and only field of the
            /// Commit case.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public Vallavan.Graph.NodeAnalysisResult Item { [DebuggerNonUserCode] get => item; }
        }

        /// <summary>
        /// Case class for tag 1, holding a RimdAnalysisResult. Its layout otherwise mirrors Commit.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(StaticAnalysisResult.RimdDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Rimd : StaticAnalysisResult
        {
            /// <summary>
            /// Read directly by the base class's equality, hashing and navigation code and by
            /// RimdDebugView.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Vallavan.Graph.RimdAnalysisResult item;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(StaticAnalysisResult))]
            [DebuggerNonUserCode]
            internal Rimd(Vallavan.Graph.RimdAnalysisResult item) : base(1)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public Vallavan.Graph.RimdAnalysisResult Item { [DebuggerNonUserCode] get => item; }
        }

        /// <summary>
        /// Case class for tag 2. It holds a NodeAnalysisResult just as Commit does, so only the tag
        /// separates the two in equality and hashing.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(StaticAnalysisResult.UserActionDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class UserAction : StaticAnalysisResult
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Vallavan.Graph.NodeAnalysisResult item;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(StaticAnalysisResult))]
            [DebuggerNonUserCode]
            internal UserAction(Vallavan.Graph.NodeAnalysisResult item) : base(2)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            [DebuggerNonUserCode]
            public Vallavan.Graph.NodeAnalysisResult Item { [DebuggerNonUserCode] get => item; }
        }

        /// <summary>
        /// Case class for tag 3. NavigationKey reaches it through its default branch rather than an
        /// explicit case.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(StaticAnalysisResult.EventPublisherDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class EventPublisher : StaticAnalysisResult
        {
            /// <summary>
            /// Read directly by the base class and by EventPublisherDebugView, like the item field
            /// of every other case.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Vallavan.Graph.NodeAnalysisResult item;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(StaticAnalysisResult))]
            [DebuggerNonUserCode]
            internal EventPublisher(Vallavan.Graph.NodeAnalysisResult item) : base(3)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
            [DebuggerNonUserCode]
            public Vallavan.Graph.NodeAnalysisResult Item { [DebuggerNonUserCode] get => item; }
        }

        /// <summary>
        /// Debugger proxy for Commit. When a Commit is inspected, the debugger shows this object's
        /// Item instead of the hidden raw fields.
        /// </summary>
        [SpecialName]
        internal class CommitDebugView
        {
            /// <summary>
            /// Hidden so the debugger lists only Item rather than the wrapped case object itself.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Commit _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(StaticAnalysisResult))]
            [DebuggerNonUserCode]
            public CommitDebugView(Commit obj)
            {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public Vallavan.Graph.NodeAnalysisResult Item { [DebuggerNonUserCode] get => _obj.item; }
        }

        /// <summary>
        /// Debugger proxy for Rimd, exposing its RimdAnalysisResult through Item in the same way.
        /// </summary>
        [SpecialName]
        internal class RimdDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Rimd _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(StaticAnalysisResult))]
            [DebuggerNonUserCode]
            public RimdDebugView(Rimd obj)
            {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public Vallavan.Graph.RimdAnalysisResult Item { [DebuggerNonUserCode] get => _obj.item; }
        }

        /// <summary>
        /// Debugger proxy for UserAction, exposing its NodeAnalysisResult through Item.
        /// </summary>
        [SpecialName]
        internal class UserActionDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal UserAction _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(StaticAnalysisResult))]
            [DebuggerNonUserCode]
            public UserActionDebugView(UserAction obj)
            {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            [DebuggerNonUserCode]
            public Vallavan.Graph.NodeAnalysisResult Item { [DebuggerNonUserCode] get => _obj.item; }
        }

        /// <summary>
        /// Debugger proxy for EventPublisher, the last case. It mirrors the other views so every
        /// case inspects alike.
        /// </summary>
        [SpecialName]
        internal class EventPublisherDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal EventPublisher _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(StaticAnalysisResult))]
            [DebuggerNonUserCode]
            public EventPublisherDebugView(EventPublisher obj)
            {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
            [DebuggerNonUserCode]
            public Vallavan.Graph.NodeAnalysisResult Item { [DebuggerNonUserCode] get => _obj.item; }
        }
    }
}
