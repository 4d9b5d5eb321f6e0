using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph;

/// <summary>
/// Keys a table's field-validation map by the table symbol and the field's name. Compared structurally, as the
/// frozen dispatch maps key by it.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class TableFieldDispatch : IEquatable<TableFieldDispatch>
{
    internal readonly int _table;
    internal readonly string _field;

    public TableFieldDispatch(int table, string field)
    {
        this._table = table;
        this._field = field;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Table => _table;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string Field => _field;

    public bool Equals(TableFieldDispatch obj) => obj is not null && EqualityComparer<int>.Default.Equals(_table, obj._table) && EqualityComparer<string>.Default.Equals(_field, obj._field);

    public override bool Equals(object obj) => obj is TableFieldDispatch other && Equals(other);

    public override int GetHashCode() => HashCode.Combine(_table, _field);
}
