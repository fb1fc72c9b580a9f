/*
 * Reads SQL Server catalog views to describe a database: dependency-ordered table lists, per-table
 * column, key and relation schemas, file sizes, space limits and per-table row counts. Methods
 * that take a connection string open and dispose their own connection. The IDbConnection overloads
 * use the caller's connection for several commands in a row. GetTableSchema runs four catalog
 * queries in turn. It first collects tables by object id so that later column, foreign-key and
 * primary-key rows can be attached, then reorders the result by the list from the table info
 * reader. The size methods read sys.database_files and report figures in MB or KB.
 */
using PrineMex.Domain;
using PrineMex.Domain.Lec;
using PrineMex.IDL.Lec;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Sql;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace PrineMex.DL.Lec
{
    public class DatabaseSqlRepository : IDatabaseSqlRepository
    {
        private readonly IDB _db;
        private readonly ITableInfoReader _tableInfoReader;

        /// <summary>
        /// Both dependencies are required, and either null argument throws ArgumentNullException.
        /// </summary>
        public DatabaseSqlRepository(IDB db, ITableInfoReader tableInfoReader)
        {
            _db = db ?? throw new ArgumentNullException("db parameter is null.");
            _tableInfoReader = tableInfoReader ?? throw new ArgumentNullException("tableInfoReader parameter is null.");
        }

        /// <summary>
        /// Delegates to the table info reader; the caller keeps ownership of the connection, which
        /// isn't disposed here.
        /// </summary>
        public List<TableInfo> CreateTableList(IDbConnection connection)
        {
            return _tableInfoReader.CreateTableList(connection);
        }
        /// <summary>
        /// Opens a connection just for this call and disposes it once the dependency-ordered list
        /// is built.
        /// </summary>
        public List<TableInfo> CreateTableList(string connectionString)
        {
            using (IDbConnection conn = _db.NewDbConnection(connectionString))
            {
                conn.Open();
                return CreateTableList(conn);
            }
        }

        /// <summary>
        /// Opens a dedicated connection, so the four schema queries and the final dependency lookup
        /// all run on it before it is disposed.
        /// </summary>
        public List<TableSchema> GetTableSchema(string connectionString)
        {
            using (IDbConnection conn = _db.NewDbConnection(connectionString))
            {
                conn.Open();
                return GetTableSchema(conn);
            }
        }

        /// <summary>
        /// The CAST makes the server return text, which the 'as string' conversion needs, since any
        /// non-string result becomes null.
        /// </summary>
        public string GetDatabaseEdition()
        {
            return (_db.ExecuteScalar(_db.NewDbConnection(), @"SELECT CAST(SERVERPROPERTY('EngineEdition') AS VARCHAR(64))") as string);
        }

        /// <summary>
        /// Commands run directly on the given connection, so it must be usable as it is. Returns
        /// one TableSchema per user table whose name also appears in CreateTableList, in that
        /// list's order. The final inner join by name drops any table missing from that list.
        /// </summary>
        public List<TableSchema> GetTableSchema(IDbConnection connection)
        {
            //Get all tables
            var tableSchema = new Dictionary<int, TableSchema>();
            // Tables are keyed by object_id because table names can repeat across schemas; each
            // later query returns the same id to find its table.
            using (var cmd = _db.NewDbCommand(@"
                SELECT  t.name as TableName
                    ,s.name as SchemaName
                    ,t.object_id as TableId
                FROM sys.tables t
                JOIN sys.schemas s ON t.schema_id = s.schema_id
                ORDER BY t.name;", connection))
            {
                // CommandTimeout is in seconds, so each catalog query here may run for up to five
                // minutes.
                cmd.CommandTimeout = 300;

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Columns are read by ordinal: 2 is the object_id, 1 the schema name and 0
                        // the table name.
                        tableSchema.Add(reader.GetInt32(2), new TableSchema(reader.GetString(1), reader.GetString(0)));
                    }
                }
            }

            //Get all columns of the table
            using (var cmd = _db.NewDbCommand(@"
SELECT	c.object_id AS TableId
		, t.Name + '[' + CAST(c.column_id AS VARCHAR(3)) + ']' AS [ColumnKey]
		, c.name AS ColumnName
		, c.is_nullable
		, c.is_identity
		, tp.name AS ColumnType
		, object_definition(c.default_object_id) AS [DefaultValue]
		, coll.case_sensitive
FROM sys.all_columns c
JOIN sys.tables t ON t.object_id = c.object_id
JOIN sys.types tp ON tp.user_type_id = c.user_type_id
JOIN sys.schemas s on t.schema_id = s.schema_id
LEFT JOIN sys.computed_columns comp on t.object_id = comp.object_id and c.name = comp.name
LEFT JOIN sys.collations coll on c.collation_name = coll.name
WHERE comp.name is null AND
	OBJECTPROPERTYEX(c.object_id, 'IsUserTable') = 1
ORDER BY t.Name, c.column_id
", connection))
            {
                cmd.CommandTimeout = 300;

                // The query skips computed columns, where the left join to sys.computed_columns
                // finds a match, and skips non-user tables. Rows are ordered by table then
                // column_id, so each table's Columns list keeps declaration order.
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        TableSchema table;

                        // Column rows for tables not returned by the first query are ignored.
                        if (tableSchema.TryGetValue(reader.GetInt32(0), out table))
                        {
                            // A column whose collation is null, as with non-character types,
                            // counts as case-insensitive; only a case_sensitive value of 1 makes
                            // it true.
                            var column = new ColumnSchema
                            {
                                ColumnName = reader.GetString(2),
                                IsNullable = reader.GetBoolean(3),
                                IsIdentity = reader.GetBoolean(4),
                                IsCaseSensitive = !reader.IsDBNull(7) && reader.GetInt32(7) == 1
                            };
                            var columnType = reader.GetString(5)?.ToLowerInvariant();
                            // A column with no default constraint yields DBNull, read here as
                            // null.
                            var colDefaultValue = reader.IsDBNull(6) ? null : reader.GetString(6);
                            // Validation runs on the raw server type before mapping, so the
                            // allowed list holds SQL Server names. A type outside it, such as xml
                            // or geography, throws and ends the whole schema read.
                            ValidatePredefinedType(columnType);

                            // Raw types are folded into a smaller set. For example, int becomes
                            // bigint, bit becomes varbinary, date becomes datetime, image becomes
                            // nvarchar and ntext becomes text, while nchar, numeric, decimal,
                            // datetime, bigint and nvarchar pass through unchanged. Because this
                            // is an else-if chain, each type is mapped once, so ntext stops at
                            // text and doesn't go on to nvarchar.
                            if (columnType == "varchar" || columnType == "char" || columnType == "text" || columnType == "image" || columnType == "sql_variant")
                                columnType = "nvarchar";
                            else if (columnType == "varbinary" || columnType == "binary" || columnType == "bit" || columnType == "tinyint" || columnType == "smallint")
                                columnType = "varbinary";
                            else if (columnType == "datetime2" || columnType == "smalldatetime" || columnType == "date")
                                columnType = "datetime";
                            else if (columnType == "timestamp")
                                columnType = "rowversion";
                            else if (columnType == "float")
                                columnType = "decimal";
                            else if (columnType == "int")
                                columnType = "bigint";
                            else if (columnType == "uniqueidentifier")
                                columnType = "guid";
                            else if (columnType == "money")
                                columnType = "decimal";
                            else if (columnType == "ntext")
                                columnType = "text";

                            // NVARCHAR DEFAULTVALUE
                            if (columnType == "nvarchar" || columnType == "varbinary")
                            {
                                // These rewrites run after mapping, so they also cover varchar,
                                // char, bit, tinyint and the other types folded into nvarchar or
                                // varbinary. Example: (suser_sname()) becomes (user_name()) and is
                                // then cleaned to user_name; (0x00) becomes (0) and is then
                                // cleaned to 0.
                                if (colDefaultValue == "(suser_sname())") //User_Name()
                                    colDefaultValue = "(user_name())";
                                else if (colDefaultValue == "(0x00)")
                                    colDefaultValue = "(0)";
                            }

                            column.ColumnType = columnType;
                            // Null defaults stay null, and the rest are cleaned: ('abc') gives
                            // 'abc', and ((0)) gives 0.
                            column.DefaultValue = colDefaultValue == null ? null : GetCleanDefaultValue(colDefaultValue);
                            table.Columns.Add(column);
                        }
                    }
                }
            }

            //Get foreign keys
            using (var cmd = _db.NewDbCommand(@"
SELECT	t.object_id AS TableId
		, fk.name AS ConstraintName
		, fk.delete_referential_action_desc
		, c.name AS ColumnName
		, t.Name + '[' + CAST(c.column_id AS VARCHAR(3)) + ']' AS [ColumnKey]
		, sct.name AS ReferenceTable
		, sc.name AS ReferenceColumn
		, sct.object_id AS ReferenceTableId
FROM sys.foreign_key_columns rc
JOIN sys.foreign_keys fk ON fk.object_id = rc.constraint_object_id
JOIN sys.tables t ON t.object_id = rc.parent_object_id
JOIN sys.columns c ON c.object_id = rc.parent_object_id AND c.column_id = rc.parent_column_id
JOIN sys.schemas s ON t.schema_id = s.schema_id
JOIN sys.tables sct ON sct.object_id = rc.referenced_object_id
JOIN sys.columns sc ON sct.object_id = sc.object_id AND rc.referenced_column_id = sc.column_id
ORDER BY ConstraintName, rc.constraint_column_id
", connection))
            {
                cmd.CommandTimeout = 300;

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        TableSchema table;

                        if (tableSchema.TryGetValue(reader.GetInt32(0), out table))
                        {
                            // The column is matched by name, since column ids may have gaps and
                            // computed columns were skipped earlier.
                            var columnName = reader.GetString(3);
                            var column = table.Columns.FirstOrDefault(col => col.ColumnName == columnName);

                            // Columns absent from the schema, such as computed ones, are skipped,
                            // so a key can end up with fewer column pairs here than on the server.
                            if (column != null)
                            {
                                string constraintName = reader.GetString(1);
                                var constraint = table.ForeignKeys.FirstOrDefault(fk => fk.Name == constraintName);

                                // Rows arrive ordered by constraint name and constraint_column_id.
                                // The first row of a constraint creates it with its cascade flag
                                // and target table, and every row, that first one included,
                                // appends one column pair in key order. A multi-column key
                                // therefore yields a single ForeignKeySchema.
                                if (constraint == null)
                                {
                                    constraint = new ForeignKeySchema
                                    {
                                        Name = constraintName,
                                        CascadeOnDelete = reader.GetString(2) == "CASCADE",
                                        ForeignTableName = reader.GetString(5)
                                    };
                                    table.ForeignKeys.Add(constraint);
                                }
                                // IsNullable is taken from the local column, so a pair is nullable
                                // when the referencing column allows null.
                                constraint.Columns.Add(new RelationSchema
                                {
                                    ColumnName = column.ColumnName,
                                    ForeignColumnName = reader.GetString(6),
                                    IsNullable = column.IsNullable
                                });
                            }
                        }
                    }
                }
            }
            //Get primary key
            using (var cmd = _db.NewDbCommand(@"
SELECT  t.object_id AS TableId,
        c.name as [ColumnName]
FROM    sys.tables t
JOIN sys.key_constraints tc
ON t.object_id = tc.parent_object_id
JOIN sys.index_columns ic
ON tc.parent_object_id = ic.object_id AND tc.unique_index_id = ic.index_id
JOIN sys.columns c
ON ic.object_id = c.object_id AND c.column_id = ic.column_id
JOIN sys.schemas s ON t.schema_id = s.schema_id
WHERE t.name not in ('sysdiagrams')
AND tc.[type] = 'PK'

", connection))
            {
                cmd.CommandTimeout = 300;

                // Only constraints of type PK are read, and the sysdiagrams table is excluded.
                // Column names are found through the constraint's unique index.
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        TableSchema table;

                        if (tableSchema.TryGetValue(reader.GetInt32(0), out table))
                        {
                            string columnName = reader.GetString(1);

                            // The Contains check keeps each column name only once in the key list,
                            // even if a row repeats.
                            if (!table.PrimaryKey.Contains(columnName))
                            {
                                table.PrimaryKey.Add(columnName);
                            }
                        }
                    }
                }
            }
            //sort as foreign key order
            return
                CreateTableList(connection)
                .Select((t, index) => new { Id = index, t.Name })
                .Join(tableSchema.Values, o => o.Name, i => i.Name, (o, i) => new { o.Id, TableSchema = i })
                .OrderBy(o => o.Id)
                .Select(o => o.TableSchema).ToList();
        }

        /// <summary>
        /// Sums the sizes of all database files. sys.database_files counts 8 KB pages, so size * 8
        /// gives kilobytes; for example, 1280 pages give 10240.
        /// </summary>
        public DatabaseInfo GetDbSize(string connectionString)
        {
            using (var sqlConnection = _db.NewDbConnection(connectionString))
            using (var cmd = _db.NewDbCommand(@"SELECT SUM(size * 8) AS DbSize from sys.database_files", sqlConnection))
            using (var adapter = _db.NewDbDataAdapter())
            {
                adapter.SelectCommand = cmd;
                var table = new DataTable();
                adapter.Fill(table);
                // SUM always yields one row, so Rows[0] exists. The value is kept as text, and a
                // null sum becomes an empty string.
                var value = table.Rows[0]["DbSize"].ToString();
                // The connection string is parsed again only to label the result as
                // DataSource:InitialCatalog, for example myserver:mydb. A string with unknown
                // keywords throws here.
                var builder = new SqlConnectionStringBuilder(connectionString);
                return new DatabaseInfo
                {
                    Connection = $"{builder.DataSource}:{builder.InitialCatalog}",
                    Size = value
                };
            }
        }

        /// <summary>
        /// Calls two server-side functions whose names come from constants, passing a space-limit
        /// constant to the first. Returns null when no row comes back.
        /// </summary>
        public DbSizeInfo GetDbSizeInfo()
        {
            DbSizeInfo dbSizeInfo = null;

            using (var conn = _db.NewDbConnection(_db.ConnectionString))
            {
                using (var cmd = _db.NewDbCommand(($"SELECT {Constants.Constants.Lec.SpaceExceededTableDbSize}({Constants.Constants.Lec.CurrentSpaceLimit}), CAST(" +
                    $"{Constants.Constants.Lec.SpaceExceededMaxDbSize}() AS INT)"), conn))
                {
                    conn.Open();

                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            // GetDecimal needs the first function to return decimal, or it throws
                            // InvalidCastException. The second value is cast to INT on the server
                            // and converted to decimal here.
                            dbSizeInfo = new DbSizeInfo
                            {
                                CurrentSizeInMb = reader.GetDecimal(0),
                                MaxSizeInMb = Convert.ToDecimal(reader.GetValue(1))
                            };
                        }
                    }
                }
            }

            return dbSizeInfo;
        }

        /// <summary>
        /// A max_size of -1 marks a file allowed to grow until the disk is full, and any such file
        /// makes the database count as unlimited.
        /// </summary>
        public bool IsDatabaseUnlimited()
        {
            using (var conn = _db.NewDbConnection(_db.ConnectionString))
            {
                using (var cmd = _db.NewDbCommand(@"
                    SELECT 1
                    FROM sys.database_files
                    WHERE max_size = -1", conn))
                {
                    conn.Open();

                    var value = cmd.ExecuteScalar();

                    // ExecuteScalar gives null when no file matches, so both null and DBNull mean
                    // the database is limited.
                    if (value != DBNull.Value && value != null)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Sizes are in MB: size and SpaceUsed are counts of 8 KB pages, and 128 pages make one MB,
        /// hence the division by 128.0.
        /// </summary>
        public DatabaseInfo GetDbTotalSizeAndUnusedSpace(SqlServerEngines engineEdition)
        {           
            using (IDbConnection conn = _db.NewDbConnection(_db.ConnectionString))
            using (IDbCommand cmd = _db.NewDbCommand(@"
                SELECT 
                sum( size ) / 128.0 AS TotalSizeMB,  
                sum( CAST( FILEPROPERTY( name, 'SpaceUsed' ) AS int ) ) /128.0 AS UsedSpaceInMB
                FROM sys.database_files;
            ", conn))
            {
                conn.Open();
                using (var reader = cmd.ExecuteReader())
                {
                    int unusedSpace = 0;
                    int available = 0;
                    int used = 0;

                    if (reader.Read())
                    {
                        // For Express, the available size is fixed at 10240 MB, and the unused
                        // figure is that cap minus the space used. Example: 3000.7 MB used
                        // truncates to 3000, which leaves 7240 unused.
                        if (engineEdition == SqlServerEngines.SqlExpress)
                        {
                            available = 10 * 1024; // SQL express max user db size = 10 gb                           
                            // The columns are decimal (the / 128.0 makes them so), so both are
                            // truncated from decimal.
                            int total = Convert.ToInt32(Math.Truncate((decimal)reader.GetValue(0)));
                            // This is the used space inside the files.
                            used = Convert.ToInt32(Math.Truncate((decimal)reader.GetValue(1)));
                            unusedSpace = available - used;
                        }
                        else
                        {
                            // Outside Express only the used space is filled in, and Size and
                            // AvailableSize keep their initial 0.
                            int total = Convert.ToInt32(Math.Truncate((decimal)reader.GetValue(0)));
                            used = Convert.ToInt32(Math.Truncate((decimal)reader.GetValue(1)));
                        }

                    }

                    // All three sizes are returned as strings of whole MB, labelled with the
                    // server and database from the configured connection string.
                    var builder = new SqlConnectionStringBuilder(_db.ConnectionString);
                    return new DatabaseInfo
                    {
                        Connection = $"{builder.DataSource}:{builder.InitialCatalog}",
                        Size = available.ToString(),
                        AvailableSize = unusedSpace.ToString(),
                        UsedSize = used.ToString(),
                    };
                }
            }
        }

        #region Helpers

        /// <summary>
        /// Raw SQL Server type names that GetTableSchema accepts; matching ignores case.
        /// </summary>
        private static readonly string[] PredefinedSqlMetadataTypes =
        {
            "image", "text", "bit", "tinyint", "smallint", "int", "bigint", "numeric", "varchar", "char",
            "smalldatetime", "datetime", "decimal", "money", "float", "varbinary", "binary", "nvarchar", "nchar",
            "ntext", "timestamp", "uniqueidentifier", "sql_variant", "date", "datetime2"
        };

        private static void ValidatePredefinedType(string columnType)
        {
            if (!PredefinedSqlMetadataTypes.Contains(columnType, StringComparer.InvariantCultureIgnoreCase))
            {
                throw new ApplicationException("Unknown column type found in database schema: " + columnType + "! Please update SQL metadata type list in code.");
            }
        }

        /// <summary>
        /// Reduces a default-constraint definition to a bare value. If it holds at least two single
        /// quotes, the text from the first quote to the last is returned, quotes included.
        /// Otherwise every parenthesis is dropped, so ((0)) gives 0 and (getdate()) gives getdate.
        /// </summary>
        private static string GetCleanDefaultValue(string defaultValue)
        {
            defaultValue = defaultValue.Trim();
            int begin = -1, end = -1, i;
            for (i = 0; i < defaultValue.Length; i++)
            {
                // begin records the first quote, and end moves on every quote after it, so it
                // finishes at the last quote. Example: (N'a''b') gives begin 2 and end 7,
                // returning 'a''b' without the N prefix.
                if (defaultValue[i] == '\'' && begin == -1)
                {
                    begin = i;
                }
                if (defaultValue[i] == '\'' && begin != -1 && i > end)
                {
                    end = i;
                }
            }
            // A lone quote leaves end equal to begin, so the value falls through to parenthesis
            // stripping.
            if (begin != -1 && end > begin)
            {
                return defaultValue.Substring(begin, end - begin + 1);
            }
            StringBuilder builder = new StringBuilder();
            bool hasValue = false;
            for (i = 0; i < defaultValue.Length; i++)
            {
                if (defaultValue[i] == '(' || defaultValue[i] == ')')
                {
                    continue;
                }
                builder.Append(defaultValue[i]);
                hasValue = true;
            }
            // Both returns yield the builder text, and a value made only of parentheses gives an
            // empty string.
            if (hasValue)
            {
                return "" + builder.ToString() + "";
            }
            return builder.ToString();
        }

        /// <summary>
        /// Sums rows and pages for the named user table, matching on the name alone, not the
        /// schema. Rows count only heap or clustered partitions (index_id 0 or 1), so nonclustered
        /// indexes don't add duplicates. Pages come from in-row data allocation units (type 1).
        /// </summary>
        public TableSize GetTableSizeInMbAndRowCount(string tableName)
        {
            var tableSize = new TableSize();
            using (var conn = _db.NewDbConnection(_db.ConnectionString))
            {
                using (var cmd = _db.NewDbCommand(@"select sum (case when i.index_id < 2 then i.rows else 0 end) as rows, sum (a1.total_pages) as total_pages
                    from sys.objects as o
                    inner join sys.partitions as i on i.object_id = o.object_id 
                    inner join sys.allocation_units as a1 on a1.container_id = i.partition_id
                    where 
                    a1.type = 1 and
                    o.is_ms_shipped = 0 and
                    o.name = @tableName
                    group by o.name, o.object_id, i.rows
                    ", conn, _db.NewDBParameter("@tableName", tableName)))
                {
                    conn.Open();

                    using (var reader = cmd.ExecuteReader())
                    {
                        // With no matching table, the reader is empty and TableSize keeps its
                        // defaults. Only the first row is read.
                        if (reader.HasRows && reader.Read())
                        {
                            tableSize.RowCount = Convert.ToInt32(reader.GetValue(0));
                            // Pages are 8 KB, so dividing by 128 gives MB, rounded to two places;
                            // for example, 640 pages give 5.00.
                            tableSize.SizeInMb = Math.Round(Convert.ToDecimal(reader.GetValue(1)) / 128, 2);
                        }
                    }
                }
            }

            return tableSize;
        }

        #endregion //Helpers
    }
}
