using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using PrineMex.Domain.Api.Lec;
using PrineMex.Domain.Lec;
using PrineMex.IDL.Lec;
using PrineMex.LECServiceAgent.DL;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Interfaces.IDL;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Logging;

namespace PrineMex.LECServiceAgent.BL
{
	public partial class DatabaseSqlServerManager
	{
		/// <summary>
		/// The journal the change tracking triggers write to, and the name of its copy in the
		/// database made for the initial push.
		/// </summary>
		private const string AssetJournalTable = "tblAssetJournal";

		private const string AssetJournalTrackerCopyTable = "AssetJournalTracker_4A7770600BD2DB2833ED7CBF5B464D80";

		/// <summary>
		/// Matches the names the trigger creator gives: [table]_iTrg, _uTrg and _dTrg.
		/// </summary>
		private const string ChangeTrackingTriggerFilter =
			"t.name LIKE N'%[_]iTrg' OR t.name LIKE N'%[_]uTrg' OR t.name LIKE N'%[_]dTrg'";

		private readonly IDatabaseSqlRepository _databaseSqlRepository;
		private readonly IDB _db;

		public DatabaseSqlServerManager(IDatabaseSqlRepository databaseSqlRepository, IDateTimeService dateTimeService,
			IAssetJournalTrackerBlackList assetJournalTrackerBlackList, IDB db)
			: base(databaseSqlRepository, dateTimeService, assetJournalTrackerBlackList)
		{
			_databaseSqlRepository = databaseSqlRepository;
			_db = db ?? throw new ArgumentNullException(nameof(db));
		}

		/// <summary>
		/// Makes sure the journal key exists, then (re)creates the insert, update and delete
		/// triggers of every tracked table.
		/// </summary>
		public void CreateChangeTrackingTriggers(string connectionString)
		{
			using (IDbConnection connection = _db.NewDbConnection(connectionString))
			{
				_db.OpenConn(connection);
				CreateJournalKey(connection);
				DropChangeTrackingTriggers(connection);

				foreach (TableSchema table in _databaseRepository.GetTableSchema(connection).Where(t => !AssetJournalTrackerBlackList.IsTableBlackListed(t.TableName)))
				{
					try
					{
						ITriggerCreator creator = TriggerCreationFactory.Create(table, LecSettings.LecSendAsMergedAsset);
						bool canUseTriggerTables = creator.CanUseTriggerTables(table);
						string pkSelect = creator.GetSqlForEntityIdField(table);
						foreach (string trigger in new[]
						{
							creator.GetInsertTrigger(table, canUseTriggerTables, pkSelect, string.Empty),
							creator.GetUpdateTrigger(table, canUseTriggerTables, pkSelect, string.Empty),
							creator.GetDeleteTrigger(table, canUseTriggerTables, pkSelect, string.Empty)
						}.Where(t => t != null))
						{
							_db.ExecuteNonQuery(connection, trigger);
						}
					}
					catch (Exception ex)
					{
						Logging.LogSection(LogSection.Lec, LogLevel.Error, new CreateTriggerException(table.TableName, ex), "Creating the change tracking triggers failed.");
					}
				}
			}
		}

		public void DropChangeTrackingTriggers(IDbConnection connection)
		{
			_db.ExecuteNonQuery(connection,
				"DECLARE @sql nvarchar(max) = N''; " +
				"SELECT @sql = @sql + N'DROP TRIGGER ' + QUOTENAME(SCHEMA_NAME(o.schema_id)) + N'.' + QUOTENAME(t.name) + N'; ' " +
				"FROM sys.triggers t JOIN sys.objects o ON o.object_id = t.object_id WHERE " + ChangeTrackingTriggerFilter + "; " +
				"EXEC(@sql);");
		}

		public void EnableChangeTrackingTriggers(IDbConnection connection, bool enable)
		{
			_db.ExecuteNonQuery(connection,
				"DECLARE @sql nvarchar(max) = N''; " +
				"SELECT @sql = @sql + CASE WHEN @enable = 1 THEN N'ENABLE' ELSE N'DISABLE' END + N' TRIGGER ' + QUOTENAME(SCHEMA_NAME(o.schema_id)) + N'.' + QUOTENAME(t.name) " +
				"+ N' ON ' + QUOTENAME(SCHEMA_NAME(p.schema_id)) + N'.' + QUOTENAME(p.name) + N'; ' " +
				"FROM sys.triggers t JOIN sys.objects o ON o.object_id = t.object_id JOIN sys.objects p ON p.object_id = t.parent_id WHERE " + ChangeTrackingTriggerFilter + "; " +
				"EXEC(@sql);",
				_db.NewDBParameter("@enable", enable));
		}

		public void ClearAssetJournal(IDbConnection connection)
		{
			_db.ExecuteNonQuery(connection, "DELETE FROM " + AssetJournalTable);
		}

		public int GetDbRowCount(IDbConnection connection)
		{
			return Utils.FixDbNullInt(_db.ExecuteScalar(connection, "SELECT COUNT(1) FROM " + AssetJournalTable));
		}

		/// <summary>
		/// Removes the oldest numberOfRows journal rows: the ones the initial push has sent.
		/// </summary>
		public void RemoveOldAssetJournalRows(string connectionString, int numberOfRows)
		{
			if (numberOfRows <= 0)
			{
				return;
			}

			using (IDbConnection connection = _db.NewDbConnection(connectionString))
			{
				_db.OpenConn(connection);
				_db.ExecuteNonQuery(connection,
					"WITH OldRows AS (SELECT TOP (@count) * FROM " + AssetJournalTable + " ORDER BY CreatedOn) DELETE FROM OldRows",
					_db.NewDBParameter("@count", numberOfRows));
			}
		}

		/// <summary>
		/// Makes a database beside the current one holding a snapshot of the journal (under the
		/// copy's table name) and returns its name; null when that failed.
		/// </summary>
		public string MakeBackup(string connectionString, bool withAssetJournalTracker)
		{
			var builder = new SqlConnectionStringBuilder(connectionString);
			string backupName = builder.InitialCatalog + "_LecBackup_" + DateTimeService.GetServiceDateTime().ToString("yyyyMMddHHmmss");
			try
			{
				using (IDbConnection connection = _db.NewDbConnection(connectionString))
				{
					_db.OpenConn(connection);
					_db.ExecuteNonQuery(connection,
						"DECLARE @sql nvarchar(max) = N'CREATE DATABASE ' + QUOTENAME(@name); EXEC(@sql);",
						_db.NewDBParameter("@name", backupName));
					if (withAssetJournalTracker)
					{
						_db.ExecuteNonQuery(connection,
							"DECLARE @sql nvarchar(max) = N'SELECT * INTO ' + QUOTENAME(@name) + N'.dbo." + AssetJournalTrackerCopyTable + " FROM dbo." + AssetJournalTable + "'; EXEC(@sql);",
							_db.NewDBParameter("@name", backupName));
					}
				}

				return backupName;
			}
			catch (Exception ex)
			{
				Logging.LogSection(LogSection.Lec, LogLevel.Error, ex, "Making the database copy for the initial push failed.");
				return null;
			}
		}

		/// <summary>
		/// The rows of the query, read lazily, in lists that fit one Kinesis packet.
		/// </summary>
		public IEnumerable<List<RowData>> BackupAsSizedList(IDbConnection connection, string query)
		{
			using (IDbCommand command = connection.CreateCommand())
			{
				command.CommandText = query;
				using (IDataReader reader = command.ExecuteReader())
				{
					IEnumerable<RowData> rows = RowData.ConvertDataReaderToListOfRowData(new Connection(_db), reader, AssetJournalTable, null, true);
					foreach (List<RowData> sizedList in RowData.SplitRowDataListIntoSizedRowDataList(rows, LecSettings.LecPacketSizeInBytes, LecSettings.LecKinesisMetaDataSize))
					{
						yield return sizedList;
					}
				}
			}
		}

		public void DropDatabase(string connectionString, string databaseName)
		{
			var builder = new SqlConnectionStringBuilder(connectionString) { InitialCatalog = "master" };
			using (IDbConnection connection = _db.NewDbConnection(builder.ConnectionString))
			{
				_db.OpenConn(connection);
				_db.ExecuteNonQuery(connection,
					"IF DB_ID(@name) IS NOT NULL BEGIN DECLARE @sql nvarchar(max) = N'DROP DATABASE ' + QUOTENAME(@name); EXEC(@sql); END",
					_db.NewDBParameter("@name", databaseName));
			}
		}

		/// <summary>
		/// True when the database has a size limit (SQL Server Express) and has used 95% of it,
		/// 9.5 GB of 10 GB.
		/// </summary>
		public bool TableLimitReached(string tables)
		{
			if (_databaseSqlRepository.IsDatabaseUnlimited())
			{
				return false;
			}

			DbSizeInfo sizeInfo = _databaseSqlRepository.GetDbSizeInfo();
			bool reached = sizeInfo != null && sizeInfo.MaxSizeInMb > 0 && sizeInfo.CurrentSizeInMb >= sizeInfo.MaxSizeInMb * 0.95m;
			if (reached)
			{
				Logging.LogSection(LogSection.Lec, LogLevel.Warning, $"The database is at {sizeInfo.CurrentSizeInMb} MB of {sizeInfo.MaxSizeInMb} MB ({tables}).");
			}

			return reached;
		}

		/// <summary>
		/// The view definitions of the reports last changed by the given users.
		/// </summary>
		public IList<LecObject> GetViewDefinitionForUserDefinedReports(List<string> versions)
		{
			var result = new List<LecObject>();
			if (versions == null || versions.Count == 0)
			{
				return result;
			}

			var names = versions.Select((v, i) => "@p" + i).ToList();
			var parameters = versions.Select((v, i) => (IDbDataParameter)_db.NewDBParameter("@p" + i, v)).ToArray();
			using (IDbConnection connection = _db.NewDbConnection())
			{
				_db.OpenConn(connection);
				DataTable table = _db.ExecuteDataset(connection,
					"SELECT r.ReportQuery, m.definition, r.ChangedBy FROM System_Report r " +
					"JOIN sys.views v ON v.name = r.ReportQuery JOIN sys.sql_modules m ON m.object_id = v.object_id " +
					"WHERE r.ChangedBy IN (" + string.Join(", ", names) + ")",
					parameters);
				foreach (DataRow row in table.Rows)
				{
					result.Add(new UserDefinedReportMessage
					{
						ViewName = Utils.FixDbNull<string>(row[0]),
						Definition = Utils.FixDbNull<string>(row[1]),
						ChangedBy = Utils.FixDbNull<string>(row[2])
					});
				}
			}

			return result;
		}

		/// <summary>
		/// The triggers encrypt the journal with a symmetric key protected by a certificate; both
		/// are made on first use, with a database master key under a generated password.
		/// </summary>
		private void CreateJournalKey(IDbConnection connection)
		{
			_db.ExecuteNonQuery(connection,
				"IF NOT EXISTS (SELECT 1 FROM sys.symmetric_keys WHERE name = '##MS_DatabaseMasterKey##') " +
				"BEGIN DECLARE @sql nvarchar(max) = N'CREATE MASTER KEY ENCRYPTION BY PASSWORD = ' + QUOTENAME(@password, ''''); EXEC(@sql); END; " +
				"IF NOT EXISTS (SELECT 1 FROM sys.certificates WHERE name = '" + DbCertificateStore.CertificateName + "') " +
				"CREATE CERTIFICATE " + DbCertificateStore.CertificateName + " WITH SUBJECT = 'Asset journal'; " +
				"IF NOT EXISTS (SELECT 1 FROM sys.symmetric_keys WHERE name = '" + DbCertificateStore.SymetricKeyName + "') " +
				"CREATE SYMMETRIC KEY " + DbCertificateStore.SymetricKeyName + " WITH ALGORITHM = AES_256 ENCRYPTION BY CERTIFICATE " + DbCertificateStore.CertificateName + ";",
				_db.NewDBParameter("@password", Guid.NewGuid().ToString("N") + "Aa1!"));
		}
	}
}
