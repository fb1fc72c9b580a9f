/*
 * Chooses the reader that turns a table schema into row data by looking the table name up in a
 * fixed map of special cases, falling back to a standard reader. Mapped tables get either a
 * dedicated reader, with separate ones for the -UNI variants, or a SkippedTableReader. Every
 * reader shares the same date-time service and blacklist.
 */
using System;
using System.Collections.Generic;
using PrineMex.IDL.Lec;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.DL
{
    public class ExceptionalTableTreatment : Interfaces.IDL.ITableTreatmentStrategy
    {
        private readonly IDateTimeService _dateTimeService;
        private readonly IAssetJournalTrackerBlackList _assetJournalTrackerBlackList;
        private readonly Dictionary<string, ITableSchemaToListOfRowData> _exceptionalTableTreatments;

        public ExceptionalTableTreatment(IDateTimeService dateTimeService, IAssetJournalTrackerBlackList assetJournalTrackerBlackList)
        {
            _assetJournalTrackerBlackList = assetJournalTrackerBlackList ?? throw new ArgumentNullException(nameof(assetJournalTrackerBlackList));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));

            // Readers in this map are built once and the same instance is returned on every call
            // for that table. Keys use the default comparer, so lookups are case-sensitive and a
            // name differing only in case gets the standard reader.
            _exceptionalTableTreatments = new Dictionary<string, ITableSchemaToListOfRowData>()
            {
                { "AssetImageL", new SkippedTableReader(_dateTimeService, _assetJournalTrackerBlackList) },
                { "QuickFixEngineeringE-UNI", new QuickFixEngineeringUniTableReader(_dateTimeService, _assetJournalTrackerBlackList)},
                { "QuickFixEngineeringE", new QuickFixEngineeringTableReader(_dateTimeService, _assetJournalTrackerBlackList)},
                { "ServiceE", new ServiceTableReader(_dateTimeService, _assetJournalTrackerBlackList)},
                { "ServiceE-UNI", new ServiceUniTableReader(_dateTimeService, _assetJournalTrackerBlackList)},
                { "SQLConfigL", new SkippedTableReader(_dateTimeService, _assetJournalTrackerBlackList)},
                { "SQLDatabaseL", new SkippedTableReader(_dateTimeService, _assetJournalTrackerBlackList)},
                { "SoftwareE", new SoftwareTableReader(_dateTimeService, _assetJournalTrackerBlackList)},
                { "SoftwareE-UNI", new SoftwareUniTableReader(_dateTimeService, _assetJournalTrackerBlackList)}
            };
        }

        public ITableSchemaToListOfRowData GetTableReader(PrineMex.Domain.Lec.TableSchema table)
        {
            // A null table name makes the dictionary lookup throw rather than fall back.
            if (_exceptionalTableTreatments.ContainsKey(table.TableName))
            {
                return _exceptionalTableTreatments[table.TableName];
            }
            // Any name not in the map gets a newly built standard reader on each call.
            return new StandardTableReader(_dateTimeService, _assetJournalTrackerBlackList);
        }
    }
}
