using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Vallavan.Index;

namespace Vallavan.Graph;

/// <summary>
/// Keys a table's field-event map by the table symbol, the field's name and the trigger event. Compared structurally, as the
/// frozen dispatch maps key by it.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class TableFieldEvent : IEquatable<TableFieldEvent>
{
    internal readonly int _table;
    internal readonly string _field;
    internal readonly DatabaseTriggerEvent _event;

    public TableFieldEvent(int table, string field, DatabaseTriggerEvent @event)
    {
        this._table = table;
        this._field = field;
        this._event = @event;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Table => _table;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string Field => _field;

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public DatabaseTriggerEvent Event => _event;

    public bool Equals(TableFieldEvent obj) => obj is not null && EqualityComparer<int>.Default.Equals(_table, obj._table) && EqualityComparer<string>.Default.Equals(_field, obj._field) && EqualityComparer<DatabaseTriggerEvent>.Default.Equals(_event, obj._event);

    public override bool Equals(object obj) => obj is TableFieldEvent other && Equals(other);

    public override int GetHashCode() => HashCode.Combine(_table, _field, _event);
}
