using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Vallavan.Index;

namespace Vallavan.Graph;

/// <summary>
/// Keys a table's trigger-event map by the table symbol and the database trigger event. Compared structurally, as the
/// frozen dispatch maps key by it.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class TableEvent : IEquatable<TableEvent>
{
    internal readonly int _table;
    internal readonly DatabaseTriggerEvent _event;

    public TableEvent(int table, DatabaseTriggerEvent @event)
    {
        this._table = table;
        this._event = @event;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Table => _table;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public DatabaseTriggerEvent Event => _event;

    public bool Equals(TableEvent obj) => obj is not null && EqualityComparer<int>.Default.Equals(_table, obj._table) && EqualityComparer<DatabaseTriggerEvent>.Default.Equals(_event, obj._event);

    public override bool Equals(object obj) => obj is TableEvent other && Equals(other);

    public override int GetHashCode() => HashCode.Combine(_table, _event);
}
