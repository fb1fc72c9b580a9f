/*
 * Renders the inner HTML of several popup forms on the helpdesk actions page: a change history for
 * a ticket note or ticket description, a form for picking a new SLA time, and a form for defining
 * a custom SLA. Each __BuildControl method creates an HtmlForm, stores it in a page field and
 * registers a render method, so that method writes the form's body when the page renders. The
 * render methods read the request values action, id and one, run parameterized queries through
 * LS.DB, and write markup straight to the HtmlTextWriter, with labels translated by LS.Tr.Do. The
 * history view rewrites inline cid: image sources into attachment download links on this page,
 * bound to a single note id.
 */
using System;
using LS.Extensions;
using HtmlSanitizer = LS.Extensions.HtmlSanitizer;

namespace ASP
{
    public partial class helpdesk_helpdeskactions_aspx : global::helpdesk_HelpdeskActions, System.Web.IHttpHandler
    {
        /// <summary>
        /// Writes the history of a note (action=editnotehistory, id is a note id) or of a ticket
        /// description (any other action, id is a ticket id). Stored old versions are listed oldest
        /// first, and each one is shown as an "Original" next to the "Changed" text that replaced
        /// it. The text that replaced the newest stored version is the current note. Nothing past
        /// the leading whitespace is written unless the current user has access to the note's
        /// ticket.
        /// </summary>
        private void __Rendereditnotehistoryfrm(global::System.Web.UI.HtmlTextWriter __w,
                                                global::System.Web.UI.Control parameterContainer)
        {
            __w.Write("\r\n   ");
            // Loads the stored old versions with their authors, oldest first. For a description,
            // the rows come from the old ticket data table and bring the subject, and the columns
            // are aliased to note and date so the rendering loop reads both cases the same way.
            System.Data.DataTable dt = (Request["action"] == ("editnotehistory")
                                            ? LS.DB.ExecuteDataset(
                                                "SELECT htblusers.userid, htblusers.name, htblusers.username, htblusers.userdomain, htblnotehistory.note, htblnotehistory.date, htblnotehistory.noteid\r\n                                            FROM htblnotehistory INNER JOIN htblusers ON htblnotehistory.userid = htblusers.userid\r\n                                            WHERE htblnotehistory.noteid = @p1 ORDER BY htblnotehistory.date ASC",
                                                LS.DB.NewDBParameter("@p1", Request["id"]))
                                            : LS.DB.ExecuteDataset(
                                                "SELECT htblusers.userid, htblusers.name, htblusers.username, htblusers.userdomain, htbloldticketdata.subject, htbloldticketdata.description AS note, htbloldticketdata.changed AS date\r\n                                            FROM htbloldticketdata INNER JOIN htblusers ON htbloldticketdata.userid = htblusers.userid\r\n                                            WHERE htbloldticketdata.ticketid = @p1 ORDER BY htbloldticketdata.changed ASC",
                                                LS.DB.NewDBParameter("@p1", Request["id"])));
            // Loads the current text. For a description, this is the ticket's note with notetype
            // 3, joined to the ticket for its subject. Rows[0] is read below without a count
            // check, so an id that matches nothing throws.
            System.Data.DataTable dtnote = (Request["action"] == ("editnotehistory")
                                                ? LS.DB.ExecuteDataset(
                                                    "SELECT htblnotes.note, htblusers.name, htblusers.username, htblusers.userdomain, htblnotes.ticketid, htblnotes.noteid FROM htblnotes INNER JOIN\r\n                                                    htblusers ON htblusers.userid = htblnotes.userid WHERE htblnotes.noteid = @p1",
                                                    LS.DB.NewDBParameter("@p1", Request["id"]))
                                                : LS.DB.ExecuteDataset(
                                                    "SELECT htblnotes.note, htblusers.name, htblusers.username, htblusers.userdomain, htblnotes.ticketid, htblnotes.noteid, htblticket.subject\r\n                                                    FROM htblnotes INNER JOIN htblusers ON htblusers.userid = htblnotes.userid INNER JOIN htblticket ON htblnotes.ticketid = htblticket.ticketid \r\n                                                    WHERE htblnotes.ticketid = @p1 AND htblnotes.notetype = 3",
                                                    LS.DB.NewDBParameter("@p1", Request["id"])));
            // The note id that scopes every attachment lookup below. It comes straight from id for
            // a note, or from the description note's row for a ticket, and int.Parse throws if id
            // is not an integer.
            int noteid = int.Parse(((Request["action"] == ("editnotehistory"))
                                        ? (Request["id"]).ToString()
                                        : (dtnote.Rows[0]["noteid"]).ToString()));
            // The access check uses the ticket id from the current note row, so in both modes it
            // is the ticket that owns the text being shown that gets checked.
            if (LS.Controllers.Helpdesk.TicketController.HasTicketAccess((int) (dtnote.Rows[0]["ticketid"])) == true)
            {
                // Despite its name, this collects the current note's full HTML with every cid:
                // image source replaced by a download link. It is built up chunk by chunk in the
                // loop below and written out as the last "Changed" block.
                string AttachmntIds = "";
                string newnote = dtnote.Rows[0]["note"].ToString();
                int pos = 0;
                int pos2;
                string fileguid;
                // Scans for each src="cid: from pos onward. IndexOf works on the substring, so the
                // result is relative to pos and is turned back into an absolute index on the next
                // line. The loop ends when no further occurrence is found.
                while ((pos2 = newnote.Substring(pos, newnote.Length - pos).IndexOf("src=\"cid:")) > -1)
                {
                    pos2 = pos2 + pos;
                    // Finds the quote that closes the cid value, searching from just after the
                    // 9-character src="cid: prefix. Example: in <img src="cid:abc"> the match pos2
                    // is 5 and the value starts at 14, so the closing quote at 17 gives pos3 = 17
                    // and the content id Substring(14, 3) = abc.
                    int pos3 = newnote.Substring(pos2 + 9).IndexOf('\"') + pos2 + 9;
                    // Resets the uid for each image, so a failed lookup leaves an empty fileuid in
                    // the link instead of an earlier image's uid.
                    fileguid = "";
                    try
                    {
                        // Maps the content id to a stored file uid, limited to attachments of this
                        // note. A missing row, or any other exception, is swallowed, and the link
                        // is still written.
                        fileguid = LS.DB.ExecuteDataset(
                            "select uid from htblfiles inner join htblattachements on htblattachements.fileid = htblfiles.fileid where htblattachements.contentid = @p1 AND htblattachements.noteid = @p2",
                            LS.DB.NewDBParameter("@p1", newnote.Substring(pos2 + 9, pos3 - pos2 - 9)),
                            LS.DB.NewDBParameter("@p2", noteid)).Rows[0][0].ToString();
                    }
                    catch
                    {
                    }
                    // Copies the text from pos up to and including src=" (pos2 + 5), then adds the
                    // download URL and a closing quote in place of cid:value". In the example,
                    // this appends <img src=" followed by the URL and ".
                    AttachmntIds = AttachmntIds + newnote.Substring(pos, pos2 + 5 - pos) + "HelpdeskActions.aspx?action=getattachement&fileuid=" + fileguid + "&nid=" + noteid + "\"";
                    // Skips past the original closing quote so the old cid value is dropped. In
                    // the example, pos becomes 18 and the remaining > is carried over by the tail
                    // append after the loop.
                    pos = pos3 + 1;
                }
                // Appends whatever follows the last rewritten image, or the whole note when there
                // were no cid images.
                AttachmntIds = AttachmntIds + newnote.Substring(pos, newnote.Length - pos);
                // With no stored old versions, only a notice is shown and the current text is not
                // written.
                if ((dt.Rows.Count) == 0)
                {
                    __w.Write("<p style=\"float: left;\">\r\n    ");
                    __w.Write((LS.Strings.UCaseFirst((LS.Tr.Do(
                                    "This note has not been altered", LS.Tr.TranslationEncoding.EncodeUTF8)))));
                    __w.Write(
                        ".</p>\r\n");
                }
                else
                {
                    // Each pass writes one change block: row i as the original and, as the changed
                    // text, row i + 1 or the current note when i is the last row. Example: with 2
                    // rows, block 1/2 shows row 0 then row 1, and block 2/2 shows row 1 then the
                    // current note.
                    for (int i = 0;
                         i < (dt.Rows.Count);
                         i++)
                    {
                        __w.Write(
                            "\r\n<div class=\"stippel\" style=\"float: left; padding-bottom: 10px;\">\r\n    <p style=\"float: left; font-weight: bold; margin-bottom: 10px;\">\r\n        <img alt=\"\" src=\"");
                        __w.Write((LS.General.PathPrefix()));
                        __w.Write(
                            "images/user_edit.gif\" align=\"absbottom\" width=\"16\"\r\n            height=\"16\" />&nbsp;");
                        __w.Write((LS.Tr.Do("Change", LS.Tr.TranslationEncoding.EncodeUTF8)));
                        __w.Write("\r\n        ");
                        // Writes the position as i + 1 over the total, for example 1/3, so
                        // numbering starts at one.
                        __w.Write((System.Web.HttpUtility.HtmlEncode((i + 1))));
                        __w.Write("/");
                        __w.Write((System.Web.HttpUtility.HtmlEncode((dt.Rows.Count))));
                        __w.Write("\r\n        ");
                        __w.Write((LS.Tr.Do("by", LS.Tr.TranslationEncoding.EncodeUTF8)));
                        __w.Write("\r\n        ");
                        // ServiceDesk users get a link to the author's user page plus a
                        // "u||domain||username" popup key. The inner test passes unless the domain
                        // is ".." and the username is "Unauthenticated" at the same time. Everyone
                        // else, and that case, gets a plain span keyed by the helpdesk user id.
                        if (((LS.User.Current().IsInRole(LS.Enums.Permission.ServiceDesk)) && (!((dt.Rows[i]["userdomain"])
                                                                                                    .ToString() == "..") ||
                                                                                               !((dt.Rows[i]["username"])
                                                                                                     .ToString() ==
                                                                                                 "Unauthenticated"))))
                        {
                            __w.Write(
                                "\r\n        <a style=\"color: #0084B4;\" class=\"popup\" rel=\"u||");
                            __w.Write(
                                (System.Web.HttpUtility.HtmlEncode(dt.Rows[i]["userdomain"])));
                            __w.Write("||");
                            __w.Write(
                                (System.Web.HttpUtility.HtmlEncode(dt.Rows[i]["username"])));
                            __w.Write(
                                "\"\r\n            href=\"");
                            __w.Write((LS.General.PathPrefix()));
                            __w.Write(
                                "user.aspx?username=");
                            __w.Write(
                                (System.Web.HttpUtility.HtmlEncode(dt.Rows[i]["username"])));
                            __w.Write(
                                "&userdomain=");
                            __w.Write(
                                (System.Web.HttpUtility.HtmlEncode(dt.Rows[i]["userdomain"])));
                            __w.Write("\">\r\n            ");
                            __w.Write(
                                (System.Web.HttpUtility.HtmlEncode(dt.Rows[i]["name"])));
                            __w.Write("</a>\r\n        ");
                        }
                        else
                        {
                            // The rel value hdu||userid is the popup key for the non-linked form.
                            // The user id is written as it comes from the row.
                            __w.Write(
                                "\r\n        <span style=\"color: #0084B4;\" class=\"popup\" rel=\"hdu||");
                            __w.Write(
                                (dt.Rows[i]["userid"]));
                            __w.Write(
                                "\"\r\n            href=\"#\">\r\n            ");
                            __w.Write(
                                (System.Web.HttpUtility.HtmlEncode(dt.Rows[i]["name"])));
                            __w.Write("</span>\r\n        ");
                        }
                        __w.Write((LS.Tr.Do("on", LS.Tr.TranslationEncoding.EncodeUTF8)));
                        __w.Write("\r\n        ");
                        // Formats the change date with the current user's own DateTimeFormat
                        // pattern but invariant culture, so month and day names come out in the
                        // invariant culture whatever the server locale is.
                        __w.Write(
                            (System.Web.HttpUtility.HtmlEncode(((System.DateTime) (dt.Rows[i]["date"]))
                                                                   .ToString(LS.User.Current().DateTimeFormat, System.Globalization.CultureInfo.InvariantCulture))));
                        __w.Write(
                            "\r\n    </p>\r\n    <br class=\"clear\" />\r\n    <div>\r\n    <span style=\"font-style: italic;color: gray;\">");
                        __w.Write((LS.Strings.UCaseFirst((LS.Tr.Do(
                                        "Original", LS.Tr.TranslationEncoding.EncodeUTF8)))));
                        __w.Write("</span>\r\n        <div style=\"padding: 3px;margin: 15px;overflow-x: auto;max-width: 900px\">\r\n            ");
                        // Only description history carries a subject per version, so the subject
                        // heading appears only for that action.
                        if ((Request["action"]) == ("editdescriptionhistory"))
                        {
                            __w.Write("\r\n                <h3>");
                            __w.Write((System.Web.HttpUtility.HtmlEncode(dt.Rows[i]["subject"])));
                            __w.Write(
                                "</h3>\r\n                <br class=\"clear\"/>\r\n            ");
                        }
                        // Holds the rewritten HTML of this row's old version, built the same way
                        // as the current note above.
                        string AttachmntIds2 = "";
                        // The old version is passed through HtmlSanitizer before its cid: sources
                        // are rewritten, so the inserted download URLs are not subject to
                        // sanitizing.
                        string newnote2 = HtmlSanitizer.HtmlSanitizer.SanitizeHtml(dt.Rows[i]["note"].ToString());
                        string fileguid2 = "";
                        int origPos = 0;
                        int origPos2;
                        // Same cid-rewriting scan as for the current note, but over the sanitized
                        // old text. The attachment lookup still uses the current note's id, so
                        // images resolve against attachments of that note.
                        while ((origPos2 = newnote2.Substring(origPos, newnote2.Length - origPos).IndexOf("src=\"cid:")) > -1)
                        {
                            origPos2 = origPos2 + origPos;
                            int pos3 = newnote2.Substring(origPos2 + 9).IndexOf('\"') + origPos2 + 9;
                            try
                            {
                                // The content id between cid: and the closing quote. If there is
                                // no closing quote, the computed length is negative and Substring
                                // throws inside the try.
                                string conid = newnote2.Substring(origPos2 + 9, pos3 - origPos2 - 9);
                                fileguid2 = LS.DB.ExecuteDataset(
                                    "select uid from htblfiles inner join htblattachements on htblattachements.fileid = htblfiles.fileid where htblattachements.contentid = @p1 AND htblattachements.noteid = @p3",
                                    LS.DB.NewDBParameter("@p1", conid), LS.DB.NewDBParameter("@p3", noteid)).Rows[0][0]
                                                      .ToString();
                            }
                            catch
                            {
                            }
                            // Splices in the download link exactly as for the current note,
                            // keeping the text up to src=" and replacing the cid value and its
                            // quote.
                            AttachmntIds2 = AttachmntIds2 + newnote2.Substring(origPos, origPos2 + 5 - origPos) + "HelpdeskActions.aspx?action=getattachement&fileuid=" + fileguid2 + "&nid=" + noteid + "\"";
                            origPos = pos3 + 1;
                        }
                        // Adds the text after the last image and writes the rewritten original
                        // into its block.
                        AttachmntIds2 = AttachmntIds2 + newnote2.Substring(origPos, newnote2.Length - origPos);
                        __w.Write(AttachmntIds2);

                        __w.Write("\r\n        </div>\r\n        <br />\r\n        <span style=\"font-style: italic;color: gray;\">");
                        __w.Write((LS.Strings.UCaseFirst((LS.Tr.Do(
                                        "Changed", LS.Tr.TranslationEncoding.EncodeUTF8)))));
                        __w.Write("</span>\r\n        <div style=\"padding: 3px; margin: 15px;overflow-x: auto;max-width: 900px\">\r\n            \r\n            ");
                        // The last stored version was replaced by the current text, so the current
                        // note's rewritten HTML is used here. Earlier versions were replaced by
                        // the next stored row.
                        if ((i) == ((dt.Rows.Count) - 1))
                        {
                            if ((Request["action"]) == ("editdescriptionhistory"))
                            {
                                __w.Write(
                                    "\r\n                    <h3>");
                                // On the last block, the "Changed" subject comes from the current
                                // ticket row loaded with the description note.
                                __w.Write(
                                    (System.Web.HttpUtility.HtmlEncode(dtnote.Rows[0]["subject"])));
                                __w.Write(
                                    "</h3>\r\n                    <br class=\"clear\"/>\r\n                ");
                            }
                            // Sanitizes the current note after its links were rewritten, then
                            // stores the result back in AttachmntIds and writes it. Only the last
                            // loop pass reaches this line, so the sanitizing happens at most once.
                            __w.Write(AttachmntIds = HtmlSanitizer.HtmlSanitizer.SanitizeHtml(AttachmntIds));
                            __w.Write("\r\n            ");
                        }
                        else
                        {
                            if ((Request["action"]) == ("editdescriptionhistory"))
                            {
                                __w.Write(
                                    "\r\n                    <h3>");
                                // For earlier blocks, the "Changed" subject is the next stored
                                // version's subject.
                                __w.Write(
                                    (System.Web.HttpUtility.HtmlEncode(dt.Rows[(i + 1)]["subject"])));
                                __w.Write(
                                    "</h3>\r\n                    <br class=\"clear\"/>\r\n               ");
                            }
                            string AttachmntIds3 = "";
                            // The replacing text for a non-final block is the next stored version,
                            // sanitized first like the original column.
                            string newnote3 =
                                HtmlSanitizer.HtmlSanitizer.SanitizeHtml(dt.Rows[(i + 1)]["note"].ToString());
                            string fileguid3 = "";
                            int nextPos = 0;
                            int nextPos2;
                            // Third copy of the cid scan, over the next version's text, with the
                            // same note id and the same splice arithmetic.
                            while ((nextPos2 = newnote3.Substring(nextPos, newnote3.Length - nextPos).IndexOf("src=\"cid:")) > -1)
                            {
                                nextPos2 = nextPos2 + nextPos;
                                int pos3 = newnote3.Substring(nextPos2 + 9).IndexOf('\"') + nextPos2 + 9;
                                try
                                {
                                    string conid = newnote3.Substring(nextPos2 + 9, pos3 - nextPos2 - 9);
                                    fileguid3 = LS.DB.ExecuteDataset(
                                        "select uid from htblfiles inner join htblattachements on htblattachements.fileid = htblfiles.fileid where htblattachements.contentid = @p1 AND htblattachements.noteid = @p2",
                                        LS.DB.NewDBParameter("@p1", conid), LS.DB.NewDBParameter("@p2", noteid))
                                                      .Rows[0][0].ToString();
                                }
                                catch
                                {
                                }
                                AttachmntIds3 = AttachmntIds3 + newnote3.Substring(nextPos, nextPos2 + 5 - nextPos) + "HelpdeskActions.aspx?action=getattachement&fileuid=" + fileguid3 + "&nid=" + noteid + "\"";
                                nextPos = pos3 + 1;
                            }
                            // Completes and writes the next version's HTML as the "Changed"
                            // content of this block.
                            AttachmntIds3 = AttachmntIds3 + newnote3.Substring(nextPos, newnote3.Length - nextPos);
                            __w.Write(AttachmntIds3);

                            __w.Write("\r\n            ");
                        }
                        // Closes the block's divs. The clear break keeps the floated blocks
                        // stacked vertically.
                        __w.Write(
                            "\r\n        </div>\r\n    </div>\r\n</div>\r\n<br />\r\n<br class=\"clear\" />\r\n");
                    }
                }
            }
        }

        #region "Web Form Designer generated code"

        /// <summary>
        /// Creates the change-SLA popup form and stores it in the changeslafrm field. It posts as
        /// multipart form data and takes the frmConfigPopup class. The render delegate means its
        /// body comes from __Renderchangeslafrm.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlchangeslafrm()
        {
            global::System.Web.UI.HtmlControls.HtmlForm __ctrl;
            __ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            this.changeslafrm = __ctrl;
            __ctrl.ID = ("changeslafrm");
            __ctrl.Method = ("post");
            (((System.Web.UI.IAttributeAccessor) (__ctrl))).SetAttribute("class", "frmConfigPopup");
            __ctrl.Enctype = ("multipart/form-data");
            // Registering the delegate makes the form call __Renderchangeslafrm for its contents
            // instead of rendering child controls.
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Renderchangeslafrm));
            return __ctrl;
        }

        #endregion

        #region "Web Form Designer generated code"

        /// <summary>
        /// Writes the body of the change-SLA form. When one=1 it refers to a single ticket: it
        /// shows that ticket's remaining SLA time, or a missing-SLA notice in place of the whole
        /// form. Otherwise it only offers the day, hour and minute pickers for the new time.
        /// </summary>
        private void __Renderchangeslafrm(global::System.Web.UI.HtmlTextWriter __w,
                                          global::System.Web.UI.Control parameterContainer)
        {
            __w.Write("\r\n");
            // Starts as an empty table so the variable is assigned on every path. Its rows are
            // read only behind a check for one=1.
            System.Data.DataTable dtTicket = new System.Data.DataTable();
            if (((Request["one"]) != null && (Request["one"]) == ("1")))
            {
                // slatime is the deadline that applies (the initial response deadline when
                // resolvecalc is 0, otherwise the resolve deadline) minus the database's current
                // time. slatype is resolvecalc, which later picks the label and the icon.
                dtTicket = LS.DB.ExecuteDataset(
                    "SELECT  htblticket.ticketid, htblticket.ticketstateid, htblticket.sourceid, htblticket.priority, htblticket.fromuserid, htblticket.tickettypeid, htblticket.date, \r\n                                                        htblticket.agentid, htblusers.department, htblusers.company, GETDATE() AS datenow, CASE WHEN htblticket.resolvecalc = 0 THEN htblticket.slainitial - GETDATE() \r\n                                                        ELSE htblticket.slaresolved - GETDATE() END AS slatime, htblticket.resolvecalc AS slatype, htblticket.slaname\r\n                                                        FROM htblticket LEFT OUTER JOIN htblusers ON htblusers.userid = htblticket.fromuserid\r\n                                                        WHERE (htblticket.ticketid = @p1)",
                    LS.DB.NewDBParameter("@p1", Request["id"]));
            }
            // The one=1 test is evaluated first, so Rows[0] is never touched when no ticket was
            // loaded. An empty slatime means the deadline difference came back as a database null,
            // which shows the notice instead of the pickers.
            if ((((Request["one"]) != null && (Request["one"]) == ("1")) &&
                 ((dtTicket.Rows[0]["slatime"]).ToString() == "")))
            {
                __w.Write(
                    "\r\n<span style=\"color: red;\" id=\"missingsla\">This ticket does not have an SLA.</span>\r\n");
            }
            else
            {
                __w.Write(
                    "\r\n<table cellpadding=\"2\" style=\"font-family: Arial, Helvetica, sans-serif; font-size: 12px\">\r\n    ");
                // The current SLA row is shown only for a single ticket. Without one=1, the form
                // starts directly at the new time pickers.
                if (((Request["one"]) != null && (Request["one"]) == ("1")))
                {
                    __w.Write(
                        "\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <label>\r\n                ");
                    __w.Write((LS.Tr.Do("Current SLA", LS.Tr.TranslationEncoding.EncodeUTF8)));
                    __w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            ");
                    // The database returns the difference of two datetimes as a datetime counted
                    // from 1900-01-01, so subtracting that base gives the remaining time as a
                    // TimeSpan. Example: 2 h 15 m left comes back as 1900-01-01 02:15, which
                    // becomes 02:15:00.
                    System.TimeSpan time =
                        (((System.DateTime) (dtTicket.Rows[0]["slatime"])) - (System.DateTime.Parse("1900-01-01 00:00:00.000")));
                    // TimeSpan parts share the span's sign, so multiplying by sign turns them into
                    // magnitudes for display. Example: overdue by 1 h 5 m gives Hours -1 and
                    // Minutes -5, which print as "- 0d 1h 5m".
                    int sign =
                        (time.Ticks < 0 ? -1 : 1);
                    // Red when the deadline has passed, or when under 31 minutes remain (0 days, 0
                    // hours, minutes below 31). Otherwise black. Example: 0 d 0 h 20 m is red,
                    // while 0 d 2 h 15 m is black.
                    string colorTime =
                        ((((((((time.Days * sign) == 0)
                              && ((time.Hours * sign) == 0)) && ((time.Minutes * sign) < 31)) || (sign == -1)) ? "#ff0000" : "#000000")));
                    __w.Write(
                        "\r\n            <span title=\" ");
                    // Boolean.Parse needs the text form of slatype to be True or False. True
                    // labels the time as resolve time, false as initial response time.
                    __w.Write(((
                                   Boolean
                                       .Parse((dtTicket.Rows[0]["slatype"])
                                                  .ToString())
                                    ? (LS.Tr.Do("Resolve time", LS.Tr.TranslationEncoding.EncodeUTF8))
                                    : (LS.Tr.Do("Initial response time", LS.Tr.TranslationEncoding.EncodeUTF8)))));
                    __w.Write("\"\r\n                style=\"color: ");
                    __w.Write((colorTime));
                    __w.Write(";\">\r\n                ");
                    __w.Write((System.Web.HttpUtility.HtmlEncode(dtTicket.Rows[0]["slaname"])));
                    __w.Write(":&nbsp;<img style=\"margin-right: 5px;\" align=\"absbottom\"\r\n                    alt=\"\" src=\"");
                    __w.Write((LS.General.PathPrefix()));
                    __w.Write("images/");
                    // The icon follows the same flag as the tooltip: the remaining-alarm image for
                    // resolve time and the green clock for initial response.
                    __w.Write(((
                                   Boolean
                                       .Parse((dtTicket.Rows[0]["slatype"])
                                                  .ToString())
                                    ? "alarm-clock-select-remain"
                                    : "clock_green")));
                    __w.Write(".png\"\r\n                    width=\"16\" height=\"16\" /><b style=\"margin-right: 2px;\">");
                    // Composes the remaining time as an optional "- " prefix, then days, hours and
                    // minutes as magnitudes. Seconds are dropped.
                    __w.Write((((((((((sign < 0) ? "- " : "") + ((time.Days * sign) + "d ")) + (time.Hours * sign)) +
                                    "h ")) + (time.Minutes * sign)) + "m")));
                    __w.Write("</b></span>\r\n        </td>\r\n    </tr>\r\n    ");
                }
                __w.Write(
                    "\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <label>\r\n                ");
                __w.Write((LS.Tr.Do("New time", LS.Tr.TranslationEncoding.EncodeUTF8)));
                __w.Write(
                    ":</label>\r\n        </td>\r\n        <td>\r\n            <div class=\"slashuve\">\r\n                <select name=\"sladay\" id=\"sladay\" class=\"selectp\" data-width=\"65px\">\r\n                    ");
                // Day picker with options 0 to 30, and 1 preselected. Together with the hour (0 to
                // 23) and minute (0 to 59) pickers, it posts as sladay, slahour and slaminute.
                for (int i = 0; (i < 31); i++)
                {
                    __w.Write("\r\n                    <option value=\"");
                    __w.Write((i));
                    __w.Write("\" ");
                    if (i == 1)
                    {
                        __w.Write("selected=\"selected\" ");
                    }
                    __w.Write(">\r\n                        ");
                    __w.Write((i));
                    __w.Write("</option>\r\n                    ");
                }
                __w.Write(
                    "\r\n                </select>\r\n                <span style=\"padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n                    ");
                __w.Write((LS.Tr.Do("days", LS.Tr.TranslationEncoding.EncodeUTF8)));
                __w.Write(
                    "\r\n                </span>\r\n                <select name=\"slahour\" id=\"slahour\" class=\"selectp\" data-width=\"65px\">\r\n                    ");
                // Hour options 0 to 23 with no preselection, so the browser defaults to 0. The
                // minute picker below works the same way with 0 to 59.
                for (int j = 0; (j < 24); j++)
                {
                    __w.Write("\r\n                    <option value=\"");
                    __w.Write((j));
                    __w.Write("\">\r\n                        ");
                    __w.Write((j));
                    __w.Write("</option>\r\n                    ");
                }
                __w.Write(
                    "\r\n                </select>\r\n                <span style=\"padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n                    ");
                __w.Write((LS.Tr.Do("hours", LS.Tr.TranslationEncoding.EncodeUTF8)));
                __w.Write(
                    "\r\n                </span>\r\n                <select name=\"slaminute\" id=\"slaminute\" class=\"selectp\" data-width=\"65px\">\r\n                    ");
                for (int k = 0; (k < 60); k++)
                {
                    __w.Write("\r\n                    <option value=\"");
                    __w.Write((k));
                    __w.Write("\">\r\n                        ");
                    __w.Write((k));
                    __w.Write("</option>\r\n                    ");
                }
                __w.Write(
                    "\r\n                </select>\r\n                <span style=\"padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n                    ");
                __w.Write((LS.Tr.Do("minutes", LS.Tr.TranslationEncoding.EncodeUTF8)));
                __w.Write(
                    "</span>\r\n            </div>\r\n        </td>\r\n    </tr>\r\n</table>\r\n");
            }
        }

        #endregion

        #region "Web Form Designer generated code"

        /// <summary>
        /// Creates the custom-SLA popup form, stores it in customslafrm, and routes its body to
        /// __Rendercustomslafrm. It posts as multipart form data with the same popup class as the
        /// other forms.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlcustomslafrm()
        {
            global::System.Web.UI.HtmlControls.HtmlForm __ctrl;
            __ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            this.customslafrm = __ctrl;
            __ctrl.ID = ("customslafrm");
            __ctrl.Method = ("post");
            (((System.Web.UI.IAttributeAccessor) (__ctrl))).SetAttribute("class", "frmConfigPopup");
            __ctrl.Enctype = ("multipart/form-data");
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Rendercustomslafrm));
            return __ctrl;
        }

        #endregion

        #region "Web Form Designer generated code"

        /// <summary>
        /// Writes the body of the custom-SLA form. For a single ticket (one=1) it first shows the
        /// current SLA, or "None" when the ticket has none. Unlike the change-SLA form, it always
        /// goes on to show the custom SLA inputs.
        /// </summary>
        private void __Rendercustomslafrm(global::System.Web.UI.HtmlTextWriter __w,
                                          global::System.Web.UI.Control parameterContainer)
        {
            __w.Write("\r\n");
            // Same empty-table start and ticket query as the change-SLA form, with slatime and
            // slatype computed the same way.
            System.Data.DataTable dtTicket = new System.Data.DataTable();
            if (((Request["one"]) != null && (Request["one"]) == ("1")))
            {
                dtTicket = LS.DB.ExecuteDataset(
                    "SELECT  htblticket.ticketid, htblticket.ticketstateid, htblticket.sourceid, htblticket.priority, htblticket.fromuserid, htblticket.tickettypeid, htblticket.date, \r\n                                                        htblticket.agentid, htblusers.department, htblusers.company, GETDATE() AS datenow, CASE WHEN htblticket.resolvecalc = 0 THEN htblticket.slainitial - GETDATE() \r\n                                                        ELSE htblticket.slaresolved - GETDATE() END AS slatime, htblticket.resolvecalc AS slatype, htblticket.slaname\r\n                                                        FROM htblticket LEFT OUTER JOIN htblusers ON htblusers.userid = htblticket.fromuserid\r\n                                                        WHERE (htblticket.ticketid = @p1)",
                    LS.DB.NewDBParameter("@p1", Request["id"]));
            }
            __w.Write(
                "\r\n<table cellpadding=\"2\" style=\"font-family: Arial, Helvetica, sans-serif; font-size: 12px\">\r\n    ");
            if (((Request["one"]) != null && (Request["one"]) == ("1")))
            {
                __w.Write(
                    "\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <label>\r\n                ");
                __w.Write((LS.Tr.Do("Current SLA", LS.Tr.TranslationEncoding.EncodeUTF8)));
                __w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            ");
                // Here a null deadline only replaces the current-SLA value with "None", instead of
                // hiding the rest of the form.
                if ((dtTicket.Rows[0]["slatime"]).ToString() != "")
                {
                    // Same 1900-01-01 base conversion, sign handling and red threshold as in the
                    // change-SLA form, so the two forms display a given ticket's remaining time
                    // identically.
                    System.TimeSpan time =
                        (((System.DateTime) (dtTicket.Rows[0]["slatime"])) - (System.DateTime.Parse("1900-01-01 00:00:00.000")));
                    int sign =
                        (time.Ticks < 0 ? -1 : 1);
                    string colorTime =
                        ((((((((time.Days * sign) == 0)
                              && ((time.Hours * sign) == 0)) && ((time.Minutes * sign) < 31)) || (sign == -1)) ? "#ff0000" : "#000000")));
                    __w.Write(
                        "\r\n            <span title=\" ");
                    __w.Write(((
                                   Boolean
                                       .Parse((dtTicket.Rows[0]["slatype"])
                                                  .ToString())
                                    ? (LS.Tr.Do("Resolve time", LS.Tr.TranslationEncoding.EncodeUTF8))
                                    : (LS.Tr.Do("Initial response time", LS.Tr.TranslationEncoding.EncodeUTF8)))));
                    __w.Write("\"\r\n                style=\"color: ");
                    __w.Write((colorTime));
                    __w.Write(";\">\r\n                ");
                    __w.Write((System.Web.HttpUtility.HtmlEncode(dtTicket.Rows[0]["slaname"])));
                    __w.Write(":&nbsp;<img style=\"margin-right: 5px;\" align=\"absbottom\"\r\n                    alt=\"\" src=\"");
                    __w.Write((LS.General.PathPrefix()));
                    __w.Write("images/");
                    __w.Write(((
                                   Boolean
                                       .Parse((dtTicket.Rows[0]["slatype"])
                                                  .ToString())
                                    ? "alarm-clock-select-remain"
                                    : "clock_green")));
                    // Unlike the change-SLA form, this icon carries no explicit width and height
                    // attributes.
                    __w.Write(".png\" /><b\r\n                        style=\"margin-right: 2px;\">");
                    __w.Write((((((((((sign < 0) ? "- " : "") + ((time.Days * sign) + "d ")) + (time.Hours * sign)) +
                                    "h ")) + (time.Minutes * sign)) + "m")));
                    __w.Write("</b></span>\r\n            ");
                }
                else
                {
                    __w.Write((LS.Tr.Do("None", LS.Tr.TranslationEncoding.EncodeUTF8)));
                    __w.Write("\r\n            ");
                }
                __w.Write("\r\n        </td>\r\n    </tr>\r\n    ");
            }
            __w.Write(
                "\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <label>\r\n                ");
            __w.Write((LS.Tr.Do("Custom SLA", LS.Tr.TranslationEncoding.EncodeUTF8)));
            __w.Write(
                ":</label>\r\n        </td>\r\n        <td>\r\n            <table>\r\n                <tr>\r\n                    <td>\r\n                        ");
            __w.Write((LS.Tr.Do("Name", LS.Tr.TranslationEncoding.EncodeUTF8)));
            __w.Write(":\r\n                    </td>\r\n                    <td>\r\n                        <input type=\"text\" id=\"slaname\" name=\"slaname\" value=\"");
            // The name field is prefilled with the translated "Custom SLA" text.
            __w.Write((LS.Tr.Do("Custom SLA", LS.Tr.TranslationEncoding.EncodeUTF8)));
            __w.Write(
                "\"\r\n                            class=\"stylish\" style=\"width: 198px;\" />\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td>\r\n                        ");
            __w.Write((LS.Strings.UCaseFirst((LS.Tr.Do(
                            "Hours", LS.Tr.TranslationEncoding.EncodeUTF8)))));
            // Posts hours as 0 for calendar hours or 1 for business hours. These option texts are
            // written as they are, not translated.
            __w.Write(
                ":\r\n                    </td>\r\n                    <td>\r\n                        <select name=\"hours\" id=\"hours\" class=\"selectp\">\r\n                            <option value=\"0\">Calendar hours</option>\r\n                            <option value=\"1\">Business hours</option>\r\n                        </select>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td>\r\n                        ");
            __w.Write((LS.Tr.Do("Initial response time", LS.Tr.TranslationEncoding.EncodeUTF8)));
            __w.Write(
                ":\r\n                    </td>\r\n                    <td>\r\n                        <div class=\"slashuve\">\r\n                            <select id=\"sladay1\" name=\"sladay1\" class=\"selectp\" data-width=\"65px\">\r\n                                ");
            // The initial response pickers post as sladay1, slahour1 and slaminute1, with the day
            // again defaulting to 1. The resolve pickers below repeat the same ranges as sladay2,
            // slahour2 and slaminute2.
            for (int i = 0; (i < 31); i++)
            {
                __w.Write("\r\n                                <option value=\"");
                __w.Write((i));
                __w.Write("\" ");
                if (i == 1)
                {
                    __w.Write("selected=\"selected\" ");
                }
                __w.Write(">\r\n                                    ");
                __w.Write((i));
                __w.Write("</option>\r\n                                ");
            }
            __w.Write(
                "\r\n                            </select>\r\n                            <span style=\"padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n                                ");
            __w.Write((LS.Tr.Do("days", LS.Tr.TranslationEncoding.EncodeUTF8)));
            __w.Write(
                "\r\n                            </span>\r\n                            <select id=\"slahour1\" name=\"slahour1\" class=\"selectp\" data-width=\"65px\">\r\n                                ");
            for (int j = 0; (j < 24); j++)
            {
                __w.Write("\r\n                                <option value=\"");
                __w.Write((j));
                __w.Write("\">\r\n                                    ");
                __w.Write((j));
                __w.Write("</option>\r\n                                ");
            }
            __w.Write(
                "\r\n                            </select>\r\n                            <span style=\"padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n                                ");
            __w.Write((LS.Tr.Do("hours", LS.Tr.TranslationEncoding.EncodeUTF8)));
            __w.Write(
                "\r\n                            </span>\r\n                            <select id=\"slaminute1\" name=\"slaminute1\" class=\"selectp\" data-width=\"65px\">\r\n                                ");
            for (int k = 0; (k < 60); k++)
            {
                __w.Write("\r\n                                <option value=\"");
                __w.Write((k));
                __w.Write("\">\r\n                                    ");
                __w.Write((k));
                __w.Write("</option>\r\n                                ");
            }
            __w.Write(
                "\r\n                            </select>\r\n                            <span style=\"padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n                                ");
            __w.Write((LS.Tr.Do("minutes", LS.Tr.TranslationEncoding.EncodeUTF8)));
            __w.Write(
                "</span>\r\n                        </div>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td>\r\n                        ");
            __w.Write((LS.Tr.Do("Resolve time", LS.Tr.TranslationEncoding.EncodeUTF8)));
            __w.Write(
                ":\r\n                    </td>\r\n                    <td>\r\n                        <div class=\"slashuve\">\r\n                            <select id=\"sladay2\" name=\"sladay2\" class=\"selectp\" data-width=\"65px\">\r\n                                ");
            // The resolve time day picker, numbered 2 so its posted value does not clash with the
            // initial response day.
            for (int i = 0; (i < 31); i++)
            {
                __w.Write("\r\n                                <option value=\"");
                __w.Write((i));
                __w.Write("\" ");
                if (i == 1)
                {
                    __w.Write("selected=\"selected\" ");
                }
                __w.Write(">\r\n                                    ");
                __w.Write((i));
                __w.Write("</option>\r\n                                ");
            }
            __w.Write(
                "\r\n                            </select>\r\n                            <span style=\"padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n                                ");
            __w.Write((LS.Tr.Do("days", LS.Tr.TranslationEncoding.EncodeUTF8)));
            __w.Write(
                "\r\n                            </span>\r\n                            <select id=\"slahour2\" name=\"slahour2\" class=\"selectp\" data-width=\"65px\">\r\n                                ");
            for (int j = 0; (j < 24); j++)
            {
                __w.Write("\r\n                                <option value=\"");
                __w.Write((j));
                __w.Write("\">\r\n                                    ");
                __w.Write((j));
                __w.Write("</option>\r\n                                ");
            }
            __w.Write(
                "\r\n                            </select>\r\n                            <span style=\"padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n                                ");
            __w.Write((LS.Tr.Do("hours", LS.Tr.TranslationEncoding.EncodeUTF8)));
            __w.Write(
                "\r\n                            </span>\r\n                            <select id=\"slaminute2\" name=\"slaminute2\" class=\"selectp\" data-width=\"65px\">\r\n                                ");
            for (int k = 0; (k < 60); k++)
            {
                __w.Write("\r\n                                <option value=\"");
                __w.Write((k));
                __w.Write("\">\r\n                                    ");
                __w.Write((k));
                __w.Write("</option>\r\n                                ");
            }
            __w.Write(
                "\r\n                            </select>\r\n                            <span style=\"padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n                                ");
            __w.Write((LS.Tr.Do("minutes", LS.Tr.TranslationEncoding.EncodeUTF8)));
            __w.Write(
                "</span>\r\n                        </div>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td>\r\n                        <label style=\"font-weight: normal;\" for=\"nowdate\">\r\n                            ");
            // The "use now as start date" checkbox is checked by default. As an HTML checkbox, it
            // posts nowdate only while it is checked.
            __w.Write((LS.Tr.Do("Use now as start date", LS.Tr.TranslationEncoding.EncodeUTF8)));
            __w.Write(
                "</label>\r\n                    </td>\r\n                    <td>\r\n                        <input type=\"checkbox\" checked=\"checked\" id=\"nowdate\" name=\"nowdate\" />\r\n                    </td>\r\n                </tr>\r\n            </table>\r\n        </td>\r\n    </tr>\r\n</table>\r\n");
        }

        #endregion

        #region "Web Form Designer generated code"

        /// <summary>
        /// Creates the custom-field selection popup form, stores it in customfieldselect, and hands
        /// its body to __Rendercustomfieldselect. It uses the same post method, popup class and
        /// multipart encoding as the SLA forms.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlcustomfieldselect()
        {
            global::System.Web.UI.HtmlControls.HtmlForm __ctrl;
            __ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            this.customfieldselect = __ctrl;
            __ctrl.ID = ("customfieldselect");
            __ctrl.Method = ("post");
            (((System.Web.UI.IAttributeAccessor) (__ctrl))).SetAttribute("class", "frmConfigPopup");
            __ctrl.Enctype = ("multipart/form-data");
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Rendercustomfieldselect));
            return __ctrl;
        }

        #endregion
    }
}
