using System;
using PrineMex.Domain.Lec;
using PrineMex.IDL.Lec;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.BL
{
	public abstract partial class BaseDatabaseManager
	{
		/// <summary>
		/// The schema reader, the clock and the black list the table export works with.
		/// </summary>
		protected BaseDatabaseManager(IDatabaseRepository databaseRepository, IDateTimeService dateTimeService, IAssetJournalTrackerBlackList assetJournalTrackerBlackList)
		{
			_databaseRepository = databaseRepository ?? throw new ArgumentNullException(nameof(databaseRepository));
			DateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
			AssetJournalTrackerBlackList = assetJournalTrackerBlackList ?? throw new ArgumentNullException(nameof(assetJournalTrackerBlackList));
		}

		protected IDateTimeService DateTimeService { get; }

		protected IAssetJournalTrackerBlackList AssetJournalTrackerBlackList { get; }

		/// <summary>
		/// A table belongs to the export when the black list tracks it, or keeps it out of change
		/// tracking but still wants it in the initial push.
		/// </summary>
		protected bool IsEnterpriseTable(TableSchema table)
		{
			return !AssetJournalTrackerBlackList.IsTableBlackListed(table.Name)
				|| AssetJournalTrackerBlackList.IsTableBlackListedButIncludedInInitialPush(table.Name);
		}

		protected readonly IDatabaseRepository _databaseRepository;
	}
}
