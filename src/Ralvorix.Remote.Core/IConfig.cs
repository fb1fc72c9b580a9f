using System;
using System.Collections.Generic;

namespace Ralvorix.Remote.Core
{

    /// <summary>
    /// Configuration record describing the scanned computer, the agent's settings and what to scan.
    /// </summary>
    public interface IConfig
    {
        //
        // Summary:
        //     CompanyId
        Guid CompanyId { get; set; }

        //
        // Summary:
        //     CommunicationKey
        string CommunicationKey { get; set; }

        //
        // Summary:
        //     Url
        string Url { get; set; }

        //
        // Summary:
        //     Windowsversion
        string Windowsversion { get; set; }

        //
        // Summary:
        //     OScode
        string OScode { get; set; }

        //
        // Summary:
        //     WindowsDescription
        string WindowsDescription { get; set; }

        //
        // Summary:
        //     WindowsOtherTypeDescription
        string WindowsOtherTypeDescription { get; set; }

        //
        // Summary:
        //     UTC Bias of the system in minutes
        string bias { get; set; }

        //
        // Summary:
        //     Uptime of Server
        string Uptime { get; set; }

        //
        // Summary:
        //     Version of Echo CrossPlatform
        string EchoVersion { get; set; }

        //
        // Summary:
        //     loggedonUser
        string Username { get; set; }

        //
        // Summary:
        //     Domain of loggedonUser
        string Userdomain { get; set; }

        //
        // Summary:
        //     ComputerName
        string Computername { get; set; }

        //
        // Summary:
        //     ComputerDomain
        string Computerdomain { get; set; }

        //
        // Summary:
        //     ComputerUnique
        string ComputerUnique { get; set; }

        //
        // Summary:
        //     LastknownIP
        string LastknownIP { get; set; }

        //
        // Summary:
        //     LoggedOnUserSID
        string LoggedOnUserSID { get; set; }

        //
        // Summary:
        //     Model
        string Model { get; set; }

        //
        // Summary:
        //     Manufacturer
        string Manufacturer { get; set; }

        //
        // Summary:
        //     SerialNumber
        string SerialNumber { get; set; }
        /// <summary>
        /// Network adapter hardware address of the computer.
        /// </summary>
        string MacAddress { get; set; }

        //
        // Summary:
        //     Ralvorix Server
        string RalvorixServerName { get; set; }

        //
        // Summary:
        //     Ralvorix Server
        string RalvorixServerPort { get; set; }

        //
        // Summary:
        //     WindowsRetryScan
        int RetryMinutes { get; set; }

        //
        // Summary:
        //     Windows 7 or higher
        int WindowsProducttype { get; set; }

        //
        // Summary:
        //     ServicePack
        int WindowsServicepack { get; set; }

        //
        // Summary:
        //     SendFullEveryXHours
        int SendFullEveryXHours { get; set; }

        //
        // Summary:
        //     SendPartialEveryXHours
        int SendPartialEveryXHours { get; set; }

        //
        // Summary:
        //     Windows 2000 or higher
        bool IsWin2000 { get; set; }

        //
        // Summary:
        //     Windows Vista or higher
        bool IsVistaOrHigher { get; set; }

        //
        // Summary:
        //     Windows 7 or higher
        bool IsWin7OrHigher { get; set; }

        //
        // Summary:
        //     Windows 10 or higher
        bool IsWin10OrHigher { get; set; }

        //
        // Summary:
        //     Windows DomainController
        bool IsDomainController { get; set; }

        //
        // Summary:
        //     Windows PartOfDomain
        bool PartOfDomain { get; set; }

        //
        // Summary:
        //     Windows 64bit
        bool IsWOW64 { get; set; }

        //
        // Summary:
        //     Windows Needs Full Rescan
        bool NeedsFullRescan { get; set; }

        //
        // Summary:
        //     Windows Needs Partial Rescan
        bool NeedsPartialRescan { get; set; }

        //
        // Summary:
        //     LastInventoryScan
        DateTime LastInventoryScan { get; set; }

        //
        // Summary:
        //     ConfigFilePath
        string ConfigFile { get; set; }


        //
        // Summary:
        //     List of the Registry Paths to Scan
        List<ScanRegistry> RegistryList { get; set; }

        //
        // Summary:
        //     List of the File Path to Scan
        List<ScanFile> FileList { get; set; }

        //
        // Summary:
        //     List of the Serials to Scan
        List<ScanSerials> SerialsList { get; set; }

    }
}
