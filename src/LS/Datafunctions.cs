using System;
using System.Data;
using System.Data.SqlClient;

namespace LS
{
    /// <summary>
    /// The older pages' data access: one connection for the request, opened with connopen,
    /// used by GetSqlDS and closed with connclose.
    /// </summary>
    public static class Datafunctions
    {
        [ThreadStatic]
        private static SqlConnection _connection;

        public static void connopen()
        {
            if (_connection == null)
            {
                _connection = DataHandler.GetConnection();
                _connection.Open();
            }
        }

        public static void connclose()
        {
            if (_connection != null)
            {
                _connection.Dispose();
                _connection = null;
            }
        }

        /// <summary>
        /// The rows of a query as a data set; on the open connection, else on a new one.
        /// </summary>
        public static DataSet GetSqlDS(string query)
        {
            var dataSet = new DataSet();
            bool own = _connection == null;
            SqlConnection connection = _connection ?? DataHandler.GetConnection();
            try
            {
                using (var adapter = new SqlDataAdapter(new SqlCommand(query, connection) { CommandTimeout = DataHandler.GetBigCommandTimeout() }))
                {
                    adapter.Fill(dataSet);
                }
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex, query);
            }
            finally
            {
                if (own)
                {
                    connection.Dispose();
                }
            }
            return dataSet;
        }
    }
}
