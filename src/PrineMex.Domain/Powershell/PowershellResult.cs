using PrineMex.Domain;

namespace PrineMex.Domain.Powershell
{
    /// <summary>
    /// Entity mapped by PowershellResultMap.
    /// </summary>
    public class PowershellResult
    {
        public int PowershellResultId { get; set; }

        public int PowershellColumnDefinitionId { get; set; }

        public int AssetId { get; set; }

        public int RowIndex { get; set; }

        public string Value { get; set; }

        public virtual Asset Asset { get; set; }

        public virtual PowershellColumnDefinition PowershellColumnDefinition { get; set; }

        /// <summary>
        /// The definition whose column the result fills (through the loaded column definition).
        /// </summary>
        public int PowershellDefinitionId => PowershellColumnDefinition?.PowershellDefinitionId ?? 0;
    }
}
