using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.DirectoryServices;
using System.Security.AccessControl;
using System.Security.Principal;
using PrineMex.BL.ActiveDirectory;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Enums;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Utilities;
using PrineMex.Utilities.Logging;

namespace PrineMex
{
    public abstract partial class ADObject
    {
        private sealed class UserObject : ADObject
        {
            public UserObject(DirectoryEntry objDe, string domain, ITsysASServersCachedRow serverSettings,
                Dictionary<string, object> extraParameters = null)
                : base(objDe, domain)
            {
                set_mAdEntryManagerAdspath(objDe.Properties.Contains("manager")
                    ? objDe.Properties["manager"].Value.ToString()
                    : string.Empty);
                SearchResult oDirectoryObject;
                var dn = GetPrimaryGroup(objDe);
                // A user whose primary group can't be resolved keeps only the base attributes.
                // None of the later steps run, so fields such as "enabled", the dates and
                // lastLogon never enter the bag.
                if (string.IsNullOrWhiteSpace(dn)) return;
                mMemberOfList.Add(dn);

                InitializeUserParameters();

                Logging.LogSection(LogSection.ActiveDirectory, LogLevel.Debug,
                    "Performing search on the user's directory entry.");
                var search = new DirectorySearcher(objDe);
                oDirectoryObject = search.FindOne();
                if (oDirectoryObject != null)
                {
                    // These timestamps are read from a search result because the attribute bag
                    // holds them as COM large integers, which are not plain numbers.
                    mDict["expirationdate"] = ConvertTimestampToDateTime(oDirectoryObject.Properties, "accountexpires");
                    mDict["lockoutdate"] = ConvertTimestampToDateTime(oDirectoryObject.Properties, "lockouttime");
                    mDict["pwdlastset"] = ConvertTimestampToDateTime(oDirectoryObject.Properties, "pwdlastset");
                }

                Logging.LogSection(LogSection.ActiveDirectory, LogLevel.Debug, "Access rules lookup.");
                foreach (ActiveDirectoryAccessRule accessRule in objDe.ObjectSecurity.GetAccessRules(true, true,
                    typeof(NTAccount)))
                {
                    if (HasChangePasswordRule(accessRule))
                    {
                        mDict["usercannotchangepassword"] = true;
                        break;
                    }
                }

                // The expiry and changeable dates are derived from pwdLastSet plus the domain's
                // age in days. Example: pwdLastSet on 1 March with a max age of 42 days gives 12
                // April.
                if (mDict["pwdlastset"] != DBNull.Value)
                {
                    if (extraParameters != null)
                    {
                        if (extraParameters.ContainsKey(
                            ExtraAdUserParameter.MaxPwdAge.GetDescription()))

                            try
                            {
                                var maxPasswordAgeDays = Utils.FixDbNullInt(extraParameters[ExtraAdUserParameter.MaxPwdAge.GetDescription()]);
                                mDict["maxpwdage"] = ((DateTime) mDict["pwdlastset"]).AddDays(maxPasswordAgeDays);
                            }
                            catch (Exception)
                            {
                                Logging.LogSection(LogSection.ActiveDirectory, LogLevel.Warn,
                                                    $"Failed to set password expiration date: {mDict["pwdlastset"]} + {extraParameters["maxpwdage"]}.");
                            }

                        if (extraParameters.ContainsKey(
                            ExtraAdUserParameter.MinPwdAge.GetDescription()))
                            try
                            {
                                var minPasswordAgeDays = Utils.FixDbNullInt(extraParameters[ExtraAdUserParameter.MinPwdAge.GetDescription()]);
                                mDict["minpwdage"] = ((DateTime) mDict["pwdlastset"]).AddDays(minPasswordAgeDays);
                            }
                            catch (Exception)
                            {
                                Logging.LogSection(LogSection.ActiveDirectory, LogLevel.Warn,
                                    $"Failed to set password changeable date: {mDict["pwdlastset"]} + {extraParameters["minpwdage"]}.");
                            }
                    }
                }

                if (objDe.Properties["userAccountControl"]?.Count > 0)
                {
                    int userAccountControl = Convert.ToInt32(objDe.Properties["userAccountControl"][0]);

                    bool enabled = ((userAccountControl & 2) == 0);
                    mDict.Add("enabled", enabled);

                    // In userAccountControl, 65536 is "password never expires" and 32 is "password
                    // not required".
                    bool passwordNeverExpires = ((userAccountControl & 65536) == 65536);
                    mDict.Add("passwordneverexpires", passwordNeverExpires);

                    bool passwordNotRequired = ((userAccountControl & 32) == 32);
                    bool passwordRequired = !passwordNotRequired;
                    mDict.Add("passwordrequired", passwordRequired);
                }

                var dictAdProperties = new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase);
                foreach (PropertyValueCollection prop in objDe.Properties)
                {
                    dictAdProperties.Add(prop.PropertyName, prop.Value);
                }

                Logging.LogSection(LogSection.ActiveDirectory, LogLevel.Debug, "Mapping extra AD properties.");
                try
                {
                    ExtraProperties = mAdPropertyManager.GetProperties(dictAdProperties);
                }
                catch (Exception ex)
                {
                    Logging.LogSection(LogSection.ActiveDirectory, LogLevel.Debug, ex, "Not all properties could be mapped.");
                }

                Logging.LogSection(LogSection.ActiveDirectory, LogLevel.Debug,
                    $"{ExtraProperties.Count} extra AD properties mapped.");

                // oDirectoryObject is dereferenced below without a null check.
                if (!serverSettings.ScanLastLogon)
                {
                    mDict["lastLogon"] = DBNull.Value;
                    Logging.LogSection(LogSection.ActiveDirectory, LogLevel.Debug,
                        "LastLogon user attribute scanning disabled.");
                    return;
                }

                Logging.LogSection(LogSection.ActiveDirectory, LogLevel.Debug, "Looking for last logon.");

                long lastLogonTicks = oDirectoryObject.Properties.Contains("lastLogon")
                    ? long.Parse(oDirectoryObject.Properties["lastLogon"][0].ToString())
                    : 0;

                // Takes the newest lastLogon from the values collected for this DN, because each
                // domain controller keeps its own copy of lastLogon.
                if (extraParameters != null &&
                    extraParameters.ContainsKey(ExtraAdUserParameter.UserLastLogon.GetDescription()) &&
                    oDirectoryObject.Properties.Contains("distinguishedName"))
                {
                    var extraParameter = (Dictionary<string, List<long>>) extraParameters[ExtraAdUserParameter.UserLastLogon.GetDescription()];

                    if (extraParameter.ContainsKey(
                        oDirectoryObject.Properties["distinguishedName"][0].ToString()))
                        foreach (var lg in extraParameter[
                            oDirectoryObject.Properties["distinguishedName"][0].ToString()])
                            try
                            {
                                if (lg > lastLogonTicks)
                                    lastLogonTicks = lg;
                            }
                            catch (Exception ex)
                            {
                                Logging.LogSection(LogSection.ActiveDirectory, LogLevel.Error, ex,
                                    $"Last User Logon value error for {lg} and {lastLogonTicks}.");
                            }
                }

                if (lastLogonTicks > 0)
                {
                    var dt = new DateTime();
                    try
                    {
                        // lastLogon counts 100 ns ticks since 1601-01-01 UTC, which matches
                        // DateTime ticks. Out-of-range values throw and are stored as null.
                        dt = new DateTime(1601, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddTicks(lastLogonTicks);
                        mDict["lastLogon"] = dt;
                        Logging.LogSection(LogSection.ActiveDirectory, LogLevel.Debug,
                            $"Last logon was {dt} ({lastLogonTicks}).");
                    }
                    catch (Exception ex)
                    {
                        mDict["lastLogon"] = DBNull.Value;
                        Logging.LogSection(LogSection.ActiveDirectory, LogLevel.Error, ex,
                            $"last logon error for {dt} ({lastLogonTicks}).");
                    }
                }
                else
                {
                    mDict["lastLogon"] = DBNull.Value;
                    Logging.LogSection(LogSection.ActiveDirectory, LogLevel.Debug, "No logon found.");
                }
            }

            private static readonly List<AdField> _subtypeDict = new List<AdField>
            {
                new AdField("displayName", "Displayname", 500),
                new AdField("sAMAccountName", "username", 150),
                new AdField("domain", "userdomain", 150),
                new AdField("name", "name", 500),
                new AdField("givenName", "Firstname", 500),
                new AdField("sn", "Lastname", 500),
                new AdField("whenCreated", "whenCreated"),
                new AdField("whenChanged", "whenChanged"),
                new AdField("OU", "OU", 500),
                new AdField("description", "description", 500),
                new AdField("physicalDeliveryOfficeName", "Office", 500),
                new AdField("telephoneNumber", "Telephone", 50),
                new AdField("facsimileTelephoneNumber", "Fax", 50),
                new AdField("mobile", "Mobile", 50),
                new AdField("streetAddress", "Street", 500),
                new AdField("l", "City", 500),
                new AdField("c", "C", 32),
                new AdField("postalCode", "Zip", 32),
                new AdField("co", "Country", 300),
                new AdField("countryCode", "Countrycode", 50),
                new AdField("userPrincipalName", "UPN", 300),
                new AdField("title", "Title", 500),
                new AdField("division", "Division", 500),
                new AdField("department", "Department", 500),
                new AdField("company", "Company", 500),
                new AdField("mail", "Email", 300),
                new AdField("info", "Info", 500),
                new AdField("homePhone", "HomePhone", 50),
                new AdField("pager", "Pager", 50),
                new AdField("ipPhone", "IpPhone", 50),
                new AdField("wWWHomePage", "HomePage", 300),
                new AdField("postOfficeBox", "PostOfficeBox", 50),
                new AdField("st", "state", 300),
                new AdField("profilePath", "ProfilePath", 500),
                new AdField("scriptPath", "LogonScript", 500),
                new AdField("homeDirectory", "HomeDirectory", 500),
                new AdField("thumbnailPhoto", "Picture"),
                new AdField("employeeID", "EmployeeID", 50),
                new AdField("employeeNumber", "EmployeeNumber", 50),
                new AdField("employeeType", "EmployeeType", 50),
                new AdField("enabled", "IsEnabled"),
                new AdField("expirationdate", "ExpirationDate"),
                new AdField("lockoutdate", "LockoutDate"),
                new AdField("passwordneverexpires", "PasswordNeverExpires"),
                new AdField("pwdlastset", "PasswordLastSet"),
                new AdField("usercannotchangepassword", "UserCannotChangePassword"),
                new AdField("passwordrequired", "PasswordRequired"),
                new AdField("maxpwdage", "PasswordExpirationDate"),
                new AdField("minpwdage", "PasswordChangeableDate"),
                new AdField("initials", "Initials", 50),
                new AdField("middleName", "MiddleName", 500),
                new AdField("lastLogon", "LastLogon")
            };

            /// <summary>
            /// Defaults so every user row gets explicit values for these columns even when the
            /// directory holds no value.
            /// </summary>
            private void InitializeUserParameters()
            {
                if (!mDict.ContainsKey("lockoutdate")) mDict.Add("lockoutdate", DBNull.Value);
                if (!mDict.ContainsKey("expirationdate")) mDict.Add("expirationdate", DBNull.Value);
                if (!mDict.ContainsKey("pwdlastset")) mDict.Add("pwdlastset", DBNull.Value);
                if (!mDict.ContainsKey("usercannotchangepassword"))
                    mDict.Add("usercannotchangepassword", false);
                if (!mDict.ContainsKey("maxpwdage")) mDict.Add("maxpwdage", DBNull.Value);
                if (!mDict.ContainsKey("minpwdage")) mDict.Add("minpwdage", DBNull.Value);
                if (!mDict.ContainsKey("lastLogon")) mDict.Add("lastLogon", DBNull.Value);
            }

            /// <summary> 
            /// This method identifies one DACL whose Object Type GUID is 
            /// ab721a53-1e2f-11d0-9819-00aa0040529b (corresponding to RIGHT_DS_CONTROL_ACCESS) 
            /// whose IdentityReference is NT AUTHORITY\SELF, and whose AccessControlType is set to Deny. 
            /// </summary>
            /// <param name="rule"></param>
            /// <returns>Returns true if the specified ActiveDirectoryAccessRule object matches the settings. </returns>
            private static bool HasChangePasswordRule(ActiveDirectoryAccessRule rule)
            {
                if (rule == null)
                    throw new ArgumentNullException(nameof(rule));

                return (string.Compare(rule.ObjectType
                    .ToString(), "ab721a53-1e2f-11d0-9819-00aa0040529b", StringComparison.InvariantCultureIgnoreCase) == 0)
                       &&
                       (string.Compare(rule.IdentityReference
                           .ToString(), "NT AUTHORITY\\SELF", StringComparison.InvariantCultureIgnoreCase) == 0)
                       && (rule.AccessControlType == AccessControlType.Deny);
            }

            private object ConvertTimestampToDateTime(ResultPropertyCollection oResultProperty, string propertyName)
            {
                if (oResultProperty.Contains(propertyName))
                {
                    if (long.TryParse(oResultProperty[propertyName][0].ToString(), out var time))
                    {
                        // 0 and the two maximal sentinel values mean "never", so they are stored
                        // as null.
                        if (time != 0 && time != long.MaxValue && time != 9223372036854775805)
                            return new DateTime(1601, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddTicks(time);
                    }
                }
                return DBNull.Value;
            }

            #region write to db

            protected override string SubtypeTableName => "tblADUsers";

            protected override List<AdField> SubtypeDict => _subtypeDict;

            protected override void WriteSubtype(IDbConnection sqlConnection)
            {
                // The id is passed through before the subtype row is written.
                ServiceStarter.ScanConfig.SqlRepository.UpdateAdObjectId(DB.Instance, sqlConnection, objectId, mDict["sAMAccountName"].ToString(),
                    Domain);
                base.WriteSubtype(sqlConnection);
                var da = DB.Instance.NewDbDataAdapter();
                try
                {
                    da.SelectCommand = DB.Instance.NewDbCommand("SELECT * FROM htblusers WHERE username=@n AND userdomain=@d",
                        sqlConnection);
                    da.SelectCommand.Parameters.Add(DB.Instance.NewDBParameter("@n",
                        mDict["sAMAccountName"].ToString()));
                    da.SelectCommand.Parameters.Add(DB.Instance.NewDBParameter("@d", Domain));
                    var dt = new DataTable();
                    var lockerUsersWithEmailLock = new List<int>();
                    try
                    {
                        da.Fill(dt);


                        foreach (DataRow r in dt.Rows)
                        {
                            // Each user row column with its Lock flag set is left as it is. The
                            // others are overwritten from the directory, with empty strings for
                            // missing attributes.
                            if (!r["nameLock"].FixDbNull<bool>())
                                r["name"] = (mDict.ContainsKey("displayName")
                                    ? mDict["displayName"].ToString()
                                    : string.Empty);
                            if (!r["descriptionLock"].FixDbNull<bool>())
                                r["description"] =
                                    (mDict.ContainsKey("description") ? mDict["description"].ToString() : string.Empty);
                            if (!r["addressLock"].FixDbNull<bool>())
                            {
                                var currentData = string.Empty;
                                if (mDict.ContainsKey("streetAddress")) currentData += " " + mDict["streetAddress"];
                                if (mDict.ContainsKey("l")) currentData += " " + mDict["l"];
                                if (mDict.ContainsKey("co")) currentData += " " + mDict["co"];
                                r["address"] = currentData;
                            }
                            if (!r["telephoneLock"].FixDbNull<bool>())
                                r["telephone"] = (mDict.ContainsKey("telephoneNumber")
                                    ? mDict["telephoneNumber"].ToString()
                                    : string.Empty);
                            if (!r["mobileLock"].FixDbNull<bool>())
                                r["mobile"] = (mDict.ContainsKey("mobile") ? mDict["mobile"].ToString() : string.Empty);
                            if (!r["faxLock"].FixDbNull<bool>())
                                r["fax"] = (mDict.ContainsKey("facsimileTelephoneNumber")
                                    ? mDict["facsimileTelephoneNumber"].ToString()
                                    : string.Empty);
                            if (!r["companyLock"].FixDbNull<bool>())
                                r["company"] = (mDict.ContainsKey("company") ? mDict["company"].ToString() : string.Empty);
                            if (!r["departmentLock"].FixDbNull<bool>())
                                r["department"] = (mDict.ContainsKey("department")
                                    ? mDict["department"].ToString()
                                    : string.Empty);
                            // Rows without an email lock are collected. The mail address is set
                            // for them only while no row holds that address yet.
                            if (!r["emailLock"].FixDbNull<bool>())
                                lockerUsersWithEmailLock.Add(Utils.FixDbNullInt(r["userid"]));
                        }
                        TableUpdater.UpdateTable(da, "htblusers", dt, sqlConnection);
                        da.Update(dt);
                    }
                    finally
                    {
                        dt.Dispose();
                    }

                    var mail = mDict.ContainsKey("mail") ? mDict["mail"].ToString() : string.Empty;

                    foreach (var userid in lockerUsersWithEmailLock)
                    {
                        if (ServiceStarter.ScanConfig.SqlRepository.GetEmailAddressCount(DB.Instance, sqlConnection, mail) == 0)
                        {
                            ServiceStarter.ScanConfig.SqlRepository.SetEmailForUser(DB.Instance, sqlConnection, mail, userid);
                        }
                    }
                }
                finally
                {
                    da?.Dispose();
                }
            }

            #endregion

            public override string ToString()
            {
                return "ADUser: " + sAMAccountName;
            }
        }
    }
}
