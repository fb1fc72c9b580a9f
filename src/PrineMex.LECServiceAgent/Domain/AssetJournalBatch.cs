/*
 * Holds one batch of journal data for a client and install, carried either as parsed LecObject
 * records or as a raw JSON string, together with the number of records the batch should contain.
 * Each constructor fills only one of Records and Json; the other stays null.
 */
using PrineMex.LECServiceAgent.Domain;
using PrineMex.Domain.Lec;
using System;
using System.Collections.Generic;

namespace PrineMex.LECServiceAgent.Domain
{
    public class AssetJournalBatch
    {
        public AssetJournalBatch(Guid? clientKey, Guid? installKey, IList<LecObject> records, int numberOfExpectedRecords)
        {

            ClientKey = clientKey;
            InstallKey = installKey;
            Records = records;
            NumberOfExpectedRecords = numberOfExpectedRecords;

        }

        public AssetJournalBatch(Guid? clientKey, Guid? installKey, string json, int numberOfExpectedRecords)
        {

            ClientKey = clientKey;
            InstallKey = installKey;
            Json = json;
            NumberOfExpectedRecords = numberOfExpectedRecords;

        }

        public Guid? ClientKey { get; set; }
        public Guid? InstallKey { get; set; }
        public IList<LecObject> Records { get; set; }
        public string Json { get; set; }
        public int NumberOfExpectedRecords { get; set; }
    }
}
