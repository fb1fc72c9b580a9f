using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using LS.Controllers;
using LS.Controllers.Helpdesk;
using LS.WS.Exclude;
using Newtonsoft.Json;

namespace LS.CF
{
    /// <summary>
    /// The request handler of the helpdesk users actions page.
    /// </summary>
    public static class HelpdeskUsersActions
    {
        /// <summary>
        /// The rows the requested dialog lists: the AD users that are no helpdesk users yet with
        /// their domains (addadclients), the local accounts of the scanned computers
        /// (addlocalclients), the roles of the old role table (oldwebroles), the members of role
        /// "id" (changemembers); otherwise the helpdesk user of the request ("uid"; none: all
        /// users) and the user domains. A picture posted to uploadhduserimage is stored
        /// (UploadUserImage); tempuserpic sends the one last uploaded in the session.
        /// </summary>
        public static void Load(object sender, EventArgs e, ref DataTable data, ref DataTable userdoms)
        {
            User.Current().CheckRoleRedirect(Enums.Permission.ManageHelpdeskAgents);
            HttpRequest request = HttpContext.Current.Request;
            if (request.HttpMethod == "POST" && Posts.Contains(request["action"] ?? ""))
            {
                General.ValidateCsrf();
                HttpContext.Current.Response.Clear();
                HttpContext.Current.Response.Write(Post(request));
                HttpContext.Current.Response.End();
                return;
            }
            switch (request["action"])
            {
                case "addadclients":
                    data = DB.ExecuteDataset(@"SELECT tblADusers.Username, tblADusers.Userdomain, tblADusers.Displayname FROM tblADusers
                        WHERE NOT EXISTS (SELECT htblusers.userid FROM htblusers WHERE htblusers.username = tblADusers.Username AND htblusers.userdomain = tblADusers.Userdomain)
                        ORDER BY tblADusers.Displayname");
                    userdoms = DB.ExecuteDataset("SELECT DISTINCT Userdomain FROM tblADusers WHERE Userdomain IS NOT NULL ORDER BY Userdomain");
                    return;
                case "addlocalclients":
                    data = DB.ExecuteDataset(@"SELECT tblUsers.Name AS Username, tblAssets.AssetName AS Userdomain,
                        CASE WHEN tblUsers.Fullname IS NULL OR tblUsers.Fullname = '' THEN tblUsers.Name ELSE tblUsers.Fullname END AS Name
                        FROM tblUsers INNER JOIN tblAssets ON tblAssets.AssetID = tblUsers.AssetID ORDER BY Name");
                    return;
                case "oldwebroles":
                    data = DB.ExecuteDataset("SELECT * FROM tsysWebRoles ORDER BY AuthID");
                    return;
                case "changemembers":
                    data = DB.ExecuteDataset("SELECT Member FROM tsysRoleMembers WHERE RoleID = @roleid ORDER BY Member", DB.NewDBParameter("@roleid", request["id"]));
                    return;
                case "uploadhduserimage":
                    if (request.HttpMethod == "POST")
                    {
                        UploadUserImage(HttpContext.Current);
                    }
                    return;
                case "tempuserpic":
                    string picture = HttpContext.Current.Session["hduserimage"] as string;
                    HttpResponse response = HttpContext.Current.Response;
                    if (picture != null && File.Exists(picture))
                    {
                        response.ContentType = MimeMapping.GetMimeMapping(picture);
                        response.WriteFile(picture);
                    }
                    else
                    {
                        response.StatusCode = 404;
                    }
                    response.End();
                    return;
            }
            data = string.IsNullOrEmpty(request["uid"])
                ? DB.ExecuteDataset("SELECT * FROM htblusers ORDER BY name")
                : DB.ExecuteDataset("SELECT * FROM htblusers WHERE userid = @userid", DB.NewDBParameter("@userid", request["uid"]));
            userdoms = DB.ExecuteDataset("SELECT DISTINCT userdomain FROM htblusers WHERE userdomain IS NOT NULL ORDER BY userdomain");
        }

        /// <summary>
        /// The picture posted by the upload form (FileText) is kept under helpdesk/userimages with
        /// a new name, which the form's answer hands to the page (closeIframex): the page posts it
        /// with the user it saves (htblusers.img); tempuserpic shows it until then.
        /// </summary>
        private static void UploadUserImage(HttpContext context)
        {
            HttpPostedFile file = context.Request.Files["FileText"];
            string answer = General.UploadError(file);
            if (answer == null)
            {
                answer = Guid.NewGuid().ToString("N") + Path.GetExtension(file.FileName).ToLowerInvariant();
                string path = context.Server.MapPath("~/helpdesk/userimages/" + answer);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                file.SaveAs(path);
                context.Session["hduserimage"] = path;
            }
            context.Response.Clear();
            context.Response.Write("<script type=\"text/javascript\">parent.closeIframex(" + HttpUtility.JavaScriptStringEncode(answer, true) + ");</script>");
            context.Response.End();
        }

        /// <summary>
        /// The posts of the helpdesk users page: its dialogs' OK (posted back to the dialog's
        /// address), its config tables' edits (the table's id, SELECT + id) and deletes, the team
        /// colour, the agent's activity, making a user an agent or an agent a user, and the CSV
        /// user import.
        /// </summary>
        private static readonly HashSet<string> Posts = new HashSet<string>
        {
            "addteam", "addpermission", "changepermission", "changemembers", "addclient", "addadclients", "addlocalclients",
            "selectteams", "changeteams", "copyfromagent", "transferfromagent", "editclientdata", "changeuserrole",
            "agentactivity", "teamcolor", "tblteams", "tblpermissions", "tblusers", "SELECTtblusers", "delpermission",
            "deluser", "addcsvusers"
        };

        /// <summary>
        /// Stores one post and answers it as the page's script reads it: a JsReturnObject (the CSV
        /// import: error, message, success, failure, rowerrors).
        /// </summary>
        private static string Post(HttpRequest request)
        {
            var result = new JsReturnObject();
            string action = request["action"];
            if (action == "addcsvusers")
            {
                return JsonConvert.SerializeObject(ImportUsers(request));
            }
            int id = int.TryParse(request["id"], out int n) ? n : 0;
            Func<string, string> form = name => HttpUtility.HtmlDecode(request.Form[name] ?? "").Trim();
            Func<string, string> nullable = name => form(name) == "" ? null : form(name);
            switch (action)
            {
                case "addteam":
                    id = Convert.ToInt32(DB.ExecuteScalar("INSERT INTO htblteams (teamname, color) VALUES (@name, @color); SELECT CAST(SCOPE_IDENTITY() AS int)",
                        DB.NewDBParameter("@name", form("teamname")), DB.NewDBParameter("@color", form("color"))));
                    foreach (int type in Ids(form("typeids")))
                    {
                        DB.ExecuteNonQuery("INSERT INTO htbltickettypeteams (tickettypeid, teamid) VALUES (@type, @team)", DB.NewDBParameter("@type", type), DB.NewDBParameter("@team", id));
                    }
                    result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(form("teamname")), id.ToString(),
                        "<input type=\"text\" data-type=\"teamcolor\" data-id=\"" + id + "\" class=\"colorSelect stylish\" style=\"background-color: " + HttpUtility.HtmlAttributeEncode(form("color")) + "; color: " + HttpUtility.HtmlAttributeEncode(form("color")) + ";\"/>",
                        HttpUtility.HtmlEncode(string.Join(", ", DB.ExecuteDataset("SELECT htbltickettypes.typename FROM htbltickettypes INNER JOIN htbltickettypeteams ON htbltickettypeteams.tickettypeid = htbltickettypes.tickettypeid WHERE htbltickettypeteams.teamid = @team ORDER BY htbltickettypes.typename",
                            DB.NewDBParameter("@team", id)).Rows.Cast<DataRow>().Select(r => r[0]))),
                        "<a href=\"#\" class=\"alteritemlanguages\" data-type=\"agentteam\" data-id=\"" + id + "\"><img alt=\"lang\" src=\"" + General.PathPrefix() + "images/translate.png\" width=\"16\" height=\"16\"/></a>" });
                    ResetTeams();
                    break;
                case "teamcolor":
                    DB.ExecuteNonQuery("UPDATE htblteams SET color = @color WHERE teamid = @id", DB.NewDBParameter("@color", form("color")), DB.NewDBParameter("@id", id));
                    result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(Convert.ToString(DB.ExecuteScalar("SELECT teamname FROM htblteams WHERE teamid = @id", DB.NewDBParameter("@id", id)))), form("color") });
                    ResetTeams();
                    break;
                case "tblteams":
                    DB.ExecuteNonQuery("UPDATE htblteams SET teamname = @name WHERE teamid = @id", DB.NewDBParameter("@name", form("value")), DB.NewDBParameter("@id", form("teamid")));
                    result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(form("value")) });
                    ResetTeams();
                    break;
                case "addpermission":
                    id = Convert.ToInt32(DB.ExecuteScalar("INSERT INTO tsysRoles (Name) VALUES (@name); SELECT CAST(SCOPE_IDENTITY() AS int)", DB.NewDBParameter("@name", form("permissionname"))));
                    SavePermissions(id, request.Form["permission"]);
                    string members = General.PathPrefix() + "configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=";
                    result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(form("permissionname")), id.ToString(), "",
                        "<a title=\"Change members\" href=\"" + members + "changemembers\" class=\"changemembers\"><img src=\"" + General.PathPrefix() + "images/page_white_world.png\" width=\"16\" height=\"16\"/></a>",
                        "<a title=\"Edit permissions\" href=\"" + members + "changepermission\" class=\"changepermission\"><img src=\"" + General.PathPrefix() + "images/edit.png\" width=\"16\" height=\"16\"/></a>" });
                    break;
                case "changepermission":
                    DB.ExecuteNonQuery("UPDATE tsysRoles SET Name = @name WHERE RoleID = @id", DB.NewDBParameter("@name", form("permissionname")), DB.NewDBParameter("@id", id));
                    SavePermissions(id, request.Form["permission"]);
                    result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(form("permissionname")) });
                    break;
                case "tblpermissions":
                    DB.ExecuteNonQuery("UPDATE tsysRoles SET Name = @name WHERE RoleID = @id", DB.NewDBParameter("@name", form("value")), DB.NewDBParameter("@id", form("permissionid")));
                    result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(form("value")) });
                    CacheController.SetCacheItem(Enums.CacheItem.WebRoles, null);
                    break;
                case "changemembers":
                    DB.ExecuteNonQuery("DELETE FROM tsysRoleMembers WHERE RoleID = @id", DB.NewDBParameter("@id", id));
                    List<string> groups = (request.Form["selectedgroups"] ?? "").Split(new[] { "|||" }, StringSplitOptions.RemoveEmptyEntries).Select(g => HttpUtility.HtmlDecode(g).Trim()).Where(g => g != "").Distinct().ToList();
                    foreach (string group in groups)
                    {
                        DB.ExecuteNonQuery("INSERT INTO tsysRoleMembers (RoleID, Member) VALUES (@id, @member)", DB.NewDBParameter("@id", id), DB.NewDBParameter("@member", group));
                    }
                    CacheController.SetCacheItem(Enums.CacheItem.WebRoles, null);
                    // As the roles table lists them: the first three members, then "...".
                    result.AddedRows.Add(new[] { string.Join(", ", groups.Take(3).Select(HttpUtility.HtmlEncode)) + (groups.Count > 3 ? ", ..." : "") });
                    result.Emsg = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysRoleMembers")) > 0 ? "1" : "";
                    break;
                case "delpermission":
                    DB.ExecuteNonQuery("DELETE FROM tsysRolePermissions WHERE RoleID = @id; DELETE FROM tsysRoleMembers WHERE RoleID = @id; DELETE FROM tsysRoles WHERE RoleID = @id; UPDATE htblusers SET Roleid = NULL WHERE Roleid = @id",
                        DB.NewDBParameter("@id", form("permissionid")));
                    CacheController.SetCacheItem(Enums.CacheItem.WebRoles, null);
                    break;
                case "addclient":
                    id = Convert.ToInt32(DB.ExecuteScalar(@"INSERT INTO htblusers (name, email, img, description, address, telephone, mobile, fax, company, department, info, created)
VALUES (@name, @email, @img, @description, @address, @telephone, @mobile, @fax, @company, @department, @info, GETDATE()); SELECT CAST(SCOPE_IDENTITY() AS int)",
                        UserFields(nullable).Concat(new[] { DB.NewDBParameter("@img", nullable("picture")) }).ToArray()));
                    result.AddedRows.Add(UserRow(id, form("name"), form("email"), ""));
                    ResetUsers();
                    break;
                case "addadclients":
                case "addlocalclients":
                    foreach (string selected in (request.Form["userSelect"] ?? "").Split(','))
                    {
                        string[] account = HttpUtility.HtmlDecode(selected).Split(new[] { "|||" }, StringSplitOptions.None);
                        if (account.Length != 2 || DB.ExecuteDataset("SELECT userid FROM htblusers WHERE username = @username AND userdomain = @userdomain",
                            DB.NewDBParameter("@username", account[0]), DB.NewDBParameter("@userdomain", account[1])).Rows.Count > 0)
                        {
                            continue;
                        }
                        // The name the dialog listed: the AD user's display name or the local account's full name.
                        string name = Convert.ToString(action == "addadclients"
                            ? DB.ExecuteScalar("SELECT Displayname FROM tblADusers WHERE Username = @username AND Userdomain = @userdomain", DB.NewDBParameter("@username", account[0]), DB.NewDBParameter("@userdomain", account[1]))
                            : DB.ExecuteScalar("SELECT tblUsers.Fullname FROM tblUsers INNER JOIN tblAssets ON tblAssets.AssetID = tblUsers.AssetID WHERE tblUsers.Name = @username AND tblAssets.AssetName = @userdomain", DB.NewDBParameter("@username", account[0]), DB.NewDBParameter("@userdomain", account[1])));
                        name = name == "" ? account[0] : name;
                        id = Convert.ToInt32(DB.ExecuteScalar("INSERT INTO htblusers (username, userdomain, name, created) VALUES (@username, @userdomain, @name, GETDATE()); SELECT CAST(SCOPE_IDENTITY() AS int)",
                            DB.NewDBParameter("@username", account[0]), DB.NewDBParameter("@userdomain", account[1]), DB.NewDBParameter("@name", name)));
                        result.AddedRows.Add(UserRow(id, name, "", account[1] + "\\" + account[0]));
                    }
                    ResetUsers();
                    break;
                case "editclientdata":
                    DB.ExecuteNonQuery(@"UPDATE htblusers SET name = @name, email = @email, description = @description, address = @address, telephone = @telephone, mobile = @mobile,
    fax = @fax, company = @company, department = @department, info = COALESCE(@info, info), img = CASE WHEN @delimg = '1' THEN NULL ELSE COALESCE(@img, img) END WHERE userid = @id",
                        UserFields(nullable).Concat(new[] { DB.NewDBParameter("@id", id), DB.NewDBParameter("@img", nullable("picture")), DB.NewDBParameter("@delimg", form("delimg")) }).ToArray());
                    result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(form("name")), HttpUtility.HtmlEncode(form("email")) });
                    object editedAgent = DB.ExecuteScalar("SELECT agentid FROM htblagents WHERE userid = @id", DB.NewDBParameter("@id", id));
                    if (editedAgent != null && editedAgent != DBNull.Value)
                    {
                        result.AddedRows.Add(new[] { SaveTeams(Convert.ToInt32(editedAgent), form("teams"), form("leaders")) });
                    }
                    ResetUsers();
                    break;
                case "tblusers":
                    // The edited cell is the one the row does not post by name (its value comes as "value").
                    // A user's account is typed as userdomain\username.
                    string column = request.Form["name"] == null ? "name = @value" : request.Form["email"] == null ? "email = @value"
                        : request.Form["username"] == null ? "userdomain = @domain, username = @account" : null;
                    string[] login = form("value").Split(new[] { '\\' }, 2);
                    if (column != null)
                    {
                        DB.ExecuteNonQuery("UPDATE htblusers SET " + column + " WHERE userid = @id", DB.NewDBParameter("@value", form("value")), DB.NewDBParameter("@id", form("userid")),
                            DB.NewDBParameter("@domain", login.Length == 2 ? login[0] : ""), DB.NewDBParameter("@account", login[login.Length - 1]));
                    }
                    result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(form("value")) });
                    ResetUsers();
                    break;
                case "SELECTtblusers":
                    int role = int.TryParse(form("permissionselect"), out int r) ? r : 0;
                    DB.ExecuteNonQuery("UPDATE htblusers SET Roleid = @role WHERE userid = @id", DB.NewDBParameter("@role", role > 0 ? (object)role : null), DB.NewDBParameter("@id", form("userid")));
                    break;
                case "deluser":
                    DB.ExecuteNonQuery(@"DELETE FROM htblagentteam WHERE agentid IN (SELECT agentid FROM htblagents WHERE userid = @id); DELETE FROM htblagents WHERE userid = @id;
DELETE FROM htblusers WHERE userid = @id", DB.NewDBParameter("@id", form("userid")));
                    ResetUsers();
                    break;
                case "selectteams":
                    // The "make agent" dialog (type promote, uid) stores the user's role and the e-mail
                    // it asks for where he has none; its teams go on to changeuserrole.
                    if (request["type"] == "promote" && request.Form["agentrole"] != null)
                    {
                        int agentRole = int.TryParse(form("agentrole"), out int ar) ? ar : 0;
                        DB.ExecuteNonQuery("UPDATE htblusers SET Roleid = @role, email = COALESCE(@email, email) WHERE userid = @id",
                            DB.NewDBParameter("@role", agentRole > 0 ? (object)agentRole : null), DB.NewDBParameter("@email", nullable("email")), DB.NewDBParameter("@id", request["uid"]));
                    }
                    result.AddedRows.Add(new[] { form("teams"), form("leaders") });
                    break;
                case "changeteams":
                    result.AddedRows.Add(new[] { SaveTeams(AgentId(id), form("teams"), form("leaders")) });
                    break;
                case "changeuserrole":
                    if (request["toagent"] == "1")
                    {
                        if (AgentId(id) == 0)
                        {
                            // Beyond the licensed agents (no agent trial) the new agent is inactive.
                            bool active = AgentLicenseLeft();
                            DB.ExecuteNonQuery("INSERT INTO htblagents (userid, active) VALUES (@id, @active)", DB.NewDBParameter("@id", id), DB.NewDBParameter("@active", active));
                            result.Emsg = active.ToString();
                        }
                        SaveTeams(AgentId(id), form("teams"), form("leaders"));
                    }
                    else
                    {
                        DB.ExecuteNonQuery("DELETE FROM htblagentteam WHERE agentid IN (SELECT agentid FROM htblagents WHERE userid = @id); DELETE FROM htblagents WHERE userid = @id", DB.NewDBParameter("@id", id));
                    }
                    ResetUsers();
                    break;
                case "agentactivity":
                    if (request["active"] == "1" && !AgentLicenseLeft())
                    {
                        result.Emsg = "There are no more agent licenses left.";
                        break;
                    }
                    DB.ExecuteNonQuery("UPDATE htblagents SET active = @active WHERE userid = @id", DB.NewDBParameter("@active", request["active"] == "1"), DB.NewDBParameter("@id", id));
                    ResetUsers();
                    break;
                case "copyfromagent":
                    int from = int.TryParse(form("agentselect"), out int f) ? f : 0;
                    DataTable source = DB.ExecuteDataset("SELECT htblagents.agentid, htblagents.active, htblusers.Roleid FROM htblagents INNER JOIN htblusers ON htblusers.userid = htblagents.userid WHERE htblagents.userid = @from",
                        DB.NewDBParameter("@from", from));
                    if (source.Rows.Count == 0)
                    {
                        result.Error = true;
                        result.Emsg = "The selected user is no agent.";
                        break;
                    }
                    DataTable sourceTeams = DB.ExecuteDataset("SELECT teamid, webroleid FROM htblagentteam WHERE agentid = @agent", DB.NewDBParameter("@agent", source.Rows[0]["agentid"]));
                    if (request["senddata"] == "1")
                    {
                        // The add users dialog takes the agent's configuration into its own fields.
                        result.AddedRows.Add(new[] { Convert.ToBoolean(source.Rows[0]["active"]) ? "1" : "0", Convert.ToString(source.Rows[0]["Roleid"]) });
                        result.AddedRows.AddRange(sourceTeams.Rows.Cast<DataRow>().Select(t => new[] { Convert.ToString(t["teamid"]), Convert.ToString(t["webroleid"]) }));
                        break;
                    }
                    DB.ExecuteNonQuery("UPDATE htblusers SET Roleid = @role WHERE userid = @id", DB.NewDBParameter("@role", source.Rows[0]["Roleid"]), DB.NewDBParameter("@id", id));
                    SaveTeams(AgentId(id), string.Join(",", sourceTeams.Rows.Cast<DataRow>().Select(t => t["teamid"])),
                        string.Join(",", sourceTeams.Rows.Cast<DataRow>().Where(t => Convert.ToString(t["webroleid"]) == "2").Select(t => t["teamid"])));
                    ResetUsers();
                    break;
                case "transferfromagent":
                    // The tickets of the selected agent go to this agent.
                    DB.ExecuteNonQuery("UPDATE htblticket SET agentid = @to WHERE agentid = @from AND @to > 0",
                        DB.NewDBParameter("@to", AgentId(id)), DB.NewDBParameter("@from", AgentId(int.TryParse(form("agentselect"), out int t2) ? t2 : -1)));
                    break;
            }
            return result.GetJson();
        }

        private static IDbDataParameter[] UserFields(Func<string, string> nullable)
        {
            return new[] { "name", "email", "description", "address", "telephone", "mobile", "fax", "company", "department", "info" }
                .Select(field => (IDbDataParameter)DB.NewDBParameter("@" + field, nullable(field))).ToArray();
        }

        /// <summary>
        /// A row of the users table as it lists a user that is no agent (the cells between the
        /// first icon and the last two, which the table's script adds).
        /// </summary>
        private static string[] UserRow(int id, string name, string email, string username)
        {
            return new[] { id.ToString(), HttpUtility.HtmlEncode(name), HttpUtility.HtmlEncode(email), HttpUtility.HtmlEncode(username), "", "", "", "", "", "", "", "" };
        }

        private static IEnumerable<int> Ids(string list)
        {
            return (list ?? "").Split(',').Where(x => int.TryParse(x, out _)).Select(int.Parse).Distinct();
        }

        private static int AgentId(int userId)
        {
            object agent = DB.ExecuteScalar("SELECT agentid FROM htblagents WHERE userid = @id", DB.NewDBParameter("@id", userId));
            return agent == null || agent == DBNull.Value ? 0 : Convert.ToInt32(agent);
        }

        /// <summary>
        /// Whether one more agent may be active: an agent trial, or fewer active agents (the
        /// built-in one not counted) than the licence holds.
        /// </summary>
        private static bool AgentLicenseLeft()
        {
            License license = (License)(object)CacheController.GetFromCache(Enums.CacheItem.License);
            int active = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(htblagents.agentid) FROM htblagents INNER JOIN htblusers ON htblagents.userid = htblusers.userid WHERE htblusers.userid > 0 AND htblagents.active = 1"));
            return license != null && (license.AgentTrial || active < license.LicensedAgents);
        }

        /// <summary>
        /// The agent's teams (webroleid 2 where he leads the team); the names as the users table
        /// lists them.
        /// </summary>
        private static string SaveTeams(int agentId, string teams, string leaders)
        {
            if (agentId > 0)
            {
                DB.ExecuteNonQuery("DELETE FROM htblagentteam WHERE agentid = @agent", DB.NewDBParameter("@agent", agentId));
                HashSet<int> leading = new HashSet<int>(Ids(leaders));
                foreach (int team in Ids(teams))
                {
                    DB.ExecuteNonQuery("INSERT INTO htblagentteam (agentid, teamid, webroleid) VALUES (@agent, @team, @role)",
                        DB.NewDBParameter("@agent", agentId), DB.NewDBParameter("@team", team), DB.NewDBParameter("@role", leading.Contains(team) ? "2" : "1"));
                }
                ResetUsers();
            }
            return HttpUtility.HtmlEncode(string.Join(", ", DB.ExecuteDataset(@"SELECT htblteams.teamname FROM htblagentteam INNER JOIN htblteams ON htblteams.teamid = htblagentteam.teamid
WHERE htblagentteam.agentid = @agent ORDER BY htblteams.teamname", DB.NewDBParameter("@agent", agentId)).Rows.Cast<DataRow>().Select(r => r[0])));
        }

        private static void SavePermissions(int roleId, string permissions)
        {
            DB.ExecuteNonQuery("DELETE FROM tsysRolePermissions WHERE RoleID = @id", DB.NewDBParameter("@id", roleId));
            foreach (int permission in Ids(permissions))
            {
                DB.ExecuteNonQuery("INSERT INTO tsysRolePermissions (RoleID, PermissionID) VALUES (@id, @permission)", DB.NewDBParameter("@id", roleId), DB.NewDBParameter("@permission", permission));
            }
            CacheController.SetCacheItem(Enums.CacheItem.WebRoles, null);
        }

        private static void ResetTeams()
        {
            HelpdeskCache.Reset(Enums.CacheItem.TicketTeam, Enums.CacheItem.HelpdeskTeam);
        }

        private static void ResetUsers()
        {
            HelpdeskCache.Reset(Enums.CacheItem.HelpdeskAgents, Enums.CacheItem.HelpdeskClients);
        }

        /// <summary>
        /// The CSV import: the first line names the columns (the add user dialog's fields: name,
        /// email, description, address, telephone, mobile, fax, company, department, info,
        /// picture); each other line is a user. A line without name or e-mail, or whose e-mail a
        /// user has, is listed with its reason.
        /// </summary>
        private static object ImportUsers(HttpRequest request)
        {
            HttpPostedFile file = request.Files["importFile"];
            var errors = new List<object>();
            int success = 0;
            if (file == null || !file.FileName.EndsWith(".csv", StringComparison.OrdinalIgnoreCase))
            {
                return new { error = true, message = "Only .CSV files are accepted.", success, failure = 0, rowerrors = errors };
            }
            List<string[]> lines = General.ParseCSV(file.InputStream, int.MaxValue);
            List<string> columns = lines.Count == 0 ? new List<string>() : lines[0].Select(c => c.Trim().ToLowerInvariant()).ToList();
            string[] fields = { "name", "email", "description", "address", "telephone", "mobile", "fax", "company", "department", "info", "picture" };
            for (int i = 1; i < lines.Count; i++)
            {
                string[] values = lines[i];
                Func<string, string> value = name => columns.IndexOf(name) >= 0 && columns.IndexOf(name) < values.Length ? values[columns.IndexOf(name)].Trim() : "";
                string message = value("name") == "" ? "The name is missing." : value("email") == "" ? "The e-mail address is missing."
                    : DB.ExecuteDataset("SELECT userid FROM htblusers WHERE email = @email", DB.NewDBParameter("@email", value("email"))).Rows.Count > 0 ? "A user with this e-mail address exists." : null;
                if (message != null)
                {
                    errors.Add(new { rowNumber = i + 1, message });
                    continue;
                }
                DB.ExecuteNonQuery(@"INSERT INTO htblusers (name, email, description, address, telephone, mobile, fax, company, department, info, img, created)
VALUES (@name, @email, @description, @address, @telephone, @mobile, @fax, @company, @department, @info, @picture, GETDATE())",
                    fields.Select(name => (IDbDataParameter)DB.NewDBParameter("@" + name, value(name) == "" ? null : value(name))).ToArray());
                success++;
            }
            ResetUsers();
            return new { error = errors.Count > 0, message = errors.Count > 0 ? "Some users could not be imported." : "", success, failure = errors.Count, rowerrors = errors };
        }
    }
}
