/*
 * Models an insight as a closed set of four cases, Commit, UserAction, EventPublisher and Rimd,
 * each a nested subclass carrying one or two integer node ids. Each subclass constructor fixes a
 * tag number from 0 to 3. Code outside the assembly builds cases only through the static New
 * factories, because every constructor is internal. Callers read values either through the
 * per-case properties or through NodeId and Direction, which switch on the tag. Equality, hashing
 * and ordering also branch on the tag first and then on the case fields, with same-case ordering
 * handed to InsightComparer, while proxy classes shape what the debugger shows for each case.
 */
using System;
using System.Collections;
using System.Collections.Frozen;
using Microsoft.FSharp.Core;
using Vallavan.License;

namespace Vallavan.Graph;

#nullable enable annotations

#nullable disable warnings

/// <summary>
/// Contextualized analysis insight consisting of a graph node
/// identifier, flow direction, and insight annotation kind.
/// </summary>
[Serializable]
[RequireQualifiedAccess]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
[global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class Insight : IEquatable<Insight>, IStructuralEquatable, IComparable<Insight>, IComparable, IStructuralComparable
{

    /// <summary>
    /// Case index, set once by the subclass constructor: Commit 0, UserAction 1, EventPublisher 2,
    /// Rimd 3. Every switch and cast in this type depends on that mapping, so the Tags constants,
    /// the constructors and the switches must change together.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Only the nested case classes call this constructor, each passing its own tag. The tag must
    /// agree with the subclass, because the switches cast this to the subclass that the tag selects
    /// and a mismatch would fail the cast. DynamicDependency keeps the nested types, fields and
    /// properties from being trimmed.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Graph.Insight))]
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal Insight(int _tag)
    {
        this._tag = _tag;
    }

    /// <summary>
    /// Graph node identifier associated with this insight.
    /// </summary>
    public int NodeId
    {
        // Picks the id field by case: UserAction and Rimd give their runtime id, and
        // EventPublisher gives its procedure id. Tag 0 falls to the default branch and gives
        // Commit's procedural id. For Rimd the optional procedural id is not consulted.
        get
        {
            switch (Tag)
            {
                case 1:
                    return ((UserAction)this)._runtime;
                case 2:
                    return ((EventPublisher)this)._procedure;
                case 3:
                    return ((Rimd)this)._runtime;
                default:
                    return ((Commit)this)._procedural;
            }
        }
    }

    /// <summary>
    /// Flow direction associated with this insight annotation.
    /// </summary>
    public FlowDirection Direction =>
        Tag switch { 0 or 2 or 3 => FlowDirection.Out, 1 => FlowDirection.In, _ => FlowDirection.In };

    /// <summary>
    /// Gets a value indicating whether this case is <see cref="Commit"/>.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsCommit => Tag == 0;

    /// <summary>
    /// Gets a value indicating whether this case is <see cref="UserAction"/>.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsUserAction => Tag == 1;

    /// <summary>
    /// Gets a value indicating whether this case is <see cref="EventPublisher"/>.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsEventPublisher => Tag == 2;

    /// <summary>
    /// Gets a value indicating whether this case is <see cref="Rimd"/>.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsRimd => Tag == 3;

    /// <summary>
    /// Constructs a new instance of the <see cref="Commit"/> class.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static Insight NewCommit(int _procedural) => new Commit(_procedural);

    /// <summary>
    /// Constructs a new instance of the <see cref="UserAction"/> class.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static Insight NewUserAction(int _runtime) => new UserAction(_runtime);

    /// <summary>
    /// Constructs a new instance of the <see cref="EventPublisher"/> class.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static Insight NewEventPublisher(int _procedure) => new EventPublisher(_procedure);

    /// <summary>
    /// Constructs a new instance of the <see cref="Rimd"/> class.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 3)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static Insight NewRimd(int _runtime, FSharpValueOption<int> _procedural) => new Rimd(_runtime, _procedural);

    /// <summary>
    /// Gets the index of this <see cref="Insight"/> case, where 0
    /// is the first case.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public int Tag => _tag;

    /// <summary>
    /// Public names for the tag values. They match the numbers the constructors pass to the base
    /// and the numbers the switches test, so a new case needs an entry here and in each switch.
    /// </summary>
    public static class Tags
    {
        public const int Commit = 0;
        public const int UserAction = 1;
        public const int EventPublisher = 2;
        public const int Rimd = 3;
    }

    /// <summary>
    /// Supplies the text named by the DebuggerDisplay attributes on the base and case classes. It
    /// runs this value through F# %A structured formatting and returns the string as object.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal object __DebugDisplay() =>
        global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Insight, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<Insight, string>, global::Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);

    /// <summary>
    /// Formats the value as a human-readable string.
    /// </summary>
    public override string ToString() =>
        global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Insight, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<Insight, string>, global::Microsoft.FSharp.Core.Unit, string, string, Insight>("%+A")).Invoke(this);

    /// <summary>
    /// Compares this instance with another <see cref="Insight"/> and returns an integer indicating whether the current instance
    /// precedes, follows, or occurs in the same position in the sort order as the other object.
    /// </summary>
    public int CompareTo(Insight obj)
    {
        // Orders first by case tag and then, within one case, by InsightComparer. For different
        // cases it returns the tag difference: Commit against Rimd gives 0 - 3 = -3, so any Commit
        // sorts before any Rimd. A null argument returns 1, placing null before every instance.
        if (this is object)
        {
            if (obj is object)
            {
                int index = Tag;
                int index2 = obj.Tag;
                if (index == index2)
                {
                    // Same-case ordering is decided entirely by InsightComparer.CompareInsights,
                    // with null passed as its third argument.
                    return global::App.Comparison.InsightComparer.CompareInsights(this, obj, null);
                }

                return index - index2;
            }

            return 1;
        }
        else
        {
            if (obj is object)
            {
                return -1;
            }

            return 0;
        }
    }

    /// <summary>
    /// Compares this instance with a specified <see cref="System.Object"/> and indicates whether this instance precedes, follows,
    /// or appears in the same position in the sort order as the specified <see cref="System.Object"/>.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((global::Vallavan.Graph.Insight)obj);

    /// <summary>
    /// Compares this instance with a specified <see cref="Insight"/> and returns an integer indicating whether the current instance
    /// precedes, follows, or occurs in the same position in the sort order as the other object, using the
    /// given comparer for the comparison.
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp)
    {
        // The cast throws InvalidCastException when obj is neither null nor an Insight. A null obj
        // returns 1, as in the typed overload. Different tags again return the tag difference.
        // Same tags go to InsightComparer, which also receives comp.
        var other = ((global::Vallavan.Graph.Insight)obj);
        if (this is object)
        {
            if ((global::Vallavan.Graph.Insight)obj is object)
            {
                var index = Tag;
                var index2 = other.Tag;
                if (index == index2)
                {
                    return global::App.Comparison.InsightComparer.CompareInsightsWithComparer(comp, this, other, null);
                }

                return index - index2;
            }

            return 1;
        }
        else
        {
            if ((global::Vallavan.Graph.Insight)obj is object)
            {
                return -1;
            }

            return 0;
        }
    }

    /// <summary>
    /// Returns the hash code for the instance.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
        // Mixes the case tag into the field value, so equal ids in different cases hash apart. A
        // single-field case adds (tag << 6) + (tag >> 2) to its id. With id 7, UserAction gives
        // -1640531527 + 7 + 64 = -1640531456, EventPublisher gives -1640531527 + 7 + 128 =
        // -1640531392, and Commit, with tag 0, gives -1640531520.
        if (this is object)
        {
            int tag = 0;
            switch (Tag)
            {
                case 1:
                    {
                        var tupledArg = (this as UserAction);
                        tag = 1;
                        var h = -1640531527 + (tupledArg._runtime + ((tag << 6) + (tag >> 2)));
                        return h;
                    }

                case 2:
                    {
                        var tupledArg = (this as EventPublisher);
                        tag = 2;
                        var h = -1640531527 + (tupledArg._procedure + ((tag << 6) + (tag >> 2)));
                        return h;
                    }

                case 3:
                    {
                        // Rimd hashes in two steps. First the optional procedural id's hash is
                        // mixed with tag 3, where (3 << 6) + (3 >> 2) = 192. Then that
                        // intermediate h is shifted and added to the runtime id. The comparer is
                        // used only for the option; the int fields are added directly.
                        var tupledArg = (this as Rimd);
                        tag = 3;
                        var h = -1640531527 + (tupledArg._procedural.GetHashCode(comp) + ((tag << 6) + (tag >> 2)));
                        h = -1640531527 + (tupledArg._runtime + ((h << 6) + (h >> 2)));
                        return h;
                    }

                default:
                    {
                        var tupledArg = (this as Commit);
                        tag = 0;
                        var h = -1640531527 + (tupledArg._procedural + ((tag << 6) + (tag >> 2)));
                        return h;
                    }
            }
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Returns the hash code for the instance.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Structural equality under a comparer. Two nulls are equal, and a null and a non-null are
    /// not. Instances with different tags are never equal, whatever their ids, so Commit 5 differs
    /// from UserAction 5. With the same tag, the switch below compares that case's fields.
    /// </summary>
    public bool Equals(global::Vallavan.Graph.Insight obj, global::System.Collections.IEqualityComparer comp)
    {
        if (this is object)
        {
            if (obj is object)
            {
                var index = Tag;
                var index2 = obj.Tag;
                if (index == index2)
                {
                    // Each branch casts both sides to the case class that the shared tag selects.
                    // Rimd compares the runtime ids first and consults the optional procedural
                    // ids, through the option's comparer-based Equals, only when the runtime ids
                    // match.
                    return Tag switch
                    {
                        1 => (this as UserAction)._runtime == (obj as UserAction)._runtime,
                        2 => (this as EventPublisher)._procedure == (obj as EventPublisher)._procedure,
                        3 => (this as Rimd)._runtime == (obj as Rimd)._runtime && (this as Rimd)._procedural.Equals((object)(obj as Rimd)._procedural, comp),
                        _ => (this as Commit)._procedural == (obj as Commit)._procedural,
                    };
                }

                return false;
            }

            return false;
        }
        else
        {
            if (obj is object)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Check structural equality of the value. Equivalent to <c>Equals(obj, LanguagePrimitives.GenericEqualityComparer)</c>.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp) => obj is global::Vallavan.Graph.Insight insight && this.Equals(insight, comp);

    /// <summary>
    /// Check structural equality of the value. Equivalent to <c>Equals(obj, LanguagePrimitives.GenericEqualityComparer)</c>.
    /// </summary>
    public bool Equals(global::Vallavan.Graph.Insight obj)
    {
        // Keeps the same tag-then-field logic as the comparer overload but uses F# generic
        // equality for each field. The null checks compare references, since Insight does not
        // overload ==. The object overload below turns any argument that is not an Insight into
        // null, which returns false here.
        if (this != null)
        {
            if (obj != null)
            {
                var index = Tag;
                var index2 = obj.Tag;
                if (index == index2)
                {
                    return Tag switch
                    {
                        1 => global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic((this as UserAction)._runtime, (obj as UserAction)._runtime),
                        2 => global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic((this as EventPublisher)._procedure, (obj as EventPublisher)._procedure),
                        3 => global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic((this as Rimd)._runtime, (obj as Rimd)._runtime) && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic((this as Rimd)._procedural, (obj as Rimd)._procedural),
                        _ => global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic((this as Commit)._procedural, (obj as Commit)._procedural),
                    };
                }

                return false;
            }

            return false;
        }
        else
        {
            return obj == null;
        }
    }

    /// <summary>
    /// Check structural equality of the value. Equivalent to <c>Equals(obj, LanguagePrimitives.GenericEqualityComparer)</c>.
    /// </summary>
    public sealed override bool Equals(object obj) => this.Equals(obj as global::Vallavan.Graph.Insight);

    /// <summary>
    /// Represents a contextualized analysis fact.
    /// </summary>
    [Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerTypeProxy(typeof(global::Vallavan.Graph.Insight.CommitDebugView))]
    [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Commit : Insight
    {

        /// <summary>
        /// The single field of the Commit case. The procedural property exposes it, and NodeId
        /// returns it through the default branch.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly int _procedural;

        /// <summary>
        /// Procedural node ID.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public int procedural
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return _procedural; }
        }

        /// <summary>
        /// Fixes tag 0 for this case, which the default branches of NodeId, GetHashCode and both
        /// Equals overloads rely on.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Graph.Insight))]
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal Commit(int _procedural) : base(0)
        {
            this._procedural = _procedural;
        }

    }

    /// <summary>
    /// Represents a contextualized analysis fact.
    /// </summary>
    [Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerTypeProxy(typeof(global::Vallavan.Graph.Insight.UserActionDebugView))]
    [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class UserAction : Insight
    {

        /// <summary>
        /// The single field of the UserAction case. NodeId returns it, and this is the case for
        /// which Direction reports In.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly int _runtime;

        /// <summary>
        /// Runtime node ID.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public int runtime
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return _runtime; }
        }

        /// <summary>
        /// Fixes tag 1, the value that IsUserAction, Tags.UserAction and the switch branches test.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Graph.Insight))]
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal UserAction(int _runtime) : base(1)
        {
            this._runtime = _runtime;
        }

    }

    /// <summary>
    /// Represents a contextualized analysis fact.
    /// </summary>
    [Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerTypeProxy(typeof(global::Vallavan.Graph.Insight.EventPublisherDebugView))]
    [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class EventPublisher : Insight
    {

        /// <summary>
        /// The single field of the EventPublisher case. NodeId returns it, and Direction reports
        /// Out for this case.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly int _procedure;

        /// <summary>
        /// Procedure node ID.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public int procedure
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return _procedure; }
        }

        /// <summary>
        /// Fixes tag 2, matching Tags.EventPublisher and the tag-2 branches of the switches.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Graph.Insight))]
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal EventPublisher(int _procedure) : base(2)
        {
            this._procedure = _procedure;
        }

    }

    /// <summary>
    /// Represents a contextualized analysis fact.
    /// </summary>
    [Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerTypeProxy(typeof(global::Vallavan.Graph.Insight.RimdDebugView))]
    [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Rimd : Insight
    {

        /// <summary>
        /// Required id of the Rimd case. NodeId returns it. Equality compares it before
        /// _procedural, and hashing adds it in the second step.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly int _runtime;

        /// <summary>
        /// Runtime node ID.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public int runtime
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return _runtime; }
        }

        /// <summary>
        /// Optional second id held as an F# value option, so ValueNone is a legal value. It takes
        /// part in equality and hashing through its own comparer-aware methods but plays no part in
        /// NodeId.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly FSharpValueOption<int> _procedural;

        /// <summary>
        /// optional procedural node ID.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 1)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public Microsoft.FSharp.Core.FSharpValueOption<int> procedural
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return _procedural; }
        }

        /// <summary>
        /// Fixes tag 3, matching Tags.Rimd. Both fields are stored as given.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Graph.Insight))]
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal Rimd(int _runtime, Microsoft.FSharp.Core.FSharpValueOption<int> _procedural) : base(3)
        {
            this._runtime = _runtime;
            this._procedural = _procedural;
        }

    }

    /// <summary>
    /// Debugger proxy named by DebuggerTypeProxy on Commit. When a Commit is inspected, the
    /// debugger shows this view's public properties instead of the case's own members.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal class CommitDebugView
    {

        /// <summary>
        /// The inspected case. It is hidden so that only the procedural property appears in the
        /// debugger.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Insight.Commit _obj;


        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Graph.Insight))]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public CommitDebugView(Insight.Commit obj) { this._obj = obj; }

        /// <summary>
        /// Procedural node ID.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        public int procedural
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return _obj._procedural; }
        }
    }

    /// <summary>
    /// Proxy for UserAction that shows only its runtime id in the debugger.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal class UserActionDebugView
    {

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Insight.UserAction _obj;

        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Graph.Insight))]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public UserActionDebugView(Insight.UserAction obj) { this._obj = obj; }

        /// <summary>
        /// Runtime node ID.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        public int runtime
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return _obj._runtime; }
        }
    }

    /// <summary>
    /// Proxy for EventPublisher that shows only its procedure id in the debugger.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal class EventPublisherDebugView
    {

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Insight.EventPublisher _obj;

        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Graph.Insight))]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public EventPublisherDebugView(Insight.EventPublisher obj) { this._obj = obj; }

        /// <summary>
        /// Procedure node ID.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        public int procedure
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return _obj._procedure; }
        }
    }

    /// <summary>
    /// Proxy for Rimd that shows both the runtime id and the optional procedural id, including
    /// ValueNone, in the debugger.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal class RimdDebugView
    {

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Insight.Rimd _obj;

        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Graph.Insight))]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public RimdDebugView(Insight.Rimd obj) { this._obj = obj; }

        /// <summary>
        /// Runtime node ID.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        public int runtime
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return _obj._runtime; }
        }

        /// <summary>
        /// optional procedural node ID.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        public Microsoft.FSharp.Core.FSharpValueOption<int> procedural
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return _obj._procedural; }
        }
    }
}
