using System;

namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by SystemConfigMap.
    /// </summary>
    public class SystemConfig : ISystemConfig
    {
        public string Config { get; set; }

        public string Licensekey { get; set; }

        public string Datefrom { get; set; }

        public string Dateto { get; set; }

        public string Wolcommand { get; set; }

        public bool? Wolremovepoint { get; set; }

        public string Actionpath { get; set; }

        public string Trialdateto { get; set; }

        public int? Schemaversion { get; set; }

        public bool? Trialmode { get; set; }

        public bool Firstrun { get; set; }

        public int Reportrefresh { get; set; }

        public bool AssetDashboard { get; set; }

        public bool UpdateCheck { get; set; }

        public DateTime LastUpdateCheck { get; set; }

        public string Qrcodehostname { get; set; }

        public bool MassEditInfo { get; set; }

        public bool RenameWorkgroupCredential { get; set; }

        public int Wolport { get; set; }

        public string DefaultPackageShare { get; set; }

        public string LatestLspushVersion { get; set; }

        public string DefaultShareUsername { get; set; }

        public string DefaultSharePassword { get; set; }

        public string AssetState { get; set; }

        public int? DeploymentRunMode { get; set; }

        public bool DoNotShrinkLogFiles { get; set; }

        public bool? ForceHttps { get; set; }

        public bool? Showbanner { get; set; }

        public string Banner { get; set; }

        public bool? Adminlogin { get; set; }

        public int? Agentstrialmode { get; set; }

        public string Agentstrialdateto { get; set; }

        public string WebsiteAccess { get; set; }

        public bool Showrolechanges { get; set; }

        public int? DefaultShareKeyHash { get; set; }

        public int DefaultLanguage { get; set; }

        public int? LanguageUpdate { get; set; }

        public string ServerCurrentlyUpdating { get; set; }

        public bool? RebuildTicketIndex { get; set; }

        public bool? RebuildKbIndex { get; set; }

        public bool UseFileEncryption { get; set; }

        public string LatestLsAgentClientVersion { get; set; }

        public PrineMex.Domain.Enums.NegotiatedTerms? NegotiatedTerms { get; set; }
    }
}
