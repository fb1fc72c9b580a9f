using System;
using System.Collections.Generic;
using System.Data;
using PrineMex.Domain.Lec;
using PrineMex.IDL.Lec;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;

namespace PrineMex.LECServiceAgent.DL
{
	public abstract partial class TableReader
	{
		/// <summary>
		/// The asset table: the other tables are read through their foreign key to it.
		/// </summary>
		protected readonly string mainTable = "tblAssets";

		protected readonly IDateTimeService _dateTimeService;

		/// <summary>
		/// Gives the columns that are left out of each row.
		/// </summary>
		protected readonly IAssetJournalTrackerBlackList _databaseRepository;

		protected TableReader(IDateTimeService dateTimeService, IAssetJournalTrackerBlackList assetJournalTrackerBlackList)
		{
			_dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
			_databaseRepository = assetJournalTrackerBlackList ?? throw new ArgumentNullException(nameof(assetJournalTrackerBlackList));
		}

		/// <summary>
		/// The statement that reads the table's rows; null skips the table.
		/// </summary>
		protected internal abstract string GetSqlStatement(TableSchema table);

		/// <summary>
		/// The table name the rows are sent under.
		/// </summary>
		protected internal abstract string GetTableName(TableSchema table);

		IEnumerable<RowData> ITableSchemaToListOfRowData.Read(IDbConnection connection, IDB db, TableSchema table)
		{
			return Read(new Connection(db), connection, table);
		}
	}
}
