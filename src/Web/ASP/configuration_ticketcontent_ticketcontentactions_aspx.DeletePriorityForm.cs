/*
 * Renders the body of a popup for deleting a priority and builds a popup form control for the
 * page. The render method reads the "id" request value, lists every cached priority except that
 * one as a replacement choice, and, when ReturnList has entries, adds a warning box naming the
 * configurations that use it. The form builder stores a new post form in the page's delteamfrm
 * field and attaches a render delegate, so that delegate, not child controls, writes the form's
 * body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Security.Cryptography;
using System.Dynamic;
using LS.Models.Helpdesk;
using LS.Controllers.Helpdesk;
namespace ASP {
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


public partial class configuration_ticketcontent_ticketcontentactions_aspx : global::configuration_TicketContent_TicketContentActions, System.Web.IHttpHandler {
    
    /// <summary>
    /// Writes the markup straight to the writer. Replacement rows carry data-id and data-color
    /// attributes, and the chosen value travels in the hidden newid input written at the end.
    /// </summary>
    private void __Renderdelpriorityfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
        __w.Write("\r\n    <table>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                <p style=\"width: 400px;\">All tickets with this state will change to the following state:</p>\r\n        \r\n                ");
         // Request["id"] must parse as an int, or int.Parse throws while filtering. It is parsed
         // once per cached entry, so an empty cache never parses it. With cached keys 1, 2 and 3
         // and id=2, the table gets rows for 1 and 3.
         Dictionary<int, Priority> replacementPriorities = PriorityController.GetClonedCachedPriorities().Where(x => x.Key != int.Parse(Request["id"])).ToDictionary(x => x.Key, y => y.Value); 
        __w.Write("\r\n        \r\n                <div style=\"max-height: 350px; overflow-y: auto;\">\r\n                    <table id=\"replacementPrioritiesTbl\" cellpadding=\"5\" cellspacing=\"5\">\r\n                        ");
         // Each row shows the priority name in its own color. PriorityID, Color and Name are all
         // HTML-encoded.
         foreach (Priority p in replacementPriorities.Values) { 
        __w.Write("\r\n                            <tr data-id=\"");
        __w.Write(System.Web.HttpUtility.HtmlEncode(p.PriorityID));
        __w.Write("\" style=\"color: ");
        __w.Write(System.Web.HttpUtility.HtmlEncode(p.Color));
        __w.Write(";\" data-color=\"");
        __w.Write(System.Web.HttpUtility.HtmlEncode(p.Color));
        __w.Write("\">\r\n                                <td>");
        __w.Write(System.Web.HttpUtility.HtmlEncode(p.Name));
        __w.Write("</td>\r\n                            </tr>\r\n                        ");
         } 
        __w.Write("\r\n                    </table>\r\n                </div>\r\n            </td>\r\n            <td valign=\"top\">\r\n                ");
 // With an empty ReturnList, the cell stays empty and no warning is shown.
 if (ReturnList.Count > 0) { 
        __w.Write("\r\n                    <table style=\"background: #ffffd5; padding: 3px; color: #262626; line-height: 20px; border-radius: 3px; margin: 0px 0px 5px 0px; width: 420px;\">\r\n                        <tr>\r\n                            <td valign=\"top\"><img alt=\"\" src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/p2.gif\" align=\"absbottom\" width=\"20\" height=\"20\"/></td>\r\n                            <td valign=\"top\">\r\n                                <p style=\"margin-top: 0px;\">\r\n                                    <b>Warning: </b>this ticket state is used in the following configurations. The ticket state will be replaced with the one selected.\r\n                                </p>\r\n                                <div style=\"max-height: 320px; overflow-y: auto;\">\r\n                                    <ul style=\"list-style-type: none; margin: 0px 0px 20px 15px; padding: 0px;\">\r\n                                        ");
 // Each entry is dynamic, so its Image, Title, Link and Data members are resolved at run time. An
 // entry missing one of them throws when that member is read.
 foreach (dynamic c in ReturnList) { 
        __w.Write("\r\n                                                <li>\r\n                                                    <table>\r\n                                                        <tr>\r\n                                                            <td><img alt=\"\" src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/");
        __w.Write(HttpUtility.HtmlEncode(c.Image));
        __w.Write("\" width=\"16\" height=\"16\" align=\"absbottom\"/></td>\r\n                                                            <td style=\"width: 100%;\"><b>");
        __w.Write(HttpUtility.HtmlEncode(c.Title));
        __w.Write(":</b></td>\r\n                                                            <td align=\"right\">\r\n                                                                <a href=\"");
        __w.Write(LS.General.PathPrefix());
        // The href is the path prefix followed by the HTML-encoded Link, so Link must be relative
        // to that prefix.
        __w.Write(HttpUtility.HtmlEncode(c.Link));
        __w.Write("\" target=\"_blank\" style=\"float: right; font-size: 12px;\">Edit</a>\r\n                                                            </td>\r\n                                                        </tr>\r\n                                                    </table>\r\n                                                    <ul style=\"margin: 0px 0px 10px 40px; padding: 0px;\" id=\"");
        // The list id comes from the title, ignoring case. "Automatic Closing Rules" gives
        // "autoCloseConflicts", and any other title, such as "Templates", gives
        // "templateConflicts". Two non-matching entries would therefore share the same id.
        __w.Write((((c.Title.ToLower()) == "automatic closing rules")) ? "autoClose" : "template");
        __w.Write("Conflicts\">\r\n                                                        ");
 // Data must enumerate as int-to-string pairs. Each pair becomes a list item whose data-id is the
 // key and whose label is the value.
 foreach (KeyValuePair<int, string> x in c.Data) { 
        __w.Write("\r\n                                                            <li data-id=\"");
        __w.Write(System.Web.HttpUtility.HtmlEncode(x.Key));
        __w.Write("\">\r\n                                                                <label>");
        __w.Write(System.Web.HttpUtility.HtmlEncode(x.Value));
        __w.Write("</label>\r\n                                                            </li>\r\n                                                        ");
         } 
        __w.Write("\r\n                                                    </ul>\r\n                                                </li>\r\n                                        ");
 } 
        __w.Write("\r\n                                    </ul>\r\n                                </div>\r\n                            </td>\r\n                        </tr>\r\n                    </table>\r\n                ");
 } 
        // The newid input is written with no value, and this method never fills it.
        __w.Write("\r\n            </td>\r\n        </tr>\r\n    </table>\r\n    <input type=\"hidden\" id=\"newid\" name=\"newid\"/>\r\n");

}

    /// <summary>
    /// Creates the HtmlForm, assigns it to delteamfrm and sets it to post as multipart/form-data
    /// with the frmConfigPopup CSS class.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.HtmlControls.HtmlForm __BuildControldelteamfrm() {
        System.Web.UI.HtmlControls.HtmlForm __ctrl;
#line 411 "TicketContentActions.aspx"
        this.delteamfrm = __ctrl = new System.Web.UI.HtmlControls.HtmlForm();
#line default
#line hidden
#line 411 "TicketContentActions.aspx"
        __ctrl.ID = "delteamfrm";
#line default
#line hidden
        __ctrl.Method = "post";
        __ctrl.Enctype = "multipart/form-data";
        ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("class", "frmConfigPopup");
        
        // The form's content comes from __Renderdelteamfrm when the form renders, not from the
        // render method above.
        __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderdelteamfrm));
        return __ctrl;
    }
}
}
