using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using LS.DAL;
using LS.Enums;
using LS.WS.Exclude;
using Newtonsoft.Json;
using PrineMex.Utilities.Encryption;

namespace LS.CF
{
    /// <summary>
    /// The credential dialogs: the credentials to choose from, one credential's details, and
    /// the scanning servers the dialogs offer; a posted "addcred" stores a new credential, a
    /// posted "delcred" removes a credential and its mappings, and the posted selection of
    /// credentials ("select", type mapping) maps them to a domain or an IP range.
    /// </summary>
    public static class Credentialsactions
    {
        /// <summary>
        /// The credentials to choose from, of the request's credential type ("type") if given.
        /// </summary>
        public static DataTable SelectLoad(object sender, EventArgs e)
        {
            HttpRequest request = HttpContext.Current.Request;
            var page = sender as Page;
            if (page != null && page.IsPostBack && request["type"] == "mapping")
            {
                HttpContext.Current.Response.Write(SaveMapping(request).GetJson());
            }
            int type;
            int.TryParse(request["type"], out type);
            return DB.ExecuteDataset("SELECT CredID, Credname, Credtype FROM tsysCredentials WHERE @type = 0 OR Credtype = @type ORDER BY Credname", DB.NewDBParameter("@type", type));
        }

        public static DataTable Loadcreddetails(int id)
        {
            return DB.ExecuteDataset("SELECT * FROM tsysCredentials WHERE CredID = @id", DB.NewDBParameter("@id", id));
        }

        /// <summary>
        /// The scanning servers and the ones that can scan Office 365 (the scanning service runs
        /// as a 64-bit process on each of them).
        /// </summary>
        public static void Load(object sender, EventArgs e, out DataTable scanServers, out List<string> servers64Bit)
        {
            scanServers = DB.ExecuteDataset("SELECT * FROM tsysASServers ORDER BY Servername");
            servers64Bit = scanServers.Rows.Cast<DataRow>().Select(r => r["Servername"].ToString()).ToList();
            var page = sender as Page;
            HttpRequest request = HttpContext.Current.Request;
            int id;
            if (page != null && page.IsPostBack && request["action"] == "addcred")
            {
                HttpContext.Current.Response.Write(AddCredential(request).GetJson());
            }
            if (page != null && page.IsPostBack && request["action"] == "delcred" && int.TryParse(request["id"], out id))
            {
                General.ValidateCsrf();
                DB.ExecuteNonQuery("DELETE FROM IpRangeScanningTargetCredential WHERE CredId = @id", DB.NewDBParameter("@id", id));
                foreach (ScanningTargetRepository repository in ScanningTargetRepository.Cloud)
                {
                    repository.UnmapCredentials(id, true);
                }
                DB.ExecuteNonQuery("DELETE FROM tsysCredentials WHERE CredID = @id", DB.NewDBParameter("@id", id));
            }
        }

        /// <summary>
        /// Stores the add form's credential. Its secrets are stored under the static key with no
        /// KeyHash: the scanning service encodes them with its own key when it starts. The reply
        /// holds the row the dialogs add to their lists: id, type, name, login, icon.
        /// </summary>
        private static JsReturnObject AddCredential(HttpRequest request)
        {
            var reply = new JsReturnObject();
            int typeValue;
            // A dialog opened for a Windows target disables the type select, which then is not posted.
            var type = int.TryParse(request.Form["type"], out typeValue) ? (CredentialType)typeValue : CredentialType.Windows;
            Func<string, Guid?> guid = field => { Guid value; return Guid.TryParse(request.Form[field], out value) ? value : (Guid?)null; };
            try
            {
                int id = StoreCredential(type, request.Form["name"], request.Form["login"], request.Form["password"], request.Form["password2"], request.Form["sshKey"],
                    request.Form["apikey"], request.Form["jsonKey"], request.Form["apiurl"], request.Form["context"], guid("appId"), guid("intuneAppId"));
                reply.AddedRows.Add(new[] { id.ToString(), type.ToString(), request.Form["name"], request.Form["login"] ?? "", type.GetIcon() });
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex, "Adding a credential");
                reply.Error = true;
                reply.Emsg = HttpUtility.HtmlEncode(ex.Message);
            }
            return reply;
        }

        /// <summary>
        /// Stores a credential with its secrets under the static key and no KeyHash (the scanning service encodes them
        /// with its own key when it starts); returns its id. Its errors are the caller's.
        /// </summary>
        public static int StoreCredential(CredentialType type, string name, string login, string password, string password2, string sshKey, string apiKey,
            string jsonKey, string apiUrl, string context, Guid? azureApplication, Guid? intuneApplication)
        {
            var encoder = new XTeaEncryption(true);
            Func<string, object> secret = value => string.IsNullOrWhiteSpace(value) ? null : encoder.EncodePassword(value);
            return Convert.ToInt32(DB.ExecuteScalarNoErrorHandling(@"INSERT INTO tsysCredentials (Credtype, Credname, Username, Password, Password2, SSHKey, ApiKey, JsonKey, ApiURL, Context, AzureApplicationId, IntuneApplicationId, LastChanged)
VALUES (@type, @name, @login, @password, @password2, @sshkey, @apikey, @jsonkey, @apiurl, @context, @azureapp, @intuneapp, GETDATE());
SELECT SCOPE_IDENTITY()",
                DB.NewDBParameter("@type", (int)type), DB.NewDBParameter("@name", name), DB.NewDBParameter("@login", login ?? ""),
                DB.NewDBParameter("@password", secret(password)), DB.NewDBParameter("@password2", secret(password2)), DB.NewDBParameter("@sshkey", secret(sshKey)),
                DB.NewDBParameter("@apikey", secret(apiKey)), DB.NewDBParameter("@jsonkey", secret(jsonKey)), DB.NewDBParameter("@apiurl", apiUrl),
                DB.NewDBParameter("@context", context), DB.NewDBParameter("@azureapp", azureApplication), DB.NewDBParameter("@intuneapp", intuneApplication)));
        }

        /// <summary>
        /// Maps the posted selection of credentials (JSON list of their ids) to the request's
        /// target: mtype "dom" a domain or workgroup (the new mapping's newID, or the mapping id
        /// "id"), which has one credential; mtype "ipr" an IP range (iprangeselect, or "id"); mtype
        /// "aws" an AWS scanning region (awsregionselect, or "id"); mtype "azure" an Azure target
        /// (azureselect, or "id"), which has one credential. Each is mapped where the cloud sync maps
        /// it and the scanning service reads it.
        /// The reply lists the credentials mapped: id, type, name, login, mapping type, target,
        /// icon.
        /// </summary>
        private static JsReturnObject SaveMapping(HttpRequest request)
        {
            var reply = new JsReturnObject();
            string mtype = request["mtype"];
            bool isNew = request.QueryString["new"] == "1";
            List<int> selected;
            try
            {
                selected = (JsonConvert.DeserializeObject<List<string>>(request.Form["selected"] ?? "[]") ?? new List<string>()).Select(int.Parse).ToList();
            }
            catch (FormatException)
            {
                selected = new List<int>();
            }
            string target;
            if (mtype == "dom")
            {
                target = isNew ? (request.Form["newID"] ?? "").Trim() : Convert.ToString(DB.ExecuteScalar("SELECT DomainName FROM DomainCredentialsView WHERE ScanTargetId = @id", DB.NewDBParameter("@id", request.QueryString["id"])));
                if (target == "" || selected.Count == 0)
                {
                    reply.Error = true;
                    reply.Emsg = "Enter a domain or workgroup and select a credential.";
                    return reply;
                }
                DB.ExecuteNonQuery("DELETE FROM DomainCredentialsView WHERE DomainName = @domain", DB.NewDBParameter("@domain", target));
                DB.ExecuteNonQuery("INSERT INTO DomainCredentialsView (DomainName, CredentialId, IsWorkgroup, Priority) VALUES (@domain, @cred, 0, 0)",
                    DB.NewDBParameter("@domain", target), DB.NewDBParameter("@cred", selected[0]));
                selected = selected.Take(1).ToList();
            }
            else if (mtype == "ipr")
            {
                target = isNew ? request.Form["iprangeselect"] : request.QueryString["id"];
                int range;
                if (!int.TryParse(target, out range) || selected.Count == 0)
                {
                    reply.Error = true;
                    reply.Emsg = "Select an IP range and a credential.";
                    return reply;
                }
                foreach (int credId in selected)
                {
                    DB.ExecuteNonQuery(@"INSERT INTO IpRangeScanningTargetCredential (CredId, ScanningTargetId, Priority)
SELECT @cred, @range, (SELECT COUNT(*) FROM IpRangeScanningTargetCredential WHERE ScanningTargetId = @range)
WHERE NOT EXISTS (SELECT 1 FROM IpRangeScanningTargetCredential WHERE CredId = @cred AND ScanningTargetId = @range)", DB.NewDBParameter("@cred", credId), DB.NewDBParameter("@range", range));
                }
            }
            else if (mtype == "aws" || mtype == "azure")
            {
                target = isNew ? request.Form[mtype == "aws" ? "awsregionselect" : "azureselect"] : request.QueryString["id"];
                int targetId;
                if (!int.TryParse(target, out targetId) || selected.Count == 0)
                {
                    reply.Error = true;
                    reply.Emsg = "Select a scanning target and a credential.";
                    return reply;
                }
                ScanningTargetRepository repository = mtype == "aws" ? ScanningTargetRepository.AwsRegions : ScanningTargetRepository.Azure;
                if (mtype == "azure")
                {
                    repository.UnmapCredentials(targetId);
                    selected = selected.Take(1).ToList();
                }
                foreach (int credId in selected)
                {
                    repository.MapCredential(targetId, credId);
                }
            }
            else
            {
                reply.Error = true;
                reply.Emsg = "Credentials cannot be mapped to this target here.";
                return reply;
            }
            // The scanning service reloads the credentials and their mappings when this mark moves.
            DB.ExecuteNonQuery("UPDATE tsysupdate SET Credentials = GETDATE()");
            foreach (int credId in selected)
            {
                DataTable credential = Loadcreddetails(credId);
                if (credential.Rows.Count > 0)
                {
                    var type = (CredentialType)Convert.ToInt32(credential.Rows[0]["Credtype"]);
                    reply.AddedRows.Add(new[] { credId.ToString(), type.ToString(), credential.Rows[0]["Credname"].ToString(), credential.Rows[0]["Username"].ToString(), mtype, target, type.GetIcon() });
                }
            }
            return reply;
        }
    }
}
