using System.Data;
using System.Linq;
using System.Web;

namespace ASP {
    
    
    // The popup forms of HelpdeskUsersActions.aspx whose generated build and render methods are not
    // in the tree, written in the style of the other forms of the page (__BuildControlTree adds
    // them as children 4 to 10).
    public partial class configuration_helpdeskusers_helpdeskusersactions_aspx {
        
        // The generated FrameworkInitialize, which builds the page's forms (__BuildControlTree);
        // the other compiled pages have it, this one's is not in the tree.
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
        }
        
        private void __Renderfrmaddpermission(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            this.@__RenderPermissionRows(__w, "", new DataTable());
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmchangepermission() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            this.frmchangepermission = @__ctrl;
            @__ctrl.ID = "frmchangepermission";
            @__ctrl.Method = "post";
            @__ctrl.Name = "frmchangepermission";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 730px;");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderfrmchangepermission));
            return @__ctrl;
        }
        
        private void __Renderfrmchangepermission(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // The role of the "id" request value (its tsysRoles.RoleID) with the permissions it has.
            DataTable role = LS.DB.ExecuteDataset("SELECT RoleID, Name FROM tsysRoles WHERE RoleID = @p1", LS.DB.NewDBParameter("@p1", Request["id"]));
            DataTable granted = LS.DB.ExecuteDataset("SELECT PermissionID FROM tsysRolePermissions WHERE RoleID = @p1", LS.DB.NewDBParameter("@p1", Request["id"]));
            this.@__RenderPermissionRows(__w, role.Rows.Count > 0 ? role.Rows[0]["Name"].ToString() : "", granted);
        }
        
        /// <summary>
        /// The role name and one checkbox a permission (tsyspermissions), checked for the ones in
        /// granted. The checkboxes are named "permission" with the permission id as value; the ids
        /// permission_1, _5, _29, _44, _15 and _53 are the ones the page's script toggles.
        /// </summary>
        private void @__RenderPermissionRows(System.Web.UI.HtmlTextWriter __w, string name, DataTable granted) {
            __w.Write("\r\n        <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">\r\n            <tr>\r\n                <td>");
            __w.Write(LS.Tr.Do("Name", LS.Tr.TranslationEncoding.Hexadecimal));
            __w.Write(":</td>\r\n                <td><input type=\"text\" id=\"permissionname\" name=\"permissionname\" class=\"required\" style=\"width: 300px;\" value=\"");
            __w.Write(HttpUtility.HtmlEncode(name));
            __w.Write("\"/></td>\r\n            </tr>\r\n        </table>\r\n        <table id=\"permissiontable\" cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">\r\n");
            foreach (DataRow permission in LS.DB.ExecuteDataset("SELECT * FROM tsyspermissions ORDER BY PermissionID").Rows) {
                string id = permission["PermissionID"].ToString();
                __w.Write("            <tr>\r\n                <td valign=\"top\"><input type=\"checkbox\" id=\"permission_");
                __w.Write(HttpUtility.HtmlEncode(id));
                __w.Write("\" name=\"permission\" value=\"");
                __w.Write(HttpUtility.HtmlEncode(id));
                __w.Write("\"");
                if (granted.Rows.Cast<DataRow>().Any(r => r["PermissionID"].ToString() == id)) {
                    __w.Write(" checked=\"checked\"");
                }
                __w.Write("/></td>\r\n                <td valign=\"top\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/");
                __w.Write(HttpUtility.HtmlEncode(permission["icon"]));
                __w.Write("\" alt=\"\"/>&nbsp;<label for=\"permission_");
                __w.Write(HttpUtility.HtmlEncode(id));
                __w.Write("\">");
                __w.Write(HttpUtility.HtmlEncode(LS.Tr.Do(permission["name"].ToString(), LS.Tr.TranslationEncoding.Single)));
                __w.Write("</label></td>\r\n            </tr>\r\n");
            }
            __w.Write("        </table>\r\n    ");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmchangetypes() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            this.frmchangetypes = @__ctrl;
            @__ctrl.ID = "frmchangetypes";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderfrmchangetypes));
            return @__ctrl;
        }
        
        private void __Renderfrmchangetypes(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // Every ticket type, checked where the team of the "id" request value handles it. The
            // page's setids() copies the data-tid values of the checked rows into #typeids.
            DataTable types = LS.DB.ExecuteDataset(@"SELECT htbltickettypes.tickettypeid, htbltickettypes.typename, TT.teamid
                                                        FROM htbltickettypes LEFT OUTER JOIN (SELECT tickettypeid, teamid FROM htbltickettypeteams WHERE teamid = @p1) AS TT
                                                        ON htbltickettypes.tickettypeid = TT.tickettypeid
                                                        ORDER BY htbltickettypes.typename", LS.DB.NewDBParameter("@p1", Request["id"]));
            __w.Write("\r\n        <table id=\"ttypes\" cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">\r\n");
            foreach (DataRow dr in types.Rows) {
                __w.Write("            <tr>\r\n                <td><input type=\"checkbox\" id=\"ttype");
                __w.Write(HttpUtility.HtmlEncode(dr["tickettypeid"]));
                __w.Write("\" data-tid=\"");
                __w.Write(HttpUtility.HtmlEncode(dr["tickettypeid"]));
                __w.Write("\"");
                if (dr["teamid"].ToString() != "") {
                    __w.Write(" checked=\"checked\"");
                }
                __w.Write("/></td>\r\n                <td><label for=\"ttype");
                __w.Write(HttpUtility.HtmlEncode(dr["tickettypeid"]));
                __w.Write("\">");
                __w.Write(HttpUtility.HtmlEncode(dr["typename"]));
                __w.Write("</label></td>\r\n            </tr>\r\n");
            }
            __w.Write("        </table>\r\n        <input type=\"hidden\" id=\"typeids\" name=\"typeids\"/>\r\n    ");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlcopyfromagentfrm() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            this.copyfromagentfrm = @__ctrl;
            @__ctrl.ID = "copyfromagentfrm";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Rendercopyfromagentfrm));
            return @__ctrl;
        }
        
        private void __Rendercopyfromagentfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            this.@__RenderAgentSelect(__w);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControltransferfromagentfrm() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            this.transferfromagentfrm = @__ctrl;
            @__ctrl.ID = "transferfromagentfrm";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Rendertransferfromagentfrm));
            return @__ctrl;
        }
        
        private void __Rendertransferfromagentfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            this.@__RenderAgentSelect(__w);
        }
        
        /// <summary>
        /// The search box and the list of the other agents (#agentsearchtxt, #agentselect) that the
        /// copy and transfer dialogs filter; the option value is the agent's user id.
        /// </summary>
        private void @__RenderAgentSelect(System.Web.UI.HtmlTextWriter __w) {
            DataTable agents = LS.DB.ExecuteDataset(@"SELECT htblusers.userid, htblusers.name, htblusers.username, htblusers.userdomain FROM htblagents
                                                        INNER JOIN htblusers ON htblagents.userid = htblusers.userid
                                                        WHERE htblusers.userid <> @p1 ORDER BY htblusers.name", LS.DB.NewDBParameter("@p1", Request["id"]));
            __w.Write("\r\n        <div id=\"agentsearch\"><input type=\"text\" id=\"agentsearchtxt\" placeholder=\"");
            __w.Write(LS.Tr.Do("Search", LS.Tr.TranslationEncoding.Hexadecimal));
            __w.Write("\"/></div>\r\n        <select id=\"agentselect\" name=\"agentselect\" size=\"10\" style=\"width: 100%;\">\r\n");
            foreach (DataRow dr in agents.Rows) {
                __w.Write("            <option value=\"");
                __w.Write(HttpUtility.HtmlEncode(dr["userid"]));
                __w.Write("\">");
                __w.Write(HttpUtility.HtmlEncode(dr["name"]));
                if (dr["username"].ToString() != "") {
                    __w.Write(" (");
                    __w.Write(HttpUtility.HtmlEncode(dr["userdomain"]));
                    __w.Write("\\");
                    __w.Write(HttpUtility.HtmlEncode(dr["username"]));
                    __w.Write(")");
                }
                __w.Write("</option>\r\n");
            }
            __w.Write("        </select>\r\n    ");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmeditclientdata() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            this.frmeditclientdata = @__ctrl;
            @__ctrl.ID = "frmeditclientdata";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderfrmeditclientdata));
            return @__ctrl;
        }
        
        private void __Renderfrmeditclientdata(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // The user of the "id" request value; for an agent also every team with the agent's
            // membership and leader role (webroleid 2), as the change teams form shows them.
            DataTable users = LS.DB.ExecuteDataset("SELECT * FROM htblusers WHERE userid = @p1", LS.DB.NewDBParameter("@p1", Request["id"]));
            if (users.Rows.Count == 0) {
                return;
            }
            DataRow user = users.Rows[0];
            __w.Write("\r\n        <table id=\"edituseratable\" cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">\r\n            <tr>\r\n                <td valign=\"top\" rowspan=\"9\" style=\"padding-right: 10px;\">\r\n                    <img id=\"picture\" width=\"100\" height=\"100\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("helpdesk/processors/thumbnail.aspx?uid=");
            __w.Write(HttpUtility.HtmlEncode(user["userid"]));
            __w.Write("\" data-oldsrc=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("helpdesk/processors/thumbnail.aspx?uid=0\"/>\r\n                    <br/><a href=\"#\" id=\"newuserpic\">");
            __w.Write(LS.Tr.Do("Change picture", LS.Tr.TranslationEncoding.Hexadecimal));
            __w.Write("</a>\r\n                    <div id=\"imgInfo\"");
            if (user["img"].ToString() == "") {
                __w.Write(" style=\"display: none;\"");
            }
            __w.Write("><a href=\"#\" id=\"imgDel\">");
            __w.Write(LS.Tr.Do("Delete picture", LS.Tr.TranslationEncoding.Hexadecimal));
            __w.Write("</a></div>\r\n                    <input type=\"hidden\" id=\"delimg\" name=\"delimg\" value=\"0\"/>\r\n                </td>\r\n");
            foreach (string field in new string[] { "name", "email", "description", "company", "department", "address", "telephone", "mobile", "fax" }) {
                __w.Write("                <td><label for=\"");
                __w.Write(field);
                __w.Write("\">");
                __w.Write(LS.Tr.Do(LS.Strings.UCaseFirst(field), LS.Tr.TranslationEncoding.Hexadecimal));
                __w.Write(":</label></td>\r\n                <td><input type=\"text\" id=\"");
                __w.Write(field);
                __w.Write("\" name=\"");
                __w.Write(field);
                __w.Write("\" style=\"width: 250px;\" value=\"");
                __w.Write(HttpUtility.HtmlEncode(user[field]));
                __w.Write("\"");
                if (field == "name") {
                    __w.Write(" class=\"required\"");
                }
                __w.Write("/></td>\r\n            </tr>\r\n            <tr>\r\n");
            }
            __w.Write("            </tr>\r\n        </table>\r\n");
            object agentid = LS.DB.ExecuteScalar("SELECT agentid FROM htblagents WHERE userid = @p1", LS.DB.NewDBParameter("@p1", Request["id"]));
            if (agentid != null && agentid != System.DBNull.Value) {
                DataTable teams = LS.DB.ExecuteDataset(@"SELECT htblteams.teamid, htblteams.teamname, htblteams.color, AT.agentid, MAX(AT.webroleid) AS webroleid
                                                            FROM htblteams LEFT OUTER JOIN (SELECT htblagentteam.agentid, htblagentteam.teamid, htblagentteam.webroleid
                                                            FROM htblagentteam WHERE htblagentteam.agentid = @p1) AS AT ON htblteams.teamid = AT.teamid
                                                            GROUP BY htblteams.teamid, htblteams.teamname, htblteams.color, AT.agentid", LS.DB.NewDBParameter("@p1", agentid));
                __w.Write("        <a href=\"#\" id=\"selectallteams\" data-all=\"0\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/tick.png\" />&nbsp; Select all teams</a>&nbsp;<a href=\"#\" id=\"selectallleader\" data-all=\"0\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/tick.png\" width=\"16\" height=\"16\"/>&nbsp; Select all leaders</a>\r\n        <table id=\"agentteamstbl\" cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">\r\n");
                foreach (DataRow dr in teams.Rows) {
                    bool member = dr["agentid"].ToString() != "";
                    __w.Write("            <tr>\r\n                <td><input type=\"checkbox\" class=\"team\" value=\"");
                    __w.Write(HttpUtility.HtmlEncode(dr["teamid"]));
                    __w.Write("\"");
                    if (member) {
                        __w.Write(" checked=\"checked\"");
                    }
                    __w.Write("/><span style=\"background-color: ");
                    __w.Write(HttpUtility.HtmlEncode(dr["color"]));
                    __w.Write(";\">&nbsp;&nbsp;</span>&nbsp;");
                    __w.Write(HttpUtility.HtmlEncode(dr["teamname"]));
                    __w.Write("</td>\r\n                <td><input type=\"checkbox\" class=\"leader\" value=\"");
                    __w.Write(HttpUtility.HtmlEncode(dr["teamid"]));
                    __w.Write("\"");
                    if (member && dr["webroleid"].ToString() == "2") {
                        __w.Write(" checked=\"checked\"");
                    }
                    if (!member) {
                        __w.Write(" disabled=\"disabled\"");
                    }
                    __w.Write("/><span class=\"leaderlbl\"");
                    if (!member) {
                        __w.Write(" style=\"color: #aaa;\"");
                    }
                    __w.Write(">Leader</span></td>\r\n            </tr>\r\n");
                }
                __w.Write("        </table>\r\n        <input type=\"hidden\" id=\"teams\" name=\"teams\"/>\r\n        <input type=\"hidden\" id=\"leaders\" name=\"leaders\"/>\r\n    ");
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.FileUpload __BuildControlFileText() {
            global::System.Web.UI.WebControls.FileUpload @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.FileUpload();
            this.FileText = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "FileText";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Button __BuildControlbtnOK2() {
            global::System.Web.UI.WebControls.Button @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Button();
            this.btnOK2 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "btnOK2";
            @__ctrl.Text = "OK";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmUploadImg() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            this.frmUploadImg = @__ctrl;
            @__ctrl.ID = "frmUploadImg";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            // Controls[0] is the file box and Controls[1] the hidden submit button, the order
            // __RenderfrmUploadImg renders them in.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(this.__BuildControlFileText());
            @__parser.AddParsedSubObject(this.__BuildControlbtnOK2());
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderfrmUploadImg));
            return @__ctrl;
        }
    }
}
