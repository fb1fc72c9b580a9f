using System;
using System.Data;
using LS;

/// <summary>
/// Base of the compiled helpdesk/TicketNotes.aspx: the notes of ticket "tid", newest first, each
/// with its writer and attached files, and the ticket itself.
/// </summary>
public class helpdesk_TicketNotes : LS.NoViewStatePage
{
    public DataTable Notes = new DataTable();
    public DataTable Ticketdata = new DataTable();
    /// <summary>
    /// The current agent's subscription type on the ticket (htblticketsubscribers.type), 0 when
    /// the agent is not a subscriber: the page offers editing below 3 and note history below 2.
    /// </summary>
    public int Subtype;
    public bool IsAgent;
    /// <summary>
    /// Internal notes of others are shown to agents only.
    /// </summary>
    public bool ShowInternal;

    protected void Page_Load(object sender, EventArgs e)
    {
        User user = User.Current();
        IsAgent = user.IsAgent();
        ShowInternal = IsAgent;
        Ticketdata = DB.ExecuteDataset("SELECT * FROM htblticket WHERE ticketid = @p1", DB.NewDBParameter("@p1", Request["tid"]));
        object subtype = DB.ExecuteScalar("SELECT type FROM htblticketsubscribers WHERE ticketid = @p1 AND agentid = @p2",
            DB.NewDBParameter("@p1", Request["tid"]), DB.NewDBParameter("@p2", user.AgentId));
        Subtype = subtype == null || subtype == DBNull.Value ? 0 : Convert.ToInt32(subtype);
        // The note with its writer; dtype -2 is a note from outside, status 2 one whose e-mail failed.
        Notes = DB.ExecuteDataset(@"SELECT htblnotes.*, htblusers.name, htblusers.username, htblusers.userdomain, htblagents.agentid,
            '' AS calendar, '' AS appendage, htblusers.name AS timeworkedname, htblnotes.date AS timeworkeddate,
            CASE WHEN EXISTS (SELECT htblnotehistory.noteid FROM htblnotehistory WHERE htblnotehistory.noteid = htblnotes.noteid) THEN 'True' ELSE 'False' END AS edited
            FROM htblnotes INNER JOIN htblusers ON htblusers.userid = htblnotes.userid
            LEFT OUTER JOIN htblagents ON htblagents.userid = htblnotes.userid
            WHERE htblnotes.ticketid = @p1 ORDER BY htblnotes.date DESC", DB.NewDBParameter("@p1", Request["tid"]));
        Notes.Columns.Add("files", typeof(DataTable));
        foreach (DataRow note in Notes.Rows)
        {
            note["files"] = DB.ExecuteDataset(@"SELECT htblattachements.attachmentid, htblattachements.fileid, htblattachements.filename, htblfiles.uid FROM htblattachements
                INNER JOIN htblfiles ON htblfiles.fileid = htblattachements.fileid WHERE htblattachements.noteid = @p1", DB.NewDBParameter("@p1", note["noteid"]));
        }
    }
}
