using System;
using System.Data;
using System.IO;
using System.Linq;
using LS;
using LS.Controllers.Helpdesk;
using LS.Enums;

/// <summary>
/// Code-behind of the ticket print view (helpdesk/printpreview.aspx?tid=...): the ticket with its
/// reporter, cc users, description files, custom fields, assets, planned tasks and notes, and the
/// helpdesk header it is printed under.
/// </summary>
public class helpdesk_PrintPreview : LS.NoViewStatePage
{
    public DataTable hdheader = new DataTable();
    public string hdlogo = "";
    public DataRow hdSettings;
    public DataTable ticketdetails = new DataTable();
    /// <summary>
    /// The user may see the ticket (TicketController.HasTicketAccess).
    /// </summary>
    public bool hasaccess;
    /// <summary>
    /// The reporter (htblusers) and the number and dates of his tickets.
    /// </summary>
    public DataTable user = new DataTable();
    public int nroftickets;
    public DateTime firstticket;
    public DateTime lastticket;
    public DataTable ccusers = new DataTable();
    /// <summary>
    /// The writer and date of the ticket's last note.
    /// </summary>
    public DataTable lastupdater = new DataTable();
    /// <summary>
    /// The files attached to the description (the note of type 3).
    /// </summary>
    public DataTable files = new DataTable();
    public DataTable customfields = new DataTable();
    public DataTable assets = new DataTable();
    /// <summary>
    /// The ticket's planned tasks (nt_tickets_events) and the agents invited to them.
    /// </summary>
    public DataTable schedule = new DataTable();
    public DataTable agents = new DataTable();
    public DataTable notes = new DataTable();

    protected void Page_Load(object sender, EventArgs e)
    {
        hdheader = Application["hdlook"] as DataTable ?? hdheader;
        DataTable setup = Application["hdsetup"] as DataTable;
        hdSettings = setup != null && setup.Rows.Count > 0 ? setup.Rows[0] : null;
        string logoFolder = FolderMethods.GetPath(LSFolder.HelpdeskLogo);
        if (logoFolder != null && Directory.Exists(logoFolder))
        {
            hdlogo = new DirectoryInfo(logoFolder).GetFiles().Select(f => f.Name).OrderBy(n => n).FirstOrDefault() ?? "";
        }
        IDbDataParameter ticket = DB.NewDBParameter("@tid", Request["tid"]);
        ticketdetails = DB.ExecuteDataset(@"SELECT htblticket.ticketid, htblticket.subject, htblticket.date, htblticket.agentinitiated, htblticket.ticketstateid, htblticket.agentid,
            CAST(htblticket.tickettypeid AS int) AS tickettypeid, htblticket.fromuserid, fromuser.username AS fromusername, fromuser.email AS fromemail,
            htblsource.icon AS sourceicon, htblsource.name AS sourcename, agentuser.name AS agentname, agentuser.email AS agentemail,
            htblticketteam.teamid, htblteams.color AS teamcolor, htblnotes.note AS description
            FROM htblticket INNER JOIN htblusers AS fromuser ON fromuser.userid = htblticket.fromuserid
            LEFT OUTER JOIN htblsource ON htblsource.sourceid = htblticket.sourceid
            LEFT OUTER JOIN htblagents ON htblagents.agentid = htblticket.agentid
            LEFT OUTER JOIN htblusers AS agentuser ON agentuser.userid = htblagents.userid
            LEFT OUTER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid
            LEFT OUTER JOIN htblteams ON htblteams.teamid = htblticketteam.teamid
            LEFT OUTER JOIN htblnotes ON htblnotes.ticketid = htblticket.ticketid AND htblnotes.notetype = 3
            WHERE htblticket.ticketid = @tid", ticket);
        if (ticketdetails.Rows.Count == 0)
        {
            return;
        }
        object reporter = ticketdetails.Rows[0]["fromuserid"];
        ccusers = DB.ExecuteDataset(@"SELECT htblusers.* FROM htblticketuserrelation INNER JOIN htblusers ON htblusers.userid = htblticketuserrelation.userid
            WHERE htblticketuserrelation.ticketid = @tid", DB.NewDBParameter("@tid", Request["tid"]));
        hasaccess = TicketController.HasTicketAccess(Convert.ToInt32(ticketdetails.Rows[0]["ticketid"]));
        if (!hasaccess)
        {
            return;
        }
        user = DB.ExecuteDataset("SELECT * FROM htblusers WHERE userid = @userid", DB.NewDBParameter("@userid", reporter));
        DataTable tickets = DB.ExecuteDataset("SELECT COUNT(ticketid) AS nroftickets, MIN(date) AS firstticket, MAX(date) AS lastticket FROM htblticket WHERE fromuserid = @userid",
            DB.NewDBParameter("@userid", reporter));
        nroftickets = Utils.FixDbNull<int>(tickets.Rows[0]["nroftickets"]);
        firstticket = Utils.FixDbNull<DateTime>(tickets.Rows[0]["firstticket"]);
        lastticket = Utils.FixDbNull<DateTime>(tickets.Rows[0]["lastticket"]);
        lastupdater = DB.ExecuteDataset(@"SELECT TOP 1 htblnotes.date, htblusers.name FROM htblnotes INNER JOIN htblusers ON htblusers.userid = htblnotes.userid
            WHERE htblnotes.ticketid = @tid ORDER BY htblnotes.date DESC", DB.NewDBParameter("@tid", Request["tid"]));
        files = DB.ExecuteDataset(@"SELECT htblattachements.noteid, htblattachements.fileid, htblattachements.filename, htblfiles.uid, htblfiles.bithash FROM htblattachements
            INNER JOIN htblfiles ON htblfiles.fileid = htblattachements.fileid INNER JOIN htblnotes ON htblnotes.noteid = htblattachements.noteid
            WHERE htblnotes.ticketid = @tid AND htblnotes.notetype = 3", DB.NewDBParameter("@tid", Request["tid"]));
        customfields = DB.ExecuteDataset("SELECT fieldid FROM htblticketcustomfield WHERE ticketid = @tid", DB.NewDBParameter("@tid", Request["tid"]));
        assets = DB.ExecuteDataset(@"SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon10 FROM htblticketasset
            INNER JOIN tblAssets ON tblAssets.AssetID = htblticketasset.assetid INNER JOIN tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType
            WHERE htblticketasset.ticketid = @tid ORDER BY tblAssets.AssetName", DB.NewDBParameter("@tid", Request["tid"]));
        schedule = DB.ExecuteDataset(@"SELECT nt_tickets_events.eventid AS scheduleid, nt_tickets_events.Date AS date, nt_tickets_events.Title AS title,
            nt_tickets_events.Description AS description, htbleventtypes.color FROM nt_tickets_events
            LEFT OUTER JOIN htbleventtypes ON htbleventtypes.eventtypeid = nt_tickets_events.TypeId
            WHERE nt_tickets_events.TicketId = @tid ORDER BY nt_tickets_events.Date", DB.NewDBParameter("@tid", Request["tid"]));
        agents = DB.ExecuteDataset(@"SELECT nt_agents_events.eventid AS scheduleid, htblusers.name AS agentname FROM nt_agents_events
            INNER JOIN nt_tickets_events ON nt_tickets_events.eventid = nt_agents_events.eventid
            INNER JOIN htblagents ON htblagents.agentid = nt_agents_events.agentid INNER JOIN htblusers ON htblusers.userid = htblagents.userid
            WHERE nt_tickets_events.TicketId = @tid", DB.NewDBParameter("@tid", Request["tid"]));
        notes = DB.ExecuteDataset(@"SELECT htblnotes.*, '' AS appendage, htblusers.name, htblusers.username, htblusers.userdomain FROM htblnotes
            INNER JOIN htblusers ON htblusers.userid = htblnotes.userid
            WHERE htblnotes.ticketid = @tid AND htblnotes.notetype <> 3 ORDER BY htblnotes.date DESC", DB.NewDBParameter("@tid", Request["tid"]));
        notes.Columns.Add("files", typeof(DataTable));
        foreach (DataRow note in notes.Rows)
        {
            note["files"] = DB.ExecuteDataset(@"SELECT htblattachements.fileid, htblattachements.filename, htblfiles.uid FROM htblattachements
                INNER JOIN htblfiles ON htblfiles.fileid = htblattachements.fileid WHERE htblattachements.noteid = @p1", DB.NewDBParameter("@p1", note["noteid"]));
        }
    }
}
