using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web.Hosting;
using System.Web.UI;
using LS;
using LS.Controllers.Helpdesk;

public partial class configuration_TicketContent_TicketContentActions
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
}
