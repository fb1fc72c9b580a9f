using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Caching;

namespace LS
{
    /// <summary>
    /// Runs the pages' SQL on the web console's database (connection string "ralvorix" in
    /// web.config). Errors are logged; a failed query gives an empty table, null or -1 unless
    /// the caller asks for the error with throwErrors.
    /// </summary>
    public static class DB
    {
        private const int CommandTimeout = 6000;

        public static SqlParameter NewDBParameter(string name, object value)
        {
            return new SqlParameter(name, value ?? DBNull.Value);
        }

        public static DataTable ExecuteDataset(string commandText, params IDbDataParameter[] parameterValues)
        {
            return ExecuteDataset(commandText, false, parameterValues);
        }

        public static DataTable ExecuteDataset(string commandText, bool throwErrors, params IDbDataParameter[] parameterValues)
        {
            using (SqlConnection sqlConn = DataHandler.GetConnection())
            using (SqlDataAdapter dataAdapter = new SqlDataAdapter(NewCommand(commandText, sqlConn, parameterValues)))
            {
                DataTable dataTable = new DataTable();
                try
                {
                    dataAdapter.Fill(dataTable);
                }
                catch (Exception ex)
                {
                    ErrorLogging.LogToFile(ex, commandText);
                    if (throwErrors)
                    {
                        throw;
                    }
                }
                return dataTable;
            }
        }

        /// <summary>
        /// Runs a stored query (tsysdbobjects.query, looked up by dbobjname) with the given
        /// parameters.
        /// </summary>
        public static DataTable ExecuteObject(string dbObjName, bool throwErrors, params IDbDataParameter[] parameterValues)
        {
            object query = ExecuteScalar("SELECT query FROM tsysdbobjects WHERE dbobjname = @dbobjname", NewDBParameter("@dbobjname", dbObjName));
            if (query == null || query == DBNull.Value)
            {
                var missing = new InvalidOperationException("Database object not found: " + dbObjName);
                ErrorLogging.LogToFile(missing, dbObjName);
                if (throwErrors)
                {
                    throw missing;
                }
                return new DataTable();
            }
            return ExecuteDataset((string)query, throwErrors, parameterValues);
        }

        public static DataTable ExecuteObject(string dbObjName, params IDbDataParameter[] parameterValues)
        {
            return ExecuteObject(dbObjName, false, parameterValues);
        }

        public static object ExecuteScalar(string commandText, params IDbDataParameter[] parameterValues)
        {
            try
            {
                return ExecuteScalarNoErrorHandling(commandText, parameterValues);
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex, commandText);
                return null;
            }
        }

        public static object ExecuteScalarNoErrorHandling(string commandText, params IDbDataParameter[] parameterValues)
        {
            using (SqlConnection sqlConn = DataHandler.GetConnection())
            using (SqlCommand command = NewCommand(commandText, sqlConn, parameterValues))
            {
                sqlConn.Open();
                return command.ExecuteScalar();
            }
        }

        public static int ExecuteNonQuery(string commandText, params IDbDataParameter[] parameterValues)
        {
            using (SqlConnection sqlConn = DataHandler.GetConnection())
            using (SqlCommand command = NewCommand(commandText, sqlConn, parameterValues))
            {
                try
                {
                    sqlConn.Open();
                    return command.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    ErrorLogging.LogToFile(ex, commandText);
                    return -1;
                }
            }
        }

        /// <summary>
        /// The rows of a query or stored query (isObject), kept in the application cache under
        /// cacheKey for the given number of seconds.
        /// </summary>
        public static DataTable GetDataFromCache(bool isObject, int seconds, string cacheKey, string query, params IDbDataParameter[] parameterValues)
        {
            string key = "DB_" + cacheKey;
            DataTable cached = HttpRuntime.Cache[key] as DataTable;
            if (cached != null)
            {
                return cached;
            }
            DataTable data = isObject ? ExecuteObject(query, false, parameterValues) : ExecuteDataset(query, parameterValues);
            HttpRuntime.Cache.Insert(key, data, null, DateTime.UtcNow.AddSeconds(seconds), Cache.NoSlidingExpiration);
            return data;
        }

        /// <summary>
        /// The database server's current time (UTC).
        /// </summary>
        public static DateTime GetDBDate()
        {
            return (DateTime)ExecuteScalarNoErrorHandling("select getutcdate()");
        }

        public static DataTable GetData(string commandText)
        {
            return ExecuteDataset(commandText);
        }

        /// <summary>
        /// The database server of the connection string, e.g. "SQLHOST\INSTANCE".
        /// </summary>
        public static string GetDataSource()
        {
            return new SqlConnectionStringBuilder(DataHandler.ConnectionString).DataSource;
        }

        private static SqlCommand NewCommand(string commandText, SqlConnection sqlConn, IDbDataParameter[] parameterValues)
        {
            SqlCommand command = new SqlCommand(commandText, sqlConn);
            command.CommandTimeout = CommandTimeout;
            if (parameterValues != null)
            {
                foreach (IDbDataParameter parameterValue in parameterValues)
                {
                    if (parameterValue != null)
                    {
                        command.Parameters.Add(new SqlParameter(parameterValue.ParameterName, parameterValue.Value ?? DBNull.Value));
                    }
                }
            }
            return command;
        }
    }
}
