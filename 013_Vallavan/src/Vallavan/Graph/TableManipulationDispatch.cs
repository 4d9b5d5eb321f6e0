/*
 * Immutable record key with value equality over its three fields, so that lookups in the dispatch
 * maps succeed for any instance built with equal values.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Vallavan.Basis;

namespace Vallavan.Graph;

/// <summary>
/// Keys a table's manipulation map: the table symbol, the manipulation and whether its triggers run. Compared structurally, as the
/// frozen dispatch maps key by it.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class TableManipulationDispatch : IEquatable<TableManipulationDispatch>
{
    internal readonly int _table;
    internal readonly TableManipulation _manipulation;
    internal readonly ThreeValuedLogic _runTrigger;

    public TableManipulationDispatch(int table, TableManipulation manipulation, ThreeValuedLogic runTrigger)
    {
        this._table = table;
        this._manipulation = manipulation;
        this._runTrigger = runTrigger;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Table => _table;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public TableManipulation Manipulation => _manipulation;

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public ThreeValuedLogic RunTrigger => _runTrigger;

    /// <summary>
    /// Each field is compared with its type's default comparer, so TableManipulation and
    /// ThreeValuedLogic compare by whatever equality those types define; null never equals.
    /// </summary>
    public bool Equals(TableManipulationDispatch obj) => obj is not null && EqualityComparer<int>.Default.Equals(_table, obj._table) && EqualityComparer<TableManipulation>.Default.Equals(_manipulation, obj._manipulation) && EqualityComparer<ThreeValuedLogic>.Default.Equals(_runTrigger, obj._runTrigger);

    public override bool Equals(object obj) => obj is TableManipulationDispatch other && Equals(other);

    /// <summary>
    /// Combines the same three fields that Equals uses, which keeps equal keys hashing alike.
    /// HashCode.Combine is seeded per process, so these hashes must not be persisted.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(_table, _manipulation, _runTrigger);
}
