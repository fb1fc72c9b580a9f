using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.DAL;
using LS.Enums;
using LS.Models.ActiveDirectory;

namespace LS.Controllers
{
    /// <summary>
    /// The directory data of a user for the tabs of user.aspx. Each lookup takes the user's
    /// domain and name, or an e-mail address, and gives null when the user is not in the
    /// directory.
    /// </summary>
    public class ActiveDirectoryController
    {
        // groupType flags of a directory group.
        private const int GlobalScope = 0x2;
        private const int DomainLocalScope = 0x4;
        private const int UniversalScope = 0x8;
        private const int SecurityEnabled = unchecked((int)0x80000000);

        private readonly ActiveDirectoryRepository _repository;

        public ActiveDirectoryController(ActiveDirectoryRepository repository)
        {
            _repository = repository;
        }

        private DataRow GetUserRow(string userdomain, string username, string email)
        {
            DataTable user = _repository.GetUser(userdomain, username, email);
            return user.Rows.Count == 0 ? null : user.Rows[0];
        }

        public AdUserGeneral GetAdUserGeneral(string userdomain, string username, string email)
        {
            DataRow row = GetUserRow(userdomain, username, email);
            if (row == null)
            {
                return null;
            }
            var user = new AdUserGeneral
            {
                AdObjectId = row.Value<int>("ADObjectId"),
                Username = row.Value<string>("Username"),
                Userdomain = row.Value<string>("Userdomain"),
                FirstName = row.Value<string>("Firstname"),
                Initials = row.Value<string>("Initials"),
                LastName = row.Value<string>("Lastname"),
                Name = row.Value<string>("Name"),
                DisplayName = row.Value<string>("Displayname"),
                Upn = row.Value<string>("UPN"),
                Email = row.Value<string>("Email"),
                Description = row.Value<string>("Description"),
                Ou = row.Value<string>("OU"),
                ProfilePath = row.Value<string>("ProfilePath"),
                LogonScript = row.Value<string>("LogonScript"),
                HomeDirectory = row.Value<string>("HomeDirectory"),
                Picture = PictureText(row["Picture"]),
                WhenCreated = row.Value<DateTime?>("whenCreated"),
                WhenChanged = row.Value<DateTime?>("whenChanged"),
                LastChanged = row.Value<DateTime?>("lastScanned")
            };
            string homePage = row.Value<string>("HomePage");
            if (!string.IsNullOrEmpty(homePage))
            {
                user.WebPages.Add(homePage);
            }
            user.WebPages.AddRange(GetProperties(userdomain, username, email, AdPropertyType.WebPage, AdPropertyType.WebPage).Select(p => p.Value).Where(p => !user.WebPages.Contains(p)));
            user.AdGroups = _repository.GetGroups(user.AdObjectId).Rows.Cast<DataRow>().Select(g => new AdGroup
            {
                AdObjectId = g.Value<int>("ADObjectId"),
                Name = g.Value<string>("Name"),
                Description = g.Value<string>("Description"),
                Type = GroupTypeText(g.Value<int>("GroupType"))
            }).ToList();
            user.LastComputerLogons = _repository.GetLastComputerLogons(user.Userdomain, user.Username);
            return user;
        }

        /// <summary>
        /// The directory photo as base64 text (the service stores the attribute's bytes).
        /// </summary>
        private static string PictureText(object picture)
        {
            byte[] bytes = picture as byte[];
            if (bytes != null)
            {
                return bytes.Length == 0 ? "" : Convert.ToBase64String(bytes);
            }
            return picture == null || picture == DBNull.Value ? "" : picture.ToString();
        }

        /// <summary>
        /// A group's scope and kind from its groupType flags, e.g. "Global Security".
        /// </summary>
        private static string GroupTypeText(int groupType)
        {
            string scope = (groupType & UniversalScope) != 0 ? "Universal" : (groupType & DomainLocalScope) != 0 ? "Domain Local" : (groupType & GlobalScope) != 0 ? "Global" : "Builtin";
            return scope + ((groupType & SecurityEnabled) != 0 ? " Security" : " Distribution");
        }

        private List<AdProperty> GetProperties(string userdomain, string username, string email, AdPropertyType firstType, AdPropertyType lastType)
        {
            return _repository.GetProperties(userdomain, username, email, firstType, lastType).Rows.Cast<DataRow>().Select(row => new AdProperty
            {
                Id = row.Value<int>("Id"),
                TypeId = row.Value<int>("TypeID"),
                AdObjectId = row.Value<int>("AdObjectID"),
                Value = row.Value<string>("Value")
            }).ToList();
        }

        public List<AdProperty> GetExtensionAttributes(string userdomain, string username, string email)
        {
            return GetProperties(userdomain, username, email, AdPropertyType.ExtensionAttribute1, AdPropertyType.ExtensionAttribute15);
        }

        /// <summary>
        /// The user's other telephone numbers (all phone kinds).
        /// </summary>
        public List<AdProperty> GetPhonesList(string userdomain, string username)
        {
            return GetProperties(userdomain, username, null, AdPropertyType.Telephone, AdPropertyType.Pager);
        }

        public DataTable GetPhoneUserData(string userdomain, string username, string email)
        {
            return _repository.GetPhoneUserData(userdomain, username, email);
        }

        public AdUserAddress GetAdUserAddress(string userdomain, string username, string email)
        {
            DataRow row = GetUserRow(userdomain, username, email);
            if (row == null)
            {
                return null;
            }
            var address = new AdUserAddress
            {
                Street = row.Value<string>("Street"),
                PostOfficeBox = row.Value<string>("PostOfficeBox"),
                City = row.Value<string>("City"),
                State = row.Value<string>("state"),
                Zip = row.Value<string>("Zip"),
                Country = row.Value<string>("Country"),
                CountryCode = row.Value<string>("Countrycode"),
                C = row.Value<string>("C")
            };
            address.PostalAddress = GetProperties(userdomain, username, email, AdPropertyType.PostalAddress, AdPropertyType.PostalAddress).Select(p => p.Value).ToList();
            return address;
        }

        public AdUserOrganization GetAdUserOrganization(string userdomain, string username, string email)
        {
            DataRow row = GetUserRow(userdomain, username, email);
            if (row == null)
            {
                return null;
            }
            var organization = new AdUserOrganization
            {
                Company = row.Value<string>("Company"),
                Division = row.Value<string>("Division"),
                Department = row.Value<string>("Department"),
                Office = row.Value<string>("Office"),
                Title = row.Value<string>("Title"),
                EmployeeId = row.Value<string>("EmployeeID"),
                EmployeeNumber = row.Value<string>("EmployeeNumber"),
                EmployeeType = row.Value<string>("EmployeeType")
            };
            int? managerId = row.Value<int?>("ManagerADObjectId");
            if (managerId.HasValue)
            {
                DataTable manager = _repository.GetManager(managerId.Value);
                if (manager.Rows.Count > 0)
                {
                    organization.ManagerUserdomain = manager.Rows[0].Value<string>("Userdomain");
                    organization.ManagerUsername = manager.Rows[0].Value<string>("Username");
                    organization.ManagerDisplayname = manager.Rows[0].Value<string>("Displayname");
                }
            }
            return organization;
        }

        public AdUserAudit GetAdUserAudit(string userdomain, string username, string email)
        {
            DataRow row = GetUserRow(userdomain, username, email);
            if (row == null)
            {
                return null;
            }
            return new AdUserAudit
            {
                IsEnabled = row.Value<bool>("IsEnabled"),
                ExpirationDate = row.Value<DateTime?>("ExpirationDate"),
                LockoutDate = row.Value<DateTime?>("LockoutDate"),
                LastLogon = row.Value<DateTime?>("LastLogon"),
                PasswordLastSet = row.Value<DateTime?>("PasswordLastSet"),
                PasswordRequired = row.Value<bool?>("PasswordRequired"),
                PasswordNeverExpires = row.Value<bool?>("PasswordNeverExpires"),
                PasswordExpirationDate = row.Value<DateTime?>("PasswordExpirationDate"),
                UserCannotChangePassword = row.Value<bool?>("UserCannotChangePassword"),
                PasswordChangeableDate = row.Value<DateTime?>("PasswordChangeableDate")
            };
        }

        /// <summary>
        /// Domain, name and display name of the users the given user manages.
        /// </summary>
        public DataTable GetUnderlings(string userdomain, string username)
        {
            return _repository.GetUnderlings(userdomain, username);
        }

        public List<string> GetAllUserdomains()
        {
            return _repository.GetAllUserdomains().Rows.Cast<DataRow>().Select(r => r.Value<string>("Userdomain")).ToList();
        }
    }
}
