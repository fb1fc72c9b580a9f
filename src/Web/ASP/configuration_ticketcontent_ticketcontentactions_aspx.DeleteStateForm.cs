/*
 * Renders the body of the popup form for deleting a ticket state, and builds the server form used
 * for deleting a priority. The state renderer reads the id of the state being deleted from the
 * request and lists every other cached state as a row to choose as the replacement. When
 * ReturnList is not empty, it also shows a warning panel that lists each configuration group that
 * uses the state, with its entries. __BuildControldelpriorityfrm creates the priority form, stores
 * it in the page field and hands its rendering to a delegate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using LS;
using LS.Controllers.Helpdesk;
using LS.Models.Helpdesk;

namespace ASP
{
    public partial class configuration_ticketcontent_ticketcontentactions_aspx : global::configuration_TicketContent_TicketContentActions, IHttpHandler
    {
        /// <summary>
        /// Writes markup straight to the writer in document order, so each literal fragment must
        /// stay next to the value written after it or the HTML tags will not match up.
        /// </summary>
        private void __Renderdelticketstatefrm(HtmlTextWriter __w, Control parameterContainer)
        {
            __w.Write("\r\n        <table>\r\n            <tr>\r\n                <td valign=\"top\">\r\n                    <p style=\"width: 400px;\">All tickets with this state will change to the following state:</p>\r\n        \r\n                    ");
            // The where clause calls int.Parse on each element, so a missing or non-numeric id
            // throws while the states are being filtered. For example, with states 1, 2 and 3 and
            // id=2, only states 1 and 3 are offered.
            var replacementStates = (
                from x in StateController.GetClonedCachedStates() 
                where x.Key != int.Parse(this.Request["id"]) 
                select x).ToDictionary(x => x.Key, x => x.Value);
            __w.Write("\r\n        \r\n                    <div style=\"max-height: 350px; overflow-y: auto;\">\r\n                        <table id=\"replacementStatesTbl\" cellpadding=\"5\" cellspacing=\"5\">\r\n                            ");
            // Each row carries the state's id and colour as data attributes, and the colour is
            // also used as the text colour.
            foreach (var s in replacementStates.Values)
            {
                __w.Write("\r\n                                <tr data-id=\"");
                __w.Write(HttpUtility.HtmlEncode(s.StateID));
                __w.Write("\" style=\"color: ");
                __w.Write(s.Color);
                __w.Write(";\" data-color=\"");
                __w.Write(s.Color);
                __w.Write("\">\r\n                                    <td>");
                __w.Write(HttpUtility.HtmlEncode(s.Name));
                __w.Write("</td>\r\n                                </tr>\r\n                            ");
            }

            __w.Write("\r\n                        </table>\r\n                    </div>\r\n                </td>\r\n                <td valign=\"top\">\r\n                    ");
            // The warning panel appears only when ReturnList has at least one entry. With no
            // entries, the right-hand cell stays empty.
            if (ReturnList.Count > 0)
            {
                __w.Write("\r\n                        <table style=\"background: #ffffd5; padding: 3px; color: #262626; line-height: 20px; border-radius: 3px; margin: 0px 0px 5px 0px; width: 420px;\">\r\n                            <tr>\r\n                                <td valign=\"top\"><img alt=\"\" src=\"");
                __w.Write(General.PathPrefix());
                __w.Write("images/p2.gif\" align=\"absbottom\" width=\"20\" height=\"20\"/></td>\r\n                                <td valign=\"top\">\r\n                                    <p style=\"margin-top: 0px;\">\r\n                                        <b>Warning: </b>this ticket state is used in the following configurations. The ticket state will be replaced with the one selected.\r\n                                    </p>\r\n                                    <div style=\"max-height: 320px; overflow-y: auto;\">\r\n                                        <ul style=\"list-style-type: none; margin: 0px 0px 20px 15px; padding: 0px;\">\r\n                                            ");
                // Each entry is dynamic, so Image, Title, Link and Data are bound at run time. An
                // entry that lacks one of these members throws when it is reached.
                foreach (dynamic o in ReturnList)
                {
                    __w.Write("\r\n                                                    <li>\r\n                                                        <table>\r\n                                                            <tr>\r\n                                                                <td><img alt=\"\" src=\"");
                    __w.Write(General.PathPrefix());
                    __w.Write("images/");
                    __w.Write(HttpUtility.HtmlEncode(o.Image));
                    __w.Write("\" width=\"16\" height=\"16\" align=\"absbottom\"/></td>\r\n                                                                <td style=\"width: 100%;\"><b>");
                    // Title is also checked below to choose the list id.
                    __w.Write(o.Title);
                    __w.Write(":</b></td>\r\n                                                                <td align=\"right\">\r\n                                                                    <a href=\"");
                    __w.Write(General.PathPrefix());
                    __w.Write(o.Link);
                    __w.Write("\" target=\"_blank\" style=\"float: right; font-size: 12px;\">Edit</a>\r\n                                                                </td>\r\n                                                            </tr>\r\n                                                        </table>\r\n                                                        <ul style=\"margin: 0px 0px 10px 40px; padding: 0px;\" id=\"");
                    // The ul id comes from the group title, compared without case. "Automatic
                    // Closing Rules" gives autoCloseConflicts, and any other title gives
                    // templateConflicts, so two non-matching groups share the same id.
                    __w.Write(o.Title.ToLower() == "automatic closing rules" ? "autoClose" : "template");
                    __w.Write("Conflicts\">\r\n                                                            ");
                    // Each item of Data is cast to a pair. The int key becomes the item's data-id
                    // and the string value becomes its label.
                    foreach (KeyValuePair<int, string> t in o.Data)
                    {
                        __w.Write("\r\n                                                                <li data-id=\"");
                        __w.Write(HttpUtility.HtmlEncode(t.Key));
                        __w.Write("\">\r\n                                                                    <label>");
                        __w.Write(HttpUtility.HtmlEncode(t.Value));
                        __w.Write("</label>\r\n                                                                </li>\r\n                                                            ");
                    }

                    __w.Write("\r\n                                                        </ul>\r\n                                                    </li>\r\n                                            ");
                }

                __w.Write("\r\n                                        </ul>\r\n                                    </div>\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    ");
            }

            // The hidden newid field is written without a value, so it posts an empty value unless
            // something sets it before the form is submitted.
            __w.Write("\r\n                </td>\r\n            </tr>\r\n        </table>\r\n        <input type=\"hidden\" id=\"newid\" name=\"newid\"/>\r\n    ");
        }

        /// <summary>
        /// Builds the priority-deletion form as a post form with multipart encoding.
        /// </summary>
        private HtmlForm __BuildControldelpriorityfrm()
        {
            var c = new HtmlForm();
            // The form is assigned to the page field before it is configured, so the field refers
            // to this same instance.
            this.delpriorityfrm = c;
            c.ID = "delpriorityfrm";
            c.Method = "post";
            c.Enctype = "multipart/form-data";
            ((IAttributeAccessor)c).SetAttribute("class", "frmConfigPopup");
            // Rendering of the form's contents is handed to __Renderdelpriorityfrm, which runs
            // when the form is rendered.
            c.SetRenderMethodDelegate(this.__Renderdelpriorityfrm);
            return c;
        }
    }
}
