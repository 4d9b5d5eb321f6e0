/*
 * Stores name resolution results as rows of one SQL Server table, through a connection the caller
 * supplies. WriteHeader must come first: it keeps the header for every later row, opens the
 * connection if needed, creates the table when missing and begins a transaction. Each result is
 * flattened by NameResolutionData.ofResult and inserted with parameters inside that transaction.
 * The rows become visible to other sessions only when WriteTrailer commits. The header's
 * timestamp, workspace and profile name are repeated in every row, which lets several reports
 * share the table.
 */
using System;
using System.Data;
using Microsoft.Data.SqlClient;
using Vallavan.Index.Symbol;

namespace Vallavan.Prism.Reporting
{
    /// <summary>
    /// Writes the name resolution report into a SQL Server database: the header opens the
    /// connection, creates the NameResolution table when it is missing and starts a transaction;
    /// each resolved name is one INSERT whose values are parameters; the trailer commits. Every row
    /// carries the header's timestamp, workspace and profile, so several reports share the table.
    /// </summary>
    public sealed class DatabaseNameResolutionWriter : INameResolutionWriter
    {
        /// <summary>
        /// Guarded by OBJECT_ID, so running it against a database that already has the table
        /// changes nothing.
        /// </summary>
        internal const string CreateTableSql =
            "IF OBJECT_ID(N'dbo.NameResolution', N'U') IS NULL CREATE TABLE dbo.NameResolution (" +
            "ReportTimestamp datetimeoffset NOT NULL, Workspace nvarchar(max) NULL, ApplicationProfile nvarchar(256) NULL, " +
            "SourceModule nvarchar(256) NULL, SourceObjectType nvarchar(64) NULL, SourceObjectName nvarchar(256) NULL, " +
            "SourceId nvarchar(max) NULL, SourceIdKey int NULL, TargetModule nvarchar(256) NULL, TargetObjectType nvarchar(64) NULL, " +
            "TargetObjectName nvarchar(256) NULL, TargetDeclRefType nvarchar(128) NULL, TargetId nvarchar(max) NULL, TargetIdKey int NULL, " +
            "TargetDataType nvarchar(max) NULL, TargetEvent nvarchar(256) NULL, UnresolvedReasonName nvarchar(128) NULL, UnresolvedReasonMessage nvarchar(max) NULL)";

        /// <summary>
        /// The column list and the parameter names must match the parameters InsertCommand adds,
        /// one for one.
        /// </summary>
        internal const string InsertSql =
            "INSERT INTO dbo.NameResolution (ReportTimestamp, Workspace, ApplicationProfile, SourceModule, SourceObjectType, SourceObjectName, " +
            "SourceId, SourceIdKey, TargetModule, TargetObjectType, TargetObjectName, TargetDeclRefType, TargetId, TargetIdKey, TargetDataType, " +
            "TargetEvent, UnresolvedReasonName, UnresolvedReasonMessage) VALUES (@ReportTimestamp, @Workspace, @ApplicationProfile, @SourceModule, " +
            "@SourceObjectType, @SourceObjectName, @SourceId, @SourceIdKey, @TargetModule, @TargetObjectType, @TargetObjectName, @TargetDeclRefType, " +
            "@TargetId, @TargetIdKey, @TargetDataType, @TargetEvent, @UnresolvedReasonName, @UnresolvedReasonMessage)";

        internal readonly SqlConnection connection;
        internal readonly WorkspaceSymbolIndex symbols;
        /// <summary>
        /// Set by WriteHeader and read for every insert; an insert before the header has no header
        /// or transaction to use.
        /// </summary>
        internal PrismReportHeader header;
        internal SqlTransaction transaction;

        public DatabaseNameResolutionWriter(SqlConnection connection, WorkspaceSymbolIndex symbols)
        {
            this.connection = connection;
            this.symbols = symbols;
        }

        public void WriteHeader(PrismReportHeader header)
        {
            this.header = header;
            // The connection may arrive already open. Only a closed one is opened here, and the
            // writer never closes it.
            if (connection.State != ConnectionState.Open)
                connection.Open();
            // Runs before the transaction begins, so the created table remains even if the rows
            // are never committed.
            using (SqlCommand create = new SqlCommand(CreateTableSql, connection))
                create.ExecuteNonQuery();
            transaction = connection.BeginTransaction();
        }

        /// <summary>
        /// Builds and disposes one command per result, so each result is exactly one row.
        /// </summary>
        public void WriteNameResolution(NameResolutionReport.NameResolutionResult result)
        {
            using SqlCommand insert = InsertCommand(NameResolutionData.ofResult(symbols, result));
            insert.ExecuteNonQuery();
        }

        /// <summary>
        /// Rows inserted since WriteHeader become visible only at this commit.
        /// </summary>
        public void WriteTrailer() => transaction.Commit();

        /// <summary>
        /// The INSERT of one row, in the writer's transaction; a missing value is a database NULL.
        /// </summary>
        internal SqlCommand InsertCommand(NameResolutionData row)
        {
            // Enlisting the command in the writer's transaction is required: a command on a
            // connection with an open transaction must name it.
            SqlCommand insert = new SqlCommand(InsertSql, connection, transaction);
            SqlParameterCollection p = insert.Parameters;
            // The timestamp is sent typed as DateTimeOffset, which matches the datetimeoffset
            // column.
            p.Add("@ReportTimestamp", SqlDbType.DateTimeOffset).Value = header.Timestamp;
            Add(p, "@Workspace", header.Workspace);
            Add(p, "@ApplicationProfile", header.ProfileName);
            Add(p, "@SourceModule", row.SourceModule);
            Add(p, "@SourceObjectType", row.SourceObjectType);
            Add(p, "@SourceObjectName", row.SourceObjectName);
            Add(p, "@SourceId", row.SourceId);
            // A key without a value is sent as DBNull, so the column holds NULL rather than zero.
            p.Add("@SourceIdKey", SqlDbType.Int).Value = row.SourceIdKey.HasValue ? row.SourceIdKey.Value : DBNull.Value;
            Add(p, "@TargetModule", row.TargetModule);
            Add(p, "@TargetObjectType", row.TargetObjectType);
            Add(p, "@TargetObjectName", row.TargetObjectName);
            Add(p, "@TargetDeclRefType", row.TargetDeclRefType);
            Add(p, "@TargetId", row.TargetId);
            p.Add("@TargetIdKey", SqlDbType.Int).Value = row.TargetIdKey.HasValue ? row.TargetIdKey.Value : DBNull.Value;
            Add(p, "@TargetDataType", row.TargetDataType);
            Add(p, "@TargetEvent", row.TargetEvent);
            Add(p, "@UnresolvedReasonName", row.UnresolvedReasonName);
            Add(p, "@UnresolvedReasonMessage", row.UnresolvedReasonMessage);
            return insert;
        }

        /// <summary>
        /// Size -1 sends the text as nvarchar(max), so no value is cut short; a null string becomes
        /// DBNull.
        /// </summary>
        internal static void Add(SqlParameterCollection parameters, string name, string value) =>
            parameters.Add(name, SqlDbType.NVarChar, -1).Value = (object)value ?? DBNull.Value;
    }
}
