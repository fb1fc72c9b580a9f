namespace ASP {
    using System;
    using System.Linq;
    
    
    /// <summary>
    /// helpdesk_helpdeskactions_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public partial class helpdesk_helpdeskactions_aspx : global::helpdesk_HelpdeskActions, System.Web.IHttpHandler {
        private static bool __initialized;
        private static object __fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public helpdesk_helpdeskactions_aspx() {
            this.AppRelativeVirtualPath = "~/helpdesk/HelpdeskActions.aspx";
            if ((global::ASP.helpdesk_helpdeskactions_aspx.__initialized == false)) {
                string[] fileDependencies = new string[] {
                        "~/helpdesk/HelpdeskActions.aspx",
                        "~/helpdesk/HelpdeskActions.aspx.cs"};
                global::ASP.helpdesk_helpdeskactions_aspx.__fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                global::ASP.helpdesk_helpdeskactions_aspx.__initialized = true;
            }
        }

        /// <summary>
        /// Build the control tree.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmAssignTicket() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.frmAssignTicket = @__ctrl;
            @__ctrl.ID = "frmAssignTicket";
            @__ctrl.Attributes["class"] = "frmConfigPopup";
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderfrmAssignTicket));
            return @__ctrl;
        }
        
        private void __RenderfrmAssignTicket(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
    __w.Write("\r\n");
    if (((Request["me"] == null) 
                || (Request["me"] != "1"))) {
        
        string agentFilter = (LS.User.Current().IsInRole(LS.Enums.Permission.AssignTicket) ? "WHERE htblusers.userid > 0 " : "INNER JOIN htblagentteam ON htblagentteam.agentid = htblagents.agentid WHERE htblagentteam.teamid IN\r\n                                                                                  (SELECT DISTINCT teamid\r\n                                                                                    FROM          htblagentteam AS htblagentteam_1\r\n                                                                                    WHERE      (agentid = @aid)) AND htblusers.userid > 0 ");
        System.Data.DataTable teamAgents = LS.DB.ExecuteDataset(("SELECT * FROM (SELECT DISTINCT htblagents.agentid, htblusers.name  AS dname, htblusers.img, htblusers.username, htblusers.userdomain\r\n                                    FROM htblagents INNER JOIN\r\n                                                    htblusers ON htblagents.userid = htblusers.userid  LEFT OUTER JOIN\r\n                                                    htblticket ON htblagents.agentid = htblticket.agentid " + agentFilter + " AND htblagents.active = 1 AND htblusers.userid > 0 GROUP BY htblagents.agentid, htblusers.name, htblusers.img, htblusers.username, htblusers.userdomain) AS results\r\n                                    ORDER BY results.dname"), new System.Data.IDbDataParameter[] {
                        LS.DB.NewDBParameter("@aid", LS.User.Current().AgentId)});
        System.Data.DataTable allAgents = LS.DB.ExecuteDataset("SELECT * FROM (SELECT DISTINCT htblagents.agentid, htblusers.name  AS dname, htblusers.img, htblusers.username, htblusers.userdomain\r\n                                    FROM htblagents INNER JOIN\r\n                                                    htblusers ON htblagents.userid = htblusers.userid  LEFT OUTER JOIN\r\n                                                    htblticket ON htblagents.agentid = htblticket.agentid WHERE htblagents.active = 1 AND htblusers.userid > 0 GROUP BY htblagents.agentid, htblusers.name, htblusers.img, htblusers.username, htblusers.userdomain) AS results\r\n                                    ORDER BY results.dname", new System.Data.IDbDataParameter[] {
                        LS.DB.NewDBParameter("@aid", LS.User.Current().AgentId)});
        System.Collections.Generic.Dictionary<int, LS.Models.Helpdesk.Agent> cachedAgents = LS.Controllers.Helpdesk.AgentController.GetClonedCachedAgents();
        System.Collections.Generic.Dictionary<string, LS.Models.WebUser> runningSessions = ((System.Collections.Generic.Dictionary<string, LS.Models.WebUser>)(Application["runningSessions"]));
        bool isOnline;
        if ((teamAgents.Rows.Count < allAgents.Rows.Count)) {
            __w.Write("\r\n    <div class=\"scanningblock\" style=\"width:100%; padding: 0px;\">\r\n        <div id=\"SelectServerTab\">\r\n                <div id=\"menuheader\">\r\n                        <div id=\"selectserverd\">\r\n                            <div style=\"display: inline-block;\" id=\"teamagents\" class=\"selectedtab\">\r\n                                <div style=\"float: left; margin-left: 4px;\">\r\n                                    <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/tablw.png\" style=\"border-bottom: 1px solid #FFFFFF;\" height=\"21\" width=\"3\"/></div>\r\n                                <div style=\"float: left; height: 18px; background-image: url(");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/tabbackw.png); border-bottom: 1px solid #FFFFFF; padding: 3px 5px 0px 5px;\">\r\n                                    <a href=\"#\"><img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/group.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
            __w.Write(LS.Tr.Do("My teams"));
            __w.Write("</a>\r\n                                </div>\r\n                                <div style=\"float: left;\">\r\n                                    <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/tabrw.png\" style=\"border-bottom: 1px solid #FFFFFF;\"/></div>\r\n                            </div>\r\n                            <div style=\"display: inline-block;\" id=\"allagents\" class=\"unselectedtab\">\r\n                                <div style=\"float: left; margin-left: 4px;\">\r\n                                    <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/tabl.png\" style=\"border-bottom: 1px solid #cccccc;\" height=\"21\" width=\"3\"/></div>\r\n                                <div style=\"float: left; height: 18px; background-image: url(");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/tabback.png); border-bottom: 1px solid #cccccc; padding: 3px 5px 0px 5px;\">\r\n                                    <a href=\"#\"><img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/agent.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
            __w.Write(LS.Tr.Do("All agents"));
            __w.Write("</a>\r\n                                </div>\r\n                                <div style=\"float: left;\">\r\n                                    <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/tabr.png\" style=\"border-bottom: 1px solid #cccccc;\"/></div>\r\n                            </div>\r\n                        </div>\r\n                </div>\r\n        </div>\r\n    </div>\r\n    <div id=\"agentslist1\">\r\n        <div id=\"usersearch2\">\r\n            <input id=\"usertxt2\" type=\"text\" />\r\n        </div>\r\n        <br class=\"clear\"/>\r\n        <ul id=\"selectagent2\">\r\n            \r\n            ");
            foreach (System.Data.DataRow agentRow in teamAgents.Rows) {
                LS.Models.Helpdesk.Agent curagent = (cachedAgents.ContainsKey(int.Parse(agentRow["agentid"].ToString())) ? cachedAgents[int.Parse(agentRow["agentid"].ToString())] : null);
                isOnline = curagent != null && runningSessions.Values.Any(z => (z.AgentId == curagent.AgentID));
                __w.Write(@"
                <li data-aid=""");
                __w.Write(System.Web.HttpUtility.HtmlEncode(agentRow["agentid"]));
                __w.Write("\" style=\"position: relative; *position: unset;\">\r\n                    <span>\r\n                        ");
                if ((agentRow["img"].ToString() == "")) {
                    __w.Write("\r\n                            <img id=\"userPicture\" class=\"avatar\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("Thumbnail.aspx?user=");
                    __w.Write(System.Web.HttpUtility.UrlEncode(agentRow["username"].ToString()));
                    __w.Write("&domain=");
                    __w.Write(System.Web.HttpUtility.UrlEncode(agentRow["userdomain"].ToString()));
                    __w.Write("&amp;size=25");
                    __w.Write(LS.WS.HelpdeskActions.GetUserImageVersion("", agentRow["userdomain"].ToString(), agentRow["username"].ToString()));
                    __w.Write("\" alt=\"\" width=\"25\" height=\"25\" hspace=\"6\" />\r\n                        ");
                }
                else {
                    __w.Write("\r\n                            <img id=\"userPicture\" class=\"avatar\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("Thumbnail.aspx?user=");
                    __w.Write(System.Web.HttpUtility.UrlEncode(agentRow["dname"].ToString()));
                    __w.Write("&amp;size=25\" alt=\"\" hspace=\"6\"  width=\"25\" height=\"25\" />\r\n                        ");
                }
                if ((curagent != null)) {
                    __w.Write("\r\n                            <img alt=\"\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/dot_");
                    __w.Write(isOnline ? "green" : "grey");
                    __w.Write(".png\" class=\"agentstatusicon\" style=\"left: 24px; top: 18px;\" title=\"");
                    __w.Write(isOnline ? LS.Tr.Do("Online") : LS.Tr.Do("Offline"));
                    __w.Write("\" width=\"9\" height=\"9\"/>\r\n                        ");
                }
                __w.Write("\r\n                    </span>\r\n                    <span style=\"position: absolute; top: 8px; left: 55px; width: 190px; *position: unset;\">\r\n                        ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(agentRow["dname"]));
                __w.Write("</span><span class=\"agentassignedcount\"><b>\r\n                                ");
                __w.Write(LS.DB.ExecuteScalar("SELECT COUNT(ticketid) FROM htblticket WHERE ticketstateid <> 1 AND agentid = @p1", new System.Data.IDbDataParameter[] {
                                LS.DB.NewDBParameter("@p1", agentRow["agentid"])}).ToString());
                __w.Write("</b>\r\n                    </span>\r\n                </li>\r\n            ");
            }
            __w.Write("\r\n        </ul>\r\n    </div>\r\n");
        }
        __w.Write("\r\n    <div id=\"agentslist2\" ");
        if ((teamAgents.Rows.Count < allAgents.Rows.Count)) {
            __w.Write("style=\"display: none;\"");
        }
        __w.Write(">\r\n        <div id=\"usersearch\">\r\n            <input id=\"usertxt\" type=\"text\" />\r\n        </div>\r\n        <br class=\"clear\"/>\r\n        <ul id=\"selectagent\">\r\n            ");
        foreach (System.Data.DataRow agentRow in allAgents.Rows) {
            LS.Models.Helpdesk.Agent curagent = (cachedAgents.ContainsKey(int.Parse(agentRow["agentid"].ToString())) ? cachedAgents[int.Parse(agentRow["agentid"].ToString())] : null);
            isOnline = curagent != null && runningSessions.Values.Any(z => (z.AgentId == curagent.AgentID));
            __w.Write(@"
                <li data-aid=""");
            __w.Write(System.Web.HttpUtility.HtmlEncode(agentRow["agentid"]));
            __w.Write("\" style=\"position: relative; *position: unset;\">\r\n                    <span>\r\n                        ");
            if ((agentRow["img"].ToString() == "")) {
                __w.Write("\r\n                            <img id=\"userPicture\" class=\"avatar\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("Thumbnail.aspx?user=");
                __w.Write(System.Web.HttpUtility.UrlEncode(agentRow["username"].ToString()));
                __w.Write("&domain=");
                __w.Write(System.Web.HttpUtility.UrlEncode(agentRow["userdomain"].ToString()));
                __w.Write("&amp;size=25");
                __w.Write(LS.WS.HelpdeskActions.GetUserImageVersion("", agentRow["userdomain"].ToString(), agentRow["username"].ToString()));
                __w.Write("\" alt=\"\" width=\"25\" height=\"25\" hspace=\"6\" />\r\n                        ");
            }
            else {
                __w.Write("\r\n                            <img id=\"userPicture\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("Thumbnail.aspx?user=");
                __w.Write(System.Web.HttpUtility.UrlEncode(agentRow["dname"].ToString()));
                __w.Write("&amp;size=25\" alt=\"\" hspace=\"6\" class=\"avatar\" width=\"25\" height=\"25\" />\r\n                        ");
            }
            if ((curagent != null)) {
                __w.Write("\r\n                            <img alt=\"\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/dot_");
                __w.Write(isOnline ? "green" : "grey");
                __w.Write(".png\" class=\"agentstatusicon\" style=\"left: 24px; top: 18px;\" title=\"");
                __w.Write(isOnline ? LS.Tr.Do("Online") : LS.Tr.Do("Offline"));
                __w.Write("\" width=\"9\" height=\"9\"/>\r\n                        ");
            }
            __w.Write("\r\n                    </span>\r\n                    <span style=\"position: absolute; top: 8px; left: 55px; width: 190px; *position: unset;\">\r\n                        ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(agentRow["dname"]));
            __w.Write("</span><span class=\"agentassignedcount\"><b>\r\n                                ");
            __w.Write(LS.DB.ExecuteScalar("SELECT COUNT(ticketid) FROM htblticket WHERE ticketstateid <> 1 AND agentid = @p1", new System.Data.IDbDataParameter[] {
                                LS.DB.NewDBParameter("@p1", agentRow["agentid"])}).ToString());
            __w.Write("</b>\r\n                    </span>\r\n                </li>\r\n            ");
        }
        __w.Write("\r\n        </ul>\r\n    </div>\r\n");
    }
    string subscriber = (Request["id"] == null ? "0" : LS.DB.ExecuteScalar("SELECT agentid FROM htblticket WHERE ticketid = @p1", new System.Data.IDbDataParameter[] {
                        LS.DB.NewDBParameter("@p1", Request["id"])}).ToString());
    bool hasSubscribers = (Request["id"] == null || (subscriber != "" && subscriber != "0" && subscriber != LS.User.Current().AgentId.ToString()));
    if (((Request["action"] == "assigntickets") 
                && LS.User.Current().IsInRole(LS.Enums.Permission.AssignTicketSubscriber))) {
        __w.Write("\r\n<br class=\"clear\" />\r\n");
        if (((Request["me"] == null) 
                    || (Request["me"] != "1"))) {
            __w.Write("\r\n    <div style=\"float: left; ");
            if (hasSubscribers) {
                __w.Write("border-right: solid 1px #ccc; ");
            }
            __w.Write("margin-top: 7px;\r\n                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                           margin-bottom: 3px;\">\r\n        <p style=\"margin-bottom: 0px; margin-top: 0px; margin-left: 10px; font-weight: bold;\r\n                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                      padding-right: 5px;\">\r\n            ");
            __w.Write(LS.Tr.Do("Set self as subscriber type"));
            __w.Write("</p>\r\n        <table style=\"white-space: nowrap; margin-left: 25px;\">\r\n            <tr>\r\n                <td title=\"");
            __w.Write(LS.Tr.Do("Secondary agent"));
            __w.Write("\" style=\"");
            if ((subscriber != LS.User.Current().AgentId.ToString())) {
                __w.Write("color: #000000;");
            }
            else {
                __w.Write("color: #ffffff; background-color: #3399FF;");
            }
            __w.Write("\" data-type=\"1\" class=\"subscriptionitempop\">\r\n                    <img align=\"absbottom\" alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/agent.png\" width=\"16\" height=\"16\" />&nbsp;");
            __w.Write(LS.Tr.Do("Secondary agent"));
            __w.Write("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td title=\"");
            __w.Write(LS.Tr.Do("Limited to internal notes"));
            __w.Write("\" style=\"color: #000000;\" data-type=\"2\" class=\"subscriptionitempop\">\r\n                    <img align=\"absbottom\" alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/note.gif\" width=\"16\" height=\"16\" />&nbsp;");
            __w.Write(LS.Tr.Do("Limited to internal notes"));
            __w.Write("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td title=\"");
            __w.Write(LS.Tr.Do("Can only view ticket"));
            __w.Write("\" style=\"color: #000000\" data-type=\"3\" class=\"subscriptionitempop\">\r\n                    <img align=\"absbottom\" alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/eye.png\" width=\"16\" height=\"16\" />&nbsp;");
            __w.Write(LS.Tr.Do("Can only view ticket"));
            __w.Write("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td title=\"");
            __w.Write(LS.Tr.Do("Don\'t subscribe"));
            __w.Write("\" style=\"color: ");
            if ((subscriber == LS.User.Current().AgentId.ToString())) {
                __w.Write("#000000; ");
            }
            else {
                __w.Write("#ffffff; background-color: #3399FF;");
            }
            __w.Write("\" data-type=\"0\" class=\"subscriptionitempop\">\r\n                    <img align=\"absbottom\" alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/delete16.png\" width=\"16\" height=\"16\" />&nbsp;");
            __w.Write(LS.Tr.Do("Don\'t subscribe"));
            __w.Write("\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n");
        }
        if (hasSubscribers) {
            __w.Write("\r\n<div style=\"float: left; margin-top: 7px; margin-bottom: 3px;\">\r\n    <p style=\"margin-bottom: 0px; margin-top: 0px; padding-left: 5px; margin-right: 10px;\r\n                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                       font-weight: bold;\">\r\n        ");
            __w.Write(LS.Tr.Do("Set current agent as subscriber"));
            __w.Write(":</p>\r\n    <table style=\"white-space: nowrap; margin-left: 25px;\">\r\n        <tr>\r\n            <td title=\"");
            __w.Write(LS.Tr.Do("Secondary agent"));
            __w.Write("\" data-type=\"1\" class=\"subscriptionitempop2\" style=\"color: #ffffff; background-color: #39f;\">\r\n                <img align=\"absbottom\" alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/agent.png\" width=\"16\" height=\"16\" />&nbsp;");
            __w.Write(LS.Tr.Do("Secondary agent"));
            __w.Write("\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td title=\"");
            __w.Write(LS.Tr.Do("Limited to internal notes"));
            __w.Write("\" style=\"color: #000000;\" data-type=\"2\" class=\"subscriptionitempop2\">\r\n                <img align=\"absbottom\" alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/note.gif\" width=\"16\" height=\"16\" />&nbsp;");
            __w.Write(LS.Tr.Do("Limited to internal notes"));
            __w.Write("\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td title=\"");
            __w.Write(LS.Tr.Do("Can only view ticket"));
            __w.Write("\" style=\"color: #000000;\" data-type=\"3\" class=\"subscriptionitempop2\">\r\n                <img align=\"absbottom\" alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/eye.png\" width=\"16\" height=\"16\" />&nbsp;");
            __w.Write(LS.Tr.Do("Can only view ticket"));
            __w.Write("\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td title=\"");
            __w.Write(LS.Tr.Do("Don\'t subscribe"));
            __w.Write("\" style=\"color: #000000;\" data-type=\"0\" class=\"subscriptionitempop2\">\r\n                <img align=\"absbottom\" alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/delete16.png\" width=\"16\" height=\"16\" />&nbsp;");
            __w.Write(LS.Tr.Do("Don\'t subscribe"));
            __w.Write("\r\n            </td>\r\n        </tr>\r\n    </table>\r\n</div>\r\n");
        }
    }
    __w.Write("\r\n<input type=\"hidden\" id=\"agentid\" name=\"agentid\" ");
    if (((Request["me"] != null) 
                || (Request["me"] == "1"))) {
        __w.Write("value=\"");
        __w.Write(LS.User.Current().AgentId);
        __w.Write("\"");
    }
    __w.Write("/>\r\n<input type=\"hidden\" id=\"subscr\" name=\"subscr\" value=\"");
    __w.Write((subscriber == LS.User.Current().AgentId.ToString() ? "1" : "0"));
    __w.Write("\" />\r\n<input type=\"hidden\" id=\"subscr2\" name=\"subscr2\" value=\"");
    __w.Write((hasSubscribers ? "1" : "0"));
    __w.Write("\" />\r\n");
        }
        
        /// <summary>
        /// Build the control tree.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmchangetypes() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.frmchangetypes = @__ctrl;
            @__ctrl.ID = "frmchangetypes";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            @__ctrl.Attributes["class"] = "frmConfigPopup";
            @__ctrl.Attributes["style"] = "max-height: 500px;";
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderfrmchangetypes));
            return @__ctrl;
        }
    }
}
