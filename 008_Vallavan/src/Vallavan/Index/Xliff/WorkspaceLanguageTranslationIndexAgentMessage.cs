/*
 * Defines the messages sent to an agent that keeps a workspace-wide translation index, as an F#
 * union with three cases: Create, Destroy and DestroyAll. Create carries an immutable array of
 * ObjectLanguageTranslationKey values and a Reply<Unit>. Destroy carries only the array, and
 * DestroyAll carries nothing. Callers build values through NewCreate, NewDestroy and the
 * DestroyAll property. Equality and hashing first tell the cases apart by Tag and then compare the
 * payload fields. Through IAgentMessage.Reply, code that handles messages finds a reply channel
 * for Create and none for the other two cases.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.LanguagePrimitives;
using Vallavan.Basis.Agent;
namespace Vallavan.Index.Xliff
{
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [RequireQualifiedAccess]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public abstract class WorkspaceLanguageTranslationIndexAgentMessage : IEquatable<WorkspaceLanguageTranslationIndexAgentMessage>, IStructuralEquatable, IAgentMessage
  {
    /// <summary>
    /// The one shared DestroyAll instance. The DestroyAll property hands out this object, so every
    /// DestroyAll value is the same reference. Equality does not depend on this, because two
    /// DestroyAll values compare equal by tag alone.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly WorkspaceLanguageTranslationIndexAgentMessage _unique_DestroyAll = (WorkspaceLanguageTranslationIndexAgentMessage) new WorkspaceLanguageTranslationIndexAgentMessage._DestroyAll();
    /// <summary>
    /// The constructor is internal and the case classes have only internal constructors, so the
    /// three nested cases are the only subclasses that can exist outside this assembly. Tag, Equals
    /// and GetHashCode rely on this when they treat "not Destroy and not DestroyAll" as Create.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (WorkspaceLanguageTranslationIndexAgentMessage))]
    [DebuggerNonUserCode]
    internal WorkspaceLanguageTranslationIndexAgentMessage()
    {
    }

    /// <summary>
    /// Builds a Create case from the keys and the reply channel. The reply is later exposed through
    /// IAgentMessage.Reply.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    [DebuggerNonUserCode]
    public static WorkspaceLanguageTranslationIndexAgentMessage NewCreate(ImmutableArray<ObjectLanguageTranslationKey> item1, Reply<Unit> item2)
    {
      return (WorkspaceLanguageTranslationIndexAgentMessage) new WorkspaceLanguageTranslationIndexAgentMessage.Create(item1, item2);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsCreate
    {
    [DebuggerNonUserCode] get
      {
        return this is WorkspaceLanguageTranslationIndexAgentMessage.Create;
      }
    }

    /// <summary>
    /// Builds a Destroy case. It carries keys but no reply, so IAgentMessage.Reply gives None for
    /// it.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    [DebuggerNonUserCode]
    public static WorkspaceLanguageTranslationIndexAgentMessage NewDestroy(ImmutableArray<ObjectLanguageTranslationKey> item)
    {
      return (WorkspaceLanguageTranslationIndexAgentMessage) new WorkspaceLanguageTranslationIndexAgentMessage.Destroy(item);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsDestroy
    {
    [DebuggerNonUserCode] get
      {
        return this is WorkspaceLanguageTranslationIndexAgentMessage.Destroy;
      }
    }

    /// <summary>
    /// Returns the shared singleton rather than allocating, so repeated DestroyAll messages cost no
    /// new objects.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public static WorkspaceLanguageTranslationIndexAgentMessage DestroyAll
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
      [DebuggerNonUserCode] get
      {
        return WorkspaceLanguageTranslationIndexAgentMessage._unique_DestroyAll;
      }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsDestroyAll
    {
    [DebuggerNonUserCode] get
      {
        return this is WorkspaceLanguageTranslationIndexAgentMessage._DestroyAll;
      }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public int Tag
    {
    [DebuggerNonUserCode] get
      {
        // Works out the case number by type tests. DestroyAll gives 2, Destroy gives 1, and
        // anything else, which can only be Create, gives 0. These numbers match the UnionCase
        // indexes on the factory members.
        return this is WorkspaceLanguageTranslationIndexAgentMessage._DestroyAll ? 2 : (this is WorkspaceLanguageTranslationIndexAgentMessage.Destroy ? 1 : 0);
      }
    }

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
      // Formats the value with F#'s structured "%A" printer, which the DebuggerDisplay attribute
      // calls. The extra flags in the format string shape the debugger text; ToString uses plain
      // "%+A".
      return (object) ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<WorkspaceLanguageTranslationIndexAgentMessage, string>, Unit, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<WorkspaceLanguageTranslationIndexAgentMessage, string>, Unit, string, string>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Hashes the case together with its payload, using the given comparer for the payload fields.
    /// Each case starts from a different seed (0 for Create, 1 for Destroy), so equal payloads in
    /// different cases tend to hash differently.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null)
      {
        if (this is WorkspaceLanguageTranslationIndexAgentMessage.Create create)
        {
          int hash = 0;
          // Mixes in the reply hash first. With hash at 0, the shift terms (0<<6)+(0>>2) add
          // nothing, so the result is just the constant plus the hash of item2.
          hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<Reply<Unit>>(comp, create.item2) + ((hash << 6) + (hash >> 2)));
          // Folds in the key array by adding its hash to (hash<<6)+(hash>>2) of the running value.
          // The order of the fields therefore affects the result, and this order must stay in step
          // with the Equals methods, which compare the same two fields.
          hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<ObjectLanguageTranslationKey>>(comp, create.item1) + ((hash << 6) + (hash >> 2)));
          return hash;
        }
        if (this is WorkspaceLanguageTranslationIndexAgentMessage.Destroy destroy)
        {
          int hash = 1;
          // Here the seed of 1 contributes (1<<6)+(1>>2) = 64 + 0 = 64, so Destroy's hash is the
          // constant plus the hash of the array plus 64.
          hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<ObjectLanguageTranslationKey>>(comp, destroy.item) + ((hash << 6) + (hash >> 2)));
          return hash;
        }
        WorkspaceLanguageTranslationIndexAgentMessage workspaceLanguageTranslationIndexAgentMessage = this;
        // Only the DestroyAll case reaches this point, since Create and Destroy have already
        // returned. So this always gives its tag, 2, and every DestroyAll value hashes alike.
        int num = workspaceLanguageTranslationIndexAgentMessage is WorkspaceLanguageTranslationIndexAgentMessage._DestroyAll ? 2 : (workspaceLanguageTranslationIndexAgentMessage is WorkspaceLanguageTranslationIndexAgentMessage.Destroy ? 1 : 0);
        return num;
      }
      else
        return 0;
    }

    /// <summary>
    /// Uses F#'s generic equality comparer, so hashing stays consistent with Equals(object), which
    /// compares fields structurally.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Compares structurally, using the supplied comparer for each payload field. A null argument
    /// returns false.
    /// </summary>
    public bool Equals(WorkspaceLanguageTranslationIndexAgentMessage obj, System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int num1 = this is WorkspaceLanguageTranslationIndexAgentMessage._DestroyAll ? 2 : (this is WorkspaceLanguageTranslationIndexAgentMessage.Destroy ? 1 : 0);
          WorkspaceLanguageTranslationIndexAgentMessage obj1 = obj;
          int num2 = obj1 is WorkspaceLanguageTranslationIndexAgentMessage._DestroyAll ? 2 : (obj1 is WorkspaceLanguageTranslationIndexAgentMessage.Destroy ? 1 : 0);
          // Different tags mean different cases, so the values are unequal without looking at any
          // payload.
          if (num1 == num2)
          {
            if (this is WorkspaceLanguageTranslationIndexAgentMessage.Create create1)
            {
              // This cast cannot fail, because the tags matched and this is a Create, so obj is a
              // Create as well.
              WorkspaceLanguageTranslationIndexAgentMessage.Create create2 = (WorkspaceLanguageTranslationIndexAgentMessage.Create) obj;
              // Compares the key arrays first and stops at the first mismatch. The reply is
              // compared only when the keys are equal.
              if (!HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<ObjectLanguageTranslationKey>>(comp, create1.item1, create2.item1))
                return false;
              else
                return HashCompare.GenericEqualityWithComparerIntrinsic<Reply<Unit>>(comp, create1.item2, create2.item2);
            }
            if (this is WorkspaceLanguageTranslationIndexAgentMessage.Destroy destroy1)
            {
              WorkspaceLanguageTranslationIndexAgentMessage.Destroy destroy2 = (WorkspaceLanguageTranslationIndexAgentMessage.Destroy) obj;
              return HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<ObjectLanguageTranslationKey>>(comp, destroy1.item, destroy2.item);
            }
            // Equal tags with neither Create nor Destroy means both values are DestroyAll, which
            // has no fields, so they are equal.
            return true;
          }
          else
            return false;
        }
        else
          return false;
      }
      else
        return obj == null;
    }

    /// <summary>
    /// Any argument that is null or not one of these messages returns false. A matching message
    /// goes on to the typed comparison that uses the comparer.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
      WorkspaceLanguageTranslationIndexAgentMessage translationIndexAgentMessage = obj as WorkspaceLanguageTranslationIndexAgentMessage;
      if (translationIndexAgentMessage != null)
        return this.Equals(translationIndexAgentMessage, comp);
      else
        return false;
    }

    /// <summary>
    /// Gives the reply channel only for Create, boxed as IReply. Destroy and DestroyAll return
    /// null, which is how FSharpOption represents None. So a handler that reads this finds nothing
    /// to answer for those two cases.
    /// </summary>
    FSharpOption<IReply> IAgentMessage.Reply
    {
      get
      {
        WorkspaceLanguageTranslationIndexAgentMessage translationIndexAgentMessage = this;
        // "Not Destroy and not DestroyAll" can only be Create, which makes the cast on the next
        // line succeed.
        if (!(translationIndexAgentMessage is WorkspaceLanguageTranslationIndexAgentMessage.Destroy) && !(translationIndexAgentMessage is WorkspaceLanguageTranslationIndexAgentMessage._DestroyAll))
          return FSharpOption<IReply>.Some((IReply) ((WorkspaceLanguageTranslationIndexAgentMessage.Create) this).item2);
        else
          return (FSharpOption<IReply>) null;
      }
    }

    /// <summary>
    /// Works like the comparer overload, except that the payload fields are compared with F#'s ER
    /// generic equality instead of a supplied comparer. This is the overload that IEquatable and
    /// Equals(object) use.
    /// </summary>
    public bool Equals(WorkspaceLanguageTranslationIndexAgentMessage obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int num1 = this is WorkspaceLanguageTranslationIndexAgentMessage._DestroyAll ? 2 : (this is WorkspaceLanguageTranslationIndexAgentMessage.Destroy ? 1 : 0);
          WorkspaceLanguageTranslationIndexAgentMessage obj1 = obj;
          int num2 = obj1 is WorkspaceLanguageTranslationIndexAgentMessage._DestroyAll ? 2 : (obj1 is WorkspaceLanguageTranslationIndexAgentMessage.Destroy ? 1 : 0);
          if (num1 == num2)
          {
            if (this is WorkspaceLanguageTranslationIndexAgentMessage.Create create1)
            {
              WorkspaceLanguageTranslationIndexAgentMessage.Create create2 = (WorkspaceLanguageTranslationIndexAgentMessage.Create) obj;
              // The key arrays are compared before the reply channels, and the check stops early
              // on a key mismatch, as in the comparer overload.
              if (!HashCompare.GenericEqualityERIntrinsic<ImmutableArray<ObjectLanguageTranslationKey>>(create1.item1, create2.item1))
                return false;
              else
                return HashCompare.GenericEqualityERIntrinsic<Reply<Unit>>(create1.item2, create2.item2);
            }
            if (this is WorkspaceLanguageTranslationIndexAgentMessage.Destroy destroy1)
            {
              WorkspaceLanguageTranslationIndexAgentMessage.Destroy destroy2 = (WorkspaceLanguageTranslationIndexAgentMessage.Destroy) obj;
              return HashCompare.GenericEqualityERIntrinsic<ImmutableArray<ObjectLanguageTranslationKey>>(destroy1.item, destroy2.item);
            }
            return true;
          }
          else
            return false;
        }
        else
          return false;
      }
      else
        return obj == null;
    }

    /// <summary>
    /// Sends same-type arguments to the typed Equals and returns false for anything else, null
    /// included.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      WorkspaceLanguageTranslationIndexAgentMessage translationIndexAgentMessage = obj as WorkspaceLanguageTranslationIndexAgentMessage;
      if (translationIndexAgentMessage != null)
        return this.Equals(translationIndexAgentMessage);
      else
        return false;
    }

    [Serializable]
    [DebuggerTypeProxy(typeof (WorkspaceLanguageTranslationIndexAgentMessage.CreateDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [SpecialName]
    public class Create : WorkspaceLanguageTranslationIndexAgentMessage
    {
      /// <summary>
      /// The keys this message asks the index to create. The array is stored as given.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly ImmutableArray<ObjectLanguageTranslationKey> item1;
      /// <summary>
      /// The reply for this Create message, which IAgentMessage.Reply exposes. It is part of
      /// equality and hashing, so two Create messages with the same keys but different replies are
      /// unequal unless the replies themselves compare equal.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Reply<Unit> item2;
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (WorkspaceLanguageTranslationIndexAgentMessage))]
      [DebuggerNonUserCode]
      internal Create(ImmutableArray<ObjectLanguageTranslationKey> item1, Reply<Unit> item2)
      {
        this.item1 = item1;
        this.item2 = item2;
      }

      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public ImmutableArray<ObjectLanguageTranslationKey> Item1
      {
        [DebuggerNonUserCode] get
        {
          return this.item1;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
      [DebuggerNonUserCode]
      public Reply<Unit> Item2
      {
        [DebuggerNonUserCode] get
        {
          return this.item2;
        }
      }
    }

    [Serializable]
    [DebuggerTypeProxy(typeof (WorkspaceLanguageTranslationIndexAgentMessage.DestroyDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [SpecialName]
    public class Destroy : WorkspaceLanguageTranslationIndexAgentMessage
    {
      /// <summary>
      /// The keys this message asks the index to remove.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly ImmutableArray<ObjectLanguageTranslationKey> item;
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (WorkspaceLanguageTranslationIndexAgentMessage))]
      [DebuggerNonUserCode]
      internal Destroy(ImmutableArray<ObjectLanguageTranslationKey> item)
      {
        this.item = item;
      }

      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public ImmutableArray<ObjectLanguageTranslationKey> Item
      {
        [DebuggerNonUserCode] get
        {
          return this.item;
        }
      }
    }

    /// <summary>
    /// An internal class, so DestroyAll values reach callers only as the base type through the
    /// DestroyAll property. IsDestroyAll and Tag are how they are recognised.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof (WorkspaceLanguageTranslationIndexAgentMessage.DestroyAllDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [SpecialName]
    internal class _DestroyAll : WorkspaceLanguageTranslationIndexAgentMessage
    {
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (WorkspaceLanguageTranslationIndexAgentMessage))]
      [DebuggerNonUserCode]
      internal _DestroyAll()
      {
      }
    }

    /// <summary>
    /// The debugger uses this through DebuggerTypeProxy to show Item1 and Item2 of a Create, while
    /// the raw fields stay hidden from the debugger.
    /// </summary>
    [SpecialName]
    internal class CreateDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal WorkspaceLanguageTranslationIndexAgentMessage.Create _obj;
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (WorkspaceLanguageTranslationIndexAgentMessage))]
      [DebuggerNonUserCode]
      public CreateDebugView(WorkspaceLanguageTranslationIndexAgentMessage.Create obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public ImmutableArray<ObjectLanguageTranslationKey> Item1
      {
        [DebuggerNonUserCode] get
        {
          return this._obj.item1;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
      [DebuggerNonUserCode]
      public Reply<Unit> Item2
      {
        [DebuggerNonUserCode] get
        {
          return this._obj.item2;
        }
      }
    }

    /// <summary>
    /// Debugger proxy for Destroy. It shows the single key array through Item.
    /// </summary>
    [SpecialName]
    internal class DestroyDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal WorkspaceLanguageTranslationIndexAgentMessage.Destroy _obj;
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (WorkspaceLanguageTranslationIndexAgentMessage))]
      [DebuggerNonUserCode]
      public DestroyDebugView(WorkspaceLanguageTranslationIndexAgentMessage.Destroy obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public ImmutableArray<ObjectLanguageTranslationKey> Item
      {
        [DebuggerNonUserCode] get
        {
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// Debugger proxy for DestroyAll. It keeps a reference to the instance but exposes no members,
    /// since the case has no fields.
    /// </summary>
    [SpecialName]
    internal class DestroyAllDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal WorkspaceLanguageTranslationIndexAgentMessage._DestroyAll _obj;
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (WorkspaceLanguageTranslationIndexAgentMessage))]
      [DebuggerNonUserCode]
      public DestroyAllDebugView(WorkspaceLanguageTranslationIndexAgentMessage._DestroyAll obj)
      {
        this._obj = obj;
      }
    }
  }
}
