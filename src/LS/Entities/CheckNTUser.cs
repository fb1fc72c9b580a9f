using System;
using System.DirectoryServices;
using System.Runtime.InteropServices;
using LS.WS.Exclude;

namespace LS.Entities
{
    /// <summary>
    /// Checks a Windows account's password by binding to the domain's directory with it. Emsg of
    /// the result is the outcome: "0" valid, "1" wrong name or password, "3" the domain could not
    /// be reached (a local account, "." as domain, cannot be checked from here). The first added
    /// row is the message.
    /// </summary>
    public static class CheckNTUser
    {
        public const string Valid = "0";
        public const string InvalidCredentials = "1";
        public const string DomainUnreachable = "3";

        /// <param name="thisDomain">The domain the web server belongs to, used when domain is empty.</param>
        public static JsReturnObject Check(string username, string password, string domain, string thisDomain)
        {
            var result = new JsReturnObject();
            string target = string.IsNullOrEmpty(domain) ? thisDomain : domain;
            if (string.IsNullOrEmpty(target) || target == ".")
            {
                result.Emsg = DomainUnreachable;
                result.AddedRows.Add(new[] { "Local accounts cannot be checked from the web server." });
                return result;
            }
            try
            {
                using (var entry = new DirectoryEntry("LDAP://" + target, target + "\\" + username, password, AuthenticationTypes.Secure))
                {
                    object bound = entry.NativeObject;
                }
                result.Emsg = Valid;
                result.AddedRows.Add(new[] { "Credentials are valid." });
            }
            catch (DirectoryServicesCOMException ex)
            {
                result.Emsg = InvalidCredentials;
                result.AddedRows.Add(new[] { ex.Message });
            }
            catch (COMException ex)
            {
                result.Emsg = DomainUnreachable;
                result.AddedRows.Add(new[] { ex.Message });
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex, "Credential check for " + target + "\\" + username);
                result.Emsg = DomainUnreachable;
                result.AddedRows.Add(new[] { ex.Message });
            }
            return result;
        }
    }
}
