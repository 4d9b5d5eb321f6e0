/*
 * Builds a fixed demo schema with eight tables in the Sales, Stock and Finance schemas, plus seven
 * relations between them. Each relation joins one IsForeignKey column to the Id primary key of
 * another table. Every foreign-key column in the sample has exactly one relation. Sample returns a
 * new instance on each call, so callers can change it freely.
 */
using System.Collections.Generic;

namespace Vallavan.Prism.Mvvm.Holographic;

public sealed class HolographicSchemaModel
{
    /// <summary>
    /// Both lists are get-only but mutable. Relations name tables and columns by string, so
    /// renaming a table here also means editing the matching R calls.
    /// </summary>
    public List<HolographicTable> Tables { get; } = new();
    public List<HolographicRelation> Relations { get; } = new();

    public static HolographicSchemaModel Sample()
    {
        var m = new HolographicSchemaModel();

        // Passes 0 for the last two constructor arguments of every table.
        static HolographicTable T(string name, string schema, HolographicColumn[] cols) =>
            new(name, schema, cols, 0, 0);

        m.Tables.Add(T("Customer", "Sales", new[]{
            new HolographicColumn("Id",      "int",        IsPrimaryKey: true),
            new HolographicColumn("Name",    "nvarchar"),
            new HolographicColumn("Email",   "nvarchar"),
            new HolographicColumn("RegionId","int",        IsForeignKey: true),
        }));
        m.Tables.Add(T("Region","Sales", new[]{
            new HolographicColumn("Id",   "int", IsPrimaryKey: true),
            new HolographicColumn("Name", "nvarchar"),
            new HolographicColumn("Code", "char(2)"),
        }));
        m.Tables.Add(T("SalesOrder","Sales", new[]{
            new HolographicColumn("Id",        "int", IsPrimaryKey:true),
            new HolographicColumn("CustomerId","int", IsForeignKey:true),
            new HolographicColumn("Date",      "date"),
            new HolographicColumn("Total",     "decimal"),
        }));
        m.Tables.Add(T("OrderLine","Sales", new[]{
            new HolographicColumn("Id",      "int", IsPrimaryKey:true),
            new HolographicColumn("OrderId", "int", IsForeignKey:true),
            new HolographicColumn("ItemId",  "int", IsForeignKey:true),
            new HolographicColumn("Qty",     "decimal"),
        }));
        // Column types are free-form strings passed through unchanged, as with "code" and
        // "char(2)" here.
        m.Tables.Add(T("Item","Stock", new[]{
            new HolographicColumn("Id",          "int",    IsPrimaryKey:true),
            new HolographicColumn("No",          "code"),
            new HolographicColumn("Description", "nvarchar"),
            new HolographicColumn("CategoryId",  "int",  IsForeignKey:true),
        }));
        m.Tables.Add(T("ItemCategory","Stock", new[]{
            new HolographicColumn("Id",   "int", IsPrimaryKey:true),
            new HolographicColumn("Name", "nvarchar"),
        }));
        m.Tables.Add(T("SalesPerson","Sales", new[]{
            new HolographicColumn("Id",     "int", IsPrimaryKey:true),
            new HolographicColumn("Name",   "nvarchar"),
            new HolographicColumn("RegionId","int", IsForeignKey:true),
        }));
        m.Tables.Add(T("Invoice","Finance", new[]{
            new HolographicColumn("Id",       "int", IsPrimaryKey:true),
            new HolographicColumn("OrderId",  "int", IsForeignKey:true),
            new HolographicColumn("Posted",   "bool"),
        }));

        // R takes table, column, table, column, but passes both table names first and then both
        // column names to the HolographicRelation constructor.
        void R(string a, string ac, string b, string bc, string card) =>
            m.Relations.Add(new HolographicRelation(a,b,ac,bc,card));

        // Relations are stored in call order. Only Invoice→SalesOrder uses "1-1"; all the others
        // are "N-1".
        R("Customer",   "RegionId",  "Region",       "Id", "N-1");
        R("SalesPerson","RegionId",  "Region",       "Id", "N-1");
        R("SalesOrder", "CustomerId","Customer",     "Id", "N-1");
        R("OrderLine",  "OrderId",   "SalesOrder",   "Id", "N-1");
        R("OrderLine",  "ItemId",    "Item",         "Id", "N-1");
        R("Item",       "CategoryId","ItemCategory", "Id", "N-1");
        R("Invoice",    "OrderId",   "SalesOrder",   "Id", "1-1");

        return m;
    }
}
