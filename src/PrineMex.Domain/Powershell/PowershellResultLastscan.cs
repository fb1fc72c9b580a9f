using System;

namespace PrineMex.Domain.Powershell
{
    /// <summary>
    /// Entity mapped by PowershellResultLastscanMap.
    /// </summary>
    public class PowershellResultLastscan
    {
        public int LastscanId { get; set; }

        public int PowershellDefinitionId { get; set; }

        public int AssetId { get; set; }

        public double Scantime { get; set; }

        public DateTime Lasttime { get; set; }
    }
}
