/*
 * Renders the body of a popup for deleting a source type and builds the form that hosts such a
 * popup. The render method lists candidate replacement sources from the cached source set,
 * skipping IDs 2 and 3 and the ID given in the "sid" request value. When ReturnList has entries,
 * it adds a warning that lists each SLA with its data items and an edit link. The output ends with
 * a hidden "repl" field. The builder creates a post form and hands its rendering to a delegate.
 */
namespace ASP {
    using System;
    using System.Runtime.CompilerServices;
    using System.Web.Profile;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Linq;
    using LS.Controllers.Helpdesk;
    using LS.Models;
    using LS.Models.Helpdesk;
    using System.Xml.XPath;
    using Newtonsoft.Json;
    using System.Web.Security;
    using System.Linq;
    using System.Diagnostics;
    using System.Web;
    using System.Resources;

    
    public partial class configuration_ticketcontent_ticketcontentactions_aspx : configuration_TicketContent_TicketContentActions, System.Web.IHttpHandler {

        private void __Renderdelsourcefrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    <table>\r\n        <tr>\r\n            <td valign=\"top\"> \r\n                ");
 // A missing or non-numeric "sid" makes Int32.Parse throw, which stops the render. Sources are
 // ordered by Name before being copied into a new dictionary with the same keys as the cache.
 var sources = LS.Controllers.Helpdesk.HDSourceController.GetClonedCachedSources().Where(x => x.Value.SourceID != 2 && x.Value.SourceID != 3 && (x.Value.SourceID != Int32.Parse(Request["sid"]))).OrderBy(x => x.Value.Name).ToDictionary(x => x.Key, x => x.Value);
            __w.Write("\r\n                <p style=\"width: 255px;\">All tickets with the deleted source type will get the following source type instead:</p>\r\n                <table id=\"replacementSourceTbl\">\r\n                    ");
 // Each row carries the source's ID in data-sid. The name is HTML-encoded, and the icon file name
 // is appended to the "helpdesk/icons/" path.
 foreach (var state in sources) { 
            __w.Write("\r\n                        <tr data-sid=\"");
            __w.Write(state.Value.SourceID);
            __w.Write("\">\r\n                            <td><img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("helpdesk/icons/");
            __w.Write(state.Value.Icon);
            __w.Write("\" width=\"16\" height=\"16\"/></td>\r\n                            <td>");
            __w.Write(HttpUtility.HtmlEncode(state.Value.Name));
            __w.Write("</td>\r\n                        </tr>\r\n                    ");
 } 
            __w.Write("\r\n                </table>\r\n            </td>\r\n            <td valign=\"top\">\r\n                ");
 // The whole warning column stays empty unless ReturnList holds at least one entry.
 if (ReturnList.Count > 0) { 
            __w.Write("\r\n                    <table style=\"background: #ffffd5; padding: 3px; color: #262626; line-height: 20px; border-radius: 3px; margin: 0px 0px 5px 0px; width: 420px;\">\r\n                        <tr>\r\n                            <td valign=\"top\"><img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/p2.gif\" align=\"absbottom\" width=\"20\" height=\"20\"/></td>\r\n                            <td valign=\"top\">\r\n                                <p style=\"margin-top: 0px;\">\r\n                                    <b>Warning: </b>this source type is used in the following SLA");
            // Only the plural changes with the count. One SLA gives "SLA", and three give "SLAs".
            __w.Write(ReturnList.Count > 1 ? "s" : "");
            __w.Write(". The source will be replaced with the one selected.\r\n                                </p>\r\n                                <div style=\"max-height: 320px; overflow-y: auto;\">\r\n                                    <ul style=\"list-style-type: none; margin: 0px 0px 20px 15px; padding: 0px;\">\r\n                                        ");
 // Each entry is dynamic, so Image, Title, Link and Data are looked up at run time. An entry
 // lacking one of them throws a binder exception during rendering.
 foreach (dynamic sla in ReturnList) { 
            __w.Write("\r\n                                                <li>\r\n                                                    <table>\r\n                                                        <tr>\r\n                                                            <td><img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(sla.Image));
            __w.Write("\" width=\"16\" height=\"16\" align=\"absbottom\"/></td>\r\n                                                            <td style=\"width: 100%;\"><b>");
            __w.Write(HttpUtility.HtmlEncode(sla.Title));
            __w.Write(":</b></td>\r\n                                                            <td align=\"right\">\r\n                                                                <a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write(sla.Link);
            __w.Write("\" target=\"_blank\" style=\"float: right; font-size: 12px;\">Edit</a>\r\n                                                            </td>\r\n                                                        </tr>\r\n                                                    </table>\r\n                                                    <ul style=\"margin: 0px 0px 10px 40px; padding: 0px;\">\r\n                                                        ");
 // Data is read as int-to-string pairs. The key becomes the item's data-id and the value its
 // encoded label.
 foreach (KeyValuePair<int, string> value in sla.Data) { 
            __w.Write("\r\n                                                            <li data-id=\"");
            __w.Write(HttpUtility.HtmlEncode(value.Key));
            __w.Write("\">\r\n                                                                <label>");
            __w.Write(HttpUtility.HtmlEncode(value.Value));
            __w.Write("</label>\r\n                                                            </li>\r\n                                                        ");
 } 
            __w.Write("\r\n                                                    </ul>\r\n                                                </li>\r\n                                        ");
 } 
            __w.Write("\r\n                                    </ul>\r\n                                </div>\r\n                            </td>\r\n                        </tr>\r\n                    </table>\r\n                ");
 } 
            // The hidden "repl" input is written with no value. The posted form carries whatever
            // value it holds at submit under the name "repl".
            __w.Write("\r\n            </td>\r\n        </tr>\r\n    </table>\r\n    <input type=\"hidden\" id=\"repl\" name=\"repl\"/>\r\n");
 
        }
        
        /// <summary>
        /// Creates the form and stores it in the delticketstatefrm field before configuring it. It
        /// then sets the ID, post method, multipart encoding and the frmConfigPopup class, which is
        /// set through IAttributeAccessor.
        /// </summary>
        [DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControldelticketstatefrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.delticketstatefrm = @__ctrl;
            @__ctrl.ID = "delticketstatefrm";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            // With a render delegate attached, the form's inner markup comes from
            // __Renderdelticketstatefrm when the form renders.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderdelticketstatefrm));
            return @__ctrl;
        }
    }
}
