/*
 * Defines the messages an event agent accepts: an abstract base that holds an integer tag, and
 * five nested case classes, Flush, Trigger, TriggerAsync, Subscribe and Unsubscribe, each with its
 * own payload. Every case constructor is internal, so code outside the assembly builds messages
 * only through the static New* factories. Readers test Tag or an Is* property, then cast to the
 * case class to reach its fields. The explicit IAgentMessage.Reply returns the reply channel each
 * case carries, typed as IReply, for every case except Trigger. ToString and the debugger display
 * both use F# %A formatting, and each case has a proxy that shows its fields in the debugger.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;
using Vallavan.Basis.Agent;

namespace Vallavan.Workspace;

/// <summary>
/// The SumType mapping makes F# pattern matching and FSharp.Reflection treat the nested classes as
/// cases of one union. RequireQualifiedAccess means F# code must write EventAgentMessage.Flush
/// rather than a bare Flush.
/// </summary>
[Serializable]
[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet=global::System.Runtime.InteropServices.CharSet.Auto)]
[global::Microsoft.FSharp.Core.RequireQualifiedAccess]
[global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
public abstract class EventAgentMessage<T> : IAgentMessage
{
  /// <summary>
  /// Case number: 0 Flush, 1 Trigger, 2 TriggerAsync, 3 Subscribe, 4 Unsubscribe. It is set once by
  /// the constructor and read through Tag by every Is* property and by the switch in Reply.
  /// </summary>
  [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  internal readonly int _tag;

  /// <summary>
  /// Keeps the fields, properties and nested types of the open generic definition from being
  /// trimmed away, so reflection over the union can still find them.
  /// </summary>
  [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Workspace.EventAgentMessage<>))]
  [global::System.Diagnostics.DebuggerNonUserCode]
  internal EventAgentMessage(int _tag)
  {
    // The tag must agree with the concrete case class, because Reply picks the class to cast to
    // from this value alone.
    this._tag = _tag;
  }

  /// <summary>
  /// Builds the tag-0 case, whose only payload is a Reply&lt;Unit&gt;; that reply is what
  /// IAgentMessage.Reply returns for it.
  /// </summary>
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
  [global::System.Diagnostics.DebuggerNonUserCode]
  public static global::Vallavan.Workspace.EventAgentMessage<T> NewFlush(global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> item)
  {
    return new global::Vallavan.Workspace.EventAgentMessage<T>.Flush(item);
  }
  /// <summary>
  /// True exactly when Tag is 0, which each Flush instance sets through base(0); test this before
  /// casting to Flush.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCode]
  [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  public bool IsFlush
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    get
    {
      return this.Tag == 0;
    }
  }

  /// <summary>
  /// Builds the tag-1 case, which carries just the event value and no reply, so IAgentMessage.Reply
  /// yields None for it.
  /// </summary>
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
  [global::System.Diagnostics.DebuggerNonUserCode]
  public static global::Vallavan.Workspace.EventAgentMessage<T> NewTrigger(T item)
  {
    return new global::Vallavan.Workspace.EventAgentMessage<T>.Trigger(item);
  }
  /// <summary>
  /// True when Tag is 1, the only case whose Reply is None.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCode]
  [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  public bool IsTrigger
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    get
    {
      return this.Tag == 1;
    }
  }

  /// <summary>
  /// Builds the tag-2 case: the same kind of event value as Trigger, plus a Reply&lt;Unit&gt; that
  /// Reply exposes, so this variant has a reply where Trigger has none.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCode]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
  public static global::Vallavan.Workspace.EventAgentMessage<T> NewTriggerAsync(T item1, global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> item2)
  {
    return new global::Vallavan.Workspace.EventAgentMessage<T>.TriggerAsync(item1, item2);
  }
  /// <summary>
  /// True when Tag is 2, which is set by TriggerAsync through base(2).
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCode]
  [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  public bool IsTriggerAsync
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    get
    {
      return this.Tag == 2;
    }
  }

  /// <summary>
  /// Builds the tag-3 case, pairing an EventHandlerChoice&lt;T&gt; with a Reply&lt;IDisposable&gt;.
  /// It is the only case whose reply type is not Unit.
  /// </summary>
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 3)]
  [global::System.Diagnostics.DebuggerNonUserCode]
  public static global::Vallavan.Workspace.EventAgentMessage<T> NewSubscribe(global::Vallavan.Workspace.EventHandlerChoice<T> item1, global::Vallavan.Basis.Agent.Reply<System.IDisposable> item2)
  {
    return new global::Vallavan.Workspace.EventAgentMessage<T>.Subscribe(item1, item2);
  }
  /// <summary>
  /// True when Tag is 3; only then is the cast to Subscribe valid.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCode]
  [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  public bool IsSubscribe
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    get
    {
      return this.Tag == 3;
    }
  }

  /// <summary>
  /// Builds the tag-4 case, an int and a Reply&lt;Unit&gt;. The int is stored exactly as given,
  /// with no range or duplicate check here.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCode]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 4)]
  public static global::Vallavan.Workspace.EventAgentMessage<T> NewUnsubscribe(int item1, global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> item2)
  {
    return new global::Vallavan.Workspace.EventAgentMessage<T>.Unsubscribe(item1, item2);
  }
  /// <summary>
  /// True when Tag is 4, the value passed by the Unsubscribe constructor.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCode]
  [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  public bool IsUnsubscribe
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    get
    {
      return this.Tag == 4;
    }
  }

  /// <summary>
  /// Public read of _tag that all five Is* properties compare against. A new case needs its own tag
  /// value and a branch in Reply.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCode]
  [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  public int Tag
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    get
    {
      return this._tag;
    }
  }

  /// <summary>
  /// The DebuggerDisplay attributes on the base and on each case class name this method. The nq
  /// specifier drops the quotes the debugger would otherwise add around the string.
  /// </summary>
  [global::System.Runtime.CompilerServices.SpecialName]
  [global::System.Diagnostics.DebuggerNonUserCode]
  internal object __DebugDisplay()
  {
    // Builds a printf format from the literal, applies it to this to get the structured %A text,
    // and returns that string as an object for the debugger.
    return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.EventAgentMessage<T>, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.EventAgentMessage<T>, string>, global::Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
  }

  /// <summary>
  /// Uses the same %A structured formatting as the debugger display but with a different format
  /// string, so text output shows the case name and its field values.
  /// </summary>
  public override string ToString()
  {
    // PrintFormatToString turns the format into a function of one EventAgentMessage<T>, and
    // Invoke(this) applies it to get the text.
    return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.EventAgentMessage<T>, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.EventAgentMessage<T>, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Workspace.EventAgentMessage<T>>("%+A")).Invoke(this);
  }

  /// <summary>
  /// Explicit implementation, so it is reachable only through an IAgentMessage reference. Agent
  /// code can get a case's reply as IReply without knowing which case it holds.
  /// </summary>
  FSharpOption<IReply> IAgentMessage.Reply
  {
    get
    {
      // Dispatches on the tag, then casts this to the matching case class. The cast succeeds for
      // the case classes because each passes its own fixed tag to the base.
      switch (this.Tag)
      {
        // Flush: wraps its single Reply<Unit> field in Some.
        case 0:
          global::Vallavan.Workspace.EventAgentMessage<T>.Flush flush = (global::Vallavan.Workspace.EventAgentMessage<T>.Flush) this;
          global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> reply1 = flush.item;
          return FSharpOption<IReply>.Some((IReply) reply1);
        // Trigger has no reply field. Null is the runtime form of FSharpOption None, so F# callers
        // see None.
        case 1:
          return null;
        // TriggerAsync: the reply is the second field, item2; item1 is the event value and is not
        // returned.
        case 2:
          global::Vallavan.Workspace.EventAgentMessage<T>.TriggerAsync triggerAsync = (global::Vallavan.Workspace.EventAgentMessage<T>.TriggerAsync) this;
          global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> reply2 = triggerAsync.item2;
          return FSharpOption<IReply>.Some((IReply) reply2);
        // Subscribe: its Reply<IDisposable> is upcast to IReply like the Unit replies, so the
        // result type is not visible through this property.
        case 3:
          global::Vallavan.Workspace.EventAgentMessage<T>.Subscribe subscribe = (global::Vallavan.Workspace.EventAgentMessage<T>.Subscribe) this;
          global::Vallavan.Basis.Agent.Reply<IDisposable> reply3 = subscribe.item2;
          return FSharpOption<IReply>.Some((IReply) reply3);
        // Any tag not matched above lands here and is cast to Unsubscribe. Since the case classes
        // pass only 0 to 4, a message built through them reaches this branch only with tag 4.
        default:
          global::Vallavan.Workspace.EventAgentMessage<T>.Unsubscribe unsubscribe = (global::Vallavan.Workspace.EventAgentMessage<T>.Unsubscribe) this;
          global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> reply4 = unsubscribe.item2;
          return FSharpOption<IReply>.Some((IReply) reply4);
      }
    }
  }

  /// <summary>
  /// Tag-0 case. DebuggerTypeProxy makes the debugger show FlushDebugView's Item property in place
  /// of the hidden field.
  /// </summary>
  [global::System.Runtime.CompilerServices.SpecialName]
  [global::System.Diagnostics.DebuggerTypeProxy(typeof (global::Vallavan.Workspace.EventAgentMessage<>.FlushDebugView))]
  [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
  [Serializable]
  public class Flush : global::Vallavan.Workspace.EventAgentMessage<T>
  {
    /// <summary>
    /// The Reply&lt;Unit&gt; given to NewFlush. It is internal so Reply and the debug view can read
    /// it directly, and readonly so it cannot change after construction.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> item;

    /// <summary>
    /// Passes tag 0 to the base. IsFlush and the cast in Reply depend on this pairing of class and
    /// tag.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (global::Vallavan.Workspace.EventAgentMessage<>))]
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal Flush(global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> item)
      : base(0)
    {
      this.item = item;
    }

    /// <summary>
    /// Read-only public access to the reply. The mapping (0, 0) marks it as field 0 of case 0 for
    /// F# reflection and pattern matching.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
    public global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> Item
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.item;
      }
    }
  }

  /// <summary>
  /// Tag-1 case. It carries only the event value, which makes it the one case without a reply.
  /// </summary>
  [global::System.Diagnostics.DebuggerTypeProxy(typeof (global::Vallavan.Workspace.EventAgentMessage<>.TriggerDebugView))]
  [global::System.Runtime.CompilerServices.SpecialName]
  [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
  [Serializable]
  public class Trigger : global::Vallavan.Workspace.EventAgentMessage<T>
  {
    /// <summary>
    /// Event value of type T, stored as given. Nothing here checks it, so a null reference passes
    /// through unchanged.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly T item;

    /// <summary>
    /// Passes tag 1, which matches IsTrigger and the case 1 branch of Reply that returns None.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (global::Vallavan.Workspace.EventAgentMessage<>))]
    internal Trigger(T item)
      : base(1)
    {
      this.item = item;
    }

    /// <summary>
    /// The mapping (1, 0) marks this as field 0 of case 1.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public T Item
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.item;
      }
    }
  }

  /// <summary>
  /// Tag-2 case, holding an event value together with a reply channel.
  /// </summary>
  [global::System.Runtime.CompilerServices.SpecialName]
  [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
  [Serializable]
  [global::System.Diagnostics.DebuggerTypeProxy(typeof (global::Vallavan.Workspace.EventAgentMessage<>.TriggerAsyncDebugView))]
  public class TriggerAsync : global::Vallavan.Workspace.EventAgentMessage<T>
  {
    /// <summary>
    /// Event value, field 0 of case 2; NewTriggerAsync takes it as the first argument.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly T item1;
    /// <summary>
    /// Reply&lt;Unit&gt;, field 1 of case 2, and the value IAgentMessage.Reply returns for this
    /// case.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> item2;

    /// <summary>
    /// Passes tag 2 and sets both readonly fields; neither can change afterwards.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (global::Vallavan.Workspace.EventAgentMessage<>))]
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal TriggerAsync(T item1, global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> item2)
      : base(2)
    {
      this.item1 = item1;
      this.item2 = item2;
    }

    /// <summary>
    /// The mapping (2, 0) identifies the event value for F# reflection.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
    public T Item1
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.item1;
      }
    }

    /// <summary>
    /// The mapping (2, 1) identifies the reply; this field is the one Reply wraps in Some.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 1)]
    public global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> Item2
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.item2;
      }
    }
  }

  /// <summary>
  /// Tag-3 case, carrying a handler choice and a reply typed to IDisposable.
  /// </summary>
  [global::System.Runtime.CompilerServices.SpecialName]
  [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
  [global::System.Diagnostics.DebuggerTypeProxy(typeof (global::Vallavan.Workspace.EventAgentMessage<>.SubscribeDebugView))]
  [Serializable]
  public class Subscribe : global::Vallavan.Workspace.EventAgentMessage<T>
  {
    /// <summary>
    /// The EventHandlerChoice&lt;T&gt; passed to NewSubscribe, stored without inspection.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly global::Vallavan.Workspace.EventHandlerChoice<T> item1;
    /// <summary>
    /// Reply&lt;IDisposable&gt;, the only reply field here whose result type is not Unit; Reply
    /// returns it upcast to IReply.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly global::Vallavan.Basis.Agent.Reply<IDisposable> item2;

    /// <summary>
    /// Passes tag 3 and stores the handler choice and the reply in that order, matching the
    /// factory's parameters.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (global::Vallavan.Workspace.EventAgentMessage<>))]
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal Subscribe(global::Vallavan.Workspace.EventHandlerChoice<T> item1, global::Vallavan.Basis.Agent.Reply<IDisposable> item2)
      : base(3)
    {
      this.item1 = item1;
      this.item2 = item2;
    }

    /// <summary>
    /// The mapping (3, 0) marks the handler choice as field 0 of case 3.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
    public global::Vallavan.Workspace.EventHandlerChoice<T> Item1
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.item1;
      }
    }

    /// <summary>
    /// The mapping (3, 1) marks the IDisposable reply as field 1 of case 3.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 1)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::Vallavan.Basis.Agent.Reply<IDisposable> Item2
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.item2;
      }
    }
  }

  /// <summary>
  /// Tag-4 case, holding an int and a Reply&lt;Unit&gt;.
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
  [global::System.Diagnostics.DebuggerTypeProxy(typeof (global::Vallavan.Workspace.EventAgentMessage<>.UnsubscribeDebugView))]
  [global::System.Runtime.CompilerServices.SpecialName]
  [Serializable]
  public class Unsubscribe : global::Vallavan.Workspace.EventAgentMessage<T>
  {
    /// <summary>
    /// Int field 0 of case 4. It is stored unchecked, so zero, negative or repeated values pass
    /// through this type as given.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int item1;
    /// <summary>
    /// Reply&lt;Unit&gt;, the value that the default branch of Reply returns.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> item2;

    /// <summary>
    /// Passes tag 4, the value the default branch in Reply expects to see from this class.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (global::Vallavan.Workspace.EventAgentMessage<>))]
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal Unsubscribe(int item1, global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> item2)
      : base(4)
    {
      this.item1 = item1;
      this.item2 = item2;
    }

    /// <summary>
    /// The mapping (4, 0) marks the int as field 0 of case 4.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 0)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public int Item1
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.item1;
      }
    }

    /// <summary>
    /// The mapping (4, 1) marks the reply as field 1 of case 4.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 1)]
    public global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> Item2
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.item2;
      }
    }
  }

  /// <summary>
  /// Debugger proxy for Flush. The debugger constructs it with the Flush being inspected and shows
  /// its public properties instead of the object's hidden fields.
  /// </summary>
  [global::System.Runtime.CompilerServices.SpecialName]
  internal class FlushDebugView
  {
    /// <summary>
    /// The instance under inspection. It is hidden itself, so only the proxy's properties appear in
    /// the debugger.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::Vallavan.Workspace.EventAgentMessage<T>.Flush _obj;

    /// <summary>
    /// Public so the debugger can create it from the DebuggerTypeProxy attribute on Flush.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (global::Vallavan.Workspace.EventAgentMessage<>))]
    public FlushDebugView(global::Vallavan.Workspace.EventAgentMessage<T>.Flush obj)
    {
      this._obj = obj;
    }

    /// <summary>
    /// Reads _obj.item directly and carries the same field mapping as Flush.Item, so the debugger
    /// shows the same Reply.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> Item
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this._obj.item;
      }
    }
  }

  /// <summary>
  /// Debugger proxy for Trigger, exposing its single event value.
  /// </summary>
  [global::System.Runtime.CompilerServices.SpecialName]
  internal class TriggerDebugView
  {
    /// <summary>
    /// The Trigger being inspected, kept hidden so that only Item is listed.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::Vallavan.Workspace.EventAgentMessage<T>.Trigger _obj;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (global::Vallavan.Workspace.EventAgentMessage<>))]
    public TriggerDebugView(global::Vallavan.Workspace.EventAgentMessage<T>.Trigger obj)
    {
      this._obj = obj;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public T Item
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        // Returns the stored event value unchanged, including null.
        return this._obj.item;
      }
    }
  }

  /// <summary>
  /// Debugger proxy for TriggerAsync, listing the event value and the reply as Item1 and Item2.
  /// </summary>
  [global::System.Runtime.CompilerServices.SpecialName]
  internal class TriggerAsyncDebugView
  {
    /// <summary>
    /// The TriggerAsync being inspected; the proxy only reads it.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::Vallavan.Workspace.EventAgentMessage<T>.TriggerAsync _obj;

    [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (global::Vallavan.Workspace.EventAgentMessage<>))]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public TriggerAsyncDebugView(global::Vallavan.Workspace.EventAgentMessage<T>.TriggerAsync obj)
    {
      this._obj = obj;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public T Item1
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        // Event value, read from item1.
        return this._obj.item1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 1)]
    public global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> Item2
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        // Reply, read from item2; it is the same object that IAgentMessage.Reply returns for this
        // case.
        return this._obj.item2;
      }
    }
  }

  /// <summary>
  /// Debugger proxy for Subscribe, showing the handler choice and the IDisposable reply.
  /// </summary>
  [global::System.Runtime.CompilerServices.SpecialName]
  internal class SubscribeDebugView
  {
    /// <summary>
    /// The Subscribe being inspected, hidden so that only Item1 and Item2 show.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::Vallavan.Workspace.EventAgentMessage<T>.Subscribe _obj;

    [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (global::Vallavan.Workspace.EventAgentMessage<>))]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public SubscribeDebugView(global::Vallavan.Workspace.EventAgentMessage<T>.Subscribe obj)
    {
      this._obj = obj;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::Vallavan.Workspace.EventHandlerChoice<T> Item1
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        // Handler choice, read straight from item1.
        return this._obj.item1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 1)]
    public global::Vallavan.Basis.Agent.Reply<IDisposable> Item2
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        // IDisposable reply, read straight from item2.
        return this._obj.item2;
      }
    }
  }

  /// <summary>
  /// Debugger proxy for Unsubscribe, showing the int and the reply.
  /// </summary>
  [global::System.Runtime.CompilerServices.SpecialName]
  internal class UnsubscribeDebugView
  {
    /// <summary>
    /// The Unsubscribe being inspected, hidden from the debugger view.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::Vallavan.Workspace.EventAgentMessage<T>.Unsubscribe _obj;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (global::Vallavan.Workspace.EventAgentMessage<>))]
    public UnsubscribeDebugView(global::Vallavan.Workspace.EventAgentMessage<T>.Unsubscribe obj)
    {
      this._obj = obj;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 0)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public int Item1
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        // The int exactly as stored, with no translation.
        return this._obj.item1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 1)]
    public global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> Item2
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        // The Unit reply, the same object the default branch of Reply returns.
        return this._obj.item2;
      }
    }
  }
}
