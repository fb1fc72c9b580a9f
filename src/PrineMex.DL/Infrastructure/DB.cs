/*
 * Wraps ADO.NET access to SQL Server behind one shared object: factory methods build connections,
 * commands, parameters and adapters, and execute helpers run queries, scalars, non-queries,
 * inserts and batched deletes. Callers first set IsSqlServer and ConnectionString on the shared
 * Instance; every factory returns null when IsSqlServer is false. Helpers that take a connection
 * open it only if it was closed and close only what they opened, while string-only overloads build
 * a fresh connection from ConnectionString. Most failures are logged and turned into null, an
 * empty table, 0 or -1 instead of being thrown. The "BreakingNetwork" methods instead retry every
 * five minutes until they succeed.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using PrineMex.Utilities;
using PrineMex.Utilities.Converters;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Exceptions;
using log4net;
using Z.EntityFramework.Plus;

namespace PrineMex.DL.Infrastructure
{
    /// <summary>
    /// All state lives in three fields that every method reads through properties, so one
    /// configured object serves the whole data layer.
    /// </summary>
    public sealed class DB : IDB
    {
        /// <summary>
        /// Shared object that CheckIfTableExists and GetTableRowSizeInMb use to build their
        /// parameters, whatever object they are called on.
        /// </summary>
        public static readonly IDB Instance = new DB();
        private bool _isSQLServer;
        private bool _isLocalDb;
        private string _connectionString;
        /// <summary>
        /// Logger named after the declaring type, resolved once by reflection when the class is
        /// first used.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Application name that a freshly built SqlConnectionStringBuilder reports when none is
        /// set. SetApplicationName compares against it to tell whether a connection string already
        /// names an application.
        /// </summary>
        private static readonly string defaultApplicationName = new SqlConnectionStringBuilder().ApplicationName;

        /// <summary>
        /// Chooses the provider for every factory below: true builds SqlClient objects, false makes
        /// them return null and picks the non-SQL-Server query text in GetDBDate, GetReportSQL and
        /// DeleteBatch.
        /// </summary>
        public bool IsSqlServer
        {
            get
            {
                return _isSQLServer;
            }
            set
            {
                _isSQLServer = value;
            }
        }

        public bool IsLocalDb
        {
            get
            {
                return _isLocalDb;
            }
            set
            {
                _isLocalDb = value;
            }
        }

        /// <summary>
        /// Connection string used by every overload that takes no connection. The parameterless
        /// NewDbConnection writes it back after passing it through SetApplicationName, so reading
        /// it later returns the builder's rewritten form.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return _connectionString;
            }
            set
            {
                _connectionString = value;
            }
        }

        /// <summary>
        /// Opens the connection only when it isn't already open, so calling it on an open
        /// connection is harmless. Any failure is logged and swallowed, which leaves the connection
        /// closed and makes the next command on it fail instead.
        /// </summary>
        public void OpenConn(IDbConnection privopensqlcon)
        {
            try
            {
                if (privopensqlcon.State != ConnectionState.Open)
                {
                    privopensqlcon.Open();
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }

        /// <summary>
        /// Closes the connection and logs instead of throwing, so helpers can call it in cleanup
        /// paths without a second try block.
        /// </summary>
        public void CloseConn(IDbConnection provclosesqlcon)
        {
            try
            {
                provclosesqlcon.Close();
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }

        /// <summary>
        /// Builds a connection from the shared ConnectionString. The Caller attributes fill in the
        /// calling member, file and line, and these are handed to ConnectionCounter together with
        /// the new connection, or with null when IsSqlServer is false.
        /// </summary>
        public IDbConnection NewDbConnection([CallerLineNumber] int sourceLineNumber = 0, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "")
        {
            DbConnection result;
            if (IsSqlServer)
            {
                // The default name is passed with connectionStringProvided false, so a name
                // already in the string is kept and a string without one gets the default. The
                // builder's rewritten string is stored back into ConnectionString.
                ConnectionString = SetApplicationName(ConnectionString, defaultApplicationName, false);

                result = new SqlConnection(ConnectionString);
            }
            else
            {
                result = null;
            }
            ConnectionCounter.RegisterConnection(result, false, sourceLineNumber, memberName, sourceFilePath);
            return result;
        }

        /// <summary>
        /// Same as the parameterless overload, but for a caller-supplied string, which is rewritten
        /// locally and never stored in ConnectionString.
        /// </summary>
        public IDbConnection NewDbConnection(string strConnection, [CallerLineNumber] int sourceLineNumber = 0, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "")
        {
            DbConnection result;
            if (IsSqlServer)
            {
                strConnection = SetApplicationName(strConnection, defaultApplicationName, false);

                result = new SqlConnection(strConnection);
            }
            else
            {
                result = null;
            }
            ConnectionCounter.RegisterConnection(result, false, sourceLineNumber, memberName, sourceFilePath);
            return result;
        }

        /// <summary>
        /// The only overload that forces the application name: appName replaces whatever the string
        /// already carries, because connectionStringProvided is true.
        /// </summary>
        public IDbConnection NewDbConnection(string strConnection, string appName, [CallerLineNumber] int sourceLineNumber = 0, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "")
        {
            DbConnection result;
            if (IsSqlServer)
            {

                strConnection = SetApplicationName(strConnection, appName, true);

                result = new SqlConnection(strConnection);
            }
            else
            {
                result = null;
            }
            ConnectionCounter.RegisterConnection(result, false, sourceLineNumber, memberName, sourceFilePath);
            return result;
        }

        /// <summary>
        /// Parses the string with SqlConnectionStringBuilder and returns it reserialized. The name
        /// is replaced when forced, or when the string has none, which the builder reports as the
        /// default name. For example, "…;Application Name=Billing" with force false keeps Billing,
        /// and with force true and appName "Reports" it becomes Reports.
        /// </summary>
        private static string SetApplicationName(string strConnection, string appName, bool connectionStringProvided)
        {
            var connBuilder = new SqlConnectionStringBuilder(strConnection);
            if (connectionStringProvided || connBuilder.ApplicationName == defaultApplicationName)
            {
                connBuilder.ApplicationName = appName;
            }

            return connBuilder.ConnectionString;
        }

        /// <summary>
        /// Returns a bare SqlCommand with no text or connection, or null when IsSqlServer is false.
        /// </summary>
        public DbCommand NewDbCommand()
        {
            if (IsSqlServer)
            {
                return new SqlCommand();
            }
            return null;
        }

        public DbCommand NewDbCommand(string strCommandText)
        {
            if (IsSqlServer)
            {
                return new SqlCommand(strCommandText);
            }
            return null;
        }

        /// <summary>
        /// Builds a command bound to the given connection. The connection is cast to SqlConnection,
        /// so a connection of any other type throws InvalidCastException when IsSqlServer is true.
        /// </summary>
        public DbCommand NewDbCommand(string strCommandText, IDbConnection theConnection, params DbParameter[] parameters)
        {
            DbCommand dbCommand;
            if (IsSqlServer)
            {
                dbCommand = new SqlCommand(strCommandText, (SqlConnection)theConnection);
            }
            else
            {
                dbCommand = null;
            }

            // A command that is only a procedure's name, bracketed or not, calls that procedure with the command's
            // parameters (as a text batch the procedure would be called without them); the one-word statement
            // CHECKPOINT stays a batch.
            if (dbCommand != null && System.Text.RegularExpressions.Regex.IsMatch(strCommandText ?? string.Empty, @"^(?!checkpoint$)(\[?[A-Za-z_]\w*\]?)(\.\[?[A-Za-z_]\w*\]?)?$", System.Text.RegularExpressions.RegexOptions.IgnoreCase))
            {
                dbCommand.CommandType = CommandType.StoredProcedure;
            }

            // The caller's parameter instances are attached as they are. The execute helpers below
            // instead copy name and value into new parameters through AddParameterWithValue, so
            // their callers' parameter objects stay unattached and can be passed again to another
            // command.
            if (parameters != null)
            {
                dbCommand.Parameters.AddRange(parameters);
            }

            return dbCommand;
        }

        /// <summary>
        /// Each NewDBParameter overload wraps the matching SqlParameter constructor and returns
        /// null when IsSqlServer is false. The typed overloads let the value's CLR type pick the
        /// SQL type.
        /// </summary>
        public IDbDataParameter NewDBParameter()
        {
            if (IsSqlServer)
            {
                return new SqlParameter();
            }
            return null;
        }

        public DbParameter NewDBParameter(string name, string value)
        {
            if (IsSqlServer)
            {
                return new SqlParameter(name, value);
            }
            return null;
        }

        public DbParameter NewDBParameter(string name, int value)
        {
            if (IsSqlServer)
            {
                return new SqlParameter(name, value);
            }
            return null;
        }

        public DbParameter NewDBParameter(string name, DateTime value)
        {
            if (IsSqlServer)
            {
                return new SqlParameter(name, value);
            }
            return null;
        }

        public DbParameter NewDBParameter(string name, double value)
        {
            if (IsSqlServer)
            {
                return new SqlParameter(name, value);
            }
            return null;
        }

        public DbParameter NewDBParameter(string name, bool value)
        {
            if (IsSqlServer)
            {
                return new SqlParameter(name, value);
            }
            return null;
        }

        /// <summary>
        /// Overload that the execute helpers use for every copied value. It takes an object, so
        /// DBNull.Value passes through as a SQL NULL.
        /// </summary>
        public DbParameter NewDBParameter(string name, object value)
        {
            if (IsSqlServer)
            {
                return new SqlParameter(name, value);
            }
            return null;
        }

        /// <summary>
        /// Copies only name and value into a new parameter. Direction, size and type set on the
        /// caller's original parameter are not carried over, so output parameters can't be read
        /// back through these helpers.
        /// </summary>
        public void AddParameterWithValue(DbCommand command, string parameterName, object parameterValue)
        {
            command.Parameters.Add(NewDBParameter(parameterName, parameterValue));
        }

        /// <summary>
        /// Adapter used by the ExecuteDataset and ExecuteDataTableBreakingNetwork methods, or null
        /// when IsSqlServer is false.
        /// </summary>
        public DbDataAdapter NewDbDataAdapter()
        {
            if (IsSqlServer)
            {
                return new SqlDataAdapter();
            }
            return null;
        }

        /// <summary>
        /// Fills a table from the given connection and reports failure through errorcode instead of
        /// logging it. DbDataAdapter.Fill opens a closed connection and closes it again afterwards,
        /// so the caller may pass it either open or closed.
        /// </summary>
        public DataTable ExecuteDataset(IDbConnection sqlConn, string commandText, out int errorcode)
        {
            using (DbDataAdapter dataAdapter = NewDbDataAdapter())
            {
                dataAdapter.SelectCommand = NewDbCommand(commandText, sqlConn, new DbParameter[0]);
                errorcode = 0;
                // 6000 seconds, that is 100 minutes, for SQL Server. For anything else the value
                // is 0, which ADO.NET treats as no time limit.
                dataAdapter.SelectCommand.CommandTimeout = (IsSqlServer ? 6000 : 0);
                DataTable result = new DataTable();
                try
                {
                    dataAdapter.Fill(result);
                }
                catch (SqlException ex)
                {
                    // errorcode is ErrorCode, the exception's HRESULT, not the server error number
                    // that ExecuteScalar's errorcode overload reports. Only SqlException is
                    // caught, so other exceptions reach the caller.
                    errorcode = ex.ErrorCode;
                }

                return result;
            }
        }

        /// <summary>
        /// Runs a query on a new connection built from ConnectionString. Each element of
        /// parameterValues must be a DbParameter: anything else throws InvalidCastException before
        /// the query runs.
        /// </summary>
        public DataTable ExecuteDataset(string commandText, params object[] parameterValues)
        {
            using (IDbConnection sqlConn = NewDbConnection(ConnectionString))
            {
                using (DbDataAdapter dbDataAdapter = NewDbDataAdapter())
                {
                    dbDataAdapter.SelectCommand = NewDbCommand(commandText, sqlConn, new DbParameter[0]);
                    dbDataAdapter.SelectCommand.CommandTimeout = (IsSqlServer ? 6000 : 0);
                    foreach (object parameter in parameterValues)
                    {
                        DbParameter parameterValue = (DbParameter)parameter;
                        // A null Value is sent as DBNull.Value. Without this, ADO.NET would treat
                        // the parameter as having no value and the query would fail for a missing
                        // parameter.
                        AddParameterWithValue(dbDataAdapter.SelectCommand, parameterValue.ParameterName, parameterValue.Value ?? DBNull.Value);
                    }
                    // The connection is opened explicitly here, so Fill uses it as it is and
                    // leaves it open until CloseConn.
                    OpenConn(sqlConn);
                    DataTable dataTable = new DataTable();
                    try
                    {
                        dbDataAdapter.Fill(dataTable);
                    }
                    catch (Exception ex)
                    {
                        // On failure the table is returned as it stands after the error, usually
                        // empty, and the command text is logged with the exception.
                        _log.Error(commandText, ex);
                    }

                    CloseConn(sqlConn);
                    return dataTable;
                }
            }
        }

        public DataTable ExecuteDataset(IDbConnection sqlConn, string commandText, params IDbDataParameter[] parameterValues)
        {
            return ExecuteDataset(sqlConn, null, commandText, parameterValues);
        }

        /// <summary>
        /// Variant that lets the select take part in a caller's transaction. It leaves opening and
        /// closing to Fill, and logs failures instead of throwing them.
        /// </summary>
        public DataTable ExecuteDataset(IDbConnection sqlConn, DbTransaction transaction, string commandText, params IDbDataParameter[] parameterValues)
        {

            using (DbDataAdapter dataAdapter = NewDbDataAdapter())
            {
                dataAdapter.SelectCommand = NewDbCommand(commandText, sqlConn, new DbParameter[0]);
                dataAdapter.SelectCommand.CommandTimeout = (IsSqlServer ? 6000 : 0);
                // A null transaction, which the overload without one passes, leaves the command
                // outside any transaction.
                dataAdapter.SelectCommand.Transaction = transaction;

                foreach (IDbDataParameter parameterValue in parameterValues)
                {
                    AddParameterWithValue(dataAdapter.SelectCommand, parameterValue.ParameterName, parameterValue.Value ?? DBNull.Value);
                }

                DataTable result = new DataTable();
                try
                {
                    dataAdapter.Fill(result);
                }
                catch (Exception ex)
                {
                    _log.Error(commandText, ex);
                }

                return result;
            }
        }

        /// <summary>
        /// Looks up the stored SQL for a named report in ARReportQuery and returns the first
        /// match's QueryAssembledSQL, or an empty string when the name has no row.
        /// </summary>
        public string GetReportSQL(string reportquery)
        {
            string reportSql = string.Empty;
            using (IDbConnection sqlConn = NewDbConnection(ConnectionString))
            {
                // The connection is opened before the lookup, so the ExecuteDataset call below
                // finds it open and leaves it open until the using block disposes it.
                OpenConn(sqlConn);
                if (!IsSqlServer)
                {
                    // When IsSqlServer is false, no lookup runs: the report name is appended to a
                    // fixed prefix and returned.
                    reportSql = "exec(REPLACE('" + reportquery;
                    return reportSql;
                }

                using (DataTable dataTable = ExecuteDataset(sqlConn, "select QueryAssembledSQL from ARReportQuery where QueryName = @QueryName", new IDbDataParameter[] { NewDBParameter("QueryName", reportquery) }))
                {
                    if (dataTable.Rows.Count > 0)
                    {
                        reportSql = dataTable.Rows[0]["QueryAssembledSQL"].ToString();
                    }
                    return reportSql;
                }
            }
        }

        /// <summary>
        /// Same ARReportQuery lookup as GetReportSQL, but it always queries the table, whatever
        /// IsSqlServer says.
        /// </summary>
        public string GetNoReportSQL(string reportquery)
        {
            string result = string.Empty;
            using (IDbConnection sqlConn = NewDbConnection(ConnectionString))
            {
                OpenConn(sqlConn);
                using (DataTable dataTable = ExecuteDataset(sqlConn, "select QueryAssembledSQL from ARReportQuery where QueryName = @QueryName", new IDbDataParameter[] { NewDBParameter("QueryName", reportquery) }))
                {
                    if (dataTable.Rows.Count > 0)
                    {
                        result = dataTable.Rows[0]["QueryAssembledSQL"].ToString();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the database server's clock. On SQL Server it is getutcdate(), so the value is
        /// UTC.
        /// </summary>
        public DateTime GetDBDate()
        {
            if (IsSqlServer)
            {
                return (DateTime)ExecuteScalar("select getutcdate()", new object[0]);
            }
            // Other servers are asked for gettime(). A non-blank string result is parsed with the
            // current culture; for example, "2020-01-02 03:04:05" parses to that DateTime.
            object dbTime = ExecuteScalar("SELECT gettime()", new object[0]);
            
            if (dbTime is string && !String.IsNullOrWhiteSpace(dbTime.ToString()))
            {
                DateTime result;
                if (DateTime.TryParse(dbTime.ToString(), out result))
                {
                    return result;
                }
            }

            // A result that is already a DateTime, or a string that failed to parse, reaches this
            // cast. Only a DateTime survives it; anything else throws InvalidCastException.
            return (DateTime)dbTime;
        }

        /// <summary>
        /// Same as GetDBDate(), but it runs on the caller's connection through the ExecuteScalar
        /// overload that opens and closes it only when it arrives closed.
        /// </summary>
        public DateTime GetDBDate(IDbConnection connection)
        {
            if (IsSqlServer)
            {
                return (DateTime)ExecuteScalar(connection, "select getutcdate()", new IDbDataParameter[0]);
            }
            object dbTime = ExecuteScalar(connection, "SELECT gettime()", new IDbDataParameter[0]);

            if (dbTime is string && !String.IsNullOrWhiteSpace(dbTime.ToString()))
            {
                DateTime result;
                if (DateTime.TryParse(dbTime.ToString(), out result))
                {
                    return result;
                }
            }

            return (DateTime)dbTime;
        }

        /// <summary>
        /// Runs a scalar query and returns null on a DbException, with the error number in
        /// errorcode. For SqlException this is Number, such as 2627, which GetUniqueKey tests for.
        /// Other DbExceptions give their ErrorCode, and exceptions that aren't DbExceptions reach
        /// the caller.
        /// </summary>
        public object ExecuteScalar(IDbConnection sqlConn, string commandText, out int errorcode, params IDbDataParameter[] parameterValues)
        {
            using (DbCommand dbCommand = NewDbCommand(commandText, sqlConn, new DbParameter[0]))
            {
                object result = null;
                errorcode = 0;
                dbCommand.CommandTimeout = (IsSqlServer ? 6000 : 0);
                // The connection's state is recorded before anything runs, so a connection the
                // caller opened stays open and one that arrived closed is closed again.
                bool wasClosed = sqlConn.State == ConnectionState.Closed;
                foreach (IDbDataParameter parameterValue in parameterValues)
                {
                    AddParameterWithValue(dbCommand, parameterValue.ParameterName, parameterValue.Value ?? DBNull.Value);
                }

                try
                {
                    if (wasClosed)
                    {
                        OpenConn(sqlConn);
                    }
                    result = dbCommand.ExecuteScalar();
                }
                catch (DbException ex)
                {
                    errorcode = ex is SqlException ? ((SqlException)ex).Number : ex.ErrorCode;
                }

                try
                {
                    if (wasClosed)
                    {
                        CloseConn(sqlConn);
                    }
                }
                catch
                {
                }

                return result;
            }
        }

        /// <summary>
        /// Like the errorcode overload, but it catches every exception, logs it with the command
        /// text and returns null. Callers can't tell a failed query from one that returned no rows.
        /// </summary>
        public object ExecuteScalar(IDbConnection sqlConn, string commandText, params IDbDataParameter[] parameterValues)
        {
            using (DbCommand dbCommand = NewDbCommand(commandText, sqlConn, new DbParameter[0]))
            {

                object result = null;
                dbCommand.CommandTimeout = (IsSqlServer ? 6000 : 0);
                var wasClosed = sqlConn.State == ConnectionState.Closed;
                foreach (IDbDataParameter parameterValue in parameterValues)
                {
                    AddParameterWithValue(dbCommand, parameterValue.ParameterName, parameterValue.Value ?? DBNull.Value);
                }

                try
                {
                    if (wasClosed)
                    {
                        OpenConn(sqlConn);
                    }
                    result = dbCommand.ExecuteScalar();
                }
                catch (Exception ex)
                {
                    _log.Error(commandText, ex);
                }

                try
                {
                    if (wasClosed)
                    {
                        CloseConn(sqlConn);
                    }
                }
                catch
                {
                }

                return result;
            }
        }

        /// <summary>
        /// Scalar variant that lets any exception from opening or executing reach the caller,
        /// instead of logging it and returning null.
        /// </summary>
        public object ExecuteScalarNoErrorHandling(IDbConnection sqlConn, string commandText, params IDbDataParameter[] parameterValues)
        {
            using (DbCommand dbCommand = NewDbCommand(commandText, sqlConn, new DbParameter[0]))
            {
                dbCommand.CommandTimeout = (IsSqlServer ? 6000 : 0);
                var wasClosed = sqlConn.State == ConnectionState.Closed;
                foreach (var parameterValue in parameterValues)
                {
                    AddParameterWithValue(dbCommand, parameterValue.ParameterName, parameterValue.Value ?? DBNull.Value);
                }

                if (wasClosed)
                {
                    OpenConn(sqlConn);
                }

                var result = dbCommand.ExecuteScalar();

                if (wasClosed)
                {
                    CloseConn(sqlConn);
                }

                return result;
            }
        }

        /// <summary>
        /// Scalar query on a new connection from ConnectionString. Each element of parameterValues
        /// must be a DbParameter. Failures are logged and return null.
        /// </summary>
        public object ExecuteScalar(string commandText, params object[] parameterValues)
        {
            using (IDbConnection sqlConn = NewDbConnection(ConnectionString))
            {
                using (DbCommand dbCommand = NewDbCommand(commandText, sqlConn, new DbParameter[0]))
                {
                    object result = null;

                    dbCommand.CommandTimeout = (IsSqlServer ? 6000 : 0);
                    foreach (object parameter in parameterValues)
                    {
                        DbParameter parameterValue = (DbParameter)parameter;
                        AddParameterWithValue(dbCommand, parameterValue.ParameterName, parameterValue.Value ?? DBNull.Value);
                    }

                    OpenConn(sqlConn);
                    try
                    {
                        result = dbCommand.ExecuteScalar();
                    }
                    catch (Exception ex)
                    {
                        _log.Error(commandText, ex);
                    }

                    CloseConn(sqlConn);
                    return result;
                }
            }
        }

        public object GetCompactAutogeneratedKey(IDbConnection sqlConn)
        {
            using (IDbCommand dbCommand = NewDbCommand("select @@identity", sqlConn, new DbParameter[0]))
            {
                return dbCommand.ExecuteScalar();
            }
        }

        /// <summary>
        /// IDENT_CURRENT returns the last identity generated for the named table by any session or
        /// scope, so a concurrent insert elsewhere can change the result. The connection must
        /// already be open, since nothing here opens it.
        /// </summary>
        public object GetAutogeneratedKeyForTable(IDbConnection sqlconn, string tableName)
        {
            string commandText = "select IDENT_CURRENT(@TableName)";

            using (IDbCommand dbCommand = NewDbCommand(commandText, sqlconn, NewDBParameter("TableName", tableName)))
            {
                return dbCommand.ExecuteScalar();
            }
        }

        /// <summary>
        /// Returns the affected row count, or -1 after logging a failure. ADO.NET itself also
        /// returns -1 for statements that report no row count, so -1 alone doesn't show whether the
        /// statement failed.
        /// </summary>
        public int ExecuteNonQuery(IDbConnection sqlConn, string commandText, params IDbDataParameter[] parameterValues)
        {
            using (DbCommand dbCommand = NewDbCommand(commandText, sqlConn, new DbParameter[0]))
            {
                dbCommand.CommandTimeout = (IsSqlServer ? 6000 : 0);
                foreach (IDbDataParameter parameterValue in parameterValues)
                {
                    AddParameterWithValue(dbCommand, parameterValue.ParameterName, parameterValue.Value ?? DBNull.Value);
                }

                int result;
                // A connection that arrives closed is opened, used and closed again. An open one
                // is used as it is and left open.
                if (sqlConn.State == ConnectionState.Closed)
                {
                    try
                    {
                        OpenConn(sqlConn);
                        result = dbCommand.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        result = -1;
                        _log.Error(ex.Message + " " + commandText + " " + ex.StackTrace);
                    }

                    try
                    {
                        CloseConn(sqlConn);
                        return result;
                    }
                    catch
                    {
                        return result;
                    }
                }

                try
                {
                    result = dbCommand.ExecuteNonQuery();
                    return result;
                }
                catch (Exception ex)
                {
                    result = -1;
                    _log.Error(commandText, ex);
                    return result;
                }
            }
        }

        /// <summary>
        /// Variant that reports SqlException through errornumber without logging it and logs every
        /// other exception, returning -1 in both cases. Null parameter values are set to
        /// DBNull.Value on the caller's own parameter objects before being copied.
        /// </summary>
        public int ExecuteNonQuery(IDbConnection sqlConn, string commandText, out int errornumber, params IDbDataParameter[] parameterValues)
        {
            using (DbCommand dbCommand = NewDbCommand(commandText, sqlConn, new DbParameter[0]))
            {
                errornumber = 0;
                dbCommand.CommandTimeout = (IsSqlServer ? 6000 : 0);
                foreach (IDbDataParameter parameterValue in parameterValues)
                {
                    if (parameterValue.Value == null)
                    {
                        parameterValue.Value = DBNull.Value;
                    }
                    AddParameterWithValue(dbCommand, parameterValue.ParameterName, parameterValue.Value);
                }

                int result;
                bool wasClosed = sqlConn.State == ConnectionState.Closed;
                try
                {
                    if (wasClosed)
                    {
                        OpenConn(sqlConn);
                    }
                    result = dbCommand.ExecuteNonQuery();
                }
                catch (SqlException ex)
                {
                    result = -1;
                    // errornumber is the HRESULT in ErrorCode, not SqlException.Number, so it
                    // can't be compared with server error numbers such as 2627.
                    errornumber = ex.ErrorCode;
                }
                catch (Exception ex)
                {
                    result = -1;
                    _log.Error(commandText, ex);
                }

                try
                {
                    if (wasClosed)
                    {
                        CloseConn(sqlConn);
                    }
                    return result;
                }
                catch
                {
                    return result;
                }
            }
        }

        /// <summary>
        /// Runs a non-query on a new connection from ConnectionString. A new SqlConnection starts
        /// out closed, so on SQL Server the branch that opens and closes it is the one taken.
        /// </summary>
        public int ExecuteNonQuery(string commandText, params IDbDataParameter[] parameterValues)
        {
            int result;
            using (IDbConnection sqlConn = NewDbConnection(ConnectionString))
            {
                using (DbCommand dbCommand = NewDbCommand(commandText, sqlConn, new DbParameter[0]))
                {
                    dbCommand.CommandTimeout = (IsSqlServer ? 6000 : 0);
                    foreach (var parameterValue in parameterValues)
                    {
                        AddParameterWithValue(dbCommand, parameterValue.ParameterName, parameterValue.Value ?? DBNull.Value);
                    }

                    if (sqlConn.State == ConnectionState.Closed)
                    {
                        try
                        {
                            OpenConn(sqlConn);
                            result = dbCommand.ExecuteNonQuery();
                        }
                        catch (Exception ex)
                        {
                            result = -1;
                            _log.Error(ex.Message + " " + commandText + " " + ex.StackTrace);
                        }

                        try
                        {
                            CloseConn(sqlConn);
                            return result;
                        }
                        catch
                        {
                            return result;
                        }
                    }

                    try
                    {
                        result = dbCommand.ExecuteNonQuery();
                        return result;
                    }
                    catch (Exception ex)
                    {
                        result = -1;
                        _log.Error(commandText, ex);
                        return result;
                    }
                }
            }
        }

        /// <summary>
        /// Insert on a new connection from ConnectionString. id stays 0 if the insert or the
        /// identity read fails.
        /// </summary>
        public void ExecuteInsert(string commandText, out int id, params IDbDataParameter[] parameterValues)
        {
            using (IDbConnection sqlConn = NewDbConnection(ConnectionString))
            {
                ExecuteInsert(sqlConn, commandText, out id, parameterValues);
            }
        }

        /// <summary>
        /// Runs an insert and reads back the identity it produced into id, which stays 0 on
        /// failure. As in ExecuteNonQuery, a connection is closed afterwards only if it arrived
        /// closed.
        /// </summary>
        public void ExecuteInsert(IDbConnection sqlConn, string commandText, out int id, params IDbDataParameter[] parameterValues)
        {
            id = 0;
            using (IDbCommand dbCommand = NewDbCommand(commandText, sqlConn, new DbParameter[0]))
            {
                dbCommand.CommandTimeout = (IsSqlServer ? 6000 : 0);
                foreach (IDbDataParameter parameterValue in parameterValues)
                {
                    AddParameterWithValue((DbCommand)dbCommand, parameterValue.ParameterName, parameterValue.Value ?? DBNull.Value);
                }

                if (sqlConn.State == ConnectionState.Closed)
                {
                    try
                    {
                        OpenConn(sqlConn);

                        if (IsSqlServer)
                        {
                            // Appending SCOPE_IDENTITY() in the same batch returns the identity
                            // generated by this insert's scope, unaffected by inserts that
                            // triggers make. Its numeric result prints as a whole number such as
                            // "42", which int.Parse accepts.
                            dbCommand.CommandText += " SELECT SCOPE_IDENTITY() ";
                            // If the statement generated no identity, SCOPE_IDENTITY() yields NULL
                            // and the DBNull converts to "". int.Parse then throws, the error is
                            // logged and id stays 0.
                            id = int.Parse(dbCommand.ExecuteScalar().ToString());
                        }
                        else
                        {
                            // Non-SQL-Server path: the insert runs on its own and the key is read
                            // afterwards with @@identity on the same connection.
                            dbCommand.ExecuteNonQuery();
                            id = int.Parse(GetCompactAutogeneratedKey(sqlConn).ToString());
                        }
                    }
                    catch (Exception ex)
                    {
                        _log.Error(ex.Message + " " + commandText + " " + ex.StackTrace);
                    }

                    try
                    {
                        CloseConn(sqlConn);
                        return;
                    }
                    catch
                    {
                        return;
                    }
                }

                try
                {
                    if (IsSqlServer)
                    {
                        dbCommand.CommandText += " SELECT SCOPE_IDENTITY() ";
                        id = int.Parse(dbCommand.ExecuteScalar().ToString());
                    }
                    else
                    {
                        dbCommand.ExecuteNonQuery();
                        id = int.Parse(GetCompactAutogeneratedKey(sqlConn).ToString());
                    }
                    return;
                }
                catch (Exception ex)
                {
                    _log.Error(commandText, ex);
                    return;
                }
            }
        }

        /// <summary>
        /// Runs a script step with no timeout and returns the failure message instead of throwing;
        /// the message is empty on success. The connection is never opened here, so on a closed
        /// connection the message is the resulting InvalidOperationException's.
        /// </summary>
        public void ExecuteUpgradeQuery(IDbConnection sqlConn, string commandText, out string errormessage)
        {
            using (DbCommand dbCommand = NewDbCommand(commandText, sqlConn, new DbParameter[0]))
            {
                errormessage = string.Empty;
                // A CommandTimeout of 0 lets a long schema change run until it finishes.
                dbCommand.CommandTimeout = 0;
                try
                {
                    dbCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    errormessage = ex.Message;
                }
            }
        }

        /// <summary>
        /// Gets the key of an existing row or creates one. selectSQL runs first, and a non-null
        /// result is parsed and returned. Otherwise insertSQL runs and its identity is returned.
        /// The same parameterValues feed both commands, which works because each helper copies name
        /// and value into new parameters.
        /// </summary>
        public int GetUniqueKey(IDbConnection sqlConn, string selectSQL, string insertSQL, params IDbDataParameter[] parameterValues)
        {
            object key = ExecuteScalar(sqlConn, selectSQL, parameterValues);
            if (key != null)
            {
                return int.Parse(key.ToString());
            }
            int result;
            if (IsSqlServer)
            {
                // Unlike ExecuteInsert, the ExecuteScalar overload with errorCode is used, so a
                // failed insert yields its server error number instead of only a log entry.
                insertSQL += " SELECT SCOPE_IDENTITY() ";
                int errorCode;
                key = ExecuteScalar(sqlConn, insertSQL, out errorCode, parameterValues);
                // Error 2627 comes from a unique or primary key violation, meaning the row
                // appeared between the select and the insert. The key is then read again with
                // selectSQL instead of being taken from the insert.
                if (errorCode == 2627)
                {
                    result = Utils.FixDbNullInt(ExecuteScalar(sqlConn, selectSQL, parameterValues));
                }
                else
                {
                    try
                    {
                        // Any other failure leaves key null, and key.ToString() throws. The catch
                        // logs both statements and the non-null parameter values at Debug level
                        // and returns -1.
                        result = int.Parse(key.ToString());
                    }
                    catch (Exception ex)
                    {
                        string parameterValuesText = string.Empty;
                        foreach (IDbDataParameter dbDataParameter in parameterValues)
                        {
                            if (dbDataParameter != null && dbDataParameter.Value != null)
                            {
                                parameterValuesText += string.Format("  Parameterized Value:{0}", dbDataParameter.Value);
                            }
                        }
                        _log.Debug(string.Format("\r\n\r\nExceptionSql={0}\r\n\r\n\r\nExceptionSqlInsert={1}\r\n\r\n\r\nParameterValues={2}\r\n\r\nEnd\r\n=================================================\r\n", selectSQL, insertSQL, parameterValuesText), ex);
                        result = -1;
                    }

                }
            }
            else
            {
                // Non-SQL-Server path: the insert's error number is ignored, and the key always
                // comes from running selectSQL again.
                int errorCode;
                ExecuteNonQuery(sqlConn, insertSQL, out errorCode, parameterValues);
                key = ExecuteScalar(sqlConn, selectSQL, parameterValues);
                try
                {
                    result = int.Parse(key.ToString());
                }
                catch (Exception ex)
                {
                    string parameterValuesText = string.Empty;
                    foreach (IDbDataParameter dbDataParameter in parameterValues)
                    {
                        if (dbDataParameter != null && dbDataParameter.Value != null)
                        {
                            parameterValuesText += string.Format("  Parameterized Value:{0}", dbDataParameter.Value);
                        }
                    }
                    _log.Debug(string.Format("\r\n\r\nExceptionSql={0}\r\n\r\n\r\nExceptionSqlInsert={1}\r\n\r\n\r\nParameterValues={2}\r\nEnd\r\n=================================================\r\n", selectSQL, insertSQL, parameterValuesText), ex);
                    result = -1;
                }
            }
            return result;
        }

        /// <summary>
        /// Deletes every row matching condition in batches of 1000 keys, so no single statement has
        /// to delete the whole set. sqlcon must already be open, because DeleteBatch executes its
        /// delete without opening the connection.
        /// </summary>
        public void ExecuteDelete(string table, string primaryKey, string condition, IDbConnection sqlcon, params JoinTable[] joinTables)
        {
            const int SqlBatchSize = 1000;

            int deleted;

            // The loop ends once a batch removes fewer than 1000 rows or finds none (-1). For
            // example, 2500 matching rows give 1000, 1000 and 500, and 2000 rows give 1000, 1000
            // and then -1.
            do
            {
                deleted = DeleteBatch(table, primaryKey, condition, sqlcon, SqlBatchSize, joinTables);

            } while (deleted >= SqlBatchSize); // if deleted < batchSize - no rows left
        }

        /// <summary>
        /// Selects up to batchSize keys of tableName matching condition, optionally through inner
        /// joins, then deletes those keys from tableName alone. Returns the delete's row count, or
        /// -1 when the select found nothing.
        /// </summary>
        private int DeleteBatch(string tableName, string primaryKey, string condition, IDbConnection sqlcon, int batchSize, JoinTable[] joinTables)
        {
            string selectIdsQuery;

            string joinClauses = string.Empty;
            // Each JoinTable adds one clause joining tableName's ParentPrimaryKey to its own
            // ChildPrimaryKey. For example, table A with {TableName = B, ParentPrimaryKey = X,
            // ChildPrimaryKey = Y} adds " INNER JOIN B  ON A.X=B.Y".
            joinClauses = joinTables.Aggregate(joinClauses, (current, joinable) => current + $" INNER JOIN {joinable.TableName}  ON {tableName}.{joinable.ParentPrimaryKey}={joinable.TableName}.{joinable.ChildPrimaryKey}");
             

            if (IsSqlServer)
            {
                // Keys are taken in ascending order, so each SQL Server batch removes the lowest
                // matching keys first. condition is inserted as raw SQL and must qualify its
                // columns when joins make them ambiguous.
                selectIdsQuery = $"SELECT top {batchSize} {tableName}.{primaryKey} FROM {tableName} {joinClauses} where {condition} order by {tableName}.{primaryKey}";
            }
            else
            {
                // Other servers get a query that limits the batch by comparing OVERLOAD_COUNT32
                // with batchSize, ordered by key descending, instead of using TOP.
                selectIdsQuery = $"SELECT {tableName}.{primaryKey},OVERLOAD_COUNT32({tableName}.{primaryKey}) from {tableName} " + joinClauses + " where " + condition  + $" and OVERLOAD_COUNT32({tableName}.{primaryKey}) <= {batchSize} order by {tableName}.{primaryKey} desc";
            }

            // The select goes through ExecuteDataset, whose Fill opens and closes sqlcon itself if
            // it is closed.
            using (DataTable dataTable = ExecuteDataset(sqlcon, selectIdsQuery))
            {
                if (dataTable.Rows.Count == 0)
                {
                    return -1; // no rows left 
                }

                // Only the first column of each row is used, and it is the primary key on both
                // query forms.
                string[] ids = dataTable.AsEnumerable().Select(row => row[0].ToString()).ToArray();

                // Keys are joined unquoted, for example "3,7,9" giving "in (3,7,9)", so the list
                // is valid SQL only for numeric keys.
                string idsToDelete = string.Join(",", ids);
                // SQL Query to Delete Records in Batches and Prevent Cascading Issues
                string query = "delete from " + tableName + " where " + tableName + "." + primaryKey + " in (" + idsToDelete + ")";

                // NewDbCommand with no extra arguments passes an empty parameter array. The delete
                // runs with the default command timeout.
                using (DbCommand command = NewDbCommand(query, sqlcon))
                {
                    return command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Returns the space a table's data takes in megabytes, or 0 when the table doesn't exist
        /// or the server isn't SQL Server.
        /// </summary>
        public decimal GetTableRowSizeInMb(string tableName)
        {
            if (!CheckIfTableExists(tableName))
            {
                return 0.00M;
            }

            if (IsSqlServer)
            {
                // sp_spaceused reports the space the table's data takes in its "data" column, e.g. "1024 KB".
                using (DataTable spaceUsed = ExecuteDataset("EXEC sp_spaceused @TableName", Instance.NewDBParameter("TableName", tableName)))
                {
                    // The number before the space is taken as kilobytes and multiplied by 1024 to
                    // get bytes. For example, "2048 KB" gives 2,097,152 bytes, which
                    // ByteConversion then converts to MB. The statement isn't a bare procedure
                    // name, so it runs as text with the name passed as a parameter.
                    return ByteConversion.ConvertByteToSize(Convert.ToDecimal(spaceUsed.Rows[0]["data"].ToString().Split(' ')[0]) * 1024, ByteConversion.SizeUnits.MB);
                }
            }

            return 0.00M;
        }

        /// <summary>
        /// Counts a table's rows after confirming it exists, returning 0 for a missing table or a
        /// NULL result. The name is concatenated into the query, so it must be a valid table name.
        /// </summary>
        public int GetRowCount(string tableName)
        {
            if (!CheckIfTableExists(tableName))
            {
                return 0;
            }

            var value = ExecuteScalar("select count(*) from " + tableName);
            if (value == null || value == DBNull.Value)
            {
                return 0;
            }

            // On SQL Server, count(*) comes back as a boxed int, which is what this cast requires.
            return (int)value;
        }

        /// <summary>
        /// Checks sysobjects by name across all object types and returns true only when the count
        /// is exactly 1. A name that no object has gives 0 (false), and a name held by two objects
        /// gives 2 (also false).
        /// </summary>
        private bool CheckIfTableExists(string tableName)
        {
            var value = ExecuteScalar("select count(*) from sysobjects where name=@TableName", Instance.NewDBParameter("TableName", tableName));
            if (value == null || value == DBNull.Value)
            {
                return false;
            }

            // Equals on the boxed count compares with an int 1, so the result matches only when
            // the count comes back as int.
            return value.Equals(1);
        }

        /// <summary>
        /// Parses the database name out of ConnectionString without contacting the server.
        /// </summary>
        public string GetDatabaseName()
        {
            var sqlConnectionString = new SqlConnectionStringBuilder(ConnectionString);
            return sqlConnectionString.InitialCatalog;
        }

        /// <summary>
        /// Returns LocalMachineName from the MachineDetails view when that view exists, and an
        /// empty string otherwise.
        /// </summary>
        public string GetInstanceName()
        {
            // The OBJECT_ID guard makes the batch return no result set when the view is missing.
            // ExecuteScalar then gives null, and the method returns an empty string.
            var value = ExecuteScalar("IF OBJECT_ID ( 'MachineDetails', 'V' ) IS NOT NULL SELECT LocalMachineName FROM MachineDetails");
            if (value == null || value == DBNull.Value)
            {
                return string.Empty;
            }

            return (string)value;
        }

        #region Breaking network
        /// <summary>
        /// Blocks until the connection opens, retrying every five minutes with no upper limit. The
        /// shown loop ends only on success.
        /// </summary>
        public void OpenConnBreakingNetwork(IDbConnection sqlConnection)
        {
            bool shouldLoop = false;
            do
            {
                try
                {
                    if (sqlConnection.State != ConnectionState.Open)
                    {
                        sqlConnection.Open();
                    }
                    // shouldLoop is set to true only after the connection is open, and that ends
                    // the loop.
                    shouldLoop = true;
                }
                catch (Exception ex)
                {
                    _log.Error(ex.GetInnermostExceptionMessage("ERROR: OpenConn"), ex);
                    System.Threading.Thread.Sleep((int)TimeSpan.FromMinutes(5).TotalMilliseconds);
                }
            } while (!shouldLoop);
        }

        /// <summary>
        /// Fills a table, retrying forever every five minutes, and always closes the connection in
        /// finally. It therefore returns with the connection closed even if the caller opened it.
        /// The timeout is fixed at 6000 seconds whatever IsSqlServer says.
        /// </summary>
        public DataTable ExecuteDataTableBreakingNetwork(IDbConnection sqlConnection, string commandText, params IDbDataParameter[] parameterValues)
        {
            DataTable dataTable = new DataTable();
            bool shouldLoop = false;
            do
            {
                try
                {
                    using (DbDataAdapter dataAdapter = NewDbDataAdapter())
                    {
                        dataAdapter.SelectCommand = NewDbCommand(commandText, sqlConnection);
                        dataAdapter.SelectCommand.CommandTimeout = 6000;
                        dataAdapter.SelectCommand.Transaction = null;
                        foreach (IDbDataParameter parameterValue in parameterValues)
                        {
                            AddParameterWithValue(dataAdapter.SelectCommand, parameterValue.ParameterName, parameterValue.Value ?? DBNull.Value);
                        }

                        // A closed connection is opened through OpenConnBreakingNetwork, so an
                        // unreachable server makes this call wait there rather than fail.
                        if (sqlConnection.State == ConnectionState.Closed)
                        {
                            OpenConnBreakingNetwork(sqlConnection);
                        }

                        dataAdapter.Fill(dataTable);
                        shouldLoop = true;
                    }
                }
                catch (Exception ex)
                {
                    // After a failure, the connection state decides what is logged. Still open
                    // means the command itself failed; otherwise the failure is logged as an open
                    // error. Both cases are retried.
                    if (sqlConnection.State == ConnectionState.Open)
                    {
                        _log.Error(
                            ex.GetInnermostExceptionMessage("ERROR in Command execution - " + Environment.NewLine + "Command Text: " + commandText), ex);
                    }
                    else
                    {
                        _log.Error("ERROR: OpenConn");
                    }
                }
                finally
                {
                    // Runs after every attempt, successful or not, so each retry starts from a
                    // closed connection and reopens it.
                    CloseConn(sqlConnection);
                }

                // Waits five minutes before the next attempt. After a success shouldLoop is true,
                // so the method returns at once.
                if (!shouldLoop)
                {
                    System.Threading.Thread.Sleep((int)TimeSpan.FromMinutes(5).TotalMilliseconds);
                }
            } while (!shouldLoop);

            return dataTable;
        }

        /// <summary>
        /// Non-query with the same open-retry-close cycle as ExecuteDataTableBreakingNetwork.
        /// Returns the affected row count once an attempt succeeds.
        /// </summary>
        public int ExecuteNonQueryBreakingNetwork(IDbConnection sqlConnection, string commandText, params IDbDataParameter[] parameterValues)
        {
            int result = -1;
            bool shouldLoop = false;
            do
            {
                try
                {
                    using (DbCommand dbCommand = NewDbCommand(commandText, sqlConnection))
                    {
                        dbCommand.CommandTimeout = 6000;
                        foreach (IDbDataParameter parameterValue in parameterValues)
                        {
                            AddParameterWithValue(dbCommand, parameterValue.ParameterName, parameterValue.Value ?? DBNull.Value);
                        }

                        if (sqlConnection.State == ConnectionState.Closed)
                        {
                            OpenConnBreakingNetwork(sqlConnection);
                        }

                        result = dbCommand.ExecuteNonQuery();
                        shouldLoop = true;
                    }
                }
                catch (Exception ex)
                {
                    if (sqlConnection.State == ConnectionState.Open)
                    {
                        result = -1;
                        _log.Error(ex.GetInnermostExceptionMessage("ERROR in Command execution - " + Environment.NewLine + "Command Text: " + commandText), ex);
                    }
                    else
                    {
                        _log.Error("ERROR: OpenConn");
                    }
                }
                finally
                {
                    CloseConn(sqlConnection);
                }

                if (!shouldLoop)
                {
                    System.Threading.Thread.Sleep((int)TimeSpan.FromMinutes(5).TotalMilliseconds);
                }
            } while (!shouldLoop);

            return result;
        }

        /// <summary>
        /// Scalar query that retries every five minutes. When executeCanFail is true, a command
        /// failure on an open connection is accepted instead of retried: errorCode receives the
        /// error number and result stays null. Connection failures are always retried.
        /// </summary>
        public object ExecuteScalarBreakingNetwork(IDbConnection sqlConnection, string commandText, out int errorCode, bool executeCanFail, params IDbDataParameter[] parameterValues)
        {
            DbException dbException = null;
            object result = null;
            errorCode = 0;
            bool shouldLoop = false;
            do
            {
                try
                {
                    using (DbCommand dbCommand = NewDbCommand(commandText, sqlConnection))
                    {
                        dbCommand.CommandTimeout = 6000;
                        foreach (IDbDataParameter parameterValue in parameterValues)
                        {
                            AddParameterWithValue(dbCommand, parameterValue.ParameterName, parameterValue.Value ?? DBNull.Value);
                        }

                        if (sqlConnection.State == ConnectionState.Closed)
                        {
                            OpenConnBreakingNetwork(sqlConnection);
                        }

                        result = dbCommand.ExecuteScalar();
                        shouldLoop = true;
                    }
                }
                catch (Exception ex)
                {
                    var message = ex.GetInnermostExceptionMessage("ERROR in Command execution - " + Environment.NewLine + "Command Text: " + commandText);
                    if (sqlConnection.State == ConnectionState.Open)
                    {
                        ex.TryCast<DbException>(ref dbException);
                        // SqlException reports its server Number, such as 2627, another
                        // DbException its ErrorCode, and any other exception leaves dbException
                        // null, giving 0.
                        errorCode = dbException is SqlException ? ((SqlException)dbException).Number : dbException != null ? dbException.ErrorCode : 0;

                        // result is assigned only by a successful ExecuteScalar, which ends the
                        // loop itself. So a command failure accepted here always returns null.
                        if (executeCanFail)
                        {
                            _log.Info("ERROR The command can fail" + Environment.NewLine + message);
                            shouldLoop = true;
                        }
                        else
                        {
                            _log.Error(message, ex);
                        }
                    }
                    else
                    {
                        _log.Error("ERROR: OpenConn");
                    }
                }
                finally
                {
                    CloseConn(sqlConnection);
                }

                if (!shouldLoop)
                {
                    System.Threading.Thread.Sleep((int)TimeSpan.FromMinutes(5).TotalMilliseconds);
                }
            } while (!shouldLoop);

            return result;
        }

        /// <summary>
        /// Same as the overload with errorCode, but the error number is discarded.
        /// </summary>
        public object ExecuteScalarBreakingNetwork(IDbConnection sqlConnection, string commandText, bool executeCanFail, params IDbDataParameter[] parameterValues)
        {
            int errorCode;
            return ExecuteScalarBreakingNetwork(sqlConnection, commandText, out errorCode, executeCanFail, parameterValues);
        }

        /// <summary>
        /// Runs a script step with no timeout, retrying every five minutes. Unlike the other retry
        /// methods it has no finally block, so the connection stays open after success.
        /// </summary>
        public void ExecuteUpgradeQueryBreakingNetwork(IDbConnection sqlConnection, string commandText)
        {
            bool shouldLoop = false;
            DbException dbException = null;
            do
            {
                try
                {
                    if (sqlConnection.State == ConnectionState.Closed)
                    {
                        OpenConnBreakingNetwork(sqlConnection);
                    }

                    using (DbCommand dbCommand = NewDbCommand(commandText, sqlConnection))
                    {
                        dbCommand.CommandTimeout = 0;
                        dbCommand.ExecuteNonQuery();
                        shouldLoop = true;
                    }
                }
                catch (Exception ex)
                {
                    var message = ex.GetInnermostExceptionMessage("ERROR in Command execution - " + Environment.NewLine + "Command Text: " + commandText);
                    if (sqlConnection.State == ConnectionState.Open)
                    {
                        ex.TryCast<DbException>(ref dbException);
                        // A DbException with ErrorCode -2146232060 is logged at Info and counts as
                        // done, ending the loop. Any other command failure is logged as an error
                        // and retried.
                        if (dbException != null && dbException.ErrorCode == -2146232060)
                        {
                            _log.Info("ERROR Trigger already exists, ignoring this error." + Environment.NewLine + message);
                            shouldLoop = true;
                        }

                        if (!shouldLoop)
                        {
                            _log.Error(message, ex);
                        }
                    }
                    else
                    {
                        _log.Error("ERROR: OpenConn");
                    }
                }

                if (!shouldLoop)
                {
                    System.Threading.Thread.Sleep((int)TimeSpan.FromMinutes(5).TotalMilliseconds);
                }
            } while (!shouldLoop);
        }

        /// <summary>
        /// Select-or-insert like GetUniqueKey, always using SCOPE_IDENTITY(). Both commands pass
        /// executeCanFail true, so a failed statement yields null instead of being retried, while
        /// connection failures still retry. Each call closes the connection afterwards.
        /// </summary>
        public int GetUniqueKeyBreakingNetwork(IDbConnection sqlConnection, string selectCommand, string insertCommand, params IDbDataParameter[] parameterValues)
        {
            // A failed select also returns null here, so the method goes on to the insert as if no
            // row existed.
            object result = ExecuteScalarBreakingNetwork(sqlConnection, selectCommand, true, parameterValues);
            if (result != null)
            {
                return int.Parse(result.ToString());
            }
            insertCommand += " SELECT SCOPE_IDENTITY() ";
            int errorCode;
            result = ExecuteScalarBreakingNetwork(sqlConnection, insertCommand, out errorCode, true, parameterValues);
            // errorCode is SqlException.Number on this path, so 2627 matches. The key is then read
            // again with selectCommand.
            if (errorCode == 2627) // Primary key violation
            {
                return Utils.FixDbNullInt(ExecuteScalarBreakingNetwork(sqlConnection, selectCommand, true, parameterValues));
            }

            int identity;

            try
            {
                // After an insert failure other than 2627, result is null and ToString() throws.
                // The catch logs both statements and returns -1.
                identity = int.Parse(result.ToString());
            }
            catch (Exception ex)
            {
                _log.Error(selectCommand + @"
" + insertCommand, ex);
                identity = -1;
            }

            return identity;
        }

        /// <summary>
        /// Insert that returns the new identity, retrying every five minutes until an attempt
        /// succeeds and closing the connection after each attempt.
        /// </summary>
        public int ExecuteInsertBreakingNetwork(IDbConnection sqlConnection, string commandText, params IDbDataParameter[] parameterValues)
        {
            int result = 0;
            bool shouldLoop = false;
            do
            {
                try
                {
                    using (DbCommand command = NewDbCommand(commandText, sqlConnection))
                    {
                        command.CommandTimeout = 6000;
                        foreach (IDbDataParameter parameterValue in parameterValues)
                        {
                            AddParameterWithValue(command, parameterValue.ParameterName, parameterValue.Value ?? DBNull.Value);
                        }

                        if (sqlConnection.State == ConnectionState.Closed)
                        {
                            OpenConnBreakingNetwork(sqlConnection);
                        }

                        // The command is rebuilt from commandText on each attempt, so the
                        // SCOPE_IDENTITY() suffix is appended once per try, not accumulated.
                        command.CommandText += " SELECT SCOPE_IDENTITY() ";
                        result = int.Parse(command.ExecuteScalar().ToString());
                        shouldLoop = true;
                    }
                }
                catch (Exception ex)
                {
                    // A failure after the insert has run, for example a NULL identity that
                    // int.Parse rejects, happens with the connection open. It is logged and
                    // retried, which runs the insert again.
                    if (sqlConnection.State == ConnectionState.Open)
                    {
                        _log.Error(
                            ex.GetInnermostExceptionMessage("ERROR in Command execution - " + Environment.NewLine + "Command Text: " + commandText), ex);
                    }
                    else
                    {
                        _log.Error("ERROR: OpenConn");
                    }
                }
                finally
                {
                    CloseConn(sqlConnection);
                }

                if (!shouldLoop)
                {
                    System.Threading.Thread.Sleep((int)TimeSpan.FromMinutes(5).TotalMilliseconds);
                }
            } while (!shouldLoop);

            return result;
        }
        #endregion
    }
}
