using System;
using System.Collections.Generic;
using System.Data;
using LS;
using LS.Controllers.Helpdesk;
using LS.Enums;
using LS.Models.Helpdesk;
using LS.WS.Exclude;

/// <summary>
/// Code-behind of the ticket page (helpdesk/Ticket.aspx?tid=...), which the helpdesk links and the
/// new ticket form opens: the ticket with its description and notes (TicketNotes.aspx), and the
/// note form #frmmail that its script (js/ticket.js.aspx) posts back here: the note (txtmail) of
/// its type (notetype: 1 public, 2 internal) and, with notestatechange, the ticket's new state.
/// </summary>
public class helpdesk_Ticket : LS.NoViewStatePage
{
    public DataRow ticket;
    public string description = "";
    public Dictionary<int, State> states = new Dictionary<int, State>();
    public bool isagent;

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
        description = Convert.ToString(DB.ExecuteScalar("SELECT note FROM htblnotes WHERE ticketid = @tid AND notetype = 3", DB.NewDBParameter("@tid", ticketId)));
        states = StateController.GetClonedCachedStates();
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
        if (note.Trim() == "")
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
        TicketController.AddHistory(ticketId, noteType == 2 ? (stateChanged ? HistoryType.InternalNoteAddedAndStateChanged : HistoryType.AddedInternalNote)
            : stateChanged ? HistoryType.NoteAddedAndStateChanged : HistoryType.AddedPublicNote, noteId);
        return result;
    }
}
