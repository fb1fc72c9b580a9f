using System;

namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by SnmpInfoMap.
    /// </summary>
    public class SnmpInfo
    {
        public int SnmpInfoID { get; set; }

        public int AssetID { get; set; }

        public int? IfIndex { get; set; }

        public string IfDescription { get; set; }

        public decimal? IfType { get; set; }

        public decimal? IfMtu { get; set; }

        public decimal? IfSpeed { get; set; }

        public string IfIpAddress { get; set; }

        public string IfMask { get; set; }

        public string IfMacaddress { get; set; }

        public int? IfAdminstatus { get; set; }

        public int? IfOperstatus { get; set; }

        public DateTime Lastchanged { get; set; }

        public bool Uplink { get; set; }

        public string Portname { get; set; }

        public string Vlan { get; set; }

        public string IfName { get; set; }

        public string IfAlias { get; set; }

        public string DefaultGateway { get; set; }
    }
}
