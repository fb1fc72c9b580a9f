/*
 * Builds the list of a database's tables with their foreign-key links and returns it sorted by
 * TableInfoComparer. CreateDataSet loads table names and name pairs from two queries chosen by
 * IsSqlServer and links them with a DataRelation. CreateTableList then makes one TableInfo per
 * name, fills its ReferencedBy list and RefType flags from the related rows, and sorts the result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using PrineMex.Domain.Lec;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL.Lec;
using PrineMex.Utilities.Data;

namespace PrineMex.DL.Lec
{
    public class TableInfoReader : ITableInfoReader
    {
        private readonly IDB _dB;
        /// <summary>
        /// The db argument isn't checked, so a null one fails only when CreateDataSet runs.
        /// </summary>
        public TableInfoReader(IDB db)
        {
            _dB = db;
        }

        public List<TableInfo> CreateTableList(IDbConnection conn)
        {
            // Lookups ignore case, so relation names match a table regardless of case.
            var dependentCopyTables = new SortedList<String, TableInfo>(StringComparer.InvariantCultureIgnoreCase);
            using (var dataSet = CreateDataSet(conn))
            {
                foreach (var row in dataSet.Tables[Constants.Constants.Lec.TableName].Rows)
                {
                    TableInfo tableInfo = new TableInfo(((DataRow)row)[Constants.Constants.Lec.Name].ToString());
                    dependentCopyTables.Add(tableInfo.Name, tableInfo);
                }

                foreach (DataRow parentRow in dataSet.Tables[Constants.Constants.Lec.TableName].Rows)
                {
                    var current = dependentCopyTables[parentRow[Constants.Constants.Lec.Name].ToString()];

                    //Outgoing depencies => "Reference"
                    foreach (DataRow referenceRow in parentRow.GetChildRows(Constants.Constants.Lec.Relation))
                    {
                        // Child rows are the relation rows whose ReferenceTable equals this
                        // table's name, and each one's Name goes into this table's ReferencedBy
                        // list.
                        var referenceTableName = referenceRow[Constants.Constants.Lec.Name].ToString();
                        // Self-references and repeated names are skipped, so two keys between the
                        // same pair of tables give one entry.
                        if (!referenceTableName.Equals(current.Name) && !current.ReferencedBy.Contains(referenceTableName))
                        {
                            // The indexer below throws KeyNotFoundException if the name isn't
                            // among the listed tables.
                            current.ReferencedBy.Add(referenceTableName);
                            current.AddRefType(RefType.References);

                            //Incoming depencies => "ReferencedBy"
                            dependentCopyTables[referenceTableName].AddRefType(RefType.ReferencedBy);
                        }
                    }
                    // Sorting ReferencedBy gives the reachability search a fixed visiting order.
                    current.ReferencedBy.Sort();
                }
            }
            List<TableInfo> tablesListOrderedByDependency = new List<TableInfo>(dependentCopyTables.Values);
            // The comparer gets the same sorted list so it can follow ReferencedBy names while
            // sorting.
            tablesListOrderedByDependency.Sort(new TableInfoComparer(dependentCopyTables));

            return tablesListOrderedByDependency;
        }

        private DataSet CreateDataSet(IDbConnection conn)
        {
            //Create a dataset that would be filled with all columns and foreignkey relationships
            DataSet dataSet = new DataSet();

            var tableAdapter = _dB.NewDbDataAdapter();
            // On SQL Server this lists user tables from sys.tables. Otherwise it takes the
            // distinct table names holding non-primary key constraints in information_schema.
            tableAdapter.SelectCommand = _dB.NewDbCommand(_dB.IsSqlServer ?
                @"
                SELECT o2.name AS [Name]
                FROM (SELECT [object_id], [name] FROM sys.tables WHERE is_ms_shipped = 0) AS o2 ORDER BY o2.name" :
                @"SELECT distinct a.t as [name] FROM (select table_name as t, constraint_name as cn from information_schema.key_column_usage tk left join information_schema.referential_constraints c on
                tk.constraint_name=c.constraint_name where not constraint_name='PRIMARY' order by t) a");
            // The connection must be a DbConnection, or this cast throws InvalidCastException.
            tableAdapter.SelectCommand.Connection = (DbConnection)conn;
            tableAdapter.Fill(dataSet, Constants.Constants.Lec.TableName);
            tableAdapter.Dispose();

            var relationAdapter = _dB.NewDbDataAdapter();
            // On SQL Server, Name is the referenced table and ReferenceTable is the table holding
            // the foreign key; the other branch also yields Name and ReferenceTable columns.
            relationAdapter.SelectCommand = _dB.NewDbCommand(_dB.IsSqlServer ?
                @"
                    SELECT [t].[name] AS [Name], 
                    [t1].[name] AS [ReferenceTable]
                    FROM [sys].[foreign_keys] AS [f] INNER JOIN
                    [sys].[tables] AS [t] ON [f].[referenced_object_id] = [t].[object_id] INNER JOIN
                    [sys].[tables] AS [t1] ON [f].[parent_object_id] = [t1].[object_id]" :
                @"select t as [name], at as ReferenceTable from (
                select table_name as t,constraint_name as cn from information_schema.key_column_usage tk left join information_schema.referential_constraints c on
                tk.constraint_name=c.constraint_name where not constraint_name='PRIMARY') a inner join 
                (select table_name as tt, referenced_table_name as at,constraint_name as cn from information_schema.table_constraints tc left join information_schema.referential_constraints r using
                (constraint_schema,constraint_name)
                left join information_schema.key_column_usage k using (constraint_schema,constraint_name,table_name) where tc.constraint_type='FOREIGN KEY' and not constraint_name='PRIMARY') b
                on a.t=b.tt and a.cn=b.cn and a.t<>b.at;");
            relationAdapter.SelectCommand.Connection = (DbConnection)conn;
            relationAdapter.Fill(dataSet, Constants.Constants.Lec.ForeignMasterName);
            relationAdapter.Dispose();

            // Passing true creates constraints: a unique one on the table names and a foreign key
            // on ReferenceTable. Adding the relation therefore throws if names repeat or a
            // ReferenceTable value matches no listed table.
            DataRelation relation = new DataRelation(Constants.Constants.Lec.Relation,
                dataSet.Tables[Constants.Constants.Lec.TableName].Columns[Constants.Constants.Lec.Name],
                dataSet.Tables[Constants.Constants.Lec.ForeignMasterName].Columns[Constants.Constants.Lec.ReferenceTable], true);

            dataSet.Relations.Add(relation);

            return dataSet;
        }
    }
}
