using System;
using System.Data;
using System.Linq;
using LS.DAL;
using LS.Models;
using LS.Models.Office365;

namespace LS.Controllers.Office365
{
    /// <summary>
    /// Office 365 tenants and users as the Office 365 pages show them.
    /// </summary>
    public static class Office365OrganizationController
    {
        /// <summary>
        /// The tenant with its users, administrators and domains; null when it was never scanned.
        /// </summary>
        public static Office365Organization GetAllOrganizationData(string tenantId)
        {
            var repository = new Office365Repository();
            Office365Organization organization = ModelLoader.Load<Office365Organization>(repository.GetOrganizationByTenantId(tenantId)).FirstOrDefault();
            if (organization == null)
            {
                return null;
            }
            Fill(repository, organization);
            organization.Users = ModelLoader.Load<Office365User>(repository.GetUsers(organization.Id));
            organization.Administrators = organization.Users.Where(u => u.IsGlobalAdministrator == true).ToList();
            organization.Domains = ModelLoader.Load<Office365Domain>(repository.GetDomains(organization.Id));
            return organization;
        }

        /// <summary>
        /// The Office 365 user of a directory user or e-mail address with the user's tenant,
        /// domain, licences, plans, groups and mailboxes; null when there is none.
        /// </summary>
        public static Office365User GetUserData(string userdomain, string username, string email)
        {
            var repository = new Office365Repository();
            Office365User user = ModelLoader.Load<Office365User>(repository.GetUser(userdomain, username, email)).FirstOrDefault();
            if (user == null)
            {
                return null;
            }
            user.Organization = ModelLoader.Load<Office365Organization>(repository.GetOrganizationById(user.OrganizationId)).FirstOrDefault();
            if (user.Organization != null)
            {
                Fill(repository, user.Organization);
            }
            string upnDomain = (user.UserPrincipalName ?? "").Contains("@") ? user.UserPrincipalName.Substring(user.UserPrincipalName.IndexOf('@') + 1) : "";
            user.Domain = ModelLoader.Load<Office365Domain>(repository.GetDomains(user.OrganizationId)).FirstOrDefault(d => string.Equals(d.DomainName, upnDomain, StringComparison.OrdinalIgnoreCase));
            user.Licenses = ModelLoader.Load<Office365License>(repository.GetLicenses(user.Id));
            user.AssignedPlans = ModelLoader.Load<Office365AssignedPlan>(repository.GetAssignedPlans(user.Id));
            user.Groups = ModelLoader.Load<Office365Group>(repository.GetGroups(user.Id));
            user.Mailboxes = ModelLoader.Load<Office365Mailbox>(repository.GetMailboxes(user.OrganizationId, user.UserPrincipalName));
            return user;
        }

        private static void Fill(Office365Repository repository, Office365Organization organization)
        {
            DataTable lastScan = repository.GetLastScan();
            if (lastScan.Rows.Count > 0 && lastScan.Rows[0]["LastScanned"] != DBNull.Value)
            {
                organization.LastScan = Convert.ToDateTime(lastScan.Rows[0]["LastScanned"]);
            }
        }
    }
}
