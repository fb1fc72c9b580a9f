using System.Collections.Generic;

namespace PrineMex.Utilities.Data
{
    /// <summary>
    /// One row of a table as column name/value pairs, the unit the cloud sync sends.
    /// </summary>
    public class RowData
    {
        public RowData(string tableName, Dictionary<string, dynamic> values)
        {
            this.TableName = tableName;
            this.Values = values ?? new Dictionary<string, dynamic>();
        }

        public string TableName { get; }

        public Dictionary<string, dynamic> Values { get; }
    }
}
