/*
 * Carries feature-telemetry traffic and keeps what was not delivered. A five-case message type
 * holds either an event payload or a request whose caller waits on a reply channel for the answer.
 * UsageCounts counts uses per name from the first use on, and Summary turns that window into one
 * usage-summary TelemetryEvent without resetting it. TelemetryStore keeps this run's leftover in a
 * single file that Save rewrites each time and Close deletes when the last Save found nothing
 * owed. Leftovers handed back with PutBack go to separate files named after their source id. Save
 * and Close share the open stream and the owed flag, so Close acts on the most recent Save.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Quotations;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Linq;
using Microsoft.FSharp.Linq.RuntimeHelpers;
using Microsoft.FSharp.Reflection;


#nullable disable
namespace Vallavan.Services.FeatureTelemetry
{
/// <summary>
/// Base of a tagged union with five cases. The int tag given to the constructor picks the case:
/// Event 0, Collect 1, Save 2, Track 3, Dispose 4. Event, Collect, Save and Dispose are subclasses
/// that carry fields. Track has no subclass and is an instance of this base class with tag 3, so
/// code that tells cases apart should read Tag or the IsX properties rather than test the runtime
/// type.
/// </summary>
[global::System.Diagnostics.DebuggerDisplayAttribute(@"{__DebugDisplay(),nq}")]
[global::System.Runtime.InteropServices.StructLayoutAttribute(LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
[global::System.Serializable]
[global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType | global::Microsoft.FSharp.Core.SourceConstructFlags.NonPublicRepresentation)]
[global::Microsoft.FSharp.Core.NoEqualityAttribute()]
[global::Microsoft.FSharp.Core.NoComparisonAttribute()]
[global::Microsoft.FSharp.Core.RequireQualifiedAccessAttribute()]
internal class FeatureTelemetryCollectorMessage
{
    /// <summary>
    /// Debugger proxy for the Event case. It shows the payload under Item and hides the wrapped
    /// object, which is marked DebuggerBrowsable Never.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialNameAttribute]
    internal class EventDebugView
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal FeatureTelemetryCollectorMessage.Event _obj;
      [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage))]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public EventDebugView(global::Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage.Event obj)
      {
        this._obj = obj;
      }
      /// <summary>
      /// Reads the case's payload field directly, so the debugger shows the same value that
      /// Event.Item returns.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
      public global::Vallavan.Services.FeatureTelemetry.FeatureTelemetryPayload Item
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this._obj.item;
        }
      }
    }
    /// <summary>
    /// Debugger proxy for the Collect case. It shows the final flag and the reply channel as
    /// separate rows.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialNameAttribute]
    internal class CollectDebugView
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal FeatureTelemetryCollectorMessage.Collect _obj;
      [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage))]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public CollectDebugView(global::Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage.Collect obj)
      {
        this._obj = obj;
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
      public global::System.Boolean final
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this._obj._final;
        }
      }
      /// <summary>
      /// The channel on which the handler of a Collect replies. Its reply is an optional TimeSpan,
      /// so an empty option is also a valid answer.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 1)]
      public global::Microsoft.FSharp.Control.FSharpAsyncReplyChannel<global::Microsoft.FSharp.Core.FSharpOption<global::System.TimeSpan>> Item2
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this._obj.item2;
        }
      }
    }
    /// <summary>
    /// Debugger proxy for the Save case. It shows the ProcessEndMark and the unit reply channel the
    /// sender waits on.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialNameAttribute]
    internal class SaveDebugView
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal FeatureTelemetryCollectorMessage.Save _obj;
      [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage))]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public SaveDebugView(global::Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage.Save obj)
      {
        this._obj = obj;
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
      public global::Vallavan.Services.FeatureTelemetry.ProcessEndMark Item1
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this._obj.item1;
        }
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 1)]
      public global::Microsoft.FSharp.Control.FSharpAsyncReplyChannel<global::Microsoft.FSharp.Core.Unit> Item2
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this._obj.item2;
        }
      }
    }
    /// <summary>
    /// Debugger proxy for the Dispose case. Its only row is the unit reply channel that answers the
    /// sender.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialNameAttribute]
    internal class DisposeDebugView
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal FeatureTelemetryCollectorMessage.Dispose _obj;
      [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage))]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public DisposeDebugView(global::Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage.Dispose obj)
      {
        this._obj = obj;
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 0)]
      public global::Microsoft.FSharp.Control.FSharpAsyncReplyChannel<global::Microsoft.FSharp.Core.Unit> Item
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this._obj.item;
        }
      }
    }
    /// <summary>
    /// Case 0. It wraps one FeatureTelemetryPayload and has no reply channel, so whoever sends it
    /// does not wait for an answer.
    /// </summary>
    [global::System.Diagnostics.DebuggerDisplayAttribute(@"{__DebugDisplay(),nq}")]
    [global::System.Runtime.CompilerServices.SpecialNameAttribute]
    [global::System.Serializable]
    [global::System.Diagnostics.DebuggerTypeProxyAttribute(typeof(global::Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage.EventDebugView))]
    internal class Event : global::Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage
    {
      /// <summary>
      /// Passes tag 0 to the base constructor. The base constructor must get the number that
      /// matches this case, because IsEvent and every other tag check compare against it.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage))]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal Event(global::Vallavan.Services.FeatureTelemetry.FeatureTelemetryPayload item) : base(0)
      {
        this.item = item;
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
      internal global::Vallavan.Services.FeatureTelemetry.FeatureTelemetryPayload Item
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this.item;
        }
      }
      [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal readonly global::Vallavan.Services.FeatureTelemetry.FeatureTelemetryPayload item;
    }
    /// <summary>
    /// Case 1. It carries a boolean and a reply channel for an optional TimeSpan, so the sender
    /// waits until the handler answers on that channel.
    /// </summary>
    [global::System.Diagnostics.DebuggerDisplayAttribute(@"{__DebugDisplay(),nq}")]
    [global::System.Runtime.CompilerServices.SpecialNameAttribute]
    [global::System.Serializable]
    [global::System.Diagnostics.DebuggerTypeProxyAttribute(typeof(global::Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage.CollectDebugView))]
    internal class Collect : global::Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage
    {
      /// <summary>
      /// Passes tag 1 to the base constructor. Both arguments are stored unchanged in readonly
      /// fields.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage))]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal Collect(global::System.Boolean _final, global::Microsoft.FSharp.Control.FSharpAsyncReplyChannel<global::Microsoft.FSharp.Core.FSharpOption<global::System.TimeSpan>> item2) : base(1)
      {
        // The flag is kept in the field _final, and the property named final exposes it.
        this._final = _final;
        this.item2 = item2;
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
      internal global::System.Boolean final
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this._final;
        }
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 1)]
      internal global::Microsoft.FSharp.Control.FSharpAsyncReplyChannel<global::Microsoft.FSharp.Core.FSharpOption<global::System.TimeSpan>> Item2
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this.item2;
        }
      }
      /// <summary>
      /// Backing field for final. It is readonly, so the value is fixed once the message is built.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal readonly global::System.Boolean _final;
      [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal readonly global::Microsoft.FSharp.Control.FSharpAsyncReplyChannel<global::Microsoft.FSharp.Core.FSharpOption<global::System.TimeSpan>> item2;
    }
    /// <summary>
    /// Case 2. It carries the ProcessEndMark to record and a unit reply channel, which the handler
    /// uses to signal that the work is done.
    /// </summary>
    [global::System.Diagnostics.DebuggerDisplayAttribute(@"{__DebugDisplay(),nq}")]
    [global::System.Runtime.CompilerServices.SpecialNameAttribute]
    [global::System.Serializable]
    [global::System.Diagnostics.DebuggerTypeProxyAttribute(typeof(global::Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage.SaveDebugView))]
    internal class Save : global::Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage
    {
      /// <summary>
      /// Passes tag 2 to the base constructor. Both arguments go into readonly fields.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage))]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal Save(global::Vallavan.Services.FeatureTelemetry.ProcessEndMark item1, global::Microsoft.FSharp.Control.FSharpAsyncReplyChannel<global::Microsoft.FSharp.Core.Unit> item2) : base(2)
      {
        this.item1 = item1;
        this.item2 = item2;
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
      internal global::Vallavan.Services.FeatureTelemetry.ProcessEndMark Item1
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this.item1;
        }
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 1)]
      internal global::Microsoft.FSharp.Control.FSharpAsyncReplyChannel<global::Microsoft.FSharp.Core.Unit> Item2
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this.item2;
        }
      }
      [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal readonly global::Vallavan.Services.FeatureTelemetry.ProcessEndMark item1;
      [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal readonly global::Microsoft.FSharp.Control.FSharpAsyncReplyChannel<global::Microsoft.FSharp.Core.Unit> item2;
    }
    /// <summary>
    /// Case 4. Its only field is a unit reply channel, which lets the sender wait until the handler
    /// confirms it.
    /// </summary>
    [global::System.Diagnostics.DebuggerDisplayAttribute(@"{__DebugDisplay(),nq}")]
    [global::System.Runtime.CompilerServices.SpecialNameAttribute]
    [global::System.Serializable]
    [global::System.Diagnostics.DebuggerTypeProxyAttribute(typeof(global::Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage.DisposeDebugView))]
    internal class Dispose : global::Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage
    {
      /// <summary>
      /// Passes tag 4 to the base constructor. Tag 3 is skipped here because it belongs to the
      /// shared Track instance.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage))]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal Dispose(global::Microsoft.FSharp.Control.FSharpAsyncReplyChannel<global::Microsoft.FSharp.Core.Unit> item) : base(4)
      {
        this.item = item;
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 0)]
      internal global::Microsoft.FSharp.Control.FSharpAsyncReplyChannel<global::Microsoft.FSharp.Core.Unit> Item
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this.item;
        }
      }
      [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      internal readonly global::Microsoft.FSharp.Control.FSharpAsyncReplyChannel<global::Microsoft.FSharp.Core.Unit> item;
    }
    /// <summary>
    /// Returns the case number stored at construction. Every IsX property compares against this
    /// value.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    internal int Tag
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get
      {
        return this._tag;
      }
    }
    /// <summary>
    /// Text shown by the DebuggerDisplay attribute. It is F# structured formatting of the whole
    /// message, with the width and precision that the format string sets.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.SpecialNameAttribute]
    internal object __DebugDisplay()
    {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage, string>, global::Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
    }
    /// <summary>
    /// Formats the message with F# structured printing. The result lists the case and its fields.
    /// </summary>
    public override string ToString()
    {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage>("%+A")).Invoke(this);
    }
    /// <summary>
    /// Only stores the tag. Subclasses call it with their own case number, and the static Track
    /// field calls it with 3.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage))]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal FeatureTelemetryCollectorMessage(int _tag)
    {
      this._tag = _tag;
    }
    /// <summary>
    /// Builds case 0 around the payload. The factories NewCollect, NewSave and NewDispose work the
    /// same way for their cases.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
    internal static global::Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage NewEvent(global::Vallavan.Services.FeatureTelemetry.FeatureTelemetryPayload item)
    {
      return new FeatureTelemetryCollectorMessage.Event(item);
    }
    /// <summary>
    /// True only when Tag is 0. It does not test the runtime type.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    internal bool IsEvent
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get
      {
        return this.Tag == 0;
      }
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
    internal static global::Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage NewCollect(global::System.Boolean _final, global::Microsoft.FSharp.Control.FSharpAsyncReplyChannel<global::Microsoft.FSharp.Core.FSharpOption<global::System.TimeSpan>> item2)
    {
      return new FeatureTelemetryCollectorMessage.Collect(_final, item2);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    internal bool IsCollect
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get
      {
        return this.Tag == 1;
      }
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
    internal static global::Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage NewSave(global::Vallavan.Services.FeatureTelemetry.ProcessEndMark item1, global::Microsoft.FSharp.Control.FSharpAsyncReplyChannel<global::Microsoft.FSharp.Core.Unit> item2)
    {
      return new FeatureTelemetryCollectorMessage.Save(item1, item2);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    internal bool IsSave
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get
      {
        return this.Tag == 2;
      }
    }
    /// <summary>
    /// Always returns the same shared instance instead of building a new message on each call.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    internal static global::Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage Track
    {
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 3)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get
      {
        return global::Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage._unique_Track;
      }
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    internal bool IsTrack
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get
      {
        return this.Tag == 3;
      }
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 4)]
    internal static global::Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage NewDispose(global::Microsoft.FSharp.Control.FSharpAsyncReplyChannel<global::Microsoft.FSharp.Core.Unit> item)
    {
      return new FeatureTelemetryCollectorMessage.Dispose(item);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    internal bool IsDispose
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get
      {
        return this.Tag == 4;
      }
    }
    /// <summary>
    /// Set only by the constructor. Values 0 to 4 are in use.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    /// <summary>
    /// The single tag-3 instance, created once when the type is initialized. Every Track message is
    /// this object.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    internal static readonly global::Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage _unique_Track = new FeatureTelemetryCollectorMessage(3);
}




/// <summary>
/// Per-key use counts with the window they accumulated over. The window starts
/// at the first use counted; an empty window says nothing, so no summary is
/// reported for it.
/// </summary>
[global::System.Serializable]
[global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
[global::Microsoft.FSharp.Core.SealedAttribute()]
public sealed partial class UsageCounts
{
    internal global::System.TimeSpan window;
    /// <summary>
    /// Maps each name to the number of times it was counted. A name appears only after its first
    /// Add, so no entry holds zero.
    /// </summary>
    internal global::System.Collections.Generic.Dictionary<string, int> counts;
    /// <summary>
    /// Start of the current window. It changes only when Add runs while the dictionary is empty.
    /// </summary>
    internal global::System.DateTimeOffset from;
    /// <summary>
    /// Counts one use of name at time now. For example, Add("a", t1), Add("a", t2) and Add("b", t3)
    /// leave counts {a: 2, b: 1} with from = t1.
    /// </summary>
    public void Add(global::System.String name, global::System.DateTimeOffset now)
    {
      // The first use into an empty dictionary starts the window. Later calls leave from
      // unchanged, so the window always begins at the earliest use still being counted.
      if (this.counts.Count == 0)
      {
        this.from = now;
      }
      int c = default(int);
      // A name that is already present is incremented, and a new name starts at 1.
      if (this.counts.TryGetValue(name, out c))
      {
        int i = c + 1;
        this.counts[name] = i;
      }
      else
      {
        this.counts[name] = 1;
      }
    }
    /// <summary>
    /// Returns ValueNone when nothing has been counted. Otherwise it returns one event covering
    /// from..now. Neither counts nor from is reset here, so calling it again later reports the same
    /// start together with the uses added since.
    /// </summary>
    public global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Services.FeatureTelemetry.TelemetryEvent> Summary(global::System.DateTimeOffset now)
    {
      // An empty window yields no event, as the class summary requires.
      if (this.counts.Count == 0)
      {
        return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Services.FeatureTelemetry.TelemetryEvent>.ValueNone;
      }
      else
      {
        global::System.DateTimeOffset start = this.from;
        // Copies the counts with ordinal key comparison. Adds made after this call then do not
        // change the dictionary held by the returned event.
        global::System.Collections.Generic.Dictionary<global::System.String, global::System.Int32> snapshot = new Dictionary<string, int>(this.counts, global::System.StringComparer.Ordinal);
        // The summary's arguments are the window start, the caller's now, and the copied counts.
        global::Vallavan.Services.FeatureTelemetry.UsageSummaryArguments arguments = new global::Vallavan.Services.FeatureTelemetry.UsageSummaryArguments(start, now, snapshot);
        // Every summary gets a fresh Ulid, so two calls with the same counts still produce events
        // with different ids.
        global::System.Ulid id = global::System.Ulid.NewUlid();
        string kind = global::Vallavan.Services.FeatureTelemetry.TelemetryEventKind.UsageSummary.Name;
        global::Microsoft.FSharp.Core.FSharpValueOption<string> noText = global::Microsoft.FSharp.Core.FSharpValueOption<string>.ValueNone;
        global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Services.FeatureTelemetry.TelemetryObject> noObject = global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Services.FeatureTelemetry.TelemetryObject>.ValueNone;
        // The arguments travel as a boxed payload, and the text and object slots stay empty.
        global::Microsoft.FSharp.Core.FSharpValueOption<object> payload = global::Microsoft.FSharp.Core.FSharpValueOption<object>.NewValueSome((object)arguments);
        return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Services.FeatureTelemetry.TelemetryEvent>.NewValueSome(new TelemetryEvent(id, kind, noText, noObject, payload));
      }
    }
}




/// <summary>
/// Telemetry that stayed on disk: this run's leftover in a single file, and
/// leftovers given back in files of their own.
/// </summary>
[global::System.Serializable]
[global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
[global::Microsoft.FSharp.Core.SealedAttribute()]
public sealed partial class TelemetryStore
{
    /// <summary>
    /// Serializer options used both by Save and by PutBack, so the run file and returned files are
    /// written with the same JSON settings.
    /// </summary>
    internal global::System.Text.Json.JsonSerializerOptions options;
    /// <summary>
    /// Directory that holds both the run file and the returned files. It is created on demand
    /// before either is written.
    /// </summary>
    internal global::System.String folder;
    /// <summary>
    /// Full name of this run's single file. Save creates it, and Close may delete it.
    /// </summary>
    internal global::System.String path;
    /// <summary>
    /// Stays open between Saves once the file exists. It is null before the first owed Save and
    /// again after Close.
    /// </summary>
    internal global::System.IO.FileStream stream;
    /// <summary>
    /// Set by each Save to whether the last leftover had no events.
    /// </summary>
    internal global::System.Boolean empty;
    /// <summary>
    /// Set by each Save to whether the last leftover still needed keeping. Close deletes the file
    /// when this is false.
    /// </summary>
    internal global::System.Boolean owed;
    /// <summary>
    /// Folder named telemetry under PrismEnv.LocalApplicationDataPath. It is computed again on each
    /// read.
    /// </summary>
    public static string DefaultFolder
    {
      get
      {
        return global::System.IO.Path.Combine(global::Vallavan.Basis.PrismEnv.LocalApplicationDataPath, "telemetry");
      }
    }
    /// <summary>
    /// Rewrites this run's single file in place with the leftover. The file is only created once something is owed:
    /// events that are still undelivered, or a tracked run that has not been marked as exited. An empty leftover is
    /// written only while it is tracked; otherwise the file is left empty.
    /// </summary>
    public void Save(global::Vallavan.Services.FeatureTelemetry.TelemetryLeftover leftover)
    {
      // Each call recomputes empty and owed from this leftover alone. Earlier Saves have no effect
      // on the result.
      this.empty = leftover.eventList.Length == 0;
      bool owedNow;
      // A leftover with events is always owed. An empty one is owed only while tracked and not
      // marked as exited. For example, tracked with no end mark gives owed = true, while tracked
      // with ValueSome Exit gives owed = false.
      if (this.empty)
      {
        // Compares the end mark structurally against ValueSome Exit, so ValueNone or any other
        // mark counts as not exited.
        owedNow = leftover.trackedFlag && !leftover.endingMark.Equals(global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Services.FeatureTelemetry.ProcessEndMark>.NewValueSome(global::Vallavan.Services.FeatureTelemetry.ProcessEndMark.Exit), global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
      }
      else
      {
        owedNow = true;
      }
      this.owed = owedNow;
      global::System.IO.FileStream target = this.stream;
      // Without an open stream, a Save that owes nothing returns at once and creates no file. This
      // is why a run with nothing pending never leaves a file behind.
      if (target == null)
      {
        if (!this.owed)
        {
          return;
        }
        // The directory may not exist yet. CreateDirectory does nothing when it is already there.
        global::System.IO.Directory.CreateDirectory(this.folder);
        // FileMode.Create truncates any existing file with this name. FileShare.None keeps other
        // openers out for as long as the stream is held.
        target = new global::System.IO.FileStream(this.path, global::System.IO.FileMode.Create, global::System.IO.FileAccess.ReadWrite, global::System.IO.FileShare.None);
        this.stream = target;
      }
      // Truncates the file before each write, so the file always holds only the latest leftover
      // and never a longer tail from an earlier one.
      target.SetLength(0);
      // Writes JSON when there are events or the leftover is tracked. An untracked empty leftover
      // leaves the file at zero length. A tracked leftover marked as exited is still written, but
      // since owed is false, Close then deletes the file.
      if (!this.empty || leftover.trackedFlag)
      {
        global::System.Text.Json.JsonSerializer.Serialize<TelemetryLeftover>(target, leftover, this.options);
      }
      // Flushes through the operating system's buffers to disk, so the written state is on disk
      // when Save returns.
      target.Flush(true);
    }
    /// <summary>
    /// Gives a leftover back to the store, in a file of its own named after the
    /// id of the source it was recorded from.
    /// </summary>
    public void PutBack(global::Vallavan.Services.FeatureTelemetry.TelemetryLeftover leftover)
    {
      // Returned leftovers do not use the run stream or the owed flag. Each goes to its own file,
      // which Close never deletes.
      global::System.IO.Directory.CreateDirectory(this.folder);
      // The leftover's evp value supplies the file name. It is held as object so it can be
      // formatted below.
      object id = leftover.sourceInfo.evp;
      // Formats with the invariant culture when the value supports it, so the name does not depend
      // on the machine's locale. A null from ToString becomes an empty string.
      string name = (id is global::System.IFormattable formattable ? formattable.ToString(null, global::System.Globalization.CultureInfo.InvariantCulture) : id.ToString()) ?? "";
      // One file per id. Putting back a second leftover with the same id replaces the earlier
      // file.
      string file = global::System.IO.Path.Combine(this.folder, name + ".json");
      byte[] bytes = global::System.Text.Json.JsonSerializer.SerializeToUtf8Bytes<TelemetryLeftover>(leftover, this.options);
      // Writes the whole serialized buffer at once and replaces any existing content.
      global::System.IO.File.WriteAllBytes(file, bytes);
    }
    /// <summary>
    /// Releases the run file and removes it unless the last Save left something owed. Calling it
    /// again does nothing, because the stream is null by then.
    /// </summary>
    public void Close()
    {
      global::System.IO.FileStream current = this.stream;
      // No stream means no owed Save ever created the file, or Close has already run, so there is
      // nothing to release or delete.
      if (current == null)
      {
        return;
      }
      // The handle is released before the delete. The file was opened with FileShare.None, so
      // deleting it while the handle is open could fail.
      current.Dispose();
      this.stream = null;
      // A file that still holds owed data is kept on disk for a later run to read.
      if (!this.owed)
      {
        // Errors from the delete are swallowed, so a file that cannot be removed stays behind and
        // Close does not throw.
        try
        {
          global::System.IO.File.Delete(this.path);
        }
        catch (global::System.Exception)
        {
        }
      }
    }
}


}
