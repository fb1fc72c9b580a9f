using System;
using System.Data;
using System.Web.UI;
using LS;
using LS.Controllers.Helpdesk;
using LS.Models.Helpdesk;
using LS.WS.Exclude;

public partial class helpdesk_HelpdeskActions
{
    /// <summary>
    /// The text the note and description editors show: for "editnote" the note "id", for
    /// "editdescription" the description (the note of type 3) of ticket "id".
    /// </summary>
    protected string strdata = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request["action"] == "savenewticket")
        {
            Response.Write(SaveNewTicket().GetJson());
            return;
        }
        if (IsPostBack)
        {
            return;
        }
        if (Request["action"] == "editnote")
        {
            strdata = Convert.ToString(DB.ExecuteScalar("SELECT note FROM htblnotes WHERE noteid = @p1", DB.NewDBParameter("@p1", Request["id"])));
        }
        else if (Request["action"] == "editdescription")
        {
            strdata = Convert.ToString(DB.ExecuteScalar("SELECT note FROM htblnotes WHERE ticketid = @p1 AND notetype = 3", DB.NewDBParameter("@p1", Request["id"])));
        }
    }

    /// <summary>
    /// The body of the add asset form (BuildControladdassetfrm); the compiled page writes it.
    /// </summary>
    protected virtual void Renderaddassetfrm(HtmlTextWriter writer, Control parameterContainer)
    {
    }

    /// <summary>
    /// The new ticket form (helpdesk/NewTicket.aspx) posted: the ticket of the user concerning
    /// (clientconcerning) with its subject, type, priority and source, opened in its type's default
    /// state and team; its description is its note of type 3; the assets concerning (";"-separated)
    /// are linked to it and the agent chosen (agentassign) takes it; its history row has the service
    /// mail it (to the user concerning when the agent initiated it, agentinit). Emsg carries the new
    /// ticket's id, which the form's script opens.
    /// </summary>
    private JsReturnObject SaveNewTicket()
    {
        General.ValidateCsrf();
        var result = new JsReturnObject();
        User user = LS.User.Current();
        int typeId, priority, source, fromUser, agent;
        TicketType type = int.TryParse(Request.Form["ttype"], out typeId) ? TicketTypeController.GetCachedTicketType(typeId) : null;
        string subject = (Request.Form["tsubject"] ?? "").Trim();
        if (type == null || !type.Enabled || subject == "")
        {
            result.Error = true;
            result.Emsg = subject == "" ? Tr.Do("Please fill in a subject") : Tr.Do("Unknown ticket type");
            return result;
        }
        DataTable setup = Application["hdsetup"] as DataTable;
        if (!int.TryParse(Request.Form["tpriority"], out priority))
        {
            priority = setup != null && setup.Rows.Count > 0 ? Utils.FixDbNull<int>(setup.Rows[0]["defaultpriority"]) : 0;
        }
        if (!int.TryParse(Request.Form["sourceselect"], out source))
        {
            source = setup != null && setup.Rows.Count > 0 ? Utils.FixDbNull<int>(setup.Rows[0]["defaultsourceid"]) : 0;
        }
        if (!user.IsAgent() || !int.TryParse(Request.Form["clientconcerning"], out fromUser))
        {
            fromUser = user.UserId;
        }
        object agentId = user.IsAgent() && int.TryParse(Request.Form["agentassign"], out agent) && agent > 0 ? (object)agent : DBNull.Value;
        int ticketId = Convert.ToInt32(DB.ExecuteScalar(@"INSERT INTO htblticket (date, fromuserid, subject, tickettypeid, priority, ticketstateid, agentid, sourceid, agentinitiated, spam)
            VALUES (GETDATE(), @fromuserid, @subject, @tickettypeid, @priority, @ticketstateid, @agentid, @sourceid, @agentinitiated, 0); SELECT CAST(SCOPE_IDENTITY() AS int)",
            DB.NewDBParameter("@fromuserid", fromUser), DB.NewDBParameter("@subject", subject), DB.NewDBParameter("@tickettypeid", type.TicketTypeID),
            DB.NewDBParameter("@priority", priority), DB.NewDBParameter("@ticketstateid", type.DefaultState), DB.NewDBParameter("@agentid", agentId),
            DB.NewDBParameter("@sourceid", source), DB.NewDBParameter("@agentinitiated", user.IsAgent() && Request.Form["agentinit"] != null)));
        int noteId = Convert.ToInt32(DB.ExecuteScalar("INSERT INTO htblnotes (date, note, ticketid, notetype, userid) VALUES (GETDATE(), @note, @ticketid, 3, @userid); SELECT CAST(SCOPE_IDENTITY() AS int)",
            DB.NewDBParameter("@note", Request.Form["tdescription"] ?? ""), DB.NewDBParameter("@ticketid", ticketId), DB.NewDBParameter("@userid", user.UserId)));
        if (type.DefaultTeam > 0)
        {
            DB.ExecuteNonQuery("INSERT INTO htblticketteam (teamid, ticketid) VALUES (@teamid, @ticketid)", DB.NewDBParameter("@teamid", type.DefaultTeam), DB.NewDBParameter("@ticketid", ticketId));
        }
        foreach (string asset in (Request.Form["assetsconcerning"] ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
        {
            DB.ExecuteNonQuery("INSERT INTO htblticketasset (assetid, ticketid) VALUES (@assetid, @ticketid)", DB.NewDBParameter("@assetid", int.Parse(asset)), DB.NewDBParameter("@ticketid", ticketId));
        }
        TicketController.AddHistory(ticketId, agentId == DBNull.Value ? LS.Enums.HistoryType.TicketCreated : LS.Enums.HistoryType.TicketCreatedAndAgentAssigned, noteId);
        result.Emsg = ticketId.ToString();
        return result;
    }
}
