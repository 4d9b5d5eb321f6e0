using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Vallavan.Index;

namespace Vallavan.Graph;

/// <summary>
/// Keys a page's field-event map by the page symbol, the field's name and the trigger event. Compared structurally, as the
/// frozen dispatch maps key by it.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class PageFieldEvent : IEquatable<PageFieldEvent>
{
    internal readonly int _page;
    internal readonly string _field;
    internal readonly PageTriggerEvent _event;

    public PageFieldEvent(int page, string field, PageTriggerEvent @event)
    {
        this._page = page;
        this._field = field;
        this._event = @event;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Page => _page;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string Field => _field;

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public PageTriggerEvent Event => _event;

    public bool Equals(PageFieldEvent obj) => obj is not null && EqualityComparer<int>.Default.Equals(_page, obj._page) && EqualityComparer<string>.Default.Equals(_field, obj._field) && EqualityComparer<PageTriggerEvent>.Default.Equals(_event, obj._event);

    public override bool Equals(object obj) => obj is PageFieldEvent other && Equals(other);

    public override int GetHashCode() => HashCode.Combine(_page, _field, _event);
}
