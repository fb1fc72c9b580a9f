using System.Collections.Generic;

namespace LS.Models.Powershell
{
    /// <summary>
    /// A PowerShell scan definition with its category and, for one asset, the values it
    /// returned. IsMaster marks a definition scanned as part of the asset's basic data.
    /// </summary>
    public class PowershellDefinition
    {
        public PowershellDefinition()
        {
            PowershellResults = new List<PowershellResult>();
        }

        public int PowershellDefinitionId { get; set; }
        public string Name { get; set; }
        public int CategoryId { get; set; }
        public string CategoryName { get; set; }
        public string CategoryIcon { get; set; }
        public bool IsMaster { get; set; }
        public List<PowershellResult> PowershellResults { get; set; }

        /// <summary>
        /// The definition's image under images/: its category's icon.
        /// </summary>
        public string GetIcon
        {
            get { return string.IsNullOrEmpty(CategoryIcon) ? "powershell.png" : CategoryIcon; }
        }
    }
}
