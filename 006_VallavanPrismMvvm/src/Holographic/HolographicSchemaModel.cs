namespace Vallavan.Prism.Mvvm.Holographic;

/// <summary>Minimal column metadata for schema rendering.</summary>
/// <param name="Name">Column name.</param>
/// <param name="Type">SQL type (e.g. "int", "varchar", "datetime2").</param>
/// <param name="IsPrimaryKey">True if part of the primary key.</param>
/// <param name="IsForeignKey">True if referenced by a FK relation.</param>
public sealed record HolographicColumn(string Name, string Type, bool IsPrimaryKey = false, bool IsForeignKey = false);

/// <summary>A table node in the holographic schema graph.</summary>
/// <param name="Name">Bare table name (no schema prefix).</param>
/// <param name="Schema">Schema name (e.g. "dbo"); used for grouping.</param>
/// <param name="Columns">Resolved columns, ordered by ordinal.</param>
/// <param name="InUnexplored">Count of unexplored incoming relations (driving table on the left).</param>
/// <param name="OutUnexplored">Count of unexplored outgoing relations (target of FKs).</param>
/// <param name="ExploreIn">Invoked when the user clicks the left unexplored pill.</param>
/// <param name="ExploreOut">Invoked when the user clicks the right unexplored pill.</param>
public sealed record HolographicTable(
    string Name,
    string Schema,
    IReadOnlyList<HolographicColumn> Columns,
    int InUnexplored = 0,
    int OutUnexplored = 0,
    Action? ExploreIn = null,
    Action? ExploreOut = null);

/// <summary>A FOREIGN KEY relation between two tables.</summary>
/// <param name="FromTable">Driving table (left side of the arrow).</param>
/// <param name="ToTable">Target table (right side).</param>
/// <param name="FromColumn">FK column on the driving table.</param>
/// <param name="ToColumn">Referenced PK column on the target table.</param>
/// <param name="Cardinality">One of "one-to-one", "one-to-many", "many-to-one".</param>
public sealed record HolographicRelation(
    string FromTable,
    string ToTable,
    string FromColumn,
    string ToColumn,
    string Cardinality);
