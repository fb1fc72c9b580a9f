/*
 * Streams rows from a list of table schemas and groups them into size-limited batches.
 * TableSchemesAsRowData picks one table treatment strategy from the merged-asset setting, then
 * asks TableReaderFactory for a reader for each table and yields that reader's rows in table
 * order. TableSchemesAsRowDataList can keep only the first N tables, and it splits the resulting
 * row stream into lists bounded by the packet size and the metadata size. Both methods are
 * iterators, so nothing is read until the caller enumerates them, and the database connection must
 * stay open for the whole enumeration.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.IBL;
using PrineMex.IDL.Lec;
using PrineMex.LECServiceAgent.DL;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.IBL.Licenses;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
using PrineMex.LECServiceAgent.Interfaces.IDL;
using PrineMex.LECServiceAgent.UI.Properties;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Logging;
using Newtonsoft.Json;
using PrineMex.Domain.Lec;

namespace PrineMex.LECServiceAgent.BL
{
	public abstract partial class BaseDatabaseManager 
	{
		#region Public Methods
			
		public IEnumerable<RowData> TableSchemesAsRowData(
			Connection connection,
			IDbConnection dbConnection,
			List<TableSchema> tables,
			bool logPerformance)
		{
			ITableTreatmentStrategy tableTreatmentStrategy;

			// One strategy instance is built per call and shared by every table in the list.
			if (LecSettings.LecSendAsMergedAsset)
			{
				tableTreatmentStrategy = new ExceptionalTableTreatment(DateTimeService, AssetJournalTrackerBlackList);
			}
			else
			{
				tableTreatmentStrategy = new SingleTableTreatment(DateTimeService, AssetJournalTrackerBlackList);
			}

			foreach (TableSchema t in tables)
			{
				foreach (RowData rowdata in TableReaderFactory.Create(t, tableTreatmentStrategy).Read(
									connection, dbConnection, t))
				{
					yield return rowdata;
				}
			}
		}

		public IEnumerable<List<RowData>> TableSchemesAsRowDataList(
			Connection connection,
			IDbConnection dbConnection,
			string numOfTablesAsString,
			List<TableSchema> tables,
			bool logPerformance)
		{
			IEnumerable<RowData> records;
			int numberOfTables;

			// For example, "5" reads the first five tables and a non-numeric string reads all of
			// them. "0" or a negative number reads none, because Take returns nothing.
			if (numOfTablesAsString.Equals(LsResources.LECNoLimit) || !int.TryParse(numOfTablesAsString, out numberOfTables))
			{
				records = TableSchemesAsRowData(connection, dbConnection, tables, logPerformance);
			}
			else
			{
				records = TableSchemesAsRowData(connection, dbConnection, tables.Take(numberOfTables).ToList(), logPerformance);
			}

			foreach (var listOfRowData in RowData.SplitRowDataListIntoSizedRowDataList(records,
				LecSettings.LecPacketSizeInBytes, LecSettings.LecKinesisMetaDataSize))
			{
				yield return listOfRowData;
			}
		} 

		#endregion
      
	}
}
