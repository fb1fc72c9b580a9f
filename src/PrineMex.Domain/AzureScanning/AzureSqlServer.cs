using System.Collections.Generic;
using PrineMex.Domain;

namespace PrineMex.Domain.AzureScanning
{
    /// <summary>
    /// Entity mapped by SqlServerMap.
    /// </summary>
    public class AzureSqlServer
    {
        public int Id { get; set; }

        public int ResourceGroupId { get; set; }

        public int AssetId { get; set; }

        public string AzureId { get; set; }

        public string Name { get; set; }

        public string Region { get; set; }

        public string TagsInternal { get; set; }

        public string State { get; set; }

        public string Fqdn { get; set; }

        public string Version { get; set; }

        public string AdministratorLogin { get; set; }

        public string Tags { get; set; }

        public string ProvisioningState { get; set; }

        public virtual Asset Asset { get; set; }

        public virtual ICollection<SqlDatabase> SqlDatabases { get; set; } = new List<SqlDatabase>();
    }
}
