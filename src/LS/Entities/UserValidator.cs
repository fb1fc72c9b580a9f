using LS.WS.Exclude;

namespace LS.Entities
{
    /// <summary>
    /// Checks the credentials typed into a credential form: "DOMAIN\user", "user@domain" or a
    /// user of the web server's domain.
    /// </summary>
    public static class UserValidator
    {
        /// <summary>
        /// The outcome of the check (see CheckNTUser); output receives its message. Error is set
        /// when the credentials are not valid.
        /// </summary>
        public static JsReturnObject ValidateCredentials(string username, string password, ref string output)
        {
            string user = username ?? "";
            string domain = "";
            int slash = user.IndexOf('\\');
            int at = user.IndexOf('@');
            if (slash >= 0)
            {
                domain = user.Substring(0, slash);
                user = user.Substring(slash + 1);
            }
            else if (at >= 0)
            {
                domain = user.Substring(at + 1);
                user = user.Substring(0, at);
            }
            string thisDomain = System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties().DomainName;
            JsReturnObject result = CheckNTUser.Check(user, password, domain, thisDomain);
            output = result.AddedRows.Count > 0 ? result.AddedRows[0][0] : "";
            result.Error = result.Emsg != CheckNTUser.Valid;
            return result;
        }
    }
}
