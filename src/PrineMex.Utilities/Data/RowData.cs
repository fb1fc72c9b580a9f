using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Newtonsoft.Json;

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

        /// <summary>
        /// The row as it is sent: its table name mapped to its column values.
        /// </summary>
        public Dictionary<string, object> ToDictionary()
        {
            return new Dictionary<string, object> { { this.TableName ?? string.Empty, this.Values } };
        }

        /// <summary>
        /// Reads every row of the reader into a RowData of the table. Black-listed columns are
        /// left out, and so are NULL values when skipNullValues is set; binary values become
        /// base64 text.
        /// </summary>
        public static IEnumerable<RowData> ConvertDataReaderToListOfRowData(Connection connection, IDataReader reader, string tableName,
            ICollection<string> blackListedColumns, bool skipNullValues)
        {
            if (reader == null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            while (reader.Read())
            {
                var values = new Dictionary<string, dynamic>();
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    string column = reader.GetName(i);
                    if (blackListedColumns != null && blackListedColumns.Contains(column))
                    {
                        continue;
                    }

                    object value = reader.IsDBNull(i) ? null : reader.GetValue(i);
                    if (value == null && skipNullValues)
                    {
                        continue;
                    }

                    values[column] = value is byte[] bytes ? Convert.ToBase64String(bytes) : value;
                }

                yield return new RowData(tableName, values);
            }
        }

        /// <summary>
        /// Cuts the rows into lists whose JSON array, with metaDataSizeInBytes set aside for the
        /// packet's metadata, stays within packetSizeInBytes. A row too large on its own gets a
        /// list of its own. The rows are read lazily.
        /// </summary>
        public static IEnumerable<List<RowData>> SplitRowDataListIntoSizedRowDataList(IEnumerable<RowData> rows, int packetSizeInBytes, int metaDataSizeInBytes)
        {
            int limit = packetSizeInBytes - metaDataSizeInBytes;
            var current = new List<RowData>();
            int currentSize = 2; // [ and ]
            foreach (RowData row in rows)
            {
                int rowSize = Encoding.UTF8.GetByteCount(JsonConvert.SerializeObject(row.ToDictionary()));
                int added = rowSize + (current.Count > 0 ? 1 : 0);
                if (current.Count > 0 && currentSize + added > limit)
                {
                    yield return current;
                    current = new List<RowData>();
                    currentSize = 2;
                    added = rowSize;
                }

                current.Add(row);
                currentSize += added;
            }

            if (current.Count > 0)
            {
                yield return current;
            }
        }
    }
}
