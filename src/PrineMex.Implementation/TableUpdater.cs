/*
 * Writes the pending changes of a DataTable back to its database table through a DbDataAdapter,
 * building the INSERT, UPDATE and DELETE statements itself. On the first call for a table name,
 * UpdateTable loads the source schema into an empty clone, builds the three commands from it, runs
 * the update and, if that succeeds, stores a copy of the commands in a static cache keyed by the
 * lowercased name. Later calls fill any null adapter command from that cache and update directly.
 * On SQL Server each generated parameter gets a SqlDbType that GetSqlDbType reads from the
 * database once per table and column, then caches. Static locks guard the command cache and schema
 * loading so concurrent callers can share them.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;

// ReSharper disable InconsistentNaming
// ReSharper disable MemberHidesStaticFromOuterClass
// ReSharper disable StaticMemberInGenericType
// ReSharper disable SpecifyStringComparison
// ReSharper disable UnusedMember.Local
// ReSharper disable StringLiteralTypo
// ReSharper disable CompareOfFloatsByEqualityOperator
// ReSharper disable StaticMemberInitializerReferesToMemberBelow
sealed class TableUpdater
{
    /// <summary>
    /// Maps a lowercased table name to the SQLCommands snapshot taken after its first successful
    /// update; every read and write happens while holding CommandCacheLock.
    /// </summary>
    static readonly Hashtable CommandCache = new();
    static readonly object CommandCacheLock = new();

    /// <summary>
    /// Lock obj per operazioni sulla tabella
    /// </summary>
    public static object SchemaLock = new();

    /// <summary>
    /// Keyed by "table.column" in lowercase invariant form; entries are never removed, so a type
    /// resolved once (including the Variant fallback) stays for the life of the process.
    /// </summary>
    private static readonly ConcurrentDictionary<string, SqlDbType> SqlTypeCache = new();

    public static void UpdateTable(DbDataAdapter adapter, string tableName, DataTable dt, IDbConnection dbConnection)
    {
        // The lowercased name is only the cache key; the generated SQL uses dt.TableName as it
        // stands.
        tableName = tableName.ToLower();
        // A null table makes the method return at once, before touching the cache or the adapter.
        var firstScan = HasChanges(dt);
        object lockObject;
        bool lockTaken;

        if (!firstScan)
        {
            return;
        }

        lockObject = CommandCacheLock;
        lockTaken = false;
        try
        {
            // The ref overload sets lockTaken only when the lock is really acquired, so the
            // finally block exits only a monitor this thread holds.
            Monitor.Enter(lockObject, ref lockTaken);
            if (CommandCache.ContainsKey(tableName))
            {
                // A cached entry switches this call to the consecutive-scan path below, skipping
                // schema loading and command building.
                firstScan = false;
                var cmdTables = (SQLCommands)CommandCache[tableName];
                // Runs inside the lock so the cached SQLCommands is read while no other thread is
                // adding to the cache.
                SetIfapNull(adapter, dbConnection, cmdTables);
            }
        }
        finally
        {
            if (lockTaken)
            {
                Monitor.Exit(lockObject);
            }
        }

        if (firstScan)
        {
            try
            {
                DataTable dttemp;
                // Clone copies the structure but no rows, so FillSchema below only adds source
                // metadata (primary key, AutoIncrement) without disturbing the caller's data or
                // its change tracking.
                dttemp = dt.Clone();
                lockObject = SchemaLock;
                lockTaken = false;
                try
                {
                    // Schema loading is serialized process-wide through SchemaLock, separately
                    // from the command cache lock, so cache lookups are not blocked while a schema
                    // query runs.
                    Monitor.Enter(lockObject, ref lockTaken);
                    adapter.FillSchema(dttemp, SchemaType.Source);
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(lockObject);
                    }
                }

                // Commands are built from the clone because it carries the database's primary key
                // and AutoIncrement flags, which the caller's table may lack; they keep only
                // strings and parameters, so disposing the clone afterwards is harmless.
                BuildInsertCommand(dttemp, adapter, dbConnection);
                BuildUpdateCommand(dttemp, adapter, dbConnection);
                BuildDeleteCommand(dttemp, adapter, dbConnection);
                // With ContinueUpdateOnError off, a failing row throws out of Update, skipping
                // SetSQLs and the cache insert; the table then stays uncached and the next call
                // rebuilds everything.
                adapter.ContinueUpdateOnError = false;
                dttemp.Dispose();
                dttemp = null;
                adapter.Update(dt);
                var dbT = SetSQLs(adapter);
                lockObject = CommandCacheLock;
                lockTaken = false;
                try
                {
                    Monitor.Enter(lockObject, ref lockTaken);
                    try
                    {
                        // Two threads can both reach the first-scan path for the same table; this
                        // check keeps the first snapshot and drops the later one instead of
                        // letting Hashtable.Add throw on a duplicate key.
                        if (!CommandCache.ContainsKey(tableName))
                        {
                            CommandCache.Add(tableName, dbT);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logging.DBG(ex, $"Update DataTable - first scan - generatedSQL - for table:{tableName}");
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(lockObject);
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.DBG(ex, $"Update DataTable - first scan for table:{tableName}");
            }
        }
        else
        {
            try
            {
                // On repeat scans, debug mode makes row errors throw and get logged, while normal
                // mode lets the adapter record the error on the row and carry on with the
                // remaining rows.
                adapter.ContinueUpdateOnError = !ServiceStarter.ScanConfig.ModeDebug;
                adapter.Update(dt);
            }
            catch (Exception ex)
            {
                Logging.DBG(ex, $"Update DataTable - consecutive scan for table:{tableName}");
            }
        }
    }

    /// <summary>
    /// Fills only the adapter commands that are still null, so a caller-assigned command is kept.
    /// Parameters are copied into new SqlParameter objects because one already in a
    /// SqlParameterCollection cannot be added to another. On other engines only the command text is
    /// taken from the cache.
    /// </summary>
    static void SetIfapNull(DbDataAdapter adapter, IDbConnection dbConnection, SQLCommands cmdTables)
    {
        if (adapter.InsertCommand is null)
        {
            adapter.InsertCommand = DB.Instance.NewDbCommand(cmdTables.DBInsertCommand.CommandText, dbConnection);
            if (DB.Instance.IsSqlServer)
            {
                foreach (SqlParameter p in cmdTables.DBInsertCommand.Parameters)
                {
                    adapter.InsertCommand.Parameters.Add(new SqlParameter()
                    {
                        ParameterName = p.ParameterName,
                        SourceColumn = p.SourceColumn,
                        Direction = p.Direction,
                        SqlDbType = p.SqlDbType
                    });
                }

                // The 1200-second timeout applies only to commands restored from the cache;
                // freshly built commands get 300 seconds.
                adapter.InsertCommand.CommandTimeout = 1200;
            }
        }

        if (adapter.UpdateCommand is null)
        {
            adapter.UpdateCommand = DB.Instance.NewDbCommand(cmdTables.DBUpdateCommand.CommandText, dbConnection);
            if (DB.Instance.IsSqlServer)
            {
                foreach (SqlParameter p in cmdTables.DBUpdateCommand.Parameters)
                {
                    adapter.UpdateCommand.Parameters.Add(new SqlParameter()
                    {
                        ParameterName = p.ParameterName,
                        SourceColumn = p.SourceColumn,
                        Direction = p.Direction,
                        SqlDbType = p.SqlDbType
                    });
                }

                adapter.UpdateCommand.CommandTimeout = 1200;
            }
        }

        if (adapter.DeleteCommand is null)
        {
            adapter.DeleteCommand = DB.Instance.NewDbCommand(cmdTables.DBDeleteCommand.CommandText, dbConnection);
            if (DB.Instance.IsSqlServer)
            {
                foreach (SqlParameter p in cmdTables.DBDeleteCommand.Parameters)
                {
                    adapter.DeleteCommand.Parameters.Add(new SqlParameter()
                    {
                        ParameterName = p.ParameterName,
                        SourceColumn = p.SourceColumn,
                        Direction = p.Direction,
                        SqlDbType = p.SqlDbType
                    });
                }

                adapter.DeleteCommand.CommandTimeout = 1200;
            }
        }
    }
    /// <summary>
    /// Takes a snapshot of the adapter's three commands for the cache, copying text and parameter
    /// metadata into fresh objects so the cache shares nothing with this adapter. Outside SQL
    /// Server it returns the SQLCommands.Create result without copying anything into it.
    /// </summary>
    static SQLCommands SetSQLs(DbDataAdapter adapter)
    {
        var dbT = SQLCommands.Create(DB.Instance);
        {
            if (DB.Instance.IsSqlServer)
            {
                dbT.DBInsertCommand.CommandText = adapter.InsertCommand.CommandText;
                foreach (SqlParameter p in adapter.InsertCommand.Parameters)
                {
                    dbT.DBInsertCommand.Parameters.Add(new SqlParameter() { ParameterName = p.ParameterName, SourceColumn = p.SourceColumn, Direction = p.Direction, SqlDbType = p.SqlDbType });
                }

                dbT.DBUpdateCommand.CommandText = adapter.UpdateCommand.CommandText;
                foreach (SqlParameter p in adapter.UpdateCommand.Parameters)
                {
                    dbT.DBUpdateCommand.Parameters.Add(new SqlParameter() { ParameterName = p.ParameterName, SourceColumn = p.SourceColumn, Direction = p.Direction, SqlDbType = p.SqlDbType });
                }

                dbT.DBDeleteCommand.CommandText = adapter.DeleteCommand.CommandText;
                foreach (SqlParameter p in adapter.DeleteCommand.Parameters)
                {
                    dbT.DBDeleteCommand.Parameters.Add(new SqlParameter() { ParameterName = p.ParameterName, SourceColumn = p.SourceColumn, Direction = p.Direction, SqlDbType = p.SqlDbType });
                }
            }
        }
        return dbT;
    }
    public static bool HasChanges(DataTable dt)
    {
        return dt != null && !ReferenceEquals(dt.GetChanges(), DBNull.Value);
    }

    public static void BuildInsertCommand(DataTable dt, DbDataAdapter adapter, IDbConnection conn)
    {
        // InsertCommand Creation:
        adapter.InsertCommand = DB.Instance.NewDbCommand();
        // The connection is cast to DbConnection, so the IDbConnection passed in must derive from
        // it.
        adapter.InsertCommand.Connection = (DbConnection)conn;

        var sInsert1 = "INSERT INTO [" + dt.TableName + "] (";
        var sInsert2 = " VALUES (";

        // AutoIncrement columns are left out so the database generates them, and any column named
        // lastchanged (any case) is left out as well. Example: columns Id (auto), Name,
        // LastChanged on table T give INSERT INTO [T] ([Name]) VALUES (@Name).
        foreach (DataColumn c in dt.Columns)
        {
            if (!c.AutoIncrement )
            {
                if (c.ColumnName.ToLower() != "lastchanged")
                {
                    sInsert1 = $"{sInsert1}[{c.ColumnName}],";
                    sInsert2 = $"{sInsert2}{ParameterName(c)},";
                    AddParameter(adapter.InsertCommand, c, dt.TableName, conn);
                }
            }
        }

        // Cuts the last character of each part, the trailing comma added after the final column.
        sInsert1 = sInsert1.Left(sInsert1.Length - 1);
        sInsert2 = sInsert2.Left(sInsert2.Length - 1);
        sInsert1 = sInsert1 + ")" + sInsert2 + ")";
        adapter.InsertCommand.CommandText = sInsert1;
        // SQL Server gets a 300-second timeout; other engines get 0.
        adapter.InsertCommand.CommandTimeout = DB.Instance.IsSqlServer ? 300 : 0;
    }

    public static void BuildUpdateCommand(DataTable dt, DbDataAdapter adapter, IDbConnection conn)
    {
        var dcPK = dt.PrimaryKey;

        // UpdateCommand Creation:
        adapter.UpdateCommand = DB.Instance.NewDbCommand();
        adapter.UpdateCommand.Connection = (DbConnection)conn;

        var sUpdate1 = "UPDATE [" + dt.TableName + "] SET ";
        var sWhere = " WHERE ";

        foreach (DataColumn c in dt.Columns)
        {

            // Primary key columns are excluded from SET because they are matched in WHERE;
            // lastchanged is also excluded, except for table tblassetcustom, where it is written
            // like any other column.
            if ((!c.AutoIncrement) & (!IsPrimaryKeyColumn(c.ColumnName, dcPK)))
            {
                if (c.ColumnName.ToLower() != "lastchanged" || dt.TableName.ToLowerInvariant() == "tblassetcustom")
                {
                    sUpdate1 = $"{sUpdate1}[{c.ColumnName}]={ParameterName(c)},";
                    AddParameter(adapter.UpdateCommand, c, dt.TableName, conn);
                }
            }
        }

        // Parameters are added SET columns first, then key columns, matching their order in the
        // text. Example: key AssetID with column Value gives UPDATE [T] SET [Value]=@Value WHERE
        // [AssetID]=@AssetID.
        foreach (DataColumn c in dcPK)
        {
            sWhere = $"{sWhere}[{c.ColumnName}]={ParameterName(c)} and ";
            AddParameter(adapter.UpdateCommand, c, dt.TableName, conn);
        }

        sUpdate1 = sUpdate1.Left(sUpdate1.Length - 1);
        // Five characters remove the trailing " and " left after the last key column.
        sWhere = sWhere.Left(sWhere.Length - 5);
        sUpdate1 += sWhere;
        adapter.UpdateCommand.CommandText = sUpdate1;
        adapter.UpdateCommand.CommandTimeout = DB.Instance.IsSqlServer ? 300 : 0;
    }

    public static void BuildDeleteCommand(DataTable dt, DbDataAdapter adapter, IDbConnection conn)
    {
        var dcPK = dt.PrimaryKey;

        // DeleteCommand Creation:
        adapter.DeleteCommand = DB.Instance.NewDbCommand();
        adapter.DeleteCommand.Connection = (DbConnection)conn;

        var sDelete1 = "DELETE FROM [" + dt.TableName + "] WHERE ";

        // Each primary key column becomes an equality test, so a deleted row is located by its key
        // alone; dt.PrimaryKey comes from the FillSchema call in UpdateTable.
        foreach (DataColumn c in dcPK)
        {
            sDelete1 = $"{sDelete1}[{c.ColumnName}]={ParameterName(c)} and ";
            AddParameter(adapter.DeleteCommand, c, dt.TableName, conn);
        }

        sDelete1 = sDelete1.Left(sDelete1.Length - 5);
        adapter.DeleteCommand.CommandText = sDelete1;
        adapter.DeleteCommand.CommandTimeout = DB.Instance.IsSqlServer ? 300 : 0;
    }

    /// <summary>
    /// Adds nothing unless the database is SQL Server, so on other engines the built commands carry
    /// only text. Each parameter is named from the column, bound to it through SourceColumn so the
    /// adapter fills it per row, and typed from the live table schema.
    /// </summary>
    public static void AddParameter(DbCommand c, DataColumn dc, string table, IDbConnection conn)
    {
        if (DB.Instance.IsSqlServer)
        {
            var p = new SqlParameter();
            {
                p.Direction = ParameterDirection.Input;
                p.ParameterName = ParameterName(dc);
                p.SourceColumn = dc.ColumnName;
                p.SqlDbType = GetSqlDbType(table, dc.ColumnName, conn);
                c.Parameters.Add(p);
            }
        }
    }

    /// <summary>
    /// The column's parameter: a bracketed column name may hold characters a parameter name cannot
    /// (the Linux SMBIOS columns, e.g. "Product Name", "Wake-up Type"); those become "_".
    /// </summary>
    static string ParameterName(DataColumn c) => "@" + System.Text.RegularExpressions.Regex.Replace(c.ColumnName, @"\W", "_");

    /// <summary>
    /// Matches names case-insensitively with the invariant culture; a null or empty key array gives
    /// false for every name.
    /// </summary>
    public static bool IsPrimaryKeyColumn(string val, DataColumn[] dr)
    {
        return dr != null && dr.Length != 0 && dr.Any((dcol) => string.Equals(dcol.ColumnName, val, StringComparison.InvariantCultureIgnoreCase));
    }

    static SqlDbType GetSqlDbType(string table, string property1, IDbConnection conn)
    {
        // Prepare the cache key
        var cacheKey = $"{table}.{property1}".ToLowerInvariant();

        // Retrieve the result from the thread-safe cache
        if (SqlTypeCache.TryGetValue(cacheKey, out var retval))
        {
            return retval;
        }

        // If not in the cache, compute the result
        DB.Instance.OpenConn(conn);
        var sqldbtype = string.Empty;
        try
        {
            // WHERE 0=1 returns no rows but still yields column metadata; doubling any ] keeps the
            // bracketed identifiers intact.
            using (var cmd = DB.Instance.NewDbCommand("SELECT [" + property1.Replace("]", "]]") + "] FROM [" + table.Replace("]", "]]") + "] where 0=1", conn))
            {
                using (var readerInfo = cmd.ExecuteReader())
                {
                    using (var schemaTable = readerInfo.GetSchemaTable())

                    {
                        // The query selects a single column, so row 0 of the schema table
                        // describes it.
                        sqldbtype = MyStrings.LCase(schemaTable.Rows[0]["DataTypeName"].ToString());
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Logging.DBG(ex, $"Error during select for find sql db type for {cacheKey}");
        }

        // If the query failed, sqldbtype stays empty and falls to the default case. numeric and
        // decimal both map to Decimal.
        switch (sqldbtype)
        {
            case "bigint":
                retval = SqlDbType.BigInt;
                break;
            case "bit":
                retval = SqlDbType.Bit;
                break;
            case "datetime":
                retval = SqlDbType.DateTime;
                break;
            case "decimal":
                retval = SqlDbType.Decimal;
                break;
            case "float":
                retval = SqlDbType.Float;
                break;
            case "image":
                retval = SqlDbType.Image;
                break;
            case "int":
                retval = SqlDbType.Int;
                break;
            case "ntext":
                retval = SqlDbType.NText;
                break;
            case "real":
                retval = SqlDbType.Real;
                break;
            case "smallint":
                retval = SqlDbType.SmallInt;
                break;
            case "tinyint":
                retval = SqlDbType.TinyInt;
                break;
            case "smallmoney":
                retval = SqlDbType.SmallMoney;
                break;
            case "text":
                retval = SqlDbType.Text;
                break;
            case "timestamp":
                retval = SqlDbType.Timestamp;
                break;
            case "binary":
                retval = SqlDbType.Binary;
                break;
            case "uniqueidentifier":
                retval = SqlDbType.UniqueIdentifier;
                break;
            case "varbinary":
                retval = SqlDbType.VarBinary;
                break;
            case "varchar":
                retval = SqlDbType.VarChar;
                break;
            case "date":
                retval = SqlDbType.Date;
                break;
            case "sql_variant":
                retval = SqlDbType.Variant;
                break;
            case "money":
                retval = SqlDbType.Money;
                break;
            case "nchar":
                retval = SqlDbType.NChar;
                break;
            case "nvarchar":
                retval = SqlDbType.NVarChar;
                break;
            case "smalldatetime":
                retval = SqlDbType.SmallDateTime;
                break;
            case "char":
                retval = SqlDbType.Char;
                break;
            case "numeric":
                retval = SqlDbType.Decimal;
                break;
            default:
                Logging.DBG($"Error during find sql db type {sqldbtype}");
                // Unrecognised or unresolved types are logged and become Variant, and that result
                // is cached too, so the lookup is not retried.
                retval = SqlDbType.Variant;
                break;
        }

        // Add the result to the thread-safe cache
        SqlTypeCache.TryAdd(cacheKey, retval);

        // When two threads miss at once, TryAdd keeps the first stored value, and each caller
        // returns the value it computed itself.
        return retval;
    }
}
