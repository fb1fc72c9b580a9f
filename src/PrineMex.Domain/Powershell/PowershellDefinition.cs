using System.Collections.Generic;
using PrineMex.Domain;

namespace PrineMex.Domain.Powershell
{
    /// <summary>
    /// Entity mapped by PowershellDefinitionMap.
    /// </summary>
    public class PowershellDefinition
    {
        public int PowershellDefinitionId { get; set; }

        public int AssetTypeId { get; set; }

        public int CategoryId { get; set; }

        public string Name { get; set; }

        public string Content { get; set; }

        public bool Enabled { get; set; }

        public bool SystemDefault { get; set; }

        /// <summary>
        /// What the definition's script gives (the PowershellDefinitionType column).
        /// </summary>
        public PowershellDefinitionType PowershellDefinitionType { get; set; }

        public virtual AssetType AssetType { get; set; }

        public virtual ICollection<PowershellColumnDefinition> PowershellColumnDefinitions { get; set; } = new List<PowershellColumnDefinition>();
    }
}
