/*
 * A settings page that builds fourteen HtmlForm children in a fixed order and gives four of them
 * (image upload, all-users list, web roles table, group membership editor) render delegates that
 * write raw HTML straight to the response. The role and user forms read rows from the shared
 * `data` field, and the membership editor also reads two group lists from Application state. Each
 * build method creates its form, stores it in a page field and registers its render method;
 * `__BuildControlTree` then attaches every form to the page and sets the page's own render
 * delegate.
 */
#pragma warning disable 1591

using System.Collections.Generic;
using System.Linq;

namespace ASP {
    
    
    /// <summary>
    /// configuration_helpdeskusers_helpdeskusersactions_aspx
    /// </summary>
    public partial class configuration_helpdeskusers_helpdeskusersactions_aspx : global::configuration_HelpdeskUsers_HelpdeskUsersActions, System.Web.IHttpHandler {
        
        private void __RenderfrmUploadImg(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
 
            // Writes fixed markup around two child controls and a few strings. Child controls are
            // taken by position, so this layout depends on the form's children being added in the
            // order file input first, then the hidden control.
            __w.Write("\r\n        <table style=\"font-family:Arial, Helvetica, sans-serif;font-size: 12px;\">\r\n       " +
                    "     <tr>\r\n                <td>");

            // The label text comes from the value returned by LS.Tr.Do. The accepted-extension
            // list written next is a fixed literal.
            __w.Write(LS.Tr.Do("Accepted file extensions", LS.Tr.TranslationEncoding.Hexadecimal));

            __w.Write(@": .jpg, .png, .gif and .bmp</td>
            </tr>
        </table>
        <table width=""100%"" style=""font-family:Arial, Helvetica, sans-serif;font-size: 12px;"">
             <tr>
                 <td>");

            __w.Write(LS.Tr.Do("File location", LS.Tr.TranslationEncoding.Hexadecimal));

            __w.Write(": </td>\r\n                 <td style=\"text-align: right\">");

            // The first child control of the form is rendered into the right-aligned cell beside
            // the "File location" label.
            parameterContainer.Controls[0].RenderControl(__w);

            __w.Write("</td>\r\n           \r\n             </tr>\r\n        </table>\r\n        \r\n        <span styl" +
                    "e=\"color: red;\">");

            // The request's "error" value is HTML-encoded, so any markup in it shows as plain text
            // inside the red span.
            __w.Write(this.Server.HtmlEncode(this.Request["error"]));

            __w.Write("</span>\r\n   \r\n        <div style=\"visibility: hidden\">\r\n            ");

            // The second child control is rendered inside a div with visibility hidden, so it is
            // in the form but not visible.
            parameterContainer.Controls[1].RenderControl(__w);

            __w.Write("\r\n        </div>\r\n\r\n        <div style=\"visibility:hidden; text-align: center; v" +
                    "ertical-align: central\" id=\"loading\" >\r\n            <img src=\"");

            // The loading image path is the return value of LS.General.PathPrefix followed by
            // "images/loading.gif".
            __w.Write(LS.General.PathPrefix());

            __w.Write("images/loading.gif\" width=\"24\" height=\"24\"/>\r\n            <br class=\"clear\"/>\r\n       " +
                    "     <span style=\"font-family:Arial, Helvetica, sans-serif;font-size: 12px;\">");

            __w.Write(LS.Tr.Do("Processing File", LS.Tr.TranslationEncoding.Hexadecimal));

            __w.Write(" ...</span>\r\n        </div>\r\n    ");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlForm3() {
            // Creates the form, stores it in the page field Form3 and posts as
            // multipart/form-data. All its body markup comes from __RenderForm3 through the render
            // delegate rather than from child controls.
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            this.Form3 = @__ctrl;
            @__ctrl.ID = "Form3";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "position: relative;");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderForm3));
            return @__ctrl;
        }
        
        private void __RenderForm3(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
 
            __w.Write("\r\n        <div style=\"width: 360px; float: left;\">\r\n            <div style=\"wi" +
                    "dth: 210px; float: left;\">\r\n                All Users \r\n                <span" +
                    " id=\"totalusers\">(");

            // The total shown in the header is the row count of the same table the loop below
            // turns into options, so the number always matches the option count.
            __w.Write(System.Web.HttpUtility.HtmlEncode(data.Rows.Count));

            __w.Write(@")</span>
            </div>
            <br />
            <input type=""hidden""/>
            <select class=""required"" multiple=""multiple"" name=""userSelect"" id=""userSelect"" size=""15"" style=""margin: 10px 20px 0px 10px; max-height: 250px; width: 300px; position: relative;"">
                ");

            // Needs `data` to hold Username, Userdomain and Name columns. A missing column makes
            // the DataRow indexer throw while rendering.
            foreach (System.Data.DataRow r in data.Rows) {

                __w.Write("\r\n                        <option value=\"");

                // The option value joins the encoded username and domain with "|||", for example
                // "user1|||DOMAIN1". Both parts can be split apart again only if neither contains
                // that separator.
                __w.Write(System.Web.HttpUtility.HtmlEncode(r["Username"].ToString()));

                __w.Write("|||");

                __w.Write(System.Web.HttpUtility.HtmlEncode(r["Userdomain"].ToString()));

                __w.Write("\" title=\"");

                // Name is used both as the tooltip and as the visible text of the option.
                __w.Write(System.Web.HttpUtility.HtmlEncode(r["Name"].ToString()));

                __w.Write("\">");

                __w.Write(System.Web.HttpUtility.HtmlEncode(r["Name"].ToString()));

                __w.Write("</option>\r\n                ");

            }

            __w.Write("\r\n            </select>\r\n        </div>\r\n    ");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControloldwebrolesfrm() {
            // Same setup as Form3, stored in the oldwebrolesfrm field, with __Renderoldwebrolesfrm
            // producing its contents.
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            this.oldwebrolesfrm = @__ctrl;
            @__ctrl.ID = "oldwebrolesfrm";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "position: relative;");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderoldwebrolesfrm));
            return @__ctrl;
        }
        
        private void __Renderoldwebrolesfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
 
            __w.Write("\r\n        <table id=\"tsysWebroles\" cellspacing=\"0\" cellpadding=\"0\" class=\"" +
                    "configtable\">\r\n            <thead>\r\n              <tr>\r\n                <th clas" +
                    "s=\"dummy\"></th>\r\n                <th>&nbsp;</th>\r\n                <th>Web Role</t" +
                    "h>\r\n                <th>Group Members </th>\r\n                <th></th>\r\n          " +
                    "    </tr>\r\n            </thead>\r\n            <tbody>\r\n              ");

            // The same `data` field is read here, but with AuthID, AuthDescription, AuthMembers
            // and Info columns. Rendering this form needs a table that has those columns.
            foreach (System.Data.DataRow r in data.Rows) {

                __w.Write("\r\n              <tr>\r\n                <td axis=\"AuthID\" class=\"dummy\">");

                // The AuthID sits in a cell with the "dummy" class and axis "AuthID", so each row
                // carries its ID in the markup.
                __w.Write(System.Web.HttpUtility.HtmlEncode(r["AuthID"].ToString()));

                __w.Write("</td>\r\n                <td class=\"lock\" axis=\"AuthDescription\"><img src=\"../." +
                        "./images/page_white_world.png\" width=\"16\" height=\"16\" /></td>\r\n                <" +
                        "td class=\"lock\" axis=\"AuthDescription\">");

                __w.Write(System.Web.HttpUtility.HtmlEncode(r["AuthDescription"].ToString()));

                __w.Write("</td>\r\n                <td style=\"width:400px;\" class=\"webrol\">");

                __w.Write(System.Web.HttpUtility.HtmlEncode(r["AuthMembers"].ToString()));

              
                        // An empty AuthMembers value, which also covers a database null because
                        // DBNull.ToString() returns "", writes nothing before this point. The grey
                        // "Access to everyone" note then fills the cell in its place.
                        if (r["AuthMembers"].ToString() == "") {
                        
                            __w.Write("<span style=\'color:grey;\'>Access to everyone</span>");

                        }

                    

                __w.Write("</td>\r\n                <td class=\"lock\"><img align=\"absmiddle\" class=\"infoImageB" +
                        "alloon\" style=\"cursor: help;\" src=\"");

                __w.Write(LS.General.PathPrefix());

                // The rel attribute is "1" followed directly by the Info text. For example, Info
                // "abc" gives rel="1abc".
                __w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1");

                __w.Write(r["Info"].ToString());

                __w.Write("\"/></td>\r\n              </tr>\r\n              ");

            }

            __w.Write("\r\n            </tbody>\r\n        </table>\r\n    ");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlchangemembersfrm() {
            // Same setup pattern, stored in the changemembersfrm field, with
            // __Renderchangemembersfrm producing its contents.
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            this.changemembersfrm = @__ctrl;
            @__ctrl.ID = "changemembersfrm";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "position: relative;");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderchangemembersfrm));
            return @__ctrl;
        }
        
        private void __Renderchangemembersfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
 
            __w.Write("\r\n        ");

            // Both lists start empty, so the loops below still work when the Application entries
            // are missing.
            var foundgroups = new List<string>();
            var foundgroupsproblems = new List<string>();
            // Both Application entries must be present before either one is used. If only one is
            // set, both lists stay empty and the warning below is shown.
            if (this.Application["foundADgroups"] != null && this.Application["foundADgroupsproblems"] != null)
            {
                // Sorting runs on a new list made by ToList, so the list stored in Application
                // state, which other requests share, is not reordered. If the stored value is not
                // a List<string>, the cast throws.
                foundgroups = ((List<string>)this.Application["foundADgroups"]).OrderBy(a => a).ToList();
                foundgroupsproblems = (List<string>)this.Application["foundADgroupsproblems"];
            }
            

            __w.Write(@"
            
        <table>
            <tr>
                <td valign=""top"">
                    <b><img width=""16"" hspace=""1"" align=""absbottom"" height=""16"" alt="""" src=""");

            __w.Write(LS.General.PathPrefix());

            __w.Write(@"images/group.png"">&nbsp;Unused groups:</b>
                    <br />
                    <select multiple=""multiple"" id=""possiblegroups"">
                        ");

            // Each found group becomes an option whose encoded name is the title, the value and
            // the text.
            foreach (var f in foundgroups) {

                __w.Write("\r\n                            <option title=\"");

                __w.Write(System.Web.HttpUtility.HtmlEncode(f));

                __w.Write("\" value=\"");

                __w.Write(System.Web.HttpUtility.HtmlEncode(f));

                __w.Write("\" data-uac=\"");

                // data-uac is 1 when the group also appears in the problems list and 0 otherwise.
                __w.Write(foundgroupsproblems.Contains(f) ? 1 : 0);

                __w.Write("\">");

                __w.Write(System.Web.HttpUtility.HtmlEncode(f));

                __w.Write("</option>    \r\n                        ");

            }

            __w.Write("\r\n                    </select>\r\n                    ");

                    // This is the exact negation of the check above, so the warning appears
                    // exactly when the fallback empty lists were used.
                    if (this.Application["foundADgroups"] == null || this.Application["foundADgroupsproblems"] == null) {
                    

                        __w.Write("\r\n                        <br class=\"clear\"/>\r\n                        <span sty" +
                                "le=\"color: #ff0000; margin-top: 5px; width: 290px; float: left;\">The websi" +
                                "te either has insufficient permissions to scan ");

                        // The wording depends on LS.NetUtil.IsInDomain: "Active Directory" when it
                        // returns true, "Windows" otherwise.
                        __w.Write(LS.NetUtil.IsInDomain() ? "Active Directory" : "Windows");
 
                        __w.Write(" groups or there are too many groups to be scanned.</span>\r\n               " +
                                "     ");

                    }

                    

            __w.Write("\r\n                </td>\r\n                <td>\r\n                    <div sty" +
                    "le=\"width: 50px;\">\r\n                        <a id=\"addcf\" class=\"btn\" href=\"#\" s" +
                    "tyle=\"margin-left: 11px;\"" +
                    ">&#9658;</a>\r\n                        <br>\r\n                        <br>\r\n           " +
                    "             <a id=\"remcf\" class=\"btn\" href=\"#\" style=\"margin-left: 11px;\">&#9668;<" +
                    "/a>\r\n                    </div>\r\n                </td>\r\n                <td vali" +
                    "gn=\"top\">\r\n                    <b><img width=\"16\" hspace=\"1\" align=\"absbottom\" " +
                    "height=\"16\" alt=\"\" src=\"");

            __w.Write(LS.General.PathPrefix());

            __w.Write("images/group.png\">&nbsp;Current groups:</b>\r\n                    <br />\r\n    " +
                    "                <select multiple=\"multiple\" id=\"currentgroups\">\r\n              " +
                    "          ");

            // The current groups come from the Member column of `data`, so this form needs a table
            // with that column.
            foreach (System.Data.DataRow r in this.data.Rows) {

                __w.Write("\r\n                            <option title=\"");

                __w.Write(System.Web.HttpUtility.HtmlEncode(r["Member"]));

                __w.Write("\" value=\"");

                __w.Write(System.Web.HttpUtility.HtmlEncode(r["Member"]));

                __w.Write("\" data-uac=\"");

                // r["Member"] is typed object, so the problems list is cast to object for
                // Contains. Default equality still compares boxed strings by value, and a DBNull
                // member never matches, which yields 0.
                __w.Write(System.Web.HttpUtility.HtmlEncode(foundgroupsproblems.Cast<object>().Contains(r["Member"]) ? 1 : 0));

                __w.Write("\">");

                __w.Write(System.Web.HttpUtility.HtmlEncode(r["Member"]));

                __w.Write("</option>\r\n                        ");

            }

            __w.Write("\r\n                    </select>\r\n                    <br />\r\n                   " +
                    " <a href=\"#\" id=\"clearallcurrent\" style=\"margin-top: 5px; margin-left: 120px; flo" +
                    "at: left;\" cl" +
                    "ass=\"btn\">Clear all</a>\r\n                </td>\r\n            </tr>\r\n        </table>" +
                    "\r\n        <div style=\"margin-top: 5px;\">\r\n            <b><img width=\"16\" hspace=" +
                    "\"1\" align=\"absbottom\" height=\"16\" alt=\"\" src=\"");

            __w.Write(LS.General.PathPrefix());

            // None of the select lists has a name attribute, so a post does not send their
            // options. The hidden selectedgroups input is the only named field in this form, and
            // it starts empty.
            __w.Write(@"images/user-edit.png"">&nbsp;Custom user or group:</b>
            <br />
            <input type=""text"" id=""customgroup"" style=""width: 300px; margin-top: 5px;""/>
            <a href=""#"" id=""addcustomgroup"" class=""btn"" style=""margin-left: 7px; margin-top: 4px;"">Add</a>
        </div>
        <input type=""hidden"" id=""selectedgroups"" name=""selectedgroups"" value=""""/>
    ");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(@configuration_helpdeskusers_helpdeskusersactions_aspx __ctrl) {
            // Sets page-wide options before any child exists. With view state off, no control
            // keeps state across postbacks. With event validation off, posted values are not
            // checked against what was rendered.
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            // InitializeCulture runs before the forms are built, so culture settings are in place
            // for everything built after it.
            this.InitializeCulture();
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl1;
            // Each form is built and then added as a child of the page. The order of the
            // AddParsedSubObject calls sets the order of the page's Controls collection.
            @__ctrl1 = this.__BuildControlfrmaddteam();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl2;
            @__ctrl2 = this.__BuildControladdclientfrm();
            @__parser.AddParsedSubObject(@__ctrl2);
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl3;
            @__ctrl3 = this.__BuildControlselectuserfrm();
            @__parser.AddParsedSubObject(@__ctrl3);
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl4;
            @__ctrl4 = this.__BuildControlfrmchangeteams();
            @__parser.AddParsedSubObject(@__ctrl4);
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl5;
            @__ctrl5 = this.__BuildControlfrmaddpermission();
            @__parser.AddParsedSubObject(@__ctrl5);
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl6;
            @__ctrl6 = this.__BuildControlfrmchangepermission();
            @__parser.AddParsedSubObject(@__ctrl6);
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl7;
            @__ctrl7 = this.__BuildControlfrmchangetypes();
            @__parser.AddParsedSubObject(@__ctrl7);
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl8;
            @__ctrl8 = this.__BuildControlcopyfromagentfrm();
            @__parser.AddParsedSubObject(@__ctrl8);
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl9;
            @__ctrl9 = this.__BuildControltransferfromagentfrm();
            @__parser.AddParsedSubObject(@__ctrl9);
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl10;
            @__ctrl10 = this.__BuildControlfrmeditclientdata();
            @__parser.AddParsedSubObject(@__ctrl10);
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl11;
            @__ctrl11 = this.__BuildControlfrmUploadImg();
            @__parser.AddParsedSubObject(@__ctrl11);
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl12;
            @__ctrl12 = this.__BuildControlForm3();
            @__parser.AddParsedSubObject(@__ctrl12);
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl13;
            @__ctrl13 = this.__BuildControloldwebrolesfrm();
            @__parser.AddParsedSubObject(@__ctrl13);
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl14;
            @__ctrl14 = this.__BuildControlchangemembersfrm();
            @__parser.AddParsedSubObject(@__ctrl14);
            // The page gets its own render delegate, so its output comes from __Render__control1
            // and not from default rendering of the fourteen children.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
    }
}

#pragma warning restore 1591
