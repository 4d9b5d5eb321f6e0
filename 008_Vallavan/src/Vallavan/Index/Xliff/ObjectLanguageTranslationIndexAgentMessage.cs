/*
 * Defines the closed set of three messages that an agent behind IAgentMessage accepts, shaped as
 * an F# union. Every case carries a Reply<Unit> for answering the sender, and CreateCompleted also
 * carries a multi-value dictionary from TranslationId to ContextualizedXliffTranslationUnit.
 * Senders build cases through the NewX factories and receivers tell them apart by type tests, the
 * IsX flags or Tag. Equality and hashing compare the case tag first and then each payload value.
 * The IAgentMessage.Reply property returns whichever reply a case holds, so a caller that sees
 * only the interface can still answer it.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Basis.Agent;
using Vallavan.Syntax.Xliff;

namespace Vallavan.Index.Xliff;

#pragma warning disable 0108
/// <summary>
/// The constructor is internal, so only this assembly can derive new cases. Tag, the Reply property
/// and the equality switches recognise exactly Create, CreateCompleted and Destroy.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
[RequireQualifiedAccess]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class ObjectLanguageTranslationIndexAgentMessage : IEquatable<ObjectLanguageTranslationIndexAgentMessage>, IStructuralEquatable, IAgentMessage
{
    /// <summary>
    /// DynamicDependency keeps the fields, properties and nested case types from being removed by
    /// trimming, since the debugger views and formatted printing reach them by reflection.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectLanguageTranslationIndexAgentMessage))]
    [DebuggerNonUserCode]
    internal ObjectLanguageTranslationIndexAgentMessage() { }

    /// <summary>
    /// Each factory returns the base type, so callers hold an
    /// ObjectLanguageTranslationIndexAgentMessage and inspect the case later.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    [DebuggerNonUserCode]
    public static ObjectLanguageTranslationIndexAgentMessage NewCreate(Reply<Unit> item) => new Create(item);

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsCreate => this is Create;

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    [DebuggerNonUserCode]
    public static ObjectLanguageTranslationIndexAgentMessage NewCreateCompleted(FMultiValueDictionary<TranslationId, ContextualizedXliffTranslationUnit> item1, Reply<Unit> item2) => new CreateCompleted(item1, item2);

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsCreateCompleted => this is CreateCompleted;

    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    [DebuggerNonUserCode]
    public static ObjectLanguageTranslationIndexAgentMessage NewDestroy(Reply<Unit> item) => new Destroy(item);

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDestroy => this is Destroy;

    /// <summary>
    /// Destroy gives 2 and CreateCompleted gives 1. Anything else, Create included, falls to 0.
    /// Both Equals overloads compare Tag before any cast, so these numbers have to stay distinct
    /// per case.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag => this is Destroy ? 2 : this is CreateCompleted ? 1 : 0;

    /// <summary>
    /// The debugger display uses the same %A structured formatting as ToString, with extra flags in
    /// the format string.
    /// </summary>
    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ObjectLanguageTranslationIndexAgentMessage, string>, Unit, string, string>("%+0.8A")).Invoke(this);

    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ObjectLanguageTranslationIndexAgentMessage, string>, Unit, string, string>("%+A")).Invoke(this);

    /// <summary>
    /// Hashes with the caller's comparer, starting from a seed equal to the case's tag. Each
    /// payload is folded in as constant + (fieldHash + ((h &lt;&lt; 6) + (h &gt;&gt; 2))). For
    /// Create the seed 0 adds nothing, giving constant + hash(item). For Destroy the seed 2 adds
    /// 128. For CreateCompleted the seed 1 adds 64 before the first field.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        switch (this)
        {
            case Create fields:
                {
                    var structuralHash = 0;
                    structuralHash = -1640531527 + (LanguagePrimitives.GenericHashWithComparer(comp, fields.item) + ((structuralHash << 6) + (structuralHash >> 2)));
                    return structuralHash;
                }
            case CreateCompleted fields:
                {
                    var structuralHash = 1;
                    // The reply is mixed in before the dictionary. Swapping these two lines
                    // changes every CreateCompleted hash value.
                    structuralHash = -1640531527 + (LanguagePrimitives.GenericHashWithComparer(comp, fields.item2) + ((structuralHash << 6) + (structuralHash >> 2)));
                    structuralHash = -1640531527 + (fields.item1.GetHashCode(comp) + ((structuralHash << 6) + (structuralHash >> 2)));
                    return structuralHash;
                }
            case Destroy fields:
                {
                    var structuralHash = 2;
                    structuralHash = -1640531527 + (LanguagePrimitives.GenericHashWithComparer(comp, fields.item) + ((structuralHash << 6) + (structuralHash >> 2)));
                    return structuralHash;
                }
            // Reached only by a subclass other than the three cases. All such instances hash to 0.
            default:
                return 0;
        }
    }

    /// <summary>
    /// Delegates to the comparer overload with F# generic equality, so plain hashing matches the
    /// parameterless Equals used by dictionaries and sets.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(ObjectLanguageTranslationIndexAgentMessage obj, IEqualityComparer comp)
    {
        if (obj is null)
            return false;
        // Differing tags mean differing cases, and that rules out a match. Checking them first
        // also means the casts to the same case below cannot fail.
        if (Tag != obj.Tag)
            return false;
        switch (this)
        {
            case Create fields:
                {
                    var fields1 = (Create)obj;
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, fields.item, fields1.item);
                }
            case CreateCompleted fields:
                {
                    var fields1 = (CreateCompleted)obj;
                    // The dictionary's own comparer-aware Equals runs first. If it returns false,
                    // the replies are never compared.
                    if (fields.item1.Equals(fields1.item1, comp))
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, fields.item2, fields1.item2);
                    else
                        return false;
                }
            case Destroy fields:
                {
                    var fields1 = (Destroy)obj;
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, fields.item, fields1.item);
                }
            // Only a subclass outside the three cases gets here. It is never equal to anything,
            // including itself.
            default:
                return false;
        }
    }

    /// <summary>
    /// Any object that is not a message of this type, null included, compares unequal.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) => obj is ObjectLanguageTranslationIndexAgentMessage message ? Equals(message, comp) : false;

    FSharpOption<IReply> IAgentMessage.Reply
    {
        get
        {
            // Always returns Some. CreateCompleted gives item2, Destroy gives item, and every
            // other instance is cast to Create for its item, so a new case would have to be added
            // to this chain.
            return FSharpOption<IReply>.Some((IReply)(this is CreateCompleted ? ((CreateCompleted)this).item2 : this is Destroy ? ((Destroy)this).item : ((Create)this).item));
        }
    }

    public bool Equals(ObjectLanguageTranslationIndexAgentMessage obj)
    {
        if (obj is null)
            return false;
        if (Tag != obj.Tag)
            return false;
        switch (this)
        {
            case Create fields:
                {
                    var fields1 = (Create)obj;
                    // Uses F# generic equality directly, not a supplied comparer, matching the
                    // hash from GetHashCode().
                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(fields.item, fields1.item);
                }
            case CreateCompleted fields:
                {
                    var fields1 = (CreateCompleted)obj;
                    if (fields.item1.Equals(fields1.item1))
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(fields.item2, fields1.item2);
                    else
                        return false;
                }
            case Destroy fields:
                {
                    var fields1 = (Destroy)obj;
                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(fields.item, fields1.item);
                }
            default:
                return false;
        }
    }

    /// <summary>
    /// Sealed, like GetHashCode(), so the cases cannot override equality and break agreement with
    /// the hash.
    /// </summary>
    public sealed override bool Equals(object obj) => obj is ObjectLanguageTranslationIndexAgentMessage message ? Equals(message) : false;

    [DebuggerTypeProxy(typeof(CreateDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [Serializable]
    [SpecialName]
    public class Create : ObjectLanguageTranslationIndexAgentMessage
    {
        /// <summary>
        /// The backing field is hidden from the debugger. It is shown through CreateDebugView
        /// instead, so it does not appear twice.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Reply<Unit> item;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectLanguageTranslationIndexAgentMessage))]
        [DebuggerNonUserCode]
        internal Create(Reply<Unit> item) : base()
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        [DebuggerNonUserCode]
        public Reply<Unit> Item => item;
    }

    [DebuggerTypeProxy(typeof(CreateCompletedDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [Serializable]
    [SpecialName]
    public class CreateCompleted : ObjectLanguageTranslationIndexAgentMessage
    {
        /// <summary>
        /// Multiple ContextualizedXliffTranslationUnit values may sit under one TranslationId.
        /// Equality and hashing delegate to the dictionary's own comparer-aware methods.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FMultiValueDictionary<TranslationId, ContextualizedXliffTranslationUnit> item1;
        /// <summary>
        /// The reply sent back to the sender of this message. IAgentMessage.Reply exposes this
        /// field for this case.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Reply<Unit> item2;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectLanguageTranslationIndexAgentMessage))]
        [DebuggerNonUserCode]
        internal CreateCompleted(FMultiValueDictionary<TranslationId, ContextualizedXliffTranslationUnit> item1, Reply<Unit> item2) : base()
        {
            this.item1 = item1;
            this.item2 = item2;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        [DebuggerNonUserCode]
        public FMultiValueDictionary<TranslationId, ContextualizedXliffTranslationUnit> Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
        [DebuggerNonUserCode]
        public Reply<Unit> Item2 => item2;
    }

    [DebuggerTypeProxy(typeof(DestroyDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [Serializable]
    [SpecialName]
    public class Destroy : ObjectLanguageTranslationIndexAgentMessage
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Reply<Unit> item;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectLanguageTranslationIndexAgentMessage))]
        [DebuggerNonUserCode]
        internal Destroy(Reply<Unit> item) : base()
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        [DebuggerNonUserCode]
        public Reply<Unit> Item => item;
    }

    /// <summary>
    /// The debugger proxies for the three cases each wrap one case instance and re-expose its
    /// fields under the public property names. The CompilationMapping indices match the case and
    /// field positions used by the case classes.
    /// </summary>
    [SpecialName]
    internal class CreateDebugView
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Create _obj;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectLanguageTranslationIndexAgentMessage))]
        [DebuggerNonUserCode]
        public CreateDebugView(Create obj)
        {
            _obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        [DebuggerNonUserCode]
        public Reply<Unit> Item => _obj.item;
    }

    [SpecialName]
    internal class CreateCompletedDebugView
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal CreateCompleted _obj;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectLanguageTranslationIndexAgentMessage))]
        [DebuggerNonUserCode]
        public CreateCompletedDebugView(CreateCompleted obj)
        {
            _obj = obj;
        }

        /// <summary>
        /// Item1 and Item2 read the internal fields of the wrapped CreateCompleted directly, so the
        /// proxy shows the live values without copying.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        [DebuggerNonUserCode]
        public FMultiValueDictionary<TranslationId, ContextualizedXliffTranslationUnit> Item1 => _obj.item1;
        [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
        [DebuggerNonUserCode]
        public Reply<Unit> Item2 => _obj.item2;
    }

    [SpecialName]
    internal class DestroyDebugView
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Destroy _obj;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectLanguageTranslationIndexAgentMessage))]
        [DebuggerNonUserCode]
        public DestroyDebugView(Destroy obj)
        {
            _obj = obj;
        }

        /// <summary>
        /// Shows the reply of the wrapped Destroy. Its mapping index (2, 0) matches Destroy.Item
        /// and the Tag value 2.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        [DebuggerNonUserCode]
        public Reply<Unit> Item => _obj.item;
    }
}
#pragma warning restore 0108
