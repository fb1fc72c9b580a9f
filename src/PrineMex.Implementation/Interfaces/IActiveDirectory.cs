/*
 * Contract for directory lookups of computers and users, built on
 * System.DirectoryServices.Protocols types such as LdapConnection and SearchResultEntry. Several
 * lookups share a caller-owned Hashtable of unavailable domains and receive a caller-supplied
 * IDbConnection, so both outlive a single call.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.DirectoryServices.Protocols;
using PrineMex.BaseClasses;
using PrineMex.Utilities.BaseClasses;
using Ralvorix.Scanning;

namespace PrineMex.Interfaces
{
    public interface IActiveDirectory
    {
        void ComputerLookup(string assetName, string assetDomain, string assetId,
            Hashtable domainsNotAvailableList, IDbConnection sqlConnection);

        void ComputerLookupAsync(IAsset asset);

        /// <summary>
        /// extraParameters is passed by ref, so an implementation may replace the caller's
        /// dictionary instance, not only its contents.
        /// </summary>
        void UserLookup(string adUserName, string adUserDomain, Hashtable domainsNotAvailableList,
            IDbConnection sqlConnection, ref Dictionary<string, object> extraParameters, bool multipleUsers = false);

        void UserLookup(string adUsername, string adUserDomain, IDbConnection sqlcon);

        /// <summary>
        /// Failures come back through the out error string rather than the return value.
        /// </summary>
        void EnqueueScheduleUserAdsiPath(string adsiPath, string domainNetbiosName, IDbConnection sqlcon, out string error);

        /// <summary>
        /// The global:: prefix resolves the path from the root namespace, so a nested PrineMex name
        /// cannot shadow it.
        /// </summary>
        List<ActiveScanWindowsInfo> EnumerateDomainControllers(global::PrineMex.BL.ActiveDirectory.Domain myDomain, out string error);

        string GetComputerFqdn(IAsset myAsset);

        void GetCurrentDomainInformation();

        List<SearchResultEntry> PerformPagedSearch(LdapConnection connection, string baseDN, string filter, string[] attributes, string adsiDomainName, bool checkDomain);

        bool ObjectDisabledInAD(string name, string domain, Hashtable domainsNotAvailableList);

        bool ObjectExistsInAD(string name, string domain, Hashtable domainsNotAvailableList);

    }
}
