using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS;
using LS.Controllers.Helpdesk;
using LS.Enums;
using LS.Models.Helpdesk;
using LS.WS.Exclude;
using PrineMex.BL.Mailing;

/// <summary>
/// Code-behind of the ticket page (helpdesk/Ticket.aspx?tid=...), which the helpdesk links and the
/// new ticket form opens: the ticket with its description and notes (TicketNotes.aspx), its user,
/// CC users, custom fields, assets, events, files, subscribers and history tab, the elements its
/// script (js/ticket.js.aspx) binds, and the note form #frmmail that the script posts back here:
/// the note (txtmail) of its type (notetype: 1 public, 2 internal) with its files and, with
/// notestatechange, the ticket's new state.
/// </summary>
public class helpdesk_Ticket : LS.NoViewStatePage
{
    public DataRow ticket;
    public string description = "";
    public Dictionary<int, State> states = new Dictionary<int, State>();
    public bool isagent;
    public DataRow client;
    public DataTable assets, events, files;
    public string customfields = "";
    /// <summary>The last note, attachment and event the page shows: the script's poll asks for later ones.</summary>
    public int lastnoteid, lastfileid, lastscheduleid;
    /// <summary>The agent's subscription type on the ticket (0: none).</summary>
    public int subtype;
    public User user;
    public string tid;
    /// <summary>Whether the user may change the ticket.</summary>
    public bool edit;
    /// <summary>
    /// The asset the page is opened about ("aid", as NewTicket.aspx takes it) with its type icon, which the page offers
    /// to add to the ticket (#addtoassets) and its add asset dialog lists first; null when none is given.
    /// </summary>
    public DataRow aboutasset;

    protected void Page_Load(object sender, EventArgs e)
    {
        int ticketId;
        if (!int.TryParse(Request["tid"], out ticketId) || !TicketController.HasTicketAccess(ticketId))
        {
            Response.Redirect(General.PathPrefix() + "helpdesk/");
            return;
        }
        isagent = LS.User.Current().IsAgent();
        if (Request.HttpMethod == "POST")
        {
            Response.Write(SaveNote(ticketId).GetJson());
            Response.End();
            return;
        }
        DataTable data = DB.ExecuteDataset("SELECT * FROM htblticket WHERE ticketid = @tid", DB.NewDBParameter("@tid", ticketId));
        ticket = data.Rows[0];
        user = LS.User.Current();
        tid = ticketId.ToString();
        edit = TicketController.HasEditRights(ticketId);
        description = Convert.ToString(DB.ExecuteScalar("SELECT note FROM htblnotes WHERE ticketid = @tid AND notetype = 3", DB.NewDBParameter("@tid", ticketId)));
        states = StateController.GetClonedCachedStates();
        client = DB.ExecuteDataset("SELECT * FROM htblusers WHERE userid = @uid", DB.NewDBParameter("@uid", ticket["fromuserid"])).Rows.Cast<DataRow>().FirstOrDefault();
        assets = DB.ExecuteDataset(@"SELECT a.AssetID, a.AssetName, t.AssetTypeIcon10 FROM htblticketasset ta INNER JOIN tblAssets a ON a.AssetID = ta.assetid
            LEFT OUTER JOIN tsysAssetTypes t ON t.AssetType = a.Assettype WHERE ta.ticketid = @tid ORDER BY a.AssetName", DB.NewDBParameter("@tid", ticketId));
        events = DB.ExecuteDataset("SELECT * FROM nt_tickets_events WHERE TicketId = @tid ORDER BY Date", DB.NewDBParameter("@tid", ticketId));
        files = DB.ExecuteDataset(@"SELECT a.attachmentid, a.fileid, a.filename, a.noteid, f.uid, f.bithash FROM htblattachements a INNER JOIN htblfiles f ON f.fileid = a.fileid
            INNER JOIN htblnotes n ON n.noteid = a.noteid WHERE a.ticketid = @tid" + (isagent ? "" : " AND n.notetype <> 2") + " ORDER BY a.attachmentid", DB.NewDBParameter("@tid", ticketId));
        customfields = helpdesk_HelpdeskActions.CustomFieldRows(ticketId);
        int assetId;
        aboutasset = !int.TryParse(Request["aid"], out assetId) ? null : DB.ExecuteDataset(@"SELECT a.AssetID, a.AssetName, t.AssetTypeIcon10 FROM tblAssets a
            LEFT OUTER JOIN tsysAssetTypes t ON t.AssetType = a.Assettype WHERE a.AssetID = @aid", DB.NewDBParameter("@aid", assetId)).Rows.Cast<DataRow>().FirstOrDefault();
        lastnoteid = Convert.ToInt32(DB.ExecuteScalar("SELECT ISNULL(MAX(noteid), 0) FROM htblnotes WHERE ticketid = @tid", DB.NewDBParameter("@tid", ticketId)));
        lastfileid = files.Rows.Cast<DataRow>().Select(f => Convert.ToInt32(f["attachmentid"])).DefaultIfEmpty(0).Max();
        lastscheduleid = events.Rows.Cast<DataRow>().Select(e => Convert.ToInt32(e["eventid"])).DefaultIfEmpty(0).Max();
        object type = DB.ExecuteScalar("SELECT type FROM htblticketsubscribers WHERE ticketid = @tid AND agentid = @aid", DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@aid", LS.User.Current().AgentId));
        subtype = type == null || type == DBNull.Value ? 0 : Convert.ToInt32(type);
    }

    /// <summary>
    /// Adds the posted note; an agent may make it internal and change the ticket's state with it.
    /// Its history row has the service mail it (a public note to the ticket's user).
    /// AddedRows[0] is the new state's colour and name when the state changed.
    /// </summary>
    private JsReturnObject SaveNote(int ticketId)
    {
        General.ValidateCsrf();
        var result = new JsReturnObject();
        string note = Request.Form["txtmail"] ?? "";
        if (note.Trim() == "" && !Enumerable.Range(0, Request.Files.Count).Any(i => Request.Files[i].ContentLength > 0))
        {
            result.Error = true;
            result.Emsg = Tr.Do("The note is empty");
            return result;
        }
        User user = LS.User.Current();
        int noteType = isagent && Request.Form["notetype"] == "2" ? 2 : 1;
        int noteId = Convert.ToInt32(DB.ExecuteScalar("INSERT INTO htblnotes (date, note, ticketid, notetype, userid) VALUES (GETDATE(), @note, @tid, @notetype, @userid); SELECT CAST(SCOPE_IDENTITY() AS int)",
            DB.NewDBParameter("@note", note), DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@notetype", noteType), DB.NewDBParameter("@userid", user.UserId)));
        bool stateChanged = false;
        int stateId;
        State state = int.TryParse(Request.Form["notestatechange"], out stateId) ? StateController.GetCachedState(stateId) : null;
        if (state != null && TicketController.HasEditRights(ticketId)
            && Convert.ToInt32(DB.ExecuteScalar("SELECT ticketstateid FROM htblticket WHERE ticketid = @tid", DB.NewDBParameter("@tid", ticketId))) != stateId)
        {
            DB.ExecuteNonQuery("UPDATE htblticket SET ticketstateid = @state WHERE ticketid = @tid", DB.NewDBParameter("@state", stateId), DB.NewDBParameter("@tid", ticketId));
            result.AddedRows.Add(new[] { state.Color, state.GetNameTranslation(user.Lang) });
            stateChanged = true;
        }
        AttachmentController.AttachPosted(Request, ticketId, noteId);
        TicketController.AddHistory(ticketId, noteType == 2 ? (stateChanged ? HistoryType.InternalNoteAddedAndStateChanged : HistoryType.AddedInternalNote)
            : stateChanged ? HistoryType.NoteAddedAndStateChanged : HistoryType.AddedPublicNote, noteId);
        return result;
    }
}
