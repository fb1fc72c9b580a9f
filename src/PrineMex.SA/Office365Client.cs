/*
 * Checks that a host can run Office 365 PowerShell scans, then logs in to an Office 365 tenant
 * with stored credentials and builds an organization inventory from the PowerShell results.
 * ScanOffice365 opens one PowerShell session per attempt, runs an initiation script, then tries
 * credentials until one connects, and hands that session to GetOffice365Data. GetOffice365Data
 * fills the organization one section at a time: domains, licenses, users, administrators, groups,
 * mailboxes, ActiveSync devices and contacts. Each section is fetched only while it is still
 * empty, so a retry after a dropped connection keeps the finished parts. Every fetch runs a script
 * on the shared session and copies members of the returned PSObjects onto domain objects by
 * property name, logging and skipping values or rows that fail.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Linq.Expressions;
using System.Management.Automation;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using PrineMex.Domain;
using PrineMex.Domain.Office365;
using PrineMex.ISA;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.PowerShell;

namespace PrineMex.SA
{
    /// <summary>
    /// Builds on PowershellClient for the script helpers it calls (RunScript, AddScript,
    /// SetPropertyData and the like). Every method besides the constructor and the two public entry
    /// points is static, so state reaches them only through parameters and the static proxy
    /// provider.
    /// </summary>
    public class Office365Client : PowershellClient, IOffice365Client
    {
        /// <summary>
        /// Supplies the UTC clock for ScanOffice365, which uses it to bound how long it keeps
        /// retrying a broken connection.
        /// </summary>
        private readonly Utilities.IDateTimeService _dateTimeService;
        /// <summary>
        /// Static so that the static AddProxyToPowerShell can read it; each construction replaces
        /// it, so the provider passed to the most recently built instance is the one every instance
        /// uses.
        /// </summary>
        private static IClientProxySettingsProvider _clientProxySettingsProvider;
        
        public Office365Client(Utilities.IDateTimeService? dateTimeService, IClientProxySettingsProvider? clientProxySettingsProvider)
        {
            // Both dependencies are required; a null argument fails construction instead of
            // failing later in the middle of a scan.
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            _clientProxySettingsProvider = clientProxySettingsProvider ?? throw new ArgumentNullException(nameof(clientProxySettingsProvider));
        }

        /// <summary>
        /// Cached Type objects passed to the reflection helpers so that each result row maps onto
        /// its domain class without calling typeof again.
        /// </summary>
        private static readonly Type _assignedPlanType = typeof(Office365AssignedPlan);
        private static readonly Type _organizationType = typeof(Office365Organization);
        private static readonly Type _domainType = typeof(Office365Domain);
        private static readonly Type _userType = typeof(Office365User);
        private static readonly Type _mailboxType = typeof(Office365Mailbox);
        private static readonly Type _groupType = typeof(Office365Group);
        private static readonly Type _activeSyncDeviceType = typeof(Office365ActiveSyncDevice);
        
        /// <summary>
        /// Default of 1800 seconds, i.e. 30 minutes, handed to every InvokeAsync call unless the
        /// O365ConnectionDurationInMinutes app setting overrides it in ScanOffice365.
        /// </summary>
        private static readonly int _maxO365ConnectionDurationInSeconds = 1800;

        /// <summary>
        /// Runs the local checks first and stops at the first stage that leaves records in the
        /// PowerShell error stream; Success is set only after both stages finish with no errors.
        /// </summary>
        public Office365PrerequisitesResult PerformPrerequisites()
        {
            // Holds the text of the error for whichever stage fails; it stays empty when every
            // check passes.
            string error = string.Empty;
            Office365PrerequisitesResult result = new Office365PrerequisitesResult();
            using (IPowerShell powerShell = Utilities.PowerShell.PowerShell.Create())
            {
                // The PowerShell check and the reboot check share one session, so their errors
                // pile up in the same stream and are judged together just below.
                RunScript(powerShell, Office365Scripts.PowershellCheck);
                RunScriptAndCommand(powerShell, Office365Scripts.RebootCheckFunction, Office365Scripts.RebootCheckCall);

                if (powerShell.Streams.Error.Count > 0)
                {
                    // All error records are joined with newlines; the copy put into the result is
                    // cut to at most 3500 characters, while the log gets the full text.
                    error = string.Join(Environment.NewLine, powerShell.Streams.Error.ToList());
                    Logging.LogSection(LogSection.Scanner, LogLevel.Error, "Office365Client.PerformPrerequisites(); " + Environment.NewLine + error);
                    result.Errors.Add(error.Substring(0, Math.Min(error.Length, 3500)));
                    return result;
                }

                // Proxy variables have to be in the runspace before the Prerequisites script runs,
                // because that script is the first stage that reaches out past the local host.
                AddProxyToPowerShell(powerShell);

                RunScript(powerShell, Office365Scripts.Prerequisites);
                // A failed Prerequisites script triggers a direct HTTP probe of the Exchange
                // Online PowerShell endpoint, to tell a blocked network apart from other failures.
                if (powerShell.Streams.Error.Count > 0)
                {
                    try
                    {
                        // The probe only opens the response stream and disposes it; nothing is
                        // read, so any response at all counts as a reachable endpoint.
                        using (WebClient client = new WebClient())
                        using (client.OpenRead("https://outlook.office365.com/powershell-liveid"))
                        {
                            // Reaching this line means the network is fine; control still falls
                            // through to report the PowerShell errors below, because the script
                            // failure remains unexplained.
                            Logging.LogSection(LogSection.Scanner, LogLevel.Error, "Office365Client.PerformPrerequisites(); " + "Online module check: outbound o365 connection looks OK");
                        }
                    }
                    catch (WebException)
                    {
                        error = "Online module check: the outbound connection to Office 365 is blocked. Allow outbound connections to Office 365.";
                        Logging.LogSection(LogSection.Scanner, LogLevel.Error, error);
                        result.Errors.Add(error.Substring(0, Math.Min(error.Length, 3500)));
                        return result;
                    }
                    catch (Exception ex)
                    {
                        Logging.LogSection(LogSection.Scanner, LogLevel.Error, "Office365Client.PerformPrerequisites(); " + "Online module check: outbound o365 probe failed" + Environment.NewLine + ex.Message);
                    }

                    // Reached after a successful probe or a non-web probe failure: the
                    // Prerequisites errors are reported under an "Online module check" heading,
                    // truncated to 3500 characters like every other stored error.
                    error = "Online module check: " + Environment.NewLine + string.Join(Environment.NewLine, powerShell.Streams.Error.ToList());
                    Logging.LogSection(LogSection.Scanner, LogLevel.Error, error);
                    result.Errors.Add(error.Substring(0, Math.Min(error.Length, 3500)));
                    return result;
                }
            }

            result.Success = true;
            return result;
        }

        /// <summary>
        /// Returns one result holding every error and at most one organization; an empty credential
        /// list ends the scan right away with target error "355", before any PowerShell session is
        /// opened.
        /// </summary>
        public Office365ScanResult ScanOffice365(List<SystemCredential> credentials, string scanServer)
        {
            Office365ScanResult result = new Office365ScanResult();
            string error = string.Empty;

            if (credentials.Count == 0)
            {
                Logging.LogSection(LogSection.Scanner, LogLevel.Error, "Office365Client.ScanOffice365(); No credentials");
                result.ScanningTargetErrors.Add("355");
                return result;
            }

            // Starts from the 30-minute default; the config value is given in minutes and is used
            // only when it parses as an integer above zero, e.g. "45" becomes 45 * 60 = 2700
            // seconds, while "0", "-5" or "abc" keep 1800.
            int maxO365ConnectionDurationInSeconds = _maxO365ConnectionDurationInSeconds;
            
            if (ConfigurationManager.AppSettings["O365ConnectionDurationInMinutes"] != null)
            {
                int connectionDuration;

                if (Int32.TryParse(ConfigurationManager.AppSettings["O365ConnectionDurationInMinutes"], out connectionDuration))
                {
                    if (connectionDuration > 0)
                    {
                        maxO365ConnectionDurationInSeconds = connectionDuration * 60;
                    }
                }
            }

            // Taken once before the loop and never reset, so all retries together share a single
            // five-minute window measured from the first attempt.
            DateTime connectionStartTime = _dateTimeService.GetUtcDateTime();
            // Declared outside the retry loop and passed by ref into GetOffice365Data, so whatever
            // was collected before a failure survives into the next attempt.
            Office365Organization organization = null;
            bool repeatScan = false;
            List<string> errors = new List<string>();
            List<string> credentialErrors = new List<string>();

            // Zero means no credential has connected yet; once one does, its Id is stored so that
            // later passes of the loop use only that credential.
            int startWithCredentialId = 0;
            do
            {
                try
                {
                    // A fresh session is created on every attempt, so a retry starts from a clean
                    // runspace and has to log in again.
                    using (IPowerShell powerShell = Utilities.PowerShell.PowerShell.Create())
                    {
                        // initiate shell
                        errors = GetPowershellErrors(result, powerShell, scanServer);

                        // Errors from the initiation script, other than the two messages
                        // GetPowershellErrors filters out, block every credential attempt for this
                        // pass; they are added both as a scan error and as a target error.
                        if (errors.Count > 0)
                        {
                            string joinedErrors = string.Join("; ", errors);
                            result.Errors.Add(new Error(ScanningErrorType.O365ScanScriptError, "Office365Client.ScanOffice365(); " + joinedErrors, scanServer));
                            result.ScanningTargetErrors.Add(joinedErrors);
                        }
                        else
                        {
                            // Attempt te get info from every credential, stop at the first credential that is successful
                            foreach (SystemCredential credential in credentials)
                            {
                                // Before any success every credential is tried in list order;
                                // after a success only the matching Id passes this test, so the
                                // other credentials are skipped on this pass and on every retry.
                                if (startWithCredentialId <= 0 || startWithCredentialId == credential.Id)
                                {
                                    // A credential with no username or no password is reported and
                                    // skipped without touching the session.
                                    if (String.IsNullOrEmpty(credential.Username) || String.IsNullOrEmpty(credential.Password))
                                    {
                                        error = "Credential " + credential.Name + " is missing the username or password";
                                        Logging.LogSection(LogSection.Scanner, LogLevel.Error, "Office365Client.ScanOffice365(); " + error);
                                        result.ScanningTargetErrors.Add(error.Substring(0, Math.Min(error.Length, 3500)));
                                        continue;
                                    }

                                    // GetCredentialErrors connects with this credential and clears
                                    // the error stream, so an empty list means the login left no
                                    // error records behind.
                                    credentialErrors = GetCredentialErrors(result, powerShell, credential, scanServer);
                                    if (credentialErrors.Count == 0)
                                    {
                                        startWithCredentialId = credential.Id;
                                        // The Id is recorded before the data fetch, so an
                                        // exception thrown partway through the fetch still lets
                                        // the retry go straight back to the credential that
                                        // worked.
                                        GetOffice365Data(powerShell, maxO365ConnectionDurationInSeconds, ref organization);
                                    }
                                    else if (credentialErrors.Any(c => c.Contains("Proxy Authentication Required")))
                                    {
                                        result.ScanningTargetErrors.Add(string.Join(Environment.NewLine, credentialErrors));
                                    }
                                    else
                                    {
                                        // When one of the errors carries this code, only a short
                                        // excerpt of that message is kept rather than the whole
                                        // text.
                                        var connectionError401 = "aadsts50126";
                                        string joinedErrors = credentialErrors.FirstOrDefault(e => e.ToLowerInvariant().Contains(connectionError401));

                                        if (!String.IsNullOrEmpty(joinedErrors))
                                        {
                                            // Cuts the text to start at the code and then keeps it
                                            // up to the closing quote of the first quoted section.
                                            // For `aadsts50126: x "y" z`, j is 16 and k is 18,
                                            // which gives `aadsts50126: x "y"`. With only one
                                            // quote, k is 0 and the text ends at that quote; with
                                            // no quote at all, j and k are both 0 and an empty
                                            // string is added.
                                            int i = joinedErrors.IndexOf(connectionError401, StringComparison.OrdinalIgnoreCase);
                                            string reducedError = joinedErrors.Substring(i);

                                            int j = reducedError.IndexOf("\"", StringComparison.Ordinal) + 1;
                                            int k = reducedError.Length > j
                                                ? reducedError.IndexOf("\"", j, StringComparison.Ordinal) + 1
                                                : j;

                                            result.ScanningTargetErrors.Add(reducedError.Substring(0, Math.Max(k, j)));
                                        }
                                        else
                                        {
                                            // Falls back to naming the credential when none of its
                                            // errors carries the code above.
                                            result.ScanningTargetErrors.Add("Connect-MsolService Credential errors: " + credential.Name + "\"");
                                        }
                                    }
                                    // Set after every credential that is examined, so a pass that
                                    // ends without an exception never loops again.
                                    repeatScan = false;
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Only these two exact exception types, not subclasses, count as a dropped
                    // connection worth retrying; every other exception is logged once and ends the
                    // scan.
                    if (e.GetType() == typeof(CmdletInvocationException) || e.GetType() == typeof(MethodInvocationException))
                    {
                        // Retries continue only while under five minutes have passed since
                        // connectionStartTime; for example, a failure at minute 4 retries, while
                        // one at minute 6 adds the "Failed to reconnect" target error and falls
                        // through to the logging below.
                        if ((_dateTimeService.GetUtcDateTime() - connectionStartTime).TotalMinutes < 5)
                        {
                            repeatScan = true;
                            //Give 5 extra seconds for the token to expire with MS
                            Thread.Sleep(5000);
                            // Inside a do-while, continue goes to the loop test, which sees
                            // repeatScan as true and starts a new session after the five-second
                            // wait.
                            continue;
                        }
                        else
                        {
                            result.ScanningTargetErrors.Add("Failed to reconnect to Office365 after several attempts");
                        }
                    }

                    // The full exception text, stack trace included, is logged; the copy stored on
                    // the result is cut to 3500 characters.
                    error = $"O365: {e}";
                    
                    Logging.LogSection(LogSection.Scanner, LogLevel.Error, "Office365Client.ScanOffice365(); " + error);
                    result.Errors.Add(new Error(ScanningErrorType.O365ScanScriptError, error.Substring(0, Math.Min(error.Length, 3500)), scanServer));
                    repeatScan = false;
                }
            }
            while (repeatScan);

            // No organization means no credential got as far as reading one; the generic
            // permissions message is added only when nothing more specific was reported earlier.
            if (organization is null)
            {
                Logging.LogSection(LogSection.Scanner, LogLevel.Error, "Office365Client.ScanOffice365(); No good credentials found");
                if (result.ScanningTargetErrors.Count == 0)
                {
                    result.ScanningTargetErrors.Add("O365 scan does not have the right permissions");
                }
            }
            else
            {
                result.Organizations.Add(organization);
            }

            return result;
        }

        /// <summary>
        /// Each section below is fetched only while its collection is still empty, which lets a
        /// retried scan pick up where the failed one stopped. The order is important: licenses come
        /// before users so that GetOffice365Users can attach users to licenses, and users come
        /// before administrators and groups because both of those match on the user list.
        /// </summary>
        private static void GetOffice365Data(IPowerShell powerShell, int maxO365ConnectionDurationInSeconds, ref Office365Organization organization)
        {
            // The organization is read only once; on a retry the object from the earlier attempt
            // arrives through the ref parameter and is kept.
            if (organization is null)
            {
                Logging.LogSection(LogSection.Scanner, LogLevel.Error, "Office365Client.ScanOffice365(); Getting organization");
                organization = GetOffice365Organization(powerShell);
                if (organization is not null)
                {
                    Logging.LogSection(LogSection.Scanner, LogLevel.Error, "Office365Client.ScanOffice365(); Organization: " + organization.Displayname + ", " + organization.TenantId + ";");
                }
            }

            if (organization is not null)
            {
                if (organization.Domains.Count == 0)
                {
                    Logging.LogSection(LogSection.Scanner, LogLevel.Error, "Office365Client.ScanOffice365(); Getting domain");
                    organization.Domains = GetOffice365Domains(powerShell, maxO365ConnectionDurationInSeconds);
                    Logging.LogSection(LogSection.Scanner, LogLevel.Error, "Office365Client.ScanOffice365(); " + organization.Domains.Count + " domain(s) found");
                }

                if (organization.Licenses.Count == 0)
                {
                    Logging.LogSection(LogSection.Scanner, LogLevel.Error, "Office365Client.ScanOffice365(); Getting license");
                    List<Office365License> licenses = GetOffice365Licenses(powerShell, maxO365ConnectionDurationInSeconds);
                    Logging.LogSection(LogSection.Scanner, LogLevel.Error, "Office365Client.ScanOffice365(); " + licenses.Count + " license(s) found");
                    organization.Licenses = licenses;
                }

                if (organization.Users.Count == 0)
                {
                    Logging.LogSection(LogSection.Scanner, LogLevel.Error, "Office365Client.ScanOffice365(); Getting user");

                    // The license list goes in by ref; GetOffice365Users adds each licensed user
                    // to the Users list of the matching license object.
                    List<Office365License> licenses = organization.Licenses;
                    List<Office365User> users = GetOffice365Users(powerShell, maxO365ConnectionDurationInSeconds, ref licenses);

                    Logging.LogSection(LogSection.Scanner, LogLevel.Error, "Office365Client.ScanOffice365(); " + users.Count + " user(s) found");

                    organization.Users = users;
                    // The organization's AssignedPlans already holds the plans read from the
                    // organization row; this loop appends each user's plans after them.
                    foreach (Office365User user in organization.Users)
                    {
                        foreach (Office365AssignedPlan assignedPlan in user.AssignedPlans)
                        {
                            organization.AssignedPlans.Add(assignedPlan);
                        }
                    }
                }

                // Administrators are looked up only when no user is yet flagged as a global
                // administrator, so a retry after a successful lookup does not run the script
                // again.
                if (organization.Users.All(u => u.IsGlobalAdministrator != true))
                {
                    Logging.LogSection(LogSection.Scanner, LogLevel.Error, "Office365Client.ScanOffice365(); Getting administrators");
                    // GetAdministrators returns the number of rows the script produced, not the
                    // number of users it flagged.
                    List<Office365User> users = organization.Users;
                    int admins = GetAdministrators(powerShell, maxO365ConnectionDurationInSeconds, ref users);
                    Logging.LogSection(LogSection.Scanner, LogLevel.Error, "Office365Client.ScanOffice365(); " + admins + " administrator(s) found");
                }

                if (organization.Groups.Count == 0)
                {
                    Logging.LogSection(LogSection.Scanner, LogLevel.Error, "Office365Client.ScanOffice365(); Getting group");
                    // The current user list is passed so that group members can be resolved to the
                    // same Office365User instances held by the organization.
                    List<Office365User> users = organization.Users;
                    organization.Groups = GetOffice365Groups(powerShell, maxO365ConnectionDurationInSeconds, ref users);
                    Logging.LogSection(LogSection.Scanner, LogLevel.Error, "Office365Client.ScanOffice365(); " + organization.Groups.Count + " group(s) found");
                }

                if (organization.Mailboxes.Count == 0)
                {
                    Logging.LogSection(LogSection.Scanner, LogLevel.Error, "Office365Client.ScanOffice365(); Getting mailbox");
                    organization.Mailboxes = GetOffice365Mailboxes(powerShell, maxO365ConnectionDurationInSeconds);
                    Logging.LogSection(LogSection.Scanner, LogLevel.Error, "Office365Client.ScanOffice365(); " + organization.Mailboxes.Count + " mailbox(es) found");
                }

                if (organization.ActiveSyncDevices.Count == 0)
                {
                    Logging.LogSection(LogSection.Scanner, LogLevel.Error, "Office365Client.ScanOffice365(); Getting active sync device");
                    organization.ActiveSyncDevices = GetOffice365ActiveSyncDevices(powerShell, maxO365ConnectionDurationInSeconds);
                    Logging.LogSection(LogSection.Scanner, LogLevel.Error, "Office365Client.ScanOffice365(); " + organization.ActiveSyncDevices.Count + " active sync device(s) found");
                }

                if (organization.Contacts.Count == 0)
                {
                    Logging.LogSection(LogSection.Scanner, LogLevel.Error, "Office365Client.ScanOffice365(); Getting contact");
                    organization.Contacts = GetOffice365Contacts(powerShell, maxO365ConnectionDurationInSeconds);
                    Logging.LogSection(LogSection.Scanner, LogLevel.Error, "Office365Client.ScanOffice365(); " + organization.Contacts.Count + " contact(s) found");
                }
            }
            else
            {
                Logging.LogSection(LogSection.Scanner, LogLevel.Error, "Office365Client.ScanOffice365(); No organization found... Skipping...");
            }
        }

        /// <summary>
        /// Returns null when the script yields no rows, and ScanOffice365 treats that as no good
        /// credentials. Otherwise only the first row is used, and a failure partway through still
        /// returns an organization with the properties set up to that point.
        /// </summary>
        private static Office365Organization GetOffice365Organization(IPowerShell powerShell)
        {
            // AddScript's return value replaces the local reference, and that returned instance is
            // the one invoked.
            powerShell = AddScript(powerShell, Office365Scripts.Organization);
            System.Collections.ObjectModel.Collection<PSObject> response = powerShell.Invoke();
            List<PSObject> results = response.ToList();
            if (results.Count == 0)
            {
                return null;
            }

            Office365Organization result = new Office365Organization();
            try
            {
                PropertyInfo[] properties = GetPropertiesForType(_organizationType);
                foreach (PropertyInfo prop in properties)
                {
                    // AssignedPlans is skipped here because it is a nested collection that
                    // GetAssignedPlans fills separately at the end.
                    if (!string.Equals(prop.Name, "assignedplans", StringComparison.InvariantCultureIgnoreCase))
                    {
                        var propName = prop.Name.ToLower();
                        // Three properties are read from differently named members of the row:
                        // TenantId from objectid, InitialDomain from defaultdomain and Photo from
                        // postalcode; every other property uses its own name in lower case.
                        switch (propName)
                        {
                            case "tenantid":
                                propName = "objectid";
                                break;
                            case "initialdomain":
                                propName = "defaultdomain";
                                break;
                            case "photo":
                                propName = "postalcode";
                                break;
                        }

                        // Member names are compared ignoring case, so the lower-cased property
                        // name still matches members such as ObjectId.
                        PSMemberInfo psprop = results[0].Members.FirstOrDefault(p => string.Equals(p.Name, propName, StringComparison.InvariantCultureIgnoreCase));
                        object value = psprop?.Value;
                        // Missing or null members leave the property at its default; a value that
                        // cannot be set is logged and the next property is tried.
                        if (value is not null)
                        {
                            try
                            {
                                SetPropertyData(prop, result, value);
                            }
                            catch (Exception ex)
                            {
                                Logging.LogSection(LogSection.Scanner, LogLevel.Error, "Office365Client.ScanOffice365(); Setting " + prop.Name + " for " + result.GetType().Name + "; " + ex.Message);
                            }
                        }
                    }
                }

                result.AssignedPlans = GetAssignedPlans(results[0]);
            }
            catch (Exception e)
            {
                Logging.LogSection(LogSection.Scanner, LogLevel.Warn, "Office365Client.ScanOffice365(); " + Environment.NewLine + e.Message);
            }

            return result;
        }

        /// <summary>
        /// Converts every returned row into one Office365Domain; a row that throws outside the
        /// per-property catch is logged and left out of the list.
        /// </summary>
        private static List<Office365Domain> GetOffice365Domains(IPowerShell powerShell, int maxO365ConnectionDurationInSeconds)
        {
            List<Office365Domain> result = new List<Office365Domain>();
            powerShell = AddScript(powerShell, Office365Scripts.Domains);

            System.Collections.ObjectModel.Collection<PSObject> response = powerShell.InvokeAsync(maxO365ConnectionDurationInSeconds, "Office365Client.ScanOffice365(); Getting domain");
            List<PSObject> results = response.ToList();
            PropertyInfo[] properties = GetPropertiesForType(_domainType);

            foreach (PSObject propValues in results)
            {
                try
                {
                    // DomainName starts out empty, not null, so a row with no domain name still
                    // yields a domain with an empty name.
                    Office365Domain item = new Office365Domain
                    {
                        DomainName = string.Empty
                    };
                    foreach (PropertyInfo prop in properties)
                    {
                        // Id is never copied from the row, and AuthenticationType is read from the
                        // row's "type" member.
                        if (!string.Equals(prop.Name, "Id", StringComparison.InvariantCultureIgnoreCase))
                        {
                            var propName = prop.Name.ToLower() == "authenticationtype" ? "type" : prop.Name.ToLower();

                            object value = propValues.Members.FirstOrDefault(p => p.Name.Equals(propName, StringComparison.InvariantCultureIgnoreCase))?.Value;

                            if (value is not null)
                            {
                                // ServiceStatuses is stored as one semicolon-separated string; the
                                // cast needs a List<string>, and any other type throws into the
                                // outer catch, which drops the whole domain.
                                if (string.Equals(propName, "serviceStatuses", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    prop.SetValue(item, string.Join(";", (List<string>)value), null);
                                }
                                else
                                {
                                    try
                                    {
                                        SetPropertyData(prop, item, value);
                                    }
                                    catch (Exception ex)
                                    {
                                        Logging.LogSection(LogSection.Scanner, LogLevel.Error, "Office365Client.ScanOffice365(); Setting " + prop.Name + " for " + item.GetType().Name + "; " + ex.Message);
                                    }
                                }
                            }
                        }
                    }

                    result.Add(item);
                }
                catch (Exception e)
                {
                    Logging.LogSection(LogSection.Scanner, LogLevel.Warn, "Office365Client.ScanOffice365(); " + Environment.NewLine + e.Message);
                }
            }
            return result;
        }

        /// <summary>
        /// Each row becomes an Office365User, its assigned licenses are linked to the license
        /// objects, and afterwards a second script adds manager and other extra fields to the same
        /// list.
        /// </summary>
        private static List<Office365User> GetOffice365Users(IPowerShell powerShell, int maxO365ConnectionDurationInSeconds, ref List<Office365License> licenses)
        {
            List<Office365User> result = new List<Office365User>();
            powerShell = AddScript(powerShell, Office365Scripts.Users);
            System.Collections.ObjectModel.Collection<PSObject> response = powerShell.InvokeAsync(maxO365ConnectionDurationInSeconds, "Office365Client.ScanOffice365(); Getting user");
            List<PSObject> psResults = response.ToList();
            object value;
            PropertyInfo[] properties = GetPropertiesForType(_userType);

            foreach (PSObject user in psResults)
            {
                Office365User objUser = new Office365User();
                try
                {
                    foreach (PropertyInfo prop in properties)
                    {
                        // Id and AssignedPlans are excluded from the generic copy; AssignedPlans
                        // is built separately by GetAssignedPlans below.
                        if (!string.Equals(prop.Name, "Id", StringComparison.InvariantCultureIgnoreCase)
                            && !string.Equals(prop.Name, "assignedplans", StringComparison.InvariantCultureIgnoreCase))
                        {
                            var propName = prop.Name.ToLower();

                            value = user.Members.FirstOrDefault(p => p.Name.Equals(propName, StringComparison.InvariantCultureIgnoreCase))?.Value;

                            if (value is not null)
                            {
                                try
                                {
                                    // Alternative email addresses are flattened into one
                                    // semicolon-separated string; a failed cast here is caught by
                                    // the per-property handler, so only this property is lost.
                                    if (string.Equals(propName, "alternativeEmailAddresses", StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        prop.SetValue(objUser, string.Join(";", (List<string>)value), null);
                                    }
                                    else
                                    {
                                        SetPropertyData(prop, objUser, value);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Logging.LogSection(LogSection.Scanner, LogLevel.Error, "Office365Client.ScanOffice365(); Setting " + prop.Name + " for " + objUser.GetType().Name + "; " + ex.Message);
                                }
                            }
                        }
                    }
                    // License linking and plan reading sit in their own try, so a failure here
                    // loses only the license and plan data; the user is still added to the result.
                    try
                    {
                        value = user.Members.FirstOrDefault(p => p.Name.ToLowerInvariant() == "assignedlicenses")?.Value;
                        if (value is not null)
                        {
                            foreach (var licenseSkuId in (value as IEnumerable<object>))
                            {
                                // Each assigned license object is asked for its skuid property by
                                // reflection and compared by string with each license's SkuId; a
                                // SKU with no matching license is skipped through the
                                // null-conditional call.
                                object skuId = licenseSkuId?.GetType().GetProperty("skuid").GetValue(licenseSkuId, null);
                                if (skuId != null)
                                {
                                    licenses.FirstOrDefault(l => l.SkuId.ToString() == skuId.ToString())?.Users
                                        .Add(objUser);
                                }
                            }
                        }

                        objUser.AssignedPlans = GetAssignedPlans(user);
                        // IsLicensed depends only on whether any assigned plans were read, not on
                        // the license matches above.
                        objUser.IsLicensed = objUser.AssignedPlans.Count > 0;
                    }
                    catch (Exception ex)
                    {
                        Logging.LogSection(LogSection.Scanner, LogLevel.Warn, "Office365Client.ScanOffice365(); " + Environment.NewLine + ex.Message);
                    }

                    result.Add(objUser);
                }
                catch (Exception e)
                {
                    Logging.LogSection(LogSection.Scanner, LogLevel.Warn, "Office365Client.ScanOffice365(); " + Environment.NewLine + e.Message);
                }
            }

            // Runs after every user has been built, because it updates users found in this list by
            // user principal name.
            GetOffice365ExtraUserData(powerShell, maxO365ConnectionDurationInSeconds, ref result);

            return result;
        }

        /// <summary>
        /// Reads a second result set and updates users already in the list, matching on user
        /// principal name while ignoring case. Rows with no UPN, or with no matching user, change
        /// nothing.
        /// </summary>
        private static void GetOffice365ExtraUserData(IPowerShell powerShell, int maxO365ConnectionDurationInSeconds, ref List<Office365User> users)
        {
            powerShell = AddScript(powerShell, Office365Scripts.ExtraUserData);
            System.Collections.ObjectModel.Collection<PSObject> response = powerShell.InvokeAsync(maxO365ConnectionDurationInSeconds, "Office365Client.ScanOffice365(); Getting extra information for users");
            List<PSObject> psResults = response.ToList();
            foreach (PSObject extraUserData in psResults)
            {
                try
                {
                    // The manager is found by matching this row's Manager value against the Name
                    // member of the other rows in the same result set, and that row supplies the
                    // manager's UPN.
                    object managerName = extraUserData.Members.FirstOrDefault(p => string.Equals(p.Name, "Manager", StringComparison.InvariantCultureIgnoreCase))?.Value;

                    PSObject manager = !string.IsNullOrEmpty(managerName?.ToString())
                        ? psResults.FirstOrDefault(m => m.Members.FirstOrDefault(p => string.Equals(p.Name, "Name", StringComparison.InvariantCultureIgnoreCase))?.Value?.ToString() == managerName.ToString())
                        : null;

                    // ManagerUpn ends up empty when no manager is named or none is found, and null
                    // when a manager row is found that has no UPN.
                    string managerUpn = manager != null
                        ? manager.Members.FirstOrDefault(p => string.Equals(p.Name, "UserPrincipalName", StringComparison.InvariantCultureIgnoreCase))?.Value?.ToString()
                        : string.Empty;

                    object distinguishedName = extraUserData.Members.FirstOrDefault(p => string.Equals(p.Name, "ExchangePrincipalLocation", StringComparison.InvariantCultureIgnoreCase))?.Value;
                    object resetPasswordOnNextLogon = extraUserData.Members.FirstOrDefault(p => string.Equals(p.Name, "ResetPasswordOnNextLogon", StringComparison.InvariantCultureIgnoreCase))?.Value;
                    object userPrincipalName = extraUserData.Members.FirstOrDefault(p => string.Equals(p.Name, "UserPrincipalName", StringComparison.InvariantCultureIgnoreCase))?.Value;
                    object name = extraUserData.Members.FirstOrDefault(p => string.Equals(p.Name, "Name", StringComparison.InvariantCultureIgnoreCase))?.Value;

                    if (!string.IsNullOrEmpty(userPrincipalName?.ToString()))
                    {
                        Office365User user = users.FirstOrDefault(u => string.Equals(u.UserPrincipalName, userPrincipalName.ToString(), StringComparison.InvariantCultureIgnoreCase));
                        if (user != null)
                        {
                            user.ManagerUpn = managerUpn;
                            user.DistinguishedName = distinguishedName?.ToString();
                            // The unboxing cast accepts only a boolean or null; any other value
                            // type throws, and the catch skips this whole row without touching the
                            // user.
                            user.ResetPasswordOnNextLogon = (bool?)resetPasswordOnNextLogon;
                            user.Name = name?.ToString();
                        }
                    }
                }
                catch (Exception e)
                {
                    Logging.LogSection(LogSection.Scanner, LogLevel.Warn, "Office365Client.ScanOffice365(); Getting Extra info." + Environment.NewLine + e.Message);
                }
            }
        }

        /// <summary>
        /// Flags users whose ObjectId equals the objectid of a returned row; an objectid that does
        /// not parse as a Guid throws and is logged, and that row is skipped.
        /// </summary>
        private static int GetAdministrators(IPowerShell powerShell, int maxO365ConnectionDurationInSeconds, ref List<Office365User> users)
        {
            powerShell = AddScript(powerShell, Office365Scripts.Administrators);
            System.Collections.ObjectModel.Collection<PSObject> response = powerShell.InvokeAsync(maxO365ConnectionDurationInSeconds, "Office365Client.ScanOffice365();Getting Administrators");
            List<PSObject> results = response.ToList();

            foreach (PSObject admin in results)
            {
                try
                {
                    object value = admin.Members.FirstOrDefault(p => p.Name.Equals("objectid", StringComparison.InvariantCultureIgnoreCase))?.Value;
                    if (!string.IsNullOrEmpty(value?.ToString()))
                    {
                        Guid objectId = Guid.Parse(value.ToString());
                        Office365User user = users.FirstOrDefault(u => u.ObjectId == objectId);
                        if (user != null)
                        {
                            user.IsGlobalAdministrator = true;
                        }
                    }
                }
                catch (Exception e)
                {
                    Logging.LogSection(LogSection.Scanner, LogLevel.Warn, "Office365Client.ScanOffice365(); Getting Administrators" + Environment.NewLine + e.Message);
                }
            }

            // Counts the rows the script returned, including ones that matched no user or failed
            // to parse.
            return results.Count;
        }

        /// <summary>
        /// Builds each group with its own properties and resolves its member list against the users
        /// already collected, so groups refer to the same user objects as the organization does.
        /// </summary>
        private static List<Office365Group> GetOffice365Groups(IPowerShell powerShell, int maxO365ConnectionDurationInSeconds, ref List<Office365User> users)
        {
            List<Office365Group> result = new List<Office365Group>();
            powerShell = AddScript(powerShell, Office365Scripts.Groups);
            System.Collections.ObjectModel.Collection<PSObject> response = powerShell.InvokeAsync(maxO365ConnectionDurationInSeconds, "Office365Client.ScanOffice365(); Getting group");
            List<PSObject> psResults = response.ToList();
            foreach (PSObject group in psResults)
            {
                try
                {
                    // MailEnabled and SecurityEnabled start out false and Users starts out empty,
                    // so these hold values even when the row lacks them.
                    Office365Group objGroup = new Office365Group
                    {
                        MailEnabled = false,
                        SecurityEnabled = false,
                        Users = new List<Office365User>()
                    };

                    // The row's id member is excluded when copying properties onto the group.
                    SetPropertiesFromPsObject(objGroup, group, ["id"], _groupType);

                    object value = group.Members.FirstOrDefault(p => p.Name.Equals("members", StringComparison.InvariantCultureIgnoreCase))?.Value;
                    if (!string.IsNullOrEmpty(value?.ToString()))
                    {
                        // The members text is stripped of "ObjectID: " prefixes and split on "; ".
                        // For example, "ObjectID: a; ObjectID: b" becomes ["a", "b"].
                        string[] ids = value.ToString().Replace("ObjectID: ", string.Empty).Split(new [] { "; " }, StringSplitOptions.RemoveEmptyEntries);
                        // Ids are compared with Guid.ToString(), which gives lower-case hyphenated
                        // text, so only ids in that exact form match; Distinct keeps a user listed
                        // twice from being added twice.
                        foreach (Office365User user in users.Where(u => ids.Contains(u.ObjectId.ToString())).Distinct().ToList())
                        {
                            objGroup.Users.Add(user);
                        }
                    }

                    result.Add(objGroup);
                }
                catch (Exception e)
                {
                    Logging.LogSection(LogSection.Scanner, LogLevel.Warn, "Office365Client.ScanOffice365(); Getting group" + Environment.NewLine + e.Message);
                }
            }

            return result;
        }

        /// <summary>
        /// Copies each returned row onto a new Office365Mailbox, skipping its id member; a row that
        /// throws is logged and left out.
        /// </summary>
        private static List<Office365Mailbox> GetOffice365Mailboxes(IPowerShell powerShell, int maxO365ConnectionDurationInSeconds)
        {
            List<Office365Mailbox> result = new List<Office365Mailbox>();
            powerShell = AddScript(powerShell, Office365Scripts.Mailboxes);
            System.Collections.ObjectModel.Collection<PSObject> response = powerShell.InvokeAsync(maxO365ConnectionDurationInSeconds, "Office365Client.ScanOffice365(); Getting mailbox");
            List<PSObject> psResults = response.ToList();
            foreach (PSObject mailbox in psResults)
            {
                try
                {
                    Office365Mailbox objMailbox = new Office365Mailbox();
                    SetPropertiesFromPsObject(objMailbox, mailbox, ["id"], _mailboxType);

                    result.Add(objMailbox);
                }
                catch (Exception e)
                {
                    Logging.LogSection(LogSection.Scanner, LogLevel.Warn, "Office365Client.ScanOffice365(); Getting Mailboxes" + Environment.NewLine + e.Message);
                }
            }

            return result;
        }

        /// <summary>
        /// Reads each SKU row into an Office365License with empty Users and ServicePlans lists; the
        /// Users lists are filled later by GetOffice365Users.
        /// </summary>
        private static List<Office365License> GetOffice365Licenses(IPowerShell powerShell, int maxO365ConnectionDurationInSeconds)
        {
            List<Office365License> result = new List<Office365License>();
            powerShell = AddScript(powerShell, Office365Scripts.Licenses);
            System.Collections.ObjectModel.Collection<PSObject> response = powerShell.InvokeAsync(maxO365ConnectionDurationInSeconds, "Office365Client.ScanOffice365(); Getting license");
            List<PSObject> psResults = response.ToList();
            foreach (PSObject license in psResults)
            {
                try
                {
                    object skuId = license.Members.FirstOrDefault(p => p.Name.Equals("skuid", StringComparison.InvariantCultureIgnoreCase))?.Value;
                    object consumedunits = license.Members.FirstOrDefault(p => p.Name.Equals("consumedunits", StringComparison.InvariantCultureIgnoreCase))?.Value;
                    object skupartnumber = license.Members.FirstOrDefault(p => p.Name.Equals("skupartnumber", StringComparison.InvariantCultureIgnoreCase))?.Value;
                    object appliesto = license.Members.FirstOrDefault(p => p.Name.Equals("appliesto", StringComparison.InvariantCultureIgnoreCase))?.Value;
                    object capabilitystatus = license.Members.FirstOrDefault(p => p.Name.Equals("capabilitystatus", StringComparison.InvariantCultureIgnoreCase))?.Value;
                    object prepaidunits = license.Members.FirstOrDefault(p => p.Name.Equals("prepaidunits", StringComparison.InvariantCultureIgnoreCase))?.Value;
                    // The prepaid unit counts are read by reflection from the nested prepaidunits
                    // object; if that object lacks one of these properties, GetValue runs on a
                    // null PropertyInfo, the row throws, and the license is skipped.
                    object prepaidUnitsConverted = prepaidunits?.GetType().GetProperty("Enabled").GetValue(prepaidunits, null);
                    object prepaidUnitsSuspended = prepaidunits?.GetType().GetProperty("Suspended").GetValue(prepaidunits, null);
                    object prepaidUnitsWarning = prepaidunits?.GetType().GetProperty("Warning").GetValue(prepaidunits, null);

                    // Missing counts become -1, which separates "not reported" from a real zero; a
                    // count whose text is not an integer makes int.Parse throw, and the license is
                    // dropped. A missing skuid becomes Guid.Empty.
                    Office365License objLicense = new Office365License
                    {
                        SkuId = skuId == null ? Guid.Empty : Guid.Parse(skuId.ToString()),
                        ConsumedUnits = int.Parse(consumedunits != null ? consumedunits.ToString() : "-1"),
                        PrepaidUnitsEnabled = int.Parse(prepaidUnitsConverted != null ? prepaidUnitsConverted.ToString() : "-1"),
                        PrepaidUnitsSuspended = int.Parse(prepaidUnitsSuspended != null ? prepaidUnitsSuspended.ToString() : "-1"),
                        PrepaidUnitsWarning = int.Parse(prepaidUnitsWarning != null ? prepaidUnitsWarning.ToString() : "-1"),
                        SkuPartNumber = skupartnumber != null ? skupartnumber.ToString() : string.Empty,
                        AppliesTo = appliesto != null ? appliesto.ToString() : string.Empty,
                        CapabilityStatus = capabilitystatus != null ? capabilitystatus.ToString() : null,
                        Users = new List<Office365User>(),
                        ServicePlans = new List<Office365ServicePlan>()
                    };

                    GetOffice365ServicePlans(license, objLicense);

                    result.Add(objLicense);
                }
                catch (Exception e)
                {
                    Logging.LogSection(LogSection.Scanner, LogLevel.Warn, "Office365Client.ScanOffice365(); Getting Licenses" + Environment.NewLine + e.Message);
                }
            }

            return result;
        }

        /// <summary>
        /// Adds one Office365ServicePlan per entry of the license row's serviceplans collection; it
        /// does nothing when the member is missing.
        /// </summary>
        private static void GetOffice365ServicePlans(PSObject license, Office365License result)
        {
            object serviceplans = license.Members.FirstOrDefault(p => p.Name.Equals("serviceplans", StringComparison.InvariantCultureIgnoreCase))?.Value;
            if (serviceplans is null) return;

            PropertyInfo[] properties = GetPropertiesForType(typeof(Office365ServicePlan));
            foreach (var serviceplan in (serviceplans as IEnumerable<object>))
            {
                try
                {
                    Office365ServicePlan objServicePlan = new Office365ServicePlan();
                    foreach (PropertyInfo prop in properties)
                    {
                        string propertyName = prop.Name;
                        // DelayedProvisioningStatus and Id are never copied; every other property
                        // is looked up on the plan object by name, ignoring case.
                        if (!string.Equals(propertyName, "delayedprovisioningstatus", StringComparison.InvariantCultureIgnoreCase) && !string.Equals(propertyName, "id", StringComparison.InvariantCultureIgnoreCase)) 
                        { 
                            object value = serviceplan?.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase)?.GetValue(serviceplan, null);

                            if (value is not null)
                            {
                                try
                                {
                                    // Values are assigned with no conversion, so a plan property
                                    // whose type differs from the target throws and is logged, and
                                    // the property is left at its default.
                                    prop.SetValue(objServicePlan, value, null);
                                }
                                catch (Exception ex)
                                {
                                    Logging.LogSection(LogSection.Scanner, LogLevel.Error, "Office365Client.ScanOffice365(); Setting " + prop.Name + " for " + objServicePlan.GetType().Name + "; " + ex.Message);
                                }
                            }
                        }
                    }

                    result.ServicePlans.Add(objServicePlan);
                }
                catch (Exception e)
                {
                    Logging.LogSection(LogSection.Scanner, LogLevel.Warn, "Office365Client.ScanOffice365(); Getting serviceplans" + Environment.NewLine + e.Message);
                }
            }
        }

        /// <summary>
        /// Builds the plan list from a row's assignedplans member; when the member is absent the
        /// list comes back empty, which GetOffice365Users reads as not licensed.
        /// </summary>
        private static List<Office365AssignedPlan> GetAssignedPlans(PSObject result)
        {
            var assignedPlans = new List<Office365AssignedPlan>();
            object plans = result.Members.FirstOrDefault(p => p.Name.Equals("assignedplans", StringComparison.InvariantCultureIgnoreCase))?.Value;
            if (plans is null)
            {
                return assignedPlans;
            }

            // These three are excluded from copying; the comparison below ignores case, so
            // "objectid" is excluded too.
            string[] excludedProperties = ["Id", "ObjectID", "AssignedTimestamp"];
            foreach (var plan in (plans as IEnumerable<object>))
            {
                try
                {
                    Office365AssignedPlan assignedPlan = new Office365AssignedPlan();
                    // Property metadata is fetched again for every plan; the set is the same each
                    // time, since it depends only on _assignedPlanType.
                    PropertyInfo[] properties = GetPropertiesForType(_assignedPlanType);
                    foreach (PropertyInfo prop in properties)
                    {
                        if (!excludedProperties.Contains(prop.Name, StringComparer.InvariantCultureIgnoreCase))
                        {
                            object value = plan?.GetType().GetProperty(prop.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase)?.GetValue(plan, null);

                            if (value is not null)
                            {
                                try
                                {
                                    prop.SetValue(assignedPlan, value, null);
                                }
                                catch (Exception ex)
                                {
                                    Logging.LogSection(LogSection.Scanner, LogLevel.Error, "Office365Client.ScanOffice365(); Setting " + prop.Name + " for " + assignedPlan.GetType().Name + "; " + ex.Message);
                                }
                            }
                        }
                    }

                    assignedPlans.Add(assignedPlan);
                }
                catch (Exception e)
                {
                    Logging.LogSection(LogSection.Scanner, LogLevel.Warn, "Office365Client.ScanOffice365(); Getting AssignedPlans" + Environment.NewLine + e.Message);
                }
            }

            return assignedPlans;
        }

        /// <summary>
        /// Keeps only the display name and mail of each contact row, using empty strings in place
        /// of missing values.
        /// </summary>
        private static List<Office365Contact> GetOffice365Contacts(IPowerShell powerShell, int maxO365ConnectionDurationInSeconds)
        {
            List<Office365Contact> result = new List<Office365Contact>();
            powerShell = AddScript(powerShell, Office365Scripts.Contacts);

            System.Collections.ObjectModel.Collection<PSObject> response = powerShell.InvokeAsync(maxO365ConnectionDurationInSeconds, "Office365Client.ScanOffice365(); Getting contact");
            List<PSObject> psResults = response.ToList();

            foreach (PSObject contact in psResults)
            {
                try
                {
                    object displayName = contact.Members.FirstOrDefault(p => p.Name.Equals("displayname", StringComparison.InvariantCultureIgnoreCase))?.Value;
                    object mail = contact.Members.FirstOrDefault(p => p.Name.Equals("mail", StringComparison.InvariantCultureIgnoreCase))?.Value;

                    Office365Contact office365Contact = new Office365Contact
                    {
                        DisplayName = displayName != null ? displayName.ToString() : string.Empty,
                        Mail = mail != null ? mail.ToString() : string.Empty
                    };

                    result.Add(office365Contact);
                }
                catch (Exception e)
                {
                    Logging.LogSection(LogSection.Scanner, LogLevel.Warn, "Office365Client.ScanOffice365(); Getting Contacts" + Environment.NewLine + e.Message);
                }
            }

            return result;
        }

        /// <summary>
        /// Runs the initiation script and returns its distinct error texts, leaving out two known
        /// messages that do not stop the scan. Each kept error is also logged and added to the
        /// result on its own.
        /// </summary>
        private static List<string> GetPowershellErrors(Office365ScanResult result, IPowerShell powerShell, string scanServer)
        {
            var errors = new List<string>();
            RunScript(powerShell, Office365Scripts.Initiate);
            foreach (var error in powerShell.Streams.Error)
            {
                if (error.ToString() != "This session is not created by using the Connect-MsolService command." && error.ToString() != "Connect-MsolService : Access denied")
                {
                    var message = "Office365Client.ScanOffice365(); " + error;
                    Logging.LogSection(LogSection.Scanner, LogLevel.Error, message);
                    result.Errors.Add(new Error(ScanningErrorType.O365ScanScriptError, message, scanServer));
                    errors.Add(error.ToString());
                }
            }

            // The error stream and command list are cleared so that the next script on this shared
            // session does not pick up these records or re-run these commands.
            powerShell.Streams.Error.Clear();
            powerShell.Commands.Clear();
            return errors.Distinct().ToList();
        }

        /// <summary>
        /// Puts the credential's username and password into the runspace as variables, adds the
        /// proxy settings, and runs the connection script. It returns the distinct errors that run
        /// left behind, so an empty list means the login succeeded.
        /// </summary>
        private static List<string> GetCredentialErrors(Office365ScanResult result, IPowerShell powerShell, SystemCredential systemCredential, string scanServer)
        {
            string reply = string.Empty;

            Logging.LogSection(LogSection.Scanner, LogLevel.Error, "Office365Client.ScanOffice365(); getting information with credentials: " + systemCredential.Name);
            var errors = new List<string>();
            powerShell.Runspace.SessionStateProxy.SetVariable("myUserName", systemCredential.Username);
            powerShell.Runspace.SessionStateProxy.SetVariable("myPassword", systemCredential.Password);

            AddProxyToPowerShell(powerShell);

            // connect with credentials
            RunScript(powerShell, Office365Scripts.Connection);

            // An error record in the AuthenticationError category is treated as a failed login;
            // all other records are handled per record in the else branch.
            var error = powerShell.Streams.Error.FirstOrDefault(c => c.CategoryInfo != null && string.Equals(c.CategoryInfo.Category.ToString(), "AuthenticationError", StringComparison.InvariantCultureIgnoreCase));
            if (error != null)
            {
                // This code gets its own log message naming the credential; either way, the same
                // generic Connect-MsolService error is returned.
                if (error.ToString().ToLowerInvariant().Contains("aadsts90002"))
                {
                    Logging.LogSection(LogSection.Scanner, LogLevel.Error, "One of the credentials: " + systemCredential.Name + " is not an Office365 admin");
                }
                else
                {
                    Logging.LogSection(LogSection.Scanner, LogLevel.Error, "Office365Client.ScanOffice365(); " + string.Join(Environment.NewLine, error));
                }

                reply = "Connect-MsolService error for credentialname: " + systemCredential.Name;
                result.Errors.Add(new Error(ScanningErrorType.O365LoginError, reply.Substring(0, Math.Min(reply.Length, 3500)), scanServer));
                errors.Add(reply.Substring(0, Math.Min(reply.Length, 3500)));
            }
            else
            {
                // The reply is rebuilt from the whole stream on every pass, so with three records
                // three result errors are added, each holding all three texts, while the returned
                // list gets each record's own text.
                foreach (var errorRecord in powerShell.Streams.Error)
                {
                    reply = "Office365Client.ScanOffice365(); " + string.Join(Environment.NewLine, powerShell.Streams.Error);
                    Logging.LogSection(LogSection.Scanner, LogLevel.Error, reply);
                    result.Errors.Add(new Error(ScanningErrorType.O365ScanScriptError, reply.Substring(0, Math.Min(reply.Length, 3500)), scanServer));
                    string errorText = errorRecord.ToString();
                    errors.Add(errorText.Substring(0, Math.Min(errorText.Length, 3500)));
                }
            }

            // Clearing here lets the data scripts that follow on this session start with an empty
            // error stream.
            powerShell.Streams.Error.Clear();
            powerShell.Commands.Clear();

            return errors.Distinct().ToList();
        }

        /// <summary>
        /// When the provider returns settings, the proxy URL and port are set as runspace
        /// variables, plus a username and password if a credential is present; with no settings,
        /// the runspace is left as it is.
        /// </summary>
        private static void AddProxyToPowerShell(IPowerShell powerShell)
        {
            ClientProxySettings proxySettings = _clientProxySettingsProvider.GetClientProxySettings();
            if (proxySettings is not null)
            {
                powerShell.Runspace.SessionStateProxy.SetVariable("proxyUrl", proxySettings.Url);
                powerShell.Runspace.SessionStateProxy.SetVariable("proxyPort", proxySettings.Port);
                // The cast needs a NetworkCredential or null; any other ICredentials type would
                // throw here.
                NetworkCredential credential = (NetworkCredential)proxySettings.Credential;
                if (credential != null)
                {
                    powerShell.Runspace.SessionStateProxy.SetVariable("proxyUsername", string.IsNullOrWhiteSpace(credential.Domain) ? credential.UserName : $@"{credential.Domain}\{credential.UserName}");
                    powerShell.Runspace.SessionStateProxy.SetVariable("proxyPassword", credential.Password);
                }
            }
        }

        /// <summary>
        /// Tries four scripts in turn and stops at the first that returns at least one non-null
        /// row; if all four come back empty, the result is an empty list.
        /// </summary>
        private static List<Office365ActiveSyncDevice> GetOffice365ActiveSyncDevices(IPowerShell powerShellClient, int maxO365ConnectionDurationInSeconds)
        {
            var result = new List<Office365ActiveSyncDevice>();
            Logging.LogSection(LogSection.Scanner, LogLevel.Error, "Office365Client.ScanOffice365(); get active sync devices through new Exchange Online way");
            var psResult = AddScript(powerShellClient, Office365Scripts.GetMobileDevicesUnlimitedWithStatistics);
            var response = psResult.InvokeAsync(maxO365ConnectionDurationInSeconds, "Office365Client.ScanOffice365(); Getting active sync devices");
            // An empty response, or one made up only of null entries, counts as failure and moves
            // on to the next script.
            if (response.Count <= 0 || response.All(r => r is null))
            {
                Logging.LogSection(LogSection.Scanner, LogLevel.Error, "Office365Client.ScanOffice365(); get active sync devices through old Exchange Online way");
                // Each fallback builds on the instance returned by the previous AddScript, and the
                // last response is kept even if it is still empty.
                psResult = AddScript(psResult, Office365Scripts.GetMobileDevicesUnlimited);
                response = psResult.InvokeAsync(maxO365ConnectionDurationInSeconds, "Office365Client.ScanOffice365(); Getting active sync devices");

                if (response.Count <= 0 || response.All(r => r is null))
                {
                    Logging.LogSection(LogSection.Scanner, LogLevel.Error, "Office365Client.ScanOffice365(); get active sync devices through new Exchange Online way with limited device information");
                    psResult = AddScript(psResult, Office365Scripts.GetMobileDevicesLimitedWithStatistics);
                    response = psResult.InvokeAsync(maxO365ConnectionDurationInSeconds, "Office365Client.ScanOffice365(); Getting active sync devices");

                    if (response.Count <= 0 || response.All(r => r is null))
                    {
                        Logging.LogSection(LogSection.Scanner, LogLevel.Error, "Office365Client.ScanOffice365(); get active sync devices through old Exchange Online way with limited device information");
                        psResult = AddScript(psResult, Office365Scripts.GetMobileDevicesLimited);
                        response = psResult.InvokeAsync(maxO365ConnectionDurationInSeconds, "Office365Client.ScanOffice365(); Getting active sync devices");
                    }
                }
            }

            if (response.Count > 0)
            {
                foreach (var device in response.ToList())
                {
                    if (device is not null)
                    {
                        try
                        {
                            var mobileDevice = new Office365ActiveSyncDevice();
                            // FirstSyncTime, LastSuccessSyncTime and id are excluded from the
                            // generic copy onto the device object.
                            SetPropertiesFromPsObject(mobileDevice, device, ["firstsynctime", "lastsuccesssynctime", "id"], _activeSyncDeviceType);
                            if (!string.IsNullOrEmpty(mobileDevice.Identity))
                            {
                                // The mailbox is the part of Identity before the first backslash;
                                // for example, "mbx\dev1" gives "mbx", and an Identity with no
                                // backslash is used whole.
                                mobileDevice.Mailbox = mobileDevice.Identity.Split('\\')[0];
                            }

                            if (string.IsNullOrEmpty(mobileDevice.DeviceFriendlyName))
                            {
                                // When the script gives no friendly name, the device's Name is
                                // used instead, so devices from the limited scripts still have a
                                // display label.
                                mobileDevice.DeviceFriendlyName = mobileDevice.Name;
                            }

                            result.Add(mobileDevice);
                        }
                        catch (Exception e)
                        {
                            Logging.LogSection(LogSection.Scanner, LogLevel.Warn, "Office365Client.ScanOffice365(); Getting ActiveSync devices" + Environment.NewLine + e.Message);
                        }
                    }
                }
            }

            return result;
        }
    }
}
