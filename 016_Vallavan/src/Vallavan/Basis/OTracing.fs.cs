/*
 * Provides null-tolerant helpers around System.Diagnostics.Activity and converters from F# (name,
 * value) tuples to boxed key-value pairs. Every Activity helper does nothing when the activity is
 * null, which is what StartActivity returns when nothing samples a span, so callers need no null
 * checks. ToTagsCollection and ToTagList feed events and exception records. TelemetryHost.flush
 * asks a host object to flush its telemetry.
 */
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;

namespace Vallavan.Basis;

[RequireQualifiedAccess]
public static class TelemetryHost
{
    /// <summary>
    /// Objects that do not implement ITelemetryHost are ignored, and any exception thrown while
    /// flushing stays inside this method.
    /// </summary>
    public static void flush(object host)
    {
        try
        {
            if (host is ITelemetryHost th)
            {
                th.ForceFlushTelemetry();
            }
        }
        catch (Exception)
        {
            // flushing is best effort
        }
    }
}

[AutoOpen]
public static partial class Typex_OTel
{
    /// <summary>
    /// Each tuple becomes a KeyValuePair with its value boxed to object before it enters the
    /// collection.
    /// </summary>
    public static ActivityTagsCollection ToTagsCollection<TValue>(IEnumerable<Tuple<string, TValue>> tags) => new ActivityTagsCollection(
        Microsoft.FSharp.Collections.SeqModule.Map(TagPairConverter<TValue>.Instance, tags)
    );

    public static TagList ToTagList<TValue>(IEnumerable<Tuple<string, TValue>> tags) {
        // The pairs are copied into an array because TagList is built from a span, which needs
        // contiguous memory.
        var items = new ReadOnlyMemory<KeyValuePair<string, object>>(Microsoft.FSharp.Collections.ArrayModule.OfSeq(
            Microsoft.FSharp.Collections.SeqModule.Map(TypedTagPairConverter<TValue>.Instance, tags)
        ));
        return new TagList(items.Span);
    }

    [CompilationArgumentCounts(new int[] { 1, 0 })]
    public static ActivityContext GetContext(Activity a) => a is null ? default : a.Context;

    [CompilationArgumentCounts(new int[] { 1, 0 })]
    public static FSharpOption<ActivityContext> GetContextOption(Activity a) => (a is null ? null : FSharpOption<Activity>.Some(a)) is FSharpOption<Activity> x ? FSharpOption<ActivityContext>.Some(x.Value.Context) : null;

    [CompilationArgumentCounts(new int[] { 1, 2 })]
    public static void AddTagSafe(Activity @this, string name, object value) {
      if (@this is not null) {@this.AddTag(name, value);}
    }

    [CompilationArgumentCounts(new int[] { 1, 2 })]
    public static void SetTagSafe(Activity @this, string name, object value) {
      if (@this is not null) {@this.SetTag(name, value);}
    }

    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static void AddEventSafe(Activity @this, ActivityEvent @event) {
      if (@this is not null) {@this.AddEvent(@event);}
    }

    [CompilationArgumentCounts(new int[] { 1, 2 })]
    public static void SetOptionalTag<TValue>(Activity @this, string name, [OptionalArgument]FSharpOption<TValue> value) {
      if ((@this is not null) && (value is not null)) {@this.SetTag(name, value.Value);}
    }

    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static void AddNamedEvent(Activity @this, string eventName) {
      if (@this is not null) {@this.AddEvent(new ActivityEvent(eventName));}
    }

    [CompilationArgumentCounts(new int[] { 1, 2 })]
    public static void AddEventWithTags<TValue>(Activity @this, string eventName, IEnumerable<Tuple<string, TValue>> tags) {
      if (@this is not null) {
      // The default timestamp makes ActivityEvent use the current UTC time.
      var tagsCollection = new ActivityTagsCollection(Microsoft.FSharp.Collections.SeqModule.Map(TypedTagConverter<TValue>.Instance, tags));

      @this.AddEvent(new ActivityEvent(eventName, default, tagsCollection));}
    }

    [CompilationArgumentCounts(new int[] { 1, 2 })]
    public static void AddEventWithTagPairs(Activity @this, string eventName, params Tuple<string, object>[] tags){
      if (@this is not null) {
      var tagsCollection = new ActivityTagsCollection(Microsoft.FSharp.Collections.SeqModule.Map(ObjectTagConverter.Instance, tags));

      @this.AddEvent(new ActivityEvent(eventName, default, tagsCollection));}
    }

    [CompilationArgumentCounts(new int[] { 1, 2 })]
    public static void RecordError(Activity @this, string eventName, Exception error) {
      // AddEvent returns the same activity, so the "error" tag, holding the exception object,
      // lands on the activity and not on the event. The event carries only its name.
      if (@this is not null) {AddTagSafe(@this.AddEvent(new ActivityEvent(eventName)), "error", error);}
    }

    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static void AddOptionalLink(Activity @this, [OptionalArgument]FSharpOption<ActivityContext> context) {
      // The link is created with no tags.
      if ((@this is not null) && (context is not null)) {@this.AddLink(new ActivityLink(context.Value, null));}
    }

    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static void RecordException(Activity @this, Exception theException) {
      if (@this is not null) {
        TagList tags = default;
        // AddException is passed an empty tag list and the default timestamp.
        @this.AddException(theException, in tags, default);}
    }

    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static void SetErrorWithException(Activity @this, Exception theException) {
      if (@this is not null) {
      // Status becomes Error even when theException is null; in that case only the exception
      // record is skipped.
      @this.SetStatus(ActivityStatusCode.Error);
      if (theException is not null) {
        TagList tags = default;

        @this.AddException(theException, in tags, default);}}
    }

    [CompilationArgumentCounts(new int[] { 1, 2 })]
    public static void SetErrorWithTags<TValue>(Activity @this, Exception theException, IEnumerable<Tuple<string, TValue>> tags) {
      if (@this is not null) {
      @this.SetStatus(ActivityStatusCode.Error);
      // The converted tags go onto the exception record, not onto the activity.
      var tagList = ToTagList(tags);

      if (theException is not null) {
        @this.AddException(theException, in tagList, default);}}
    }

    [CompilationArgumentCounts(new int[] { 1, 0 })]
    public static void DisposeSafe(Activity a) {
      if (a is not null) {
      a.Dispose();}
    }

    /// <summary>
    /// All four converters do the same tuple-to-KeyValuePair boxing. Each generic instantiation
    /// keeps its own cached Instance.
    /// </summary>
    [Serializable]
    internal sealed class TagPairConverter<TValue> : FSharpFunc<Tuple<string, TValue>, KeyValuePair<string, object>>
    {
        internal TagPairConverter()
        {
        }

        public override KeyValuePair<string, object> Invoke(Tuple<string, TValue> tag) =>
            new System.Collections.Generic.KeyValuePair<string, object>(tag.Item1, tag.Item2);

        internal static readonly TagPairConverter<TValue> Instance = new TagPairConverter<TValue>();
    }

    [Serializable]
    internal sealed class TypedTagPairConverter<TValue> : FSharpFunc<Tuple<string, TValue>, KeyValuePair<string, object>>
    {
        internal TypedTagPairConverter()
        {
        }

        public override KeyValuePair<string, object> Invoke(Tuple<string, TValue> tag) =>
            new System.Collections.Generic.KeyValuePair<string, object>(tag.Item1, tag.Item2);

        internal static readonly TypedTagPairConverter<TValue> Instance = new TypedTagPairConverter<TValue>();
    }

    [Serializable]
    internal sealed class TypedTagConverter<TValue> : FSharpFunc<Tuple<string, TValue>, KeyValuePair<string, object>>
    {
        internal TypedTagConverter()
        {
        }

        public override KeyValuePair<string, object> Invoke(Tuple<string, TValue> tag) =>
            new System.Collections.Generic.KeyValuePair<string, object>(tag.Item1, tag.Item2);

        internal static readonly TypedTagConverter<TValue> Instance = new TypedTagConverter<TValue>();
    }

    [Serializable]
    internal sealed class ObjectTagConverter : FSharpFunc<Tuple<string, object>, KeyValuePair<string, object>>
    {
        internal ObjectTagConverter()
        {
        }

        public override KeyValuePair<string, object> Invoke(Tuple<string, object> tag) =>
            new System.Collections.Generic.KeyValuePair<string, object>(tag.Item1, tag.Item2);

        internal static readonly ObjectTagConverter Instance = new ObjectTagConverter();
    }
}
