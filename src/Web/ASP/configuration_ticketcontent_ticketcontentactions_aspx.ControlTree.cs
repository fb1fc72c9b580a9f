using System.Collections.Generic;
using System.Linq;
using System.Web;
using LS.Models.Helpdesk;

namespace ASP {
    
    
    // The parts of the compiled TicketContentActions page that are not in the tree: its control
    // tree and the body of the delete team form.
    public partial class configuration_ticketcontent_ticketcontentactions_aspx {
        
        protected override void Renderdeltickettypefrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            this.__Renderdeltickettypefrm(__w, parameterContainer);
        }
        
        private void __Renderdelteamfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    <table>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                <p style=\"width: 400px;\">All tickets of this team will change to the following team:</p>\r\n        \r\n                ");
            // Leaves out the team being deleted, so it cannot be picked as its own replacement.
            Dictionary<int, Team> replacementTeams = LS.Controllers.Helpdesk.TeamController.GetClonedCachedTeams().Where(x => x.Key != int.Parse(Request["id"])).ToDictionary(x => x.Key, y => y.Value);
            __w.Write("\r\n        \r\n                <div style=\"max-height: 350px; overflow-y: auto;\">\r\n                    <table id=\"replacementTeamsTbl\" cellpadding=\"5\" cellspacing=\"5\">\r\n                        ");
            foreach (Team t in replacementTeams.Values) {
                __w.Write("\r\n                            <tr data-id=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(t.TeamID));
                __w.Write("\" style=\"color: ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(t.Color));
                __w.Write(";\" data-color=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(t.Color));
                __w.Write("\">\r\n                                <td>");
                __w.Write(System.Web.HttpUtility.HtmlEncode(t.Name));
                __w.Write("</td>\r\n                            </tr>\r\n                        ");
            }
            __w.Write("\r\n                    </table>\r\n                </div>\r\n            </td>\r\n            <td valign=\"top\">\r\n                ");
            if (ReturnList.Count > 0) {
                __w.Write("\r\n                    <table style=\"background: #ffffd5; padding: 3px; color: #262626; line-height: 20px; border-radius: 3px; margin: 0px 0px 5px 0px; width: 420px;\">\r\n                        <tr>\r\n                            <td valign=\"top\"><img alt=\"\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/p2.gif\" align=\"absbottom\" width=\"20\" height=\"20\"/></td>\r\n                            <td valign=\"top\">\r\n                                <p style=\"margin-top: 0px;\">\r\n                                    <b>Warning: </b>this agent team is used in the following configurations. The agent team will be replaced with the one selected.\r\n                                </p>\r\n                                <div style=\"max-height: 320px; overflow-y: auto;\">\r\n                                    <ul style=\"list-style-type: none; margin: 0px 0px 20px 15px; padding: 0px;\">\r\n                                        ");
                foreach (dynamic c in ReturnList) {
                    __w.Write("\r\n                                                <li>\r\n                                                    <table>\r\n                                                        <tr>\r\n                                                            <td><img alt=\"\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/");
                    __w.Write(HttpUtility.HtmlEncode(c.Image));
                    __w.Write("\" width=\"16\" height=\"16\" align=\"absbottom\"/></td>\r\n                                                            <td style=\"width: 100%;\"><b>");
                    __w.Write(HttpUtility.HtmlEncode(c.Title));
                    __w.Write(":</b></td>\r\n                                                            <td align=\"right\">\r\n                                                                <a href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write(HttpUtility.HtmlEncode(c.Link));
                    __w.Write("\" target=\"_blank\" style=\"float: right; font-size: 12px;\">Edit</a>\r\n                                                            </td>\r\n                                                        </tr>\r\n                                                    </table>\r\n                                                    <ul style=\"margin: 0px 0px 10px 40px; padding: 0px;\">\r\n                                                        ");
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
            __w.Write("\r\n            </td>\r\n        </tr>\r\n    </table>\r\n    <input type=\"hidden\" id=\"newid\" name=\"newid\"/>\r\n");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(configuration_ticketcontent_ticketcontentactions_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // The forms are the page's only children: __Render__control1 renders the one of the
            // requested action by its index (0 alterteamstypes ... 15 delteam).
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(this.@__BuildControlfrmchangetypes());
            @__parser.AddParsedSubObject(this.@__BuildControladdtickettype());
            @__parser.AddParsedSubObject(this.@__BuildControlForm1());
            @__parser.AddParsedSubObject(this.@__BuildControlForm2());
            @__parser.AddParsedSubObject(this.@__BuildControlForm3());
            @__parser.AddParsedSubObject(this.@__BuildControltypefieldform());
            @__parser.AddParsedSubObject(this.__BuildControlfrmchangetemplatetext());
            @__parser.AddParsedSubObject(this.__BuildControladdtemplatefrm());
            @__parser.AddParsedSubObject(this.__BuildControladdvaluefrm());
            @__parser.AddParsedSubObject(this.__BuildControldeltickettypefrm());
            @__parser.AddParsedSubObject(this.__BuildControladdtemplatecategoryfrm());
            @__parser.AddParsedSubObject(this.__BuildControladdsourcefrm());
            @__parser.AddParsedSubObject(this.__BuildControldelsourcefrm());
            @__parser.AddParsedSubObject(this.__BuildControldelticketstatefrm());
            @__parser.AddParsedSubObject(this.__BuildControldelpriorityfrm());
            @__parser.AddParsedSubObject(this.__BuildControldelteamfrm());
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
    }
}
