/*
 * Defines three value-compared message types built on FSharp.Core. SystemMessage is an internal
 * struct with two cases, where case 1 carries a Reply<Unit>. UserMessage<Msg> is an internal
 * struct record that pairs a message with an optional CancellationToken and an optional
 * ActivityContext. ErrorDirective is a public class with two cases, each served from a shared
 * instance. All three compare by case tag first and then by any payload, and they hash the same
 * fields they compare.
 */
using Vallavan.Basis;
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis.Agent;

/// <summary>
/// Two-case union: tag 0 is Shutdown with no payload, and tag 1 is Next holding a
/// Reply&lt;Unit&gt;. Because the tag is 0 in a zeroed struct, default(SystemMessage) behaves
/// exactly like Shutdown in every Is*, Equals and GetHashCode call.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
[CompilationMapping(SourceConstructFlags.SumType | SourceConstructFlags.NonPublicRepresentation)]
internal readonly struct SystemMessage : IEquatable<SystemMessage>, IStructuralEquatable
{
    /// <summary>
    /// Payload of the Next case only. In a Shutdown value it stays at its default and is never read
    /// by equality or hashing.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly Reply<Microsoft.FSharp.Core.Unit> item;

    /// <summary>
    /// Case selector that every query, comparison and hash branches on. Only 0 and 1 are produced
    /// by the constructors used here.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// A new struct is built on each read. Equality ignores the payload for tag 0, so all of these
    /// values are equal to one another.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static SystemMessage Shutdown
    {
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        [DebuggerNonUserCode]
        get => new SystemMessage(0);
    }

    /// <summary>Get whether this case <c>Shutdown</c> was defined for this union.</summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool IsShutdown => _tag == 0;

    /// <summary>
    /// The only way to build a Next value. The reply is stored as given, without any check.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    [DebuggerNonUserCode]
    internal static SystemMessage NewNext(Reply<Unit> item) => new SystemMessage(item, 1);

    /// <summary>Get whether this case <c>Next</c> was defined for this union.</summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool IsNext => _tag == 1;

    /// <summary>
    /// Tag-only constructor. It leaves item at its default, which suits the payload-free Shutdown
    /// case.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SystemMessage))]
    [DebuggerNonUserCode]
    internal SystemMessage(int _tag)
    {
        this._tag = _tag;
    }

    /// <summary>
    /// Used for cases that carry a payload. It stores the reply and the tag together so they cannot
    /// disagree.
    /// </summary>
    [DebuggerNonUserCode]
    private SystemMessage(Reply<Unit> item, int _tag)
    {
        this.item = item;
        this._tag = _tag;
    }

    [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
    [DebuggerNonUserCode]
    internal Reply<Unit> Item => this.item;

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int Tag => _tag;

    /// <summary>
    /// Supplies the debugger display text through F# structured printf formatting.
    /// </summary>
    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<SystemMessage, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);

    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<SystemMessage, string>, Unit, string, string, SystemMessage>("%+A")).Invoke(this);

    /// <summary>
    /// For Next, num starts at 1 and becomes the constant + hash(item) + (1&lt;&lt;6) +
    /// (1&gt;&gt;2), which is the constant plus the item's hash plus 64. Shutdown returns its tag,
    /// 0, so every Shutdown hashes to 0.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        int num = 0;
        int tag = _tag;
        if (tag == 1)
        {
            num = 1;
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, item) + ((num << 6) + (num >> 2)));
            return num;
        }

        return _tag;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Different tags are always unequal. With matching tags, Next defers to the supplied comparer
    /// for the two replies, and Shutdown is equal at once.
    /// </summary>
    internal bool Equals(SystemMessage obj, IEqualityComparer comp)
    {
        int tag = _tag;
        int tag2 = obj._tag;
        if (tag == tag2)
        {
            return tag switch
            {
                1 => LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, item, obj.item),
                _ => true,
            };
        }

        return false;
    }

    /// <summary>
    /// Returns false for null or for a boxed value of any other type, without throwing.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
        if (obj is SystemMessage obj2)
            return Equals(obj2, comp);

        return false;
    }

    /// <summary>
    /// Uses the same tag-then-payload order as the comparer overload, but compares replies with F#
    /// equivalence-relation equality instead of a caller-supplied comparer.
    /// </summary>
    public bool Equals(SystemMessage obj)
    {
        int tag = _tag;
        int tag2 = obj._tag;
        if (tag == tag2)
        {
            return tag switch
            {
                1 => LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(item, obj.item),
                _ => true,
            };
        }

        return false;
    }

    /// <summary>
    /// Only a boxed SystemMessage can be equal. Any other object, including null, gives false.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj is SystemMessage)
            return Equals((SystemMessage)obj);

        return false;
    }
}

/// <summary>
/// Immutable record of one message plus two optional fields. FSharpOption None stands for an absent
/// token or activity context.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType | SourceConstructFlags.NonPublicRepresentation)]
internal readonly struct UserMessage<Msg> : IEquatable<UserMessage<Msg>>, IStructuralEquatable where Msg : IAgentMessage
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly Msg MessageValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpOption<CancellationToken> TokenValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpOption<ActivityContext> ActivityContextValue;

    /// <summary>Get the data for field <c>Message</c> in union <c>UserMessage</c></summary>
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    internal Msg Message
    {
        [DebuggerNonUserCode]
        get => this.MessageValue;
    }

    /// <summary>Get the data for field <c>Token</c> in union <c>UserMessage</c></summary>
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    internal FSharpOption<CancellationToken> Token
    {
        [DebuggerNonUserCode]
        get => this.TokenValue;
    }

    /// <summary>Get the data for field <c>ActivityContext</c> in union <c>UserMessage</c></summary>
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    internal FSharpOption<ActivityContext> ActivityContext
    {
        [DebuggerNonUserCode]
        get => this.ActivityContextValue;
    }

    /// <summary>
    /// Stores the three values exactly as passed, with no validation or defaulting.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UserMessage<>))]
    internal UserMessage(Msg message, FSharpOption<CancellationToken> token, FSharpOption<ActivityContext> activityContext)
    {
        this.MessageValue = message;
        this.TokenValue = token;
        this.ActivityContextValue = activityContext;
    }

    /// <summary>
    /// Renders all three fields through F# structured printf formatting.
    /// </summary>
    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<UserMessage<Msg>, string>, Unit, string, string, UserMessage<Msg>>("%+A")).Invoke(this);

    /// <summary>
    /// Mixes the fields in reverse declaration order: ActivityContext, then Token, then Message.
    /// Each step computes num = constant + fieldHash + (num&lt;&lt;6) + (num&gt;&gt;2). Since num
    /// starts at 0, the first step reduces to the constant plus the activity context's hash.
    /// Reordering these lines changes every hash value.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        int num = 0;
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, ActivityContextValue) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, TokenValue) + ((num << 6) + (num >> 2)));
        return -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, MessageValue) + ((num << 6) + (num >> 2)));
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Compares Message first, then Token, then ActivityContext, and stops at the first mismatch.
    /// All three must match for the result to be true.
    /// </summary>
    internal bool Equals(UserMessage<Msg> obj, IEqualityComparer comp)
    {
        Msg thisMessage = this.MessageValue;
        Msg otherMessage = obj.MessageValue;
        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Msg>(comp, thisMessage, otherMessage))
        {
            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.TokenValue, obj.TokenValue))
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.ActivityContextValue, obj.ActivityContextValue);

            return false;
        }

        return false;
    }

    /// <summary>
    /// Any object that is not a boxed UserMessage&lt;Msg&gt; of the same Msg type gives false.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
        if (obj is UserMessage<Msg> obj2)
            return Equals(obj2, comp);

        return false;
    }

    /// <summary>
    /// Same field order as the comparer overload, but it uses F# equivalence-relation equality for
    /// each field.
    /// </summary>
    public bool Equals(UserMessage<Msg> obj)
    {
        Msg thisMessage = this.MessageValue;
        Msg otherMessage = obj.MessageValue;
        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisMessage, otherMessage))
        {
            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.TokenValue, obj.TokenValue))
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.ActivityContextValue, obj.ActivityContextValue);

            return false;
        }

        return false;
    }

    /// <summary>
    /// Unboxes and delegates to the typed Equals. Null or other types give false.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj is UserMessage<Msg>)
            return Equals((UserMessage<Msg>)obj);

        return false;
    }
}

/// <summary>
/// Public two-case union with no payload: tag 0 is Continue and tag 1 is Fail. Identity plays no
/// part in comparison, equality or hashing; only the tag is used.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
[RequireQualifiedAccess]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class ErrorDirective : IEquatable<ErrorDirective>, IStructuralEquatable, IComparable<ErrorDirective>, IComparable, IStructuralComparable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Shared instances returned by the Continue and Fail properties, so reading either property
    /// never allocates.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ErrorDirective _unique_Continue = new ErrorDirective(0);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ErrorDirective _unique_Fail = new ErrorDirective(1);

    /// <summary>
    /// Internal constructor. A value built here with tag 0 or 1 still equals the matching shared
    /// instance, because equality reads only the tag.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ErrorDirective))]
    [DebuggerNonUserCode]
    internal ErrorDirective(int _tag) => this._tag = _tag;

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static ErrorDirective Continue
    {
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        [DebuggerNonUserCode]
        get => ErrorDirective._unique_Continue;
    }

    /// <summary>Get whether this case <c>Continue</c> was defined for this union.</summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsContinue => _tag == 0;

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static ErrorDirective Fail
    {
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        [DebuggerNonUserCode]
        get => ErrorDirective._unique_Fail;
    }

    /// <summary>Get whether this case <c>Fail</c> was defined for this union.</summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFail => _tag == 1;

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag => _tag;

    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ErrorDirective, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);

    /// <Summary>
    /// Print the union using <c>sprintf "%+A"</c>
    /// </Summary>
    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ErrorDirective, string>, Unit, string, string, ErrorDirective>("%+A")).Invoke(this);

    /// <summary>
    /// Orders by tag, so Continue (0) sorts before Fail (1). A non-null receiver compared with null
    /// gives 1.
    /// </summary>
    public int CompareTo(ErrorDirective obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                int tag = _tag;
                int tag2 = obj._tag;
                if (tag == tag2)
                {
                    return 0;
                }

                return tag < tag2 ? -1 : 1;
            }

            return 1;
        }

        if (obj != null) return -1;
        else return 0;
    }

    /// <summary>
    /// A null argument casts to null and leads to 1. A non-ErrorDirective argument makes the cast
    /// throw InvalidCastException.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((ErrorDirective)obj);

    /// <summary>
    /// Ignores the comparer and orders by tag, exactly as CompareTo(ErrorDirective) does. The cast
    /// throws on a foreign type.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        ErrorDirective that = (ErrorDirective)obj;
        if (this != null)
        {
            if (that != null)
            {
                int tag = _tag;
                int tag2 = that._tag;
                if (tag == tag2)
                {
                    return 0;
                }

                return tag < tag2 ? -1 : 1;
            }

            return 1;
        }

        if (that != null) return -1;
        else return 0;
    }

    /// <summary>
    /// The hash is the tag itself, so Continue hashes to 0 and Fail to 1, consistent with tag-only
    /// equality.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        if (this != null)
        {
            return _tag;
        }

        return 0;
    }

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Equal exactly when the tags match. The comparer is not consulted, because neither case has a
    /// payload.
    /// </summary>
    public bool Equals(ErrorDirective obj, IEqualityComparer comp)
    {
        if (this != null)
        {
            if (obj != null)
            {
                int tag = _tag;
                int tag2 = obj._tag;
                return tag == tag2;
            }

            return false;
        }

        return obj == null;
    }

    /// <summary>
    /// The as-cast turns null and foreign types into false before delegating.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
        ErrorDirective that = obj as ErrorDirective;
        if (that != null)
        {
            return Equals(that, comp);
        }

        return false;
    }

    /// <summary>
    /// Same tag test as the comparer overload. A null argument gives false.
    /// </summary>
    public bool Equals(ErrorDirective obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                int tag = _tag;
                int tag2 = obj._tag;
                return tag == tag2;
            }

            return false;
        }

        return obj == null;
    }

    /// <summary>
    /// Any non-ErrorDirective, including null, gives false. Otherwise it delegates to the typed
    /// Equals.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
        if (obj is ErrorDirective)
            return Equals((ErrorDirective)obj);
        else
            return false;
    }
}
