using System;

namespace PrineMex.Domain.AzureScanning
{
    /// <summary>
    /// Entity mapped by SqlDatabaseMap.
    /// </summary>
    public class SqlDatabase
    {
        public int Id { get; set; }

        public int SqlServerId { get; set; }

        public string AzureId { get; set; }

        public string Name { get; set; }

        public string Region { get; set; }

        public string TagsInternal { get; set; }

        public string Status { get; set; }

        public string Collation { get; set; }

        public string ElasticPoolName { get; set; }

        public string Edition { get; set; }

        public DateTime? CreationDate { get; set; }

        public long MaxSizeBytes { get; set; }

        public long DatabaseSizeBytes { get; set; }

        public bool IsDataWarehouse { get; set; }

        public DateTime? EarliestRestoreDate { get; set; }

        public DateTime? LastRestoreDate { get; set; }

        public string Tags { get; set; }

        public string ProvisioningState { get; set; }
    }
}
