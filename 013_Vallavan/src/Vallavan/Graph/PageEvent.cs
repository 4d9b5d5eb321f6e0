using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Vallavan.Index;

namespace Vallavan.Graph;

/// <summary>
/// Keys a page's trigger-event map by the page symbol and the page trigger event. Compared structurally, as the
/// frozen dispatch maps key by it.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class PageEvent : IEquatable<PageEvent>
{
    internal readonly int _page;
    internal readonly PageTriggerEvent _event;

    public PageEvent(int page, PageTriggerEvent @event)
    {
        this._page = page;
        this._event = @event;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Page => _page;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public PageTriggerEvent Event => _event;

    public bool Equals(PageEvent obj) => obj is not null && EqualityComparer<int>.Default.Equals(_page, obj._page) && EqualityComparer<PageTriggerEvent>.Default.Equals(_event, obj._event);

    public override bool Equals(object obj) => obj is PageEvent other && Equals(other);

    public override int GetHashCode() => HashCode.Combine(_page, _event);
}
