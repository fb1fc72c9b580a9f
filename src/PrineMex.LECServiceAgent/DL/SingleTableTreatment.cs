using System;
using PrineMex.Domain.Lec;
using PrineMex.IDL.Lec;
using PrineMex.LECServiceAgent.Interfaces.IDL;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.DL
{
    /// <summary>
    /// Reads every table the same way, table by table, without the merged-asset exceptions.
    /// </summary>
    public class SingleTableTreatment : ITableTreatmentStrategy
    {
        private readonly IDateTimeService _dateTimeService;
        private readonly IAssetJournalTrackerBlackList _assetJournalTrackerBlackList;

        public SingleTableTreatment(IDateTimeService dateTimeService, IAssetJournalTrackerBlackList assetJournalTrackerBlackList)
        {
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            _assetJournalTrackerBlackList = assetJournalTrackerBlackList ?? throw new ArgumentNullException(nameof(assetJournalTrackerBlackList));
        }

        public ITableSchemaToListOfRowData GetTableReader(TableSchema table)
        {
            return new StandardTableReader(_dateTimeService, _assetJournalTrackerBlackList);
        }
    }
}
