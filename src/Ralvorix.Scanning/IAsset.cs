using System;
using System.Collections;
using System.Collections.Generic;
using System.Management;
using System.Security;
using PrineMex.Domain.Enums;
using PrineMex.Domain.vCenter;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.IpScanning;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.MacAddresses;

namespace Ralvorix.Scanning
{
    /// <summary>
    /// Everything a scan gathers about one device, as the scanners, managers and writers read and
    /// fill it. It describes itself for log messages.
    /// </summary>
    public interface IAsset : IHasLoggingDescription
    {
        string AssetUnique { get; set; }

        string AssetID { get; set; }

        int AssetIdNumeric { get; }

        AssetTypes AssetType { get; set; }

        HostType? HostType { get; set; }

        ScannedBy ScannedBy { get; set; }

        string IpAddress { get; set; }

        string IpAddressV6 { get; set; }

        string OldIpAddress { get; set; }

        string Mac { get; }

        string AssetName { get; set; }

        bool IsAssetNameDerivedFromDns { get; set; }

        string Description { get; set; }

        string Model { get; set; }

        /// <summary>What the device told about itself over UPnP.</summary>
        IUpnp UpnpInfo { get; set; }

        string Manufacturer { get; set; }

        long Uptime { get; set; }

        ScanMethod ScanMethod { get; set; }

        string ScanMethodDescription { get; set; }

        bool NoSsh { get; set; }

        int SshPort { get; set; }

        int SipPort { get; set; }

        string ScanDestination { get; set; }

        Dictionary<string, WaitTimeField> TblWaitTime { get; set; }

        string Domain { get; set; }

        string UserName { get; set; }

        string UserDomain { get; set; }

        string NetbiosName { get; set; }

        string NetbiosDomain { get; set; }

        Dictionary<int, LastScannedField> SectionLastScannedTimes { get; set; }

        DateTime LoggedOn { get; set; }

        bool PartOfDomain { get; set; }

        string FQDN { get; set; }

        bool IsVistaOrLater { get; }

        string OSVersion { get; set; }

        ManagementScope OmsWMI { get; set; }

        ManagementScope OmsVirtualization { get; set; }

        ConnectionOptions Options { get; set; }

        IMacAddressCollection MacAddresses { get; set; }

        string SystemDrive { get; set; }

        string Login { get; set; }

        SecureString Password { get; set; }

        KeyRing Credentials { get; }

        ExtraDebugInfo DebugInfo { get; }

        IPortScanner PortScanner { get; set; }

        bool FTP { get; set; }

        string FtpHeader { get; set; }

        bool HTTP { get; set; }

        bool HTTPS { get; set; }

        ArrayList HardDisks { get; set; }

        List<HttpInfo> HttpData { get; set; }

        string HttpsServer { get; set; }

        string HttpServer { get; set; }

        string HttpTitle { get; set; }

        bool JetDirect { get; set; }

        string Location { get; set; }

        Printer MyPrinterInfo { get; set; }

        bool SIP { get; set; }

        bool SMTP { get; set; }

        string SMTPHeader { get; set; }

        bool SNMP { get; set; }

        bool IsPrinter { get; set; }

        bool IsCisco { get; set; }

        bool IsNetwork { get; set; }

        string ObjectID { get; set; }

        bool Port139Open { get; set; }

        bool Port135Open { get; set; }

        bool Port445Open { get; set; }

        string VersionMajor { get; set; }

        string VersionMinor { get; set; }

        string DNSName { get; set; }

        string SSHServer { get; set; }

        int PingTTL { get; set; }

        bool AlreadyCheckedDnsName { get; set; }

        string HardwareVersion { get; set; }

        string Hostname { get; set; }

        string SerialNumber { get; set; }

        bool LoginSucceeded { get; set; }

        string SystemSKU { get; set; }

        bool SameSubnet { get; set; }

        VCenter VCenter { get; set; }

        Esxi Esxi { get; set; }

        List<AssetError> AssetErrors { get; set; }

        List<Relation> Relations { get; }
    }
}
