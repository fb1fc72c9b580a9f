/*
 * Renders the bodies of popup forms for helpdesk ticket actions by writing raw HTML to an
 * HtmlTextWriter. Each BuildControl method creates an HtmlForm, stores it in a page field and
 * attaches a render delegate, so the matching Render method writes the form's contents when
 * ASP.NET renders that form. The type and priority renderers read the "tid" request value to look
 * up and highlight the ticket's current type or priority. They also query the current agent's team
 * rows to decide which option checkboxes are shown and pre-checked. The filter rename renderer
 * loads the existing title for the "fid" request value.
 */
using System.Linq;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS;
using LS.Enums;
using LS.Models.Helpdesk;

public partial class helpdesk_HelpdeskActions : LSPage
{
    #region Ticket types

    protected void Renderfrmchangetypes(HtmlTextWriter writer, Control parameterContainer)
    {
        writer.Write("\r\n");
        // Looks up the current agent's htblagentteam rows with webroleid 2. When "tid" is present,
        // the join limits these rows to teams linked to that ticket. When "tid" is absent, both
        // the join and the ticket condition are left out, so the "0" passed for @ticketId is never
        // referenced. Only the row count is used below: a non-empty result widens which checkboxes
        // are shown and checked.
        DataTable dt = DB.ExecuteDataset(
            "SELECT webroleid FROM htblagentteam " +
            (Request["tid"] == null ? "" : "INNER JOIN htblticketteam ON htblticketteam.teamid = htblagentteam.teamid ") +
            "WHERE webroleid = 2 AND agentid = @agentId" + (Request["tid"] == null ? "" : " AND htblticketteam.ticketid = @ticketId"),
            DB.NewDBParameter("@agentId", LS.User.Current().AgentId),
            DB.NewDBParameter("@ticketId", Request["tid"] ?? "0"));

        var ticketTypes = LS.Controllers.Helpdesk.TicketTypeController.GetClonedCachedTicketTypes();
        // Sorts the cloned cached types by their name in the user's language, falling back to Name
        // when no translation exists for that language. The result is rebuilt into a dictionary,
        // which the render loop below enumerates.
        ticketTypes = ticketTypes.OrderBy(kvp => kvp.Value.NameTranslations.ContainsKey(LS.User.Current().Lang) ? kvp.Value.NameTranslations[LS.User.Current().Lang] : kvp.Value.Name).ToDictionary(x => x.Key, x => x.Value);

        #region Select ticket type

        writer.Write("\r\n<p style=\"margin-top: -10px; margin-bottom: 5px; font-weight: bold;\">");
        writer.Write(Tr.Do("Select new ticket type"));
        writer.Write(":</p>\r\n");

        #region Ticket types: current type

        // Stays 0 when there is no "tid" or when the lookup throws (no row, or a value that does
        // not parse). In that case the type is only highlighted if a ticket type has id 0.
        int currentTicket = 0;
        // Eventually gets the current ticket
        if (Request["tid"] != null)
        {
            try
            {
                currentTicket = int.Parse(DB.ExecuteScalar("SELECT tickettypeid FROM htblticket WHERE ticketid =  @p1",
                    DB.NewDBParameter("@p1", Request["tid"])).ToString());
            }
            catch
            {
            }
        }

        #endregion

        #region Render list

        writer.Write("\r\n<dl id=\"ttype\" style=\"overflow-y: auto; max-height: ");
        // The list gets a max-height of 315px when the team query returned rows and 365px
        // otherwise.
        writer.Write(dt.Rows.Count > 0 ? 315 : 365);
        writer.Write("px;\">\r\n    ");
        foreach (var tt in ticketTypes.Values)
        {
            // Disabled ticket types are skipped entirely, so they are never offered as a new type.
            if (tt.Enabled)
            {
                writer.Write("\r\n            <dd ");
                // The "selectedteam" class marks the ticket's current type. The type id goes into
                // data-tid on each entry.
                if (tt.TicketTypeID == currentTicket)
                {
                    writer.Write("class=\"selectedteam\"");
                }
                writer.Write(" data-tid=\"");
                writer.Write(HttpUtility.HtmlEncode(tt.TicketTypeID));
                writer.Write("\" style=\"margin-bottom: 4px; cursor: pointer; padding: 3px;\">\r\n            <img alt=\"\" src=\"");
                writer.Write(General.PathPrefix());
                writer.Write("helpdesk/icons/");
                writer.Write(HttpUtility.HtmlEncode(tt.Icon));
                writer.Write("\" align=\"absbottom\" width=\"16\" height=\"16\" />&nbsp;");
                // The shown name is the translation for the user's language, with its first letter
                // upper-cased and then HTML-encoded.
                writer.Write(HttpUtility.HtmlEncode(Strings.UCaseFirst(tt.GetNameTranslation(LS.User.Current().Lang))));
                writer.Write("\r\n            </dd>\r\n        ");
            }
        }
        writer.Write("\r\n</dl>\r\n");

        #endregion

        #endregion

        #region Additional options

        writer.Write("<br />\r\n<table style=\"margin-top: -15px;\">\r\n    <tr ");
        // The row is hidden only when the agent has no matching team row and also lacks
        // UpdateHelpdeskTypeAndTeam. The checkbox below is checked under the opposite condition,
        // so a visible box always starts checked. For example, an agent with one matching team row
        // sees the row, checked, whatever their permissions are.
        if (dt.Rows.Count == 0 && !LS.User.Current().IsInRole(Permission.UpdateHelpdeskTypeAndTeam))
        {
            writer.Write("style=\"display: none;\"");
        }
        writer.Write(">\r\n        <td>\r\n            <label>\r\n                <input type=\"checkbox\" ");
        if (dt.Rows.Count > 0 || LS.User.Current().IsInRole(Permission.UpdateHelpdeskTypeAndTeam))
        {
            writer.Write("checked=\"checked\" ");
        }
        writer.Write(" id=\"adjustteam\"\r\n                    name=\"adjustteam\" />");
        writer.Write(Tr.Do("Adjust agent team accordingly"));
        writer.Write("</label>\r\n        </td>\r\n    </tr>\r\n    <tr ");
        // The SLA and start-date rows both depend on RecalculateSLA, using the same hide/check
        // pairing as the team row above.
        if (dt.Rows.Count == 0 && !LS.User.Current().IsInRole(Permission.RecalculateSLA))
        {
            writer.Write("style=\"display: none;\"");
        }
        writer.Write(">\r\n        <td>\r\n            <label>\r\n                <input type=\"checkbox\" ");
        if (dt.Rows.Count > 0 || LS.User.Current().IsInRole(Permission.RecalculateSLA))
        {
            writer.Write("checked=\"checked\" ");
        }
        writer.Write(" id=\"recalculatesla\"\r\n                    name=\"recalculatesla\" />");
        writer.Write(Tr.Do("Recalculate SLA"));
        writer.Write("</label>\r\n        </td>\r\n    </tr>\r\n    <tr ");
        if (dt.Rows.Count == 0 && !LS.User.Current().IsInRole(Permission.RecalculateSLA))
        {
            writer.Write("style=\"display: none;\"");
        }
        writer.Write(">\r\n        <td>\r\n            <label>\r\n                <input type=\"checkbox\" ");
        if (dt.Rows.Count > 0 | LS.User.Current().IsInRole(Permission.RecalculateSLA))
        {
            writer.Write("checked=\"checked\" ");
        }
        writer.Write(" id=\"nowdate\"\r\n                    name=\"nowdate\" />");
        writer.Write(Tr.Do("Use now as start date"));
        writer.Write("</label>\r\n        </td>\r\n    </tr>\r\n</table>\r\n");

        #endregion

        // Rendered with no value; this server code never fills the typeid field.
        writer.Write("<input type=\"hidden\" id=\"typeid\" name=\"typeid\" />\r\n");
    }

    #endregion

    #region Change priority

    /// <summary>
    /// Creates the priority popup form and assigns it to the frmchangepriorities field. Rendering
    /// is delegated to Renderfrmchangepriorities, so the form gets its body only when the page
    /// renders it.
    /// </summary>
    protected HtmlForm BuildControlfrmchangepriorities()
    {
        HtmlForm form = new HtmlForm();
        frmchangepriorities = form;
        form.ID = "frmchangepriorities";
        form.Method = "post";
        form.Enctype = "multipart/form-data";
        form.Attributes["class"] = "frmConfigPopup";
        form.SetRenderMethodDelegate(Renderfrmchangepriorities);
        return form;
    }

    private void Renderfrmchangepriorities(HtmlTextWriter writer, Control parameterContainer)
    {
        writer.Write("\r\n");
        // Unlike the type form, this query is never limited to the ticket's teams: any webroleid 2
        // row for the agent counts.
        DataTable dt = DB.ExecuteDataset("SELECT webroleid FROM htblagentteam WHERE webroleid = 2 AND agentid = @agentId", DB.NewDBParameter("@agentId", LS.User.Current().AgentId));

        #region Select ticket priority

        writer.Write("\r\n<p style=\"margin-top: -10px; margin-bottom: 5px; font-weight: bold;\">");
        writer.Write(Tr.Do("Select new ticket priority"));
        writer.Write(":</p>\r\n");

        #region Ticket prio: current prio

        // Holds the ticket's current priority id. It stays 0 when "tid" is missing or the lookup
        // fails.
        int currentTicket = 0;
        // Eventually gets the current ticket
        if (Request["tid"] != null)
        {
            try
            {
                currentTicket = int.Parse(DB.ExecuteScalar("SELECT priority FROM htblticket WHERE ticketid = @p1",
                    DB.NewDBParameter("@p1", Request["tid"])).ToString());
            }
            catch
            {
            }
        }

        #endregion

        #region Render list

        // Reuses the id "ttype" and the data-tid attribute for priorities. Here data-tid carries a
        // priority id, not a ticket type id.
        writer.Write("\r\n<dl id=\"ttype\" style=\"overflow-y: auto; max-height: 310px;\">\r\n    ");
        var tPriorities = LS.Controllers.Helpdesk.PriorityController.GetClonedCachedPriorities();
        foreach (var p in tPriorities.Values)
        {
            writer.Write("\r\n        <dd data-tid=\"");
            writer.Write(HttpUtility.HtmlEncode(p.PriorityID));
            writer.Write("\" style=\"margin-bottom: 4px; cursor: pointer; color: ");
            // Each entry is coloured with its priority's Color value.
            writer.Write(p.Color);
            writer.Write(";\" ");
            if (currentTicket == p.PriorityID)
            {
                writer.Write("class=\"selectedteam\"");
            }
            writer.Write(">\r\n            <span>");
            writer.Write(HttpUtility.HtmlEncode(Strings.UCaseFirst(p.GetNameTranslation(LS.User.Current().Lang))));
            writer.Write("</span>\r\n        </dd>\r\n    ");
        }
        writer.Write("\r\n</dl>\r\n");

        #endregion

        #endregion

        #region Additional options

        writer.Write("<br />\r\n<table style=\"margin-top: -15px; ");
        // Here the whole options table is hidden at once, rather than one row at a time. It is
        // hidden when the agent has no team row and lacks RecalculateSLA.
        if (dt.Rows.Count == 0 && !LS.User.Current().IsInRole(Permission.RecalculateSLA))
        {
            writer.Write("display: none;");
        }
        writer.Write("\">\r\n    <tr>\r\n        <td>\r\n            <input type=\"checkbox\" ");
        if (dt.Rows.Count > 0 || LS.User.Current().IsInRole(Permission.RecalculateSLA))
        {
            writer.Write(" checked=\"checked\" ");
        }
        writer.Write(" id=\"recalculatesla\"\r\n                name=\"recalculatesla\" />\r\n        </td>\r\n        <td>\r\n            <label for=\"recalculatesla\">\r\n                ");
        writer.Write(Tr.Do("Recalculate SLA"));
        writer.Write("</label>\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td>\r\n            <input type=\"checkbox\" ");
        if (dt.Rows.Count > 0 || LS.User.Current().IsInRole(Permission.RecalculateSLA))
        {
            writer.Write("checked=\"checked\" ");
        }
        writer.Write(" id=\"nowdate\"\r\n                name=\"nowdate\" />\r\n        </td>\r\n        <td>\r\n            <label for=\"nowdate\">\r\n                ");
        writer.Write(Tr.Do("Use now as start date"));
        writer.Write("</label>\r\n        </td>\r\n    </tr>\r\n</table>\r\n");

        #endregion

        // The priority field is rendered empty; this server code never sets its value.
        writer.Write("<input type=\"hidden\" id=\"priority\" name=\"priority\" />\r\n");
    }

    #endregion

    #region Rename custom filter

    /// <summary>
    /// Creates the rename-filter popup form and assigns it to frmrenamefilter. It posts multipart
    /// data like the priority form, and its body comes from Renderfrmrenamefilter.
    /// </summary>
    protected HtmlForm BuildControlfrmrenamefilter()
    {
        HtmlForm form = new HtmlForm();
        frmrenamefilter = form;
        form.ID = "frmrenamefilter";
        form.Method = "post";
        form.Enctype = "multipart/form-data";
        form.Attributes["class"] = "frmConfigPopup";
        form.SetRenderMethodDelegate(Renderfrmrenamefilter);
        return form;
    }

    private void Renderfrmrenamefilter(HtmlTextWriter writer, Control parameterContainer)
    {
        #region Render the controls

        writer.Write("\r\n<p>\r\n    ");
        writer.Write(Tr.Do("This appears to be already a filter. Do you want to rename it?"));
        writer.Write("</p>\r\n");
        // Loads the stored title of the filter named by the "fid" request value.
        DataTable dt = DB.ExecuteDataset(
            "SELECT title FROM htblcustomticketfilters WHERE filterid = @p1",
            DB.NewDBParameter("@p1", Request["fid"]));
        writer.Write("\r\n<table>\r\n    <tr>\r\n        <td>\r\n            <label>\r\n                ");
        writer.Write(Tr.Do("Old title"));
        writer.Write(":</label>\r\n        </td>\r\n        <td>\r\n            ");
        // Reads the first row directly, so this render expects the query above to have found the
        // filter.
        writer.Write(HttpUtility.HtmlEncode(dt.Rows[0][0]));
        writer.Write("\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td>\r\n            <label for=\"newtitle\">\r\n                ");
        writer.Write(Tr.Do("New title"));
        // The new title input carries class "required". This server code performs no check on that
        // field itself.
        writer.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <input id=\"newtitle\" name=\"newtitle\" style=\"width: 309px;\" class=\"required\"/>\r\n        </td>\r\n    </tr>\r\n</table>\r\n");

        #endregion
    }

    #endregion

    #region Add asset helper

    /// <summary>
    /// Creates the add-asset popup form with a fixed 440px width. Unlike the other forms, no method
    /// or enctype is set here. Its body is rendered by Renderaddassetfrm.
    /// </summary>
    protected HtmlForm BuildControladdassetfrm()
    {
        HtmlForm form = new HtmlForm();
        addassetfrm = form;
        form.ID = "addassetfrm";
        form.Attributes["class"] = "frmConfigPopup";
        form.Attributes["style"] = "width: 440px;";
        form.SetRenderMethodDelegate(Renderaddassetfrm);
        return form;
    }

    #endregion
}
