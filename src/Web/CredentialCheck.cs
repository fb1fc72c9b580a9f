/*
 * Answers a credential check request with JSON. For type=firstrun it splits the username into
 * domain and user, may probe the account through CheckNTUser against the local machine and then
 * the machine's domain or host name, and reports a fixed status with the resolved domain, user and
 * account string; any other type goes through UserValidator.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using LS;
using LS.Entities;
using LS.Enums;
using LS.WS.Exclude;

public partial class CredentialCheck : NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        General.CheckWebsiteAccess();
        var username = Request["Username"];
        var password = Request["Password"];
        // A missing type parameter falls back to "default", which takes the UserValidator path
        // below.
        var checkType = Request["type"] ?? "default";

        string currentDomain = "";
        string targetUser = "";
        var ip = System.Web.HttpContext.Current.Request.UserHostAddress;


        if (checkType == "firstrun")
        {
            string[] userDomain = username.Split("\\".ToCharArray());
            string targetDomain;
            JsReturnObject loginResult;
            string whatToCheck;
            if (userDomain.Length > 1) // DOMAIN\USER
            {
                loginResult = CheckNTUser.Check(userDomain[1], password, userDomain[0], Request["thisdom"]);
                targetDomain = userDomain[0];
                whatToCheck = targetDomain + @"\" + userDomain[1];
                targetUser = userDomain[1];
            }
            else
            {
                string[] userAtDomain = username.Split("@".ToCharArray());
                if (userAtDomain.Length < 2) // USER NO HOSTNAME
                {
                    currentDomain = ".";
                    loginResult = CheckNTUser.Check(userDomain[0], password, currentDomain, Request["thisdom"]);
                    int loginCode;
                    // A non-numeric Emsg is treated as code 3, which forces the domain retry
                    // below.
                    if (!int.TryParse(loginResult.Emsg, out loginCode))
                    {
                        loginCode = 3;
                    }
                    targetDomain = @".\" + userDomain[0];
                    whatToCheck = targetDomain;
                    targetUser = userDomain[0];
                    // Codes above 2 retry the same user against the machine's domain; otherwise
                    // the local result is kept.
                    if (loginCode > 2) // DOMAIN
                    {
                        var domain = IPGlobalProperties.GetIPGlobalProperties().DomainName;
                        // Without a DNS domain the host name is used; otherwise only the first
                        // label, so "a.b.c" becomes "a".
                        if (domain == "")
                        {
                            currentDomain = Dns.GetHostName();
                        }

                        else
                        {
                            currentDomain = domain.Split('.')[0];
                        }

                        loginResult = CheckNTUser.Check(userDomain[0], password, currentDomain,
                            Request["thisdom"]);
                        int.TryParse(loginResult.Emsg, out loginCode);
                        targetDomain = currentDomain + @"\" + userDomain[0];
                        whatToCheck = targetDomain;
                        targetUser = userDomain[0];
                    }
                }
                else
                {
                    // A user@host name is not checked at all, and the whole name becomes the
                    // account string.
                    loginResult = new JsReturnObject
                    {
                        Emsg = "2"
                    };
                    loginResult.AddedRows.Add(new[]
                    {
                        ""
                    });

                    targetDomain = userDomain[0];
                    whatToCheck = targetDomain;
                }
            }
            // Emsg is set to "2" whatever the probes returned, so every first run reports the same
            // status; rows follow in a fixed order: message, domain and user, account string.
            loginResult.Emsg = "2";
            loginResult.AddedRows.Add(new[]
            {
                "1337 : No need to check credentials in first run..."
            });
            loginResult.AddedRows.Add(new[]
            {
                currentDomain,
                targetUser
            });
            loginResult.AddedRows.Add(new[]
            {
                whatToCheck
            });
            Response.Write(loginResult.ToJSON());
            return;
        }
        // UserValidator fills output by reference, but only the returned status is written back.
        var output = "";
        var status = UserValidator.ValidateCredentials(username, password, ref output);
        Response.Write(status.ToJSON());
    }
}
