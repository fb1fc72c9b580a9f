using System.Data;
using System.Data.SqlClient;

namespace LS.Helpers
{
    /// <summary>
    /// Runs queries on the console's database for pages that work with data sets.
    /// </summary>
    public class DataHelper
    {
        /// <summary>
        /// The rows of a query, as the first table of a data set.
        /// </summary>
        public DataSet GetDataSet(string commandText, params IDbDataParameter[] parameters)
        {
            var dataSet = new DataSet();
            dataSet.Tables.Add(DB.ExecuteDataset(commandText, parameters));
            return dataSet;
        }

        /// <summary>
        /// The name of the parameter last added, as it is written into the query text.
        /// </summary>
        public string OutputString { get; private set; }

        /// <summary>
        /// Notes a parameter that the query text will name (OutputString).
        /// </summary>
        public void AddParameter(string parameterName)
        {
            OutputString = parameterName.StartsWith("@") ? parameterName : "@" + parameterName;
        }
    }
}
