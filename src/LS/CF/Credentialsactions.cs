using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using LS.DAL;
using LS.Enums;
using LS.Extensions;
using LS.WS.Exclude;
using Newtonsoft.Json;
using PrineMex.Utilities.Encryption;

namespace LS.CF
{
    /// <summary>
    /// The credential dialogs: the credentials to choose from, one credential's details, and
    /// the scanning servers the dialogs offer; a posted "addcred" stores a new credential,
    /// "editcred" its changes, "delcred" removes a credential and its mappings, "clearcred"
    /// clears a global credential's login and secrets, "importcredentials" adds the credentials
    /// of a CSV file, and the posted selection of credentials ("select", type mapping) maps them
    /// to a target; the credentials page's mapping list unassigns one credential
    /// ("DeleteAssignedCred"), orders a target's credentials ("CredDomainPrior") and removes a
    /// target's mapping ("delMapping"). Each change moves tsysupdate.Credentials.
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
            if (request.HttpMethod == "POST" && request["action"] == "delcred" && int.TryParse(request["id"], out id))
            {
                General.ValidateCsrf();
                foreach (string mapping in new[] { "IpRangeScanningTargetCredential", "UniqueIPCredential", "UniqueWindowsCredential" })
                {
                    DB.ExecuteNonQuery("DELETE FROM " + mapping + " WHERE CredId = @id", DB.NewDBParameter("@id", id));
                }
                DB.ExecuteNonQuery("DELETE FROM DomainCredentialsView WHERE CredentialId = @id", DB.NewDBParameter("@id", id));
                foreach (ScanningTargetRepository repository in ScanningTargetRepository.Cloud)
                {
                    repository.UnmapCredentials(id, true);
                }
                DB.ExecuteNonQuery("DELETE FROM tsysCredentials WHERE CredID = @id", DB.NewDBParameter("@id", id));
                Changed();
            }
            JsReturnObject reply = request.HttpMethod != "POST" ? null : ListAction(request, page != null && page.IsPostBack);
            if (reply != null)
            {
                HttpContext.Current.Response.Write(reply.GetJson());
                HttpContext.Current.Response.End();
            }
        }

        /// <summary>
        /// The posts of the edit and import dialogs and of the credentials page's lists; null for other requests.
        /// </summary>
        private static JsReturnObject ListAction(HttpRequest request, bool isPostBack)
        {
            var reply = new JsReturnObject { ReturnValues = new Dictionary<string, object>() };
            int id;
            int.TryParse(request.QueryString["id"], out id);
            try
            {
                switch (request.QueryString["action"])
                {
                    case "editcred":
                        if (!isPostBack)
                        {
                            return null;
                        }
                        EditCredential(id, request.Form, reply);
                        break;
                    case "clearcred":
                        DB.ExecuteNonQuery(@"UPDATE tsysCredentials SET Username = '', Password = NULL, Password2 = NULL, SSHKey = NULL, ApiKey = NULL, JsonKey = NULL,
    KeyHash = NULL, LastChanged = GETDATE() WHERE CredID = @id AND IsGlobal = 1", DB.NewDBParameter("@id", id));
                        break;
                    case "DeleteAssignedCred":
                        Unassign(request.QueryString["type"], request.QueryString["id"], int.Parse(request.QueryString["CredID"]));
                        break;
                    case "CredDomainPrior":
                        int priority = 0;
                        foreach (string key in request.Form.AllKeys.Where(k => k != null && System.Text.RegularExpressions.Regex.IsMatch(k, @"^\d+\[\]$")))
                        {
                            SetPriority(request.QueryString["type"], request.QueryString["domain"], int.Parse(request.Form[key]), priority++);
                        }
                        break;
                    case "delMapping":
                        DeleteMapping(request.Form["type"], request.Form["id"]);
                        break;
                    case "importcredentials":
                        reply.Emsg = Import(request.Files.Count > 0 ? request.Files[0] : null).ToString();
                        break;
                    default:
                        return null;
                }
                if (!reply.Error)
                {
                    Changed();
                }
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex, "Credentials: " + request.QueryString["action"]);
                reply.Error = true;
                reply.Emsg = HttpUtility.HtmlEncode(ex.Message);
            }
            return reply;
        }

        /// <summary>
        /// The edit dialog's changes of a credential: the fields it posts (the name, the login, the API URL, context,
        /// application ids, SCCM server, the SNMP flags) and the secrets entered anew (not the "*****" it shows), which are
        /// encoded as the scanning service reads them, with the row's other secrets under the same key. A missing name or
        /// login is named in ReturnValues.
        /// </summary>
        private static void EditCredential(int id, System.Collections.Specialized.NameValueCollection form, JsReturnObject reply)
        {
            DataTable current = Loadcreddetails(id);
            if (current.Rows.Count == 0)
            {
                throw new ArgumentException("This credential was not found.");
            }
            var type = (CredentialType)Convert.ToInt32(current.Rows[0]["Credtype"]);
            foreach (string required in new[] { "name", "login" })
            {
                if (form[required] != null && form[required].Trim() == "" && (required == "name" || type != CredentialType.Community))
                {
                    reply.ReturnValues[required] = true;
                }
            }
            if (reply.ReturnValues.Count > 0)
            {
                reply.Error = true;
                reply.Emsg = "Fill in the marked fields.";
                return;
            }
            var values = new Dictionary<string, object>();
            var fields = new Dictionary<string, string>
            {
                { "name", "Credname" }, { "login", "Username" }, { "apiurl", "ApiURL" }, { "context", "Context" }, { "sccmServer", "SccmServer" }
            };
            foreach (var field in fields.Where(f => form[f.Key] != null))
            {
                values[field.Value] = form[field.Key].Trim();
            }
            Guid application;
            if (Guid.TryParse(form["appId"], out application))
            {
                values["AzureApplicationId"] = application;
            }
            if (Guid.TryParse(form["intuneAppId"], out application))
            {
                values["IntuneApplicationId"] = application;
            }
            if (type == CredentialType.SNMPv3 && form["authtype"] != null)
            {
                values["Flags"] = int.Parse(form["authtype"]) + int.Parse(form["privacytype"] ?? "0");
            }
            else if (type == CredentialType.Community)
            {
                values["Flags"] = form["usesnmp1"] == "on" && form["usesnmp2"] != "on" ? 1 : form["usesnmp2"] == "on" && form["usesnmp1"] != "on" ? 2 : 0;
            }
            var secrets = new Dictionary<string, string> { { "password", "Password" }, { "password2", "Password2" }, { "sshKey", "SSHKey" }, { "apikey", "ApiKey" }, { "jsonKey", "JsonKey" } };
            var encryption = new CredentialEncryption();
            foreach (var secret in secrets.Where(f => form[f.Key] != null && form[f.Key] != "*****"))
            {
                int? keyHash;
                string encoded = encryption.EncodePassword(form[secret.Key], out keyHash);
                values[secret.Value] = form[secret.Key] == "" ? null : encoded;
                values["KeyHash"] = keyHash;
                values["KeyHashValid"] = true;
            }
            // The row's other secrets move to the key of its new KeyHash, so that the service reads all of them.
            foreach (string other in secrets.Values.Where(c => values.ContainsKey("KeyHash") && !values.ContainsKey(c) && current.Rows[0][c] != DBNull.Value))
            {
                values[other] = encryption.Reencode(current.Rows[0][other].ToString(), current.Rows[0]["KeyHash"] as int?);
            }
            var parameters = new List<System.Data.SqlClient.SqlParameter> { DB.NewDBParameter("@id", id) };
            parameters.AddRange(values.Select((v, i) => DB.NewDBParameter("@v" + i, v.Value ?? DBNull.Value)));
            DB.ExecuteScalarNoErrorHandling("UPDATE tsysCredentials SET " + string.Concat(values.Keys.Select((c, i) => c + " = @v" + i + ", ")) + "LastChanged = GETDATE() WHERE CredID = @id",
                parameters.ToArray());
        }

        /// <summary>
        /// The repository of the credentials of a cloud target type, as the credentials page names the type.
        /// </summary>
        private static ScanningTargetRepository CloudRepository(string type)
        {
            switch ((type ?? "").ToLowerInvariant())
            {
                case "aws":
                    return ScanningTargetRepository.AwsRegions;
                case "office365":
                    return ScanningTargetRepository.Office365;
                case "azure":
                    return ScanningTargetRepository.Azure;
                case "intune":
                    return ScanningTargetRepository.Intune;
                case "sccm":
                    return ScanningTargetRepository.Sccm;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Unassigns a credential from the target of a mapping (type as the page's script names it: dom, windows, ipr, ip
        /// or a cloud type; id the mapping's target).
        /// </summary>
        private static void Unassign(string type, string target, int credential)
        {
            ScanningTargetRepository repository = CloudRepository(type);
            if (repository != null)
            {
                repository.UnmapCredential(int.Parse(target), credential);
                return;
            }
            string sql = type == "dom" ? "DELETE FROM DomainCredentialsView WHERE ScanTargetId = @target AND CredentialId = @credential"
                : type == "windows" ? "DELETE FROM UniqueWindowsCredential WHERE AssetUnique = @target AND CredId = @credential"
                : type == "ipr" ? "DELETE FROM IpRangeScanningTargetCredential WHERE ScanningTargetId = @target AND CredId = @credential"
                : "DELETE FROM UniqueIPCredential WHERE IpAddress = @target AND CredId = @credential";
            DB.ExecuteScalarNoErrorHandling(sql, DB.NewDBParameter("@target", target ?? ""), DB.NewDBParameter("@credential", credential));
        }

        /// <summary>
        /// A credential's priority (0 first) on the target of a mapping (type as the page's sort script names it: domain,
        /// iprange, a cloud type, or All for an IP address).
        /// </summary>
        private static void SetPriority(string type, string target, int credential, int priority)
        {
            ScanningTargetRepository repository = CloudRepository(type);
            if (repository != null)
            {
                repository.SetPriority(int.Parse(target), credential, priority);
                return;
            }
            string sql = type == "domain" ? "UPDATE DomainCredentialsView SET Priority = @priority WHERE ScanTargetId = @target AND CredentialId = @credential"
                : type == "iprange" ? "UPDATE IpRangeScanningTargetCredential SET Priority = @priority WHERE ScanningTargetId = @target AND CredId = @credential"
                : "UPDATE UniqueIPCredential SET Priority = @priority WHERE IpAddress = @target AND CredId = @credential";
            DB.ExecuteScalarNoErrorHandling(sql, DB.NewDBParameter("@priority", priority), DB.NewDBParameter("@target", target ?? ""), DB.NewDBParameter("@credential", credential));
        }

        /// <summary>
        /// Removes all credentials of a mapping (type the mapping type's description, id its target).
        /// </summary>
        private static void DeleteMapping(string type, string target)
        {
            CredentialMappingType mappingType = Enum.GetValues(typeof(CredentialMappingType)).Cast<CredentialMappingType>()
                .FirstOrDefault(t => t.GetDescription() == HttpUtility.HtmlDecode(type ?? ""));
            switch (mappingType)
            {
                case CredentialMappingType.Domain:
                    DB.ExecuteNonQuery("DELETE FROM DomainCredentialsView WHERE ScanTargetId = @target", DB.NewDBParameter("@target", target));
                    break;
                case CredentialMappingType.IpRange:
                    DB.ExecuteNonQuery("DELETE FROM IpRangeScanningTargetCredential WHERE ScanningTargetId = @target", DB.NewDBParameter("@target", target));
                    break;
                case CredentialMappingType.IpAddress:
                    DB.ExecuteNonQuery("DELETE FROM UniqueIPCredential WHERE IpAddress = @target", DB.NewDBParameter("@target", target));
                    break;
                case CredentialMappingType.WindowsComputer:
                    DB.ExecuteNonQuery("DELETE FROM UniqueWindowsCredential WHERE AssetUnique = @target", DB.NewDBParameter("@target", target));
                    break;
                case CredentialMappingType.Sccm:
                    ScanningTargetRepository.Sccm.UnmapCredentials(int.Parse(target));
                    break;
                default:
                    throw new ArgumentException("This mapping cannot be deleted here.");
            }
        }

        /// <summary>
        /// Adds the credentials of a CSV file whose first line names the add dialog's fields (type, by number or name,
        /// name, login, password, password2, sshKey, apikey, jsonKey, apiurl, context, appId, intuneAppId); returns how many.
        /// Nothing is added when a line has no name or an unknown type.
        /// </summary>
        private static int Import(HttpPostedFile file)
        {
            List<string[]> lines = file == null ? new List<string[]>() : General.ParseCSV(file.InputStream, 10001);
            if (lines.Count < 2)
            {
                throw new ArgumentException("The file holds no credentials.");
            }
            List<string> columns = lines[0].Select(c => c.Trim().ToLowerInvariant()).ToList();
            Func<string[], string, string> field = (line, name) => columns.IndexOf(name.ToLowerInvariant()) is int i && i >= 0 && i < line.Length && line[i].Trim() != "" ? line[i].Trim() : null;
            var credentials = new List<Tuple<CredentialType, string[]>>();
            var errors = new List<string>();
            for (int n = 1; n < lines.Count; n++)
            {
                string typeName = field(lines[n], "type") ?? "";
                CredentialType type = Enum.GetValues(typeof(CredentialType)).Cast<CredentialType>()
                    .FirstOrDefault(t => ((int)t).ToString() == typeName || t.ToString().Equals(typeName, StringComparison.OrdinalIgnoreCase)
                        || t.GetDescription().Equals(typeName, StringComparison.OrdinalIgnoreCase));
                if (type == 0 || field(lines[n], "name") == null)
                {
                    errors.Add("Line " + (n + 1) + ": " + (type == 0 ? "unknown type '" + typeName + "'" : "no name"));
                }
                credentials.Add(Tuple.Create(type, lines[n]));
            }
            if (errors.Count > 0)
            {
                throw new ArgumentException(string.Join("<br/>", errors));
            }
            foreach (var credential in credentials)
            {
                Guid application;
                Func<string, Guid?> guid = name => Guid.TryParse(field(credential.Item2, name), out application) ? application : (Guid?)null;
                StoreCredential(credential.Item1, field(credential.Item2, "name"), field(credential.Item2, "login"), field(credential.Item2, "password"),
                    field(credential.Item2, "password2"), field(credential.Item2, "sshKey"), field(credential.Item2, "apikey"), field(credential.Item2, "jsonKey"),
                    field(credential.Item2, "apiurl"), field(credential.Item2, "context"), guid("appId"), guid("intuneAppId"));
            }
            return credentials.Count;
        }

        /// <summary>
        /// The scanning service reloads the credentials and their mappings when this mark moves.
        /// </summary>
        private static void Changed()
        {
            DB.ExecuteNonQuery("UPDATE tsysupdate SET Credentials = GETDATE()");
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
        /// "ip" an IP address and "windows" a Windows computer ("Domain\Computername", one
        /// credential), by newID or "id"; mtype "aws" an AWS scanning region (awsregionselect, or
        /// "id"); mtype "azure", "office365", "intune" (one credential) and "Sccm" a cloud target
        /// (azureselect, office365select, intuneselect, or "id"). Each is mapped where the cloud sync
        /// maps it and the scanning service reads it.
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
            else if (mtype == "ip" || mtype == "windows")
            {
                target = (isNew ? request.Form["newID"] : request.QueryString["id"] ?? "").Trim();
                System.Net.IPAddress address;
                if (target == "" || selected.Count == 0 || mtype == "ip" && !System.Net.IPAddress.TryParse(target, out address))
                {
                    reply.Error = true;
                    reply.Emsg = mtype == "ip" ? "Enter an IP address and select a credential." : "Enter a Windows computer and select a credential.";
                    return reply;
                }
                if (mtype == "windows")
                {
                    DB.ExecuteNonQuery("DELETE FROM UniqueWindowsCredential WHERE AssetUnique = @target", DB.NewDBParameter("@target", target));
                    DB.ExecuteNonQuery("INSERT INTO UniqueWindowsCredential (AssetUnique, CredId) VALUES (@target, @cred)", DB.NewDBParameter("@target", target), DB.NewDBParameter("@cred", selected[0]));
                    selected = selected.Take(1).ToList();
                }
                foreach (int credId in mtype == "ip" ? selected : new List<int>())
                {
                    DB.ExecuteNonQuery(@"INSERT INTO UniqueIPCredential (IpAddress, CredId, Priority)
SELECT @target, @cred, (SELECT COUNT(*) FROM UniqueIPCredential WHERE IpAddress = @target)
WHERE NOT EXISTS (SELECT 1 FROM UniqueIPCredential WHERE CredId = @cred AND IpAddress = @target)", DB.NewDBParameter("@target", target), DB.NewDBParameter("@cred", credId));
                }
            }
            else if (CloudRepository(mtype) != null)
            {
                target = isNew ? request.Form[mtype.ToLowerInvariant() + (mtype == "aws" ? "regionselect" : "select")] : request.QueryString["id"];
                int targetId;
                if (!int.TryParse(target, out targetId) || selected.Count == 0)
                {
                    reply.Error = true;
                    reply.Emsg = "Select a scanning target and a credential.";
                    return reply;
                }
                ScanningTargetRepository repository = CloudRepository(mtype);
                if (mtype == "azure" || mtype == "office365" || mtype == "intune")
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
            Changed();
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
