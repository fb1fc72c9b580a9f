using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web.Hosting;
using System.Web.UI;
using System.Web;
using LS;
using LS.Controllers;
using LS.Controllers.Helpdesk;
using LS.Enums;
using LS.WS.Exclude;
using Newtonsoft.Json.Linq;

public partial class configuration_TicketContent_TicketContentActions : System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// The ticket type icons (file names in helpdesk/icons) the add type and add source forms
    /// offer.
    /// </summary>
    public List<string> icons = new List<string>();
    /// <summary>
    /// The configurations that use the type, state, priority or team being deleted, one entry a
    /// kind: Image, Title, Link (relative to the site) and Data (id and name of each one).
    /// </summary>
    public List<object> ReturnList = new List<object>();
    public DataTable DsCustomFields = new DataTable();
    public DataTable CustomFieldTypes = new DataTable();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.HttpMethod == "POST" && Posts.Contains(Request["action"] ?? ""))
        {
            LS.User.Current().CheckRoleRedirect(Permission.Configure);
            General.ValidateCsrf();
            Response.Clear();
            Response.Write(Post());
            Response.End();
            return;
        }
        string folder = HostingEnvironment.MapPath("~/helpdesk/icons/");
        if (folder != null && Directory.Exists(folder))
        {
            icons = new DirectoryInfo(folder).GetFiles().Select(f => f.Name).OrderBy(n => n).ToList();
        }
        switch (Request["action"])
        {
            case "getCustomFields":
                DsCustomFields = DB.ExecuteDataset(@"SELECT htblcustomfields.*, (SELECT COUNT(*) FROM htbltickettypecustomfield
                    WHERE htbltickettypecustomfield.fieldid = htblcustomfields.fieldid) AS linkcount
                    FROM htblcustomfields ORDER BY htblcustomfields.orderindex, htblcustomfields.name");
                CustomFieldTypes = HDCustomFieldController.LoadCustomFieldTypes();
                break;
            case "deltickettype":
                AddConflicts("email_edit.png", "E-mail templates", "configuration/HelpdeskEmail/",
                    @"SELECT htblemailtemplates.templateid AS id, htblemailtemplates.name FROM htblemailtemplates
                    INNER JOIN htblemailtemplatestickettypes ON htblemailtemplatestickettypes.templateid = htblemailtemplates.templateid
                    WHERE htblemailtemplatestickettypes.tickettypeid = @p1 ORDER BY htblemailtemplates.name");
                AddConflicts("clock.png", "Automatic closing rules", "configuration/HelpdeskEmail/",
                    @"SELECT htblautomaticclose.autocloseid AS id, htblautomaticclose.name FROM htblautomaticclose
                    INNER JOIN htblautomaticclosetickettypes ON htblautomaticclosetickettypes.autocloseid = htblautomaticclose.autocloseid
                    WHERE htblautomaticclosetickettypes.tickettypeid = @p1 ORDER BY htblautomaticclose.name");
                AddConflicts("group.png", "Agent teams", "configuration/HelpdeskUsers/",
                    @"SELECT htblteams.teamid AS id, htblteams.teamname AS name FROM htblteams
                    INNER JOIN htbltickettypeteams ON htbltickettypeteams.teamid = htblteams.teamid
                    WHERE htbltickettypeteams.tickettypeid = @p1 ORDER BY htblteams.teamname");
                break;
            case "delticketstate":
                AddConflicts("email_edit.png", "E-mail templates", "configuration/HelpdeskEmail/",
                    @"SELECT htblemailtemplates.templateid AS id, htblemailtemplates.name FROM htblemailtemplates
                    INNER JOIN htblemailtemplatesticketstates ON htblemailtemplatesticketstates.templateid = htblemailtemplates.templateid
                    WHERE htblemailtemplatesticketstates.ticketstateid = @p1 ORDER BY htblemailtemplates.name");
                AddConflicts("clock.png", "Automatic closing rules", "configuration/HelpdeskEmail/",
                    @"SELECT htblautomaticclose.autocloseid AS id, htblautomaticclose.name FROM htblautomaticclose
                    INNER JOIN htblautomaticcloseticketstates ON htblautomaticcloseticketstates.autocloseid = htblautomaticclose.autocloseid
                    WHERE htblautomaticcloseticketstates.ticketstateid = @p1 ORDER BY htblautomaticclose.name");
                break;
            case "delpriority":
                AddConflicts("email_edit.png", "E-mail templates", "configuration/HelpdeskEmail/",
                    @"SELECT htblemailtemplates.templateid AS id, htblemailtemplates.name FROM htblemailtemplates
                    INNER JOIN htblemailtemplatespriorities ON htblemailtemplatespriorities.templateid = htblemailtemplates.templateid
                    WHERE htblemailtemplatespriorities.priority = @p1 ORDER BY htblemailtemplates.name");
                break;
            case "delteam":
                AddConflicts("tag_green.png", "Ticket types", "configuration/TicketContent/",
                    @"SELECT htbltickettypes.tickettypeid AS id, htbltickettypes.typename AS name FROM htbltickettypes
                    INNER JOIN htbltickettypeteams ON htbltickettypeteams.tickettypeid = htbltickettypes.tickettypeid
                    WHERE htbltickettypeteams.teamid = @p1 ORDER BY htbltickettypes.typename");
                break;
        }
    }

    /// <summary>
    /// Adds the configurations of one kind that the query (id, name; @p1 = the request id) finds.
    /// </summary>
    private void AddConflicts(string image, string title, string link, string query)
    {
        DataTable rows = DB.ExecuteDataset(query, DB.NewDBParameter("@p1", Request["id"]));
        if (rows.Rows.Count > 0)
        {
            ReturnList.Add(new
            {
                Image = image,
                Title = title,
                Link = link,
                Data = rows.Rows.Cast<DataRow>().Select(r => new KeyValuePair<int, string>(Convert.ToInt32(r["id"]), Convert.ToString(r["name"]))).ToList()
            });
        }
    }

    private void __Renderdeltickettypefrm(HtmlTextWriter __w, Control parameterContainer)
    {
        Renderdeltickettypefrm(__w, parameterContainer);
    }

    /// <summary>
    /// The body of the delete ticket type form (__BuildControldeltickettypefrm); the compiled page
    /// writes it.
    /// </summary>
    protected virtual void Renderdeltickettypefrm(HtmlTextWriter __w, Control parameterContainer)
    {
    }

    /// <summary>
    /// The posts of the ticket content dialogs (their OK posts back to the dialog's address) and
    /// of the ticket content page's config tables (a cell's edit posts the table's id, a select
    /// SELECT + id, a delete link its rel).
    /// </summary>
    private static readonly HashSet<string> Posts = new HashSet<string>
    {
        "addtickettype", "addticketstate", "addpriority", "addcustomfield", "addvalues", "altertypecustomfields", "alterteamstypes",
        "addtemplate", "changetemplatetext", "addtemplatecategory", "addticketsource", "deltickettype", "delticketstate", "delpriority",
        "delteam", "delsource", "delcustomfield", "deltemplate", "deltemplatecategory", "tbltickettypes", "tblticketstates", "tblpriorities",
        "tblticketsources", "tblcustomfields", "SELECTtblcustomfields", "tbltemplates", "tbltemplatecategories"
    };

    private static readonly CacheItem[] TypeItems = { CacheItem.TicketType, CacheItem.TICKET_TYPE, CacheItem.HelpdeskType, CacheItem.Ticketproperties, CacheItem.HELPDESK_TICKETTYPETRANSLATIONCOLORNAME };
    private static readonly CacheItem[] StateItems = { CacheItem.TicketState, CacheItem.HelpdeskState, CacheItem.Ticketstates };

    /// <summary>
    /// Stores one post; the answer is a JsReturnObject whose AddedRows are the rows (the config
    /// tables add them) or the edited cell's value.
    /// </summary>
    private string Post()
    {
        var result = new JsReturnObject();
        int id = int.TryParse(Request["id"], out int n) ? n : 0;
        Func<string, string> form = name => HttpUtility.HtmlDecode(Request.Form[name] ?? "").Trim();
        Func<string, int> number = name => int.TryParse(form(name), out int v) ? v : 0;
        string value = form("value");
        var items = new List<CacheItem>();
        switch (Request["action"])
        {
            case "addtickettype":
                id = Convert.ToInt32(DB.ExecuteScalar(@"INSERT INTO htbltickettypes (typename, icon, agentid, initialdescription, enabled, position, defaultstate, defaultteam, modifyagentteam,
    modifyuserteam, extraticketoptions, initialpriority, addccusers)
VALUES (@name, @icon, @agent, @description, 1, (SELECT COALESCE(MAX(position), 0) + 1 FROM htbltickettypes), (SELECT MIN(ticketstateid) FROM htblticketstates WHERE statuscode = 1),
    @team, 0, 0, @options, @priority, @cc); SELECT CAST(SCOPE_IDENTITY() AS int)",
                    DB.NewDBParameter("@name", form("typename")), DB.NewDBParameter("@icon", form("icon")), DB.NewDBParameter("@agent", number("defagent")),
                    DB.NewDBParameter("@description", form("initialdescription")), DB.NewDBParameter("@team", number("defteam")), DB.NewDBParameter("@options", number("extraticketoptions")),
                    DB.NewDBParameter("@priority", form("initialpriority") == "on"), DB.NewDBParameter("@cc", form("addccusers") == "on")));
                if (number("defteam") > 0)
                {
                    DB.ExecuteNonQuery("INSERT INTO htbltickettypeteams (tickettypeid, teamid) VALUES (@id, @team)", DB.NewDBParameter("@id", id), DB.NewDBParameter("@team", number("defteam")));
                }
                result.AddedRows.Add(new[] { id.ToString(), HttpUtility.HtmlEncode(form("typename")), TypeFieldsLink(id) });
                items.AddRange(TypeItems);
                break;
            case "addticketstate":
                id = Convert.ToInt32(DB.ExecuteScalar(@"INSERT INTO htblticketstates (statename, color, description, active, statuscode, allowcustomeraccess, locked, [order])
VALUES (@name, @color, @description, 1, 1, 1, 0, (SELECT COALESCE(MAX([order]), 0) + 1 FROM htblticketstates)); SELECT CAST(SCOPE_IDENTITY() AS int)",
                    DB.NewDBParameter("@name", form("statename")), DB.NewDBParameter("@color", form("color")), DB.NewDBParameter("@description", form("description"))));
                result.AddedRows.Add(new[] { id.ToString(), HttpUtility.HtmlEncode(form("statename")), HttpUtility.HtmlEncode(form("description")), Swatch(form("color")) });
                items.AddRange(StateItems);
                break;
            case "addpriority":
                id = Convert.ToInt32(DB.ExecuteScalar(@"DECLARE @id int = (SELECT COALESCE(MAX(priority), 0) + 1 FROM htblpriorities);
INSERT INTO htblpriorities (priority, name, sortorder, color, active) VALUES (@id, @name, (SELECT COALESCE(MAX(sortorder), 0) + 1 FROM htblpriorities), @color, 1); SELECT @id",
                    DB.NewDBParameter("@name", form("priority")), DB.NewDBParameter("@color", form("color"))));
                result.AddedRows.Add(new[] { id.ToString(), HttpUtility.HtmlEncode(form("priority")), Swatch(form("color")) });
                items.Add(CacheItem.TicketPriority);
                break;
            case "addticketsource":
                id = Convert.ToInt32(DB.ExecuteScalar("INSERT INTO htblsource (name, icon, position, hide) VALUES (@name, @icon, (SELECT COALESCE(MAX(position), 0) + 1 FROM htblsource), 0); SELECT CAST(SCOPE_IDENTITY() AS int)",
                    DB.NewDBParameter("@name", form("name")), DB.NewDBParameter("@icon", form("icon"))));
                result.AddedRows.Add(new[] { id.ToString(), HttpUtility.HtmlEncode(form("name")) });
                items.Add(CacheItem.HelpdeskSources);
                break;
            case "addcustomfield":
                id = Convert.ToInt32(DB.ExecuteScalar("INSERT INTO htblcustomfields (name, type, labeltext, orderindex) VALUES (@name, @type, @label, (SELECT COUNT(*) + 1 FROM htblcustomfields)); SELECT CAST(SCOPE_IDENTITY() AS int)",
                    DB.NewDBParameter("@name", form("name")), DB.NewDBParameter("@type", number("type")), DB.NewDBParameter("@label", form("labeltext"))));
                SaveValues(id, form);
                result.AddedRows.Add(new[] { id.ToString(), HttpUtility.HtmlEncode(form("name")), HttpUtility.HtmlEncode(form("labeltext")),
                    HttpUtility.HtmlEncode(HDCustomFieldController.LoadCustomFieldTypes().Rows.Cast<DataRow>().Where(r => (int)r["typeid"] == number("type")).Select(r => r["typename"]).FirstOrDefault()),
                    "No", ValuesHtml(id), "", "<a href=\"#\" class=\"delcustomfield\"><img src=\"" + General.PathPrefix() + "images/delete16.png\" width=\"16\" height=\"16\"/></a>" });
                items.Add(CacheItem.HelpdeskCustomFields);
                break;
            case "addvalues":
                SaveValues(id, form);
                result.AddedRows.Add(new[] { ValuesHtml(id) });
                items.Add(CacheItem.HelpdeskCustomFields);
                break;
            case "altertypecustomfields":
                SaveTypeFields(id, form("fieldsJSON"));
                break;
            case "alterteamstypes":
                DB.ExecuteNonQuery("DELETE FROM htbltickettypeteams WHERE teamid = @id", DB.NewDBParameter("@id", id));
                foreach (int type in Ids(form("typeids")))
                {
                    DB.ExecuteNonQuery("INSERT INTO htbltickettypeteams (tickettypeid, teamid) VALUES (@type, @id)", DB.NewDBParameter("@type", type), DB.NewDBParameter("@id", id));
                }
                result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(string.Join(", ", DB.ExecuteDataset(@"SELECT htbltickettypes.typename FROM htbltickettypes
INNER JOIN htbltickettypeteams ON htbltickettypeteams.tickettypeid = htbltickettypes.tickettypeid WHERE htbltickettypeteams.teamid = @id ORDER BY htbltickettypes.typename",
                    DB.NewDBParameter("@id", id)).Rows.Cast<DataRow>().Select(r => r[0]))) });
                break;
            case "addtemplatecategory":
                id = Convert.ToInt32(DB.ExecuteScalar("INSERT INTO htbltemplatecategories (name) VALUES (@name); SELECT CAST(SCOPE_IDENTITY() AS int)", DB.NewDBParameter("@name", form("name"))));
                result.AddedRows.Add(new[] { id.ToString(), HttpUtility.HtmlEncode(form("name")) });
                break;
            case "addtemplate":
            case "changetemplatetext":
                if (Request["action"] == "addtemplate")
                {
                    id = Convert.ToInt32(DB.ExecuteScalar("INSERT INTO htbltemplates (name, text, categoryid, templatetypeid) VALUES (@name, @text, @category, 0); SELECT CAST(SCOPE_IDENTITY() AS int)",
                        DB.NewDBParameter("@name", form("name")), DB.NewDBParameter("@text", Request.Form["templatetext"] ?? ""), DB.NewDBParameter("@category", int.TryParse(Request["cid"], out int c) ? c : 0)));
                }
                else
                {
                    DB.ExecuteNonQuery("UPDATE htbltemplates SET name = @name, text = @text, categoryid = COALESCE(@category, categoryid) WHERE templateid = @id",
                        DB.NewDBParameter("@name", form("name")), DB.NewDBParameter("@text", Request.Form["templatetext"] ?? ""),
                        DB.NewDBParameter("@category", Request.Form["templatecategory"] == null ? null : (object)number("templatecategory")), DB.NewDBParameter("@id", id));
                }
                bool attachments = SaveTemplateFiles(id, form("filestodelete"));
                result.AddedRows.Add(new[] { id.ToString(), HttpUtility.HtmlEncode(form("name")), attachments ? "1" : "0", "", "" });
                break;
            case "deltickettype":
                DB.ExecuteNonQuery("DELETE FROM htbltickettypeteams WHERE tickettypeid = @id AND teamid IN (SELECT teamid FROM htbltickettypeteams WHERE tickettypeid = @newid)",
                    DB.NewDBParameter("@id", id), DB.NewDBParameter("@newid", number("newid")));
                Replace(id, number("newid"), "htblticket.tickettypeid", "htbltickettypeteams.tickettypeid", "htblemailtemplatestickettypes.tickettypeid", "htblautomaticclosetickettypes.tickettypeid");
                TicketTypeController.DeleteTicketType(id);
                items.AddRange(TypeItems);
                break;
            case "delticketstate":
                Replace(id, number("newid"), "htblticket.ticketstateid", "htblemailtemplatesticketstates.ticketstateid", "htblautomaticcloseticketstates.ticketstateid", "htbltickettypes.defaultstate");
                DB.ExecuteNonQuery("DELETE FROM htblticketstates WHERE ticketstateid = @id", DB.NewDBParameter("@id", id));
                items.AddRange(StateItems);
                break;
            case "delpriority":
                Replace(id, number("newid"), "htblticket.priority", "htblemailtemplatespriorities.priority");
                DB.ExecuteNonQuery("DELETE FROM htblpriorities WHERE priority = @id", DB.NewDBParameter("@id", id));
                items.Add(CacheItem.TicketPriority);
                break;
            case "delteam":
                // The team's tickets, agents and ticket types go to the team chosen in its place.
                DB.ExecuteNonQuery(@"DELETE FROM htblagentteam WHERE teamid = @id AND agentid IN (SELECT agentid FROM htblagentteam WHERE teamid = @newid);
DELETE FROM htbltickettypeteams WHERE teamid = @id AND tickettypeid IN (SELECT tickettypeid FROM htbltickettypeteams WHERE teamid = @newid)",
                    DB.NewDBParameter("@id", id), DB.NewDBParameter("@newid", number("newid")));
                Replace(id, number("newid"), "htblticket.teamid", "htblticketteam.teamid", "htblagentteam.teamid", "htbltickettypeteams.teamid", "htbltickettypes.defaultteam");
                DB.ExecuteNonQuery("DELETE FROM htblteams WHERE teamid = @id", DB.NewDBParameter("@id", id));
                items.AddRange(new[] { CacheItem.TicketTeam, CacheItem.HelpdeskTeam, CacheItem.HelpdeskAgents });
                items.AddRange(TypeItems);
                break;
            case "delsource":
                Replace(number("sid"), number("repl"), "htblticket.sourceid");
                DB.ExecuteNonQuery("DELETE FROM htblsource WHERE sourceid = @id", DB.NewDBParameter("@id", Request["sid"]));
                items.Add(CacheItem.HelpdeskSources);
                break;
            case "delcustomfield":
                DB.ExecuteNonQuery(@"DELETE FROM htblcustomfieldvaluelinks WHERE parentfieldid = @id OR fieldid IN (SELECT tickettypecustomfieldid FROM htbltickettypecustomfield WHERE fieldid = @id);
DELETE FROM htbltickettypecustomfield WHERE fieldid = @id; DELETE FROM htblticketcustomfield WHERE fieldid = @id; DELETE FROM htblcustomfieldvalues WHERE fieldid = @id;
DELETE FROM htblcustomfields WHERE fieldid = @id", DB.NewDBParameter("@id", form("fieldid")));
                items.Add(CacheItem.HelpdeskCustomFields);
                break;
            case "deltemplate":
                DB.ExecuteNonQuery("DELETE FROM htbltemplates WHERE templateid = @id", DB.NewDBParameter("@id", form("templateid")));
                break;
            case "deltemplatecategory":
                DB.ExecuteNonQuery("UPDATE htbltemplates SET categoryid = 0 WHERE categoryid = @id; DELETE FROM htbltemplatecategories WHERE categoryid = @id", DB.NewDBParameter("@id", form("categoryid")));
                break;
            case "tbltickettypes":
                DB.ExecuteNonQuery("UPDATE htbltickettypes SET typename = @value WHERE tickettypeid = @id", DB.NewDBParameter("@value", value), DB.NewDBParameter("@id", form("tickettypeid")));
                items.AddRange(TypeItems);
                break;
            case "tblticketstates":
                // The edited cell is the one the row does not post by name.
                DB.ExecuteNonQuery("UPDATE htblticketstates SET " + (Request.Form["statename"] == null ? "statename" : "description") + " = @value WHERE ticketstateid = @id",
                    DB.NewDBParameter("@value", value), DB.NewDBParameter("@id", form("ticketstateid")));
                items.AddRange(StateItems);
                break;
            case "tblpriorities":
                DB.ExecuteNonQuery("UPDATE htblpriorities SET name = @value WHERE priority = @id", DB.NewDBParameter("@value", value), DB.NewDBParameter("@id", form("priority")));
                items.Add(CacheItem.TicketPriority);
                break;
            case "tblticketsources":
                DB.ExecuteNonQuery("UPDATE htblsource SET name = @value WHERE sourceid = @id", DB.NewDBParameter("@value", value), DB.NewDBParameter("@id", form("sourceid")));
                items.Add(CacheItem.HelpdeskSources);
                break;
            case "tblcustomfields":
                DB.ExecuteNonQuery("UPDATE htblcustomfields SET " + (Request.Form["name"] == null ? "name" : "labeltext") + " = @value WHERE fieldid = @id",
                    DB.NewDBParameter("@value", value), DB.NewDBParameter("@id", form("fieldid")));
                items.Add(CacheItem.HelpdeskCustomFields);
                break;
            case "SELECTtblcustomfields":
                DB.ExecuteNonQuery("UPDATE htblcustomfields SET type = @type WHERE fieldid = @id", DB.NewDBParameter("@type", number("type")), DB.NewDBParameter("@id", form("fieldid")));
                items.Add(CacheItem.HelpdeskCustomFields);
                break;
            case "tbltemplates":
                DB.ExecuteNonQuery("UPDATE htbltemplates SET name = @value WHERE templateid = @id", DB.NewDBParameter("@value", value), DB.NewDBParameter("@id", form("templateid")));
                break;
            case "tbltemplatecategories":
                DB.ExecuteNonQuery("UPDATE htbltemplatecategories SET name = @value WHERE categoryid = @id", DB.NewDBParameter("@value", value), DB.NewDBParameter("@id", form("categoryid")));
                break;
        }
        if (Request["action"].StartsWith("tbl"))
        {
            result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(value) });
        }
        foreach (CacheItem item in items)
        {
            CacheController.SetCacheItem(item, null);
        }
        return result.GetJson();
    }

    private static IEnumerable<int> Ids(string list)
    {
        return (list ?? "").Split(',').Where(x => int.TryParse(x, out _)).Select(int.Parse).Distinct();
    }

    /// <summary>
    /// Points each column (table.column) that holds the deleted id at the one chosen in its place.
    /// </summary>
    private static void Replace(int id, int newId, params string[] columns)
    {
        foreach (string[] column in columns.Select(c => c.Split('.')))
        {
            DB.ExecuteNonQuery("UPDATE " + column[0] + " SET " + column[1] + " = @newid WHERE " + column[1] + " = @id", DB.NewDBParameter("@id", id), DB.NewDBParameter("@newid", newId));
        }
    }

    private static string Swatch(string color)
    {
        return "<span style=\"background-color: " + HttpUtility.HtmlAttributeEncode(color) + ";\">&nbsp;&nbsp;&nbsp;&nbsp;</span>";
    }

    private static string TypeFieldsLink(int id)
    {
        return "<a href=\"#\" class=\"altertypecustomfields\" data-id=\"" + id + "\"><img alt=\"\" src=\"" + General.PathPrefix() + "images/customfields.png\" width=\"16\" height=\"16\"/></a>";
    }

    /// <summary>The field's values as the fields table lists them.</summary>
    private static string ValuesHtml(int fieldId)
    {
        return string.Join("<br/>", DB.ExecuteDataset("SELECT value FROM htblcustomfieldvalues WHERE fieldid = @id ORDER BY fieldvalueid", DB.NewDBParameter("@id", fieldId))
            .Rows.Cast<DataRow>().Select(r => HttpUtility.HtmlEncode(r[0])));
    }

    /// <summary>
    /// The values the field dialogs post: val1 ... val(nroffields) with their colours (color,
    /// color2 of the same number), or one a line in delimitedfieldinput.
    /// </summary>
    private void SaveValues(int fieldId, Func<string, string> form)
    {
        var values = new List<string[]>();
        int count = int.TryParse(form("nroffields"), out int c) ? c : 0;
        for (int i = 1; i <= count; i++)
        {
            values.Add(new[] { form("val" + i), form("color" + i), form("color2" + i) });
        }
        values.AddRange(form("delimitedfieldinput").Split('\n').Select(v => new[] { v.Trim(), "", "" }));
        foreach (string[] v in values.Where(v => v[0] != ""))
        {
            DB.ExecuteNonQuery("INSERT INTO htblcustomfieldvalues (visible, fieldid, value, color, color2) VALUES (1, @id, @value, @color, @color2)",
                DB.NewDBParameter("@id", fieldId), DB.NewDBParameter("@value", v[0]), DB.NewDBParameter("@color", v[1] == "" ? null : v[1]), DB.NewDBParameter("@color2", v[2] == "" ? null : v[2]));
        }
    }

    /// <summary>
    /// The type custom fields dialog's fields ({"custom_id": {id, selected, required,
    /// requiredOnClosing, agentsOnly, parentid, parentvalueid, collapsed, linked, order}}): the
    /// selected ones become the type's fields, a field shown by another field's value is linked to
    /// that field (htblcustomfieldvaluelinks) and value.
    /// </summary>
    private static void SaveTypeFields(int typeId, string json)
    {
        DB.ExecuteNonQuery(@"DELETE FROM htblcustomfieldvaluelinks WHERE fieldid IN (SELECT tickettypecustomfieldid FROM htbltickettypecustomfield WHERE tickettypeid = @type);
DELETE FROM htbltickettypecustomfield WHERE tickettypeid = @type", DB.NewDBParameter("@type", typeId));
        JObject fields = json == "" ? new JObject() : JObject.Parse(json);
        Func<JToken, string, bool> flag = (field, name) => field[name] != null && field[name].Type == JTokenType.Boolean && (bool)field[name];
        Func<JToken, string, string, object> reference = (field, name, prefix) =>
            field[name] != null && field[name].Type == JTokenType.String && int.TryParse(((string)field[name]).Replace(prefix, ""), out int r) ? (object)r : null;
        foreach (JToken field in fields.Properties().Select(p => p.Value).Where(f => flag(f, "selected")))
        {
            object parent = reference(field, "parentid", "custom_");
            int typeField = Convert.ToInt32(DB.ExecuteScalar(@"INSERT INTO htbltickettypecustomfield (fieldid, tickettypeid, fieldvalueid, mandatory, readonly, helptag, requiredOnCreation, requiredOnClosing, agentOnly, collapsed, linked)
VALUES (@field, @type, @value, @required, 0, '', @required, @closing, @agents, @collapsed, @linked); SELECT CAST(SCOPE_IDENTITY() AS int)",
                DB.NewDBParameter("@field", (int)field["id"]), DB.NewDBParameter("@type", typeId), DB.NewDBParameter("@value", reference(field, "parentvalueid", "fieldvalue_")),
                DB.NewDBParameter("@required", flag(field, "required")), DB.NewDBParameter("@closing", flag(field, "requiredOnClosing")), DB.NewDBParameter("@agents", flag(field, "agentsOnly")),
                DB.NewDBParameter("@collapsed", flag(field, "collapsed")), DB.NewDBParameter("@linked", parent != null)));
            if (parent != null)
            {
                DB.ExecuteNonQuery("INSERT INTO htblcustomfieldvaluelinks (fieldid, parentfieldid) VALUES (@typefield, @parent)", DB.NewDBParameter("@typefield", typeField), DB.NewDBParameter("@parent", parent));
            }
            if (field["order"] != null && field["order"].Type == JTokenType.Integer)
            {
                DB.ExecuteNonQuery("UPDATE htblcustomfields SET orderindex = @order WHERE fieldid = @field", DB.NewDBParameter("@order", (int)field["order"]), DB.NewDBParameter("@field", (int)field["id"]));
            }
        }
    }

    /// <summary>
    /// Keeps the posted files of a template as "{id}_{name}" in the template files folder, where
    /// the edit form lists them, and deletes the ones named in filestodelete; whether the template
    /// has files.
    /// </summary>
    private bool SaveTemplateFiles(int id, string filesToDelete)
    {
        string folder = FolderMethods.GetPath(LSFolder.HelpdeskTemplateFiles);
        foreach (string name in filesToDelete.Split(new[] { ',', '|' }, StringSplitOptions.RemoveEmptyEntries).Select(Path.GetFileName))
        {
            if (name.StartsWith(id + "_") && File.Exists(Path.Combine(folder, name)))
            {
                File.Delete(Path.Combine(folder, name));
            }
        }
        for (int i = 0; i < Request.Files.Count; i++)
        {
            HttpPostedFile file = Request.Files[i];
            if (file != null && file.ContentLength > 0)
            {
                Directory.CreateDirectory(folder);
                file.SaveAs(Path.Combine(folder, id + "_" + Path.GetFileName(file.FileName)));
            }
        }
        return Directory.Exists(folder) && Directory.GetFiles(folder, id + "_*").Length > 0;
    }
}
