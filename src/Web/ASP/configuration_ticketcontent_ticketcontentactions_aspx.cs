/*
 * Renders the popup forms and the custom-field layout editor for the ticket-content configuration
 * page. Each form has a build method that stores it in a page field and sets its id, post method
 * and class. The form then either gets a render delegate that queries the database and writes
 * markup when the page renders, or gets one fixed literal child. Request["id"] is read as a team
 * id by the ticket-type picker and as a ticket type id by the custom-field editor. The editor
 * lists unattached fields on the left and, on the right, nests each attached field with its values
 * and the fields linked under each value.
 */
namespace ASP {
    using LS;
    using LS.Controllers;
    using LS.Controllers.Helpdesk;
    using LS.Enums;
    using LS.Extensions;
    using LS.Models;
    using LS.Models.Helpdesk;
    using System;
    using System.Data;
    using System.Linq;
    using System.Web;
    
    
    public partial class configuration_ticketcontent_ticketcontentactions_aspx : global::configuration_TicketContent_TicketContentActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so it is shared by every instance of the page; it turns true after the first
        /// constructor run, and later constructions skip rebuilding the dependency list.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the result of GetWrappedFileDependencies for the page's two source paths; it is
        /// filled once and shared by all instances.
        /// </summary>
        private static object @__fileDependencies;

		/// <summary>
		/// Writes one attached custom field straight to Response: a title bar, three flag
		/// checkboxes, and one drop box per non-empty value. Fields linked to a value for the
		/// current ticket type are rendered inside that value's box by calling this method again,
		/// so the nesting depth comes only from the link rows. The row passed in must carry
		/// fieldid, name, type and the three boolean flag columns.
		/// </summary>
		private void renderCustomField(DataRow customField) {
            DataTable dbValues = DB.ExecuteDataset("SELECT * FROM htblcustomfieldvalues JOIN htblcustomfields ON htblcustomfields.fieldid = htblcustomfieldvalues.fieldid WHERE htblcustomfields.fieldid=@fieldid ORDER BY visible", DB.NewDBParameter("@fieldid", customField["fieldid"]));

            string agentOnlyChecked = (bool)customField["agentOnly"] ? "checked" : "";
            string requiredOnCreationChecked = (bool)customField["requiredOnCreation"] ? "checked" : "";
            string requiredOnClosingChecked = (bool)customField["requiredOnClosing"] ? "checked" : "";

            Response.Write("<div class=\"draggable drag ui-draggable ui-draggable-handle selected\" data-id=custom_" + customField["fieldid"] + " style=\"position: relative; z-index: auto; left: 0px; top: 0px;margin: 7px 0px 7px 25px;\">");
            Response.Write("<div class=\"titleBar\">");
            // The numeric type column is cast to Enums.CustomFieldType, and its description is
            // shown in brackets after the encoded field name.
            Response.Write("<img src=\"" + General.PathPrefix() + "images/drag.png\" width=\"13\" height=\"13\" class=\"moveImg\" title=\"Drag me\" style=\"margin-right: 5px;\">" + HttpUtility.HtmlEncode(customField["name"]) + "<span style='font-size: 10px;color: rgb(168, 168, 168);margin-left:5px;'>(" + HttpUtility.HtmlEncode(((Enums.CustomFieldType)customField["type"]).GetDescription()) + ")</span><img src=\"" + General.PathPrefix() + "images/close.png\" class=\"close\"><img src=\"" + General.PathPrefix() + "images/minus2.png\" class=\"minimize\">");
            Response.Write("</div>");
            Response.Write("<div class=\"fieldContent\"><div class=\"checkBoxContainer\" style=\"border: 1px solid rgb(206, 206, 206); border-radius: 3px; padding: 3px; margin: 10px 0px 10px 25px; box-shadow: rgb(198, 198, 198) 1px 1px 3px; color: rgb(0, 0, 0); font-weight: normal; background: white;\"><div><input type=\"checkbox\" class=\"agentsOnly\" " + agentOnlyChecked + "><span>Agents Only</span></div><div><input type=\"checkbox\" class=\"req\" " + requiredOnCreationChecked + "><span>Required</span></div><div><input type=\"checkbox\" class=\"requiredOnClosing\" " + requiredOnClosingChecked + "><span>Required for Closing</span></div></div>");
            Response.Write("<div><p class='valueTitle'>Values</p></div>");
            foreach (DataRow dbValue in dbValues.Rows) {
                // Values with null-free empty text are skipped entirely, so they get no box and
                // none of their linked subfields are shown; the string cast requires the column
                // not to be DBNull.
                if (!String.IsNullOrEmpty((string)dbValue["value"])) {
                    // Selects ticket-type field rows whose value links point at this value,
                    // limited to the ticket type in Request["id"] and sorted by orderindex. Note
                    // that the link table's fieldid is joined to tickettypecustomfieldid, not to
                    // the plain field id.
                    DataTable subFields = DB.ExecuteDataset(@"SELECT * FROM htbltickettypecustomfield 
                JOIN htblcustomfieldvaluelinks ON htblcustomfieldvaluelinks.fieldid = htbltickettypecustomfield.tickettypecustomfieldid
                JOIN htblcustomfields ON htblcustomfields.fieldid = htbltickettypecustomfield.fieldid
                WHERE fieldvalueid = @fieldvalueid AND htbltickettypecustomfield.tickettypeid = @ticketType
                ORDER BY orderindex", DB.NewDBParameter("@fieldvalueid", dbValue["fieldvalueid"]), DB.NewDBParameter("@ticketType", Request["id"]));

                    // A fixed background is appended to the style attribute below; HTML-encoding
                    // leaves this text unchanged.
                    string color = "background: white;";

                    Response.Write("<div>"); // value wrapper
                    Response.Write("<img style='float: left;margin-left:3px;  margin-top: 5px;' alt='' src='/images/angle.png' valign='absbottom' width='16' height='16'>");
                    // The id "fieldValue_" plus the value id gives each value its own drop target,
                    // and new subfields are dropped into it.
                    Response.Write("<div class=\"droppable fieldValue ui-droppable\" id=\"fieldValue_" + dbValue["fieldvalueid"] + "\" style=\"padding: 3px 10px; border-radius: 4px; border: 1px solid rgb(211, 211, 211); color: rgb(255, 152, 62); font-weight: bold; margin:3px 0px 3px 25px;" + HttpUtility.HtmlEncode(color) + "\">");
                    Response.Write("<div class='titlebar noSort' style=\"margin-bottom: 5px;\">");
                    // Only for type 3 are "1" and "0" shown as On and Off; any other value,
                    // including other text on a type-3 field, is HTML-encoded and shown as stored.
                    // Example: a value "1" on a type-2 field shows "1".
                    Response.Write("<span class=\"titleSpan\">" + ((int)dbValue["type"] == 3 && (string)dbValue["value"] == "1" ? "On" : ((int)dbValue["type"] == 3 && (string)dbValue["value"] == "0" ? "Off" : HttpUtility.HtmlEncode(dbValue["value"]))) + "</span><img src=\"" + General.PathPrefix() + "images/small_plus.png\" class=\"dropImg\" style=\"float: right;\">");
                    Response.Write("</div>");

                    // Each subfield goes through this same method, so its own values and linked
                    // fields nest inside the current value box.
                    foreach (DataRow subField in subFields.Rows) {
                        renderCustomField(subField);
                    }

                    Response.Write("</div>"); // value
                    Response.Write("</div>"); // wrapper for value
                }
            }
            Response.Write("</div>"); // fieldContent
            Response.Write("</div>");
        }



        /// <summary>
        /// Sets the app-relative path on every instance, but fills the shared dependency list only
        /// while the static flag is still false.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public configuration_ticketcontent_ticketcontentactions_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/configuration/TicketContent/TicketContentActions.aspx";
            // Both the .aspx and its code-behind file are listed, so a change to either one is
            // reported as a dependency change.
            if ((global::ASP.configuration_ticketcontent_ticketcontentactions_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/configuration/TicketContent/TicketContentActions.aspx";
                dependencies[1] = "~/configuration/TicketContent/TicketContentActions.aspx.cs";
                global::ASP.configuration_ticketcontent_ticketcontentactions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_ticketcontent_ticketcontentactions_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Builds the form for choosing which ticket types belong to a team; its body is written by
        /// __Renderfrmchangetypes instead of being added as child controls.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()] 
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlfrmchangetypes() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.frmchangetypes = @__ctrl;
            @__ctrl.ID = "frmchangetypes";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            // With a render delegate set, the form's content is produced each time it renders, so
            // the ticket-type query runs on every request that renders this form.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Renderfrmchangetypes));
            return @__ctrl;
        }
        /// <summary>
        /// Writes one checkbox row per ticket type, pre-checked when the type already belongs to
        /// the team in Request["id"].
        /// </summary>
        private void @__Renderfrmchangetypes(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write(" \r\n        ");
            // The first half lists types that have no team link at all, flagged 0. The second half
            // lists types linked to this team, flagged 1. Example: with id 5, a type with no team
            // rows is unchecked and a type linked to team 5 is checked. A type linked only to team
            // 7 appears in neither half and is left out. UNION also drops exact duplicate rows.
            DataTable tickettypes = DB.ExecuteDataset(@"SELECT tickettypeid, typename, icon, checked FROM 
                                                (SELECT tickettypeid, typename, icon, 0 AS checked
                                                FROM htbltickettypes WHERE (tickettypeid NOT IN (SELECT tickettypeid FROM htbltickettypeteams))
                                                UNION
                                                SELECT htbltickettypes_1.tickettypeid, htbltickettypes_1.typename, htbltickettypes_1.icon, 1 AS checked
                                                FROM htbltickettypes AS htbltickettypes_1 INNER JOIN
                                                htbltickettypeteams AS htbltickettypeteams_1 ON htbltickettypes_1.tickettypeid = htbltickettypeteams_1.tickettypeid
                                                WHERE     (htbltickettypeteams_1.teamid = @p1)) AS P
                                            ORDER BY typename", DB.NewDBParameter("@p1", Request["id"]));
            @__w.Write(" \r\n        <p>Select ticket types:</p>\r\n        <table id=\"ttypes\" style=\"display: block; margin-left: 120px; max-height: 250px; overflow-y: auto; margin-top: -32px;\">\r\n            ");
             foreach (DataRow row in tickettypes.Rows) { 
            @__w.Write("\r\n                <tr>\r\n                    <td><input type=\"checkbox\" ");
             // Comparing the text of the value works whatever numeric type the literal checked
             // column is read as.
             if (row["checked"].ToString() == "1") { 
            @__w.Write("checked=\"checked\"");
             } 
            @__w.Write(" id=\"type");
            @__w.Write(HttpUtility.HtmlEncode(row["tickettypeid"]));
            @__w.Write("\" data-tid=\"");
            @__w.Write(HttpUtility.HtmlEncode(row["tickettypeid"]));
            @__w.Write("\"/></td>\r\n                    <td><label for=\"type");
            @__w.Write(HttpUtility.HtmlEncode(row["tickettypeid"]));
            @__w.Write("\"><img alt=\"\" src=\"");
            @__w.Write(General.PathPrefix());
            @__w.Write("helpdesk/icons/");
            // The icon file name is URL-encoded because it becomes part of the image path.
            @__w.Write(HttpUtility.UrlEncode(row["icon"].ToString()));
            @__w.Write("\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;<span>");
            @__w.Write(HttpUtility.HtmlEncode(row["typename"]));
            @__w.Write("</span></label></td>\r\n                </tr>  \r\n            ");
             } 
            // The hidden typeids field is rendered empty, and its value is posted with the form
            // under the name typeids.
            @__w.Write("\r\n        </table>\r\n        <input type=\"hidden\" id=\"typeids\" name=\"typeids\"/>\r\n    ");
        }

        /// <summary>
        /// Builds the form for adding a ticket type; its body is written at render time by
        /// __Renderaddtickettype.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()] 
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControladdtickettype() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.addtickettype = @__ctrl;
            @__ctrl.ID = "addtickettype";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Renderaddtickettype));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the new-ticket-type fields: name, default agent, icon, team, and several fixed
        /// choice lists and checkboxes.
        /// </summary>
        private void @__Renderaddtickettype(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">\r\n        <tr>\r\n            <td>Name:</td>\r\n            <td><input type=\"text\" id=\"typename\" name=\"typename\" class=\"required stylish\" style=\"width: 220px;\"/></td>\r\n        </tr>\r\n        <tr>\r\n            <td>Default agent:</td>\r\n            <td>\r\n                ");

                    // Lists only active agents whose user id is above zero, sorted by user name;
                    // each option posts the agent id, not the user id.
                    DataTable dt = DB.ExecuteDataset("SELECT htblagents.agentid, htblusers.name \r\n                                                            FROM htblagents INNER JOIN htblusers ON htblagents.userid = htblusers.userid \r\n                                                            WHERE (htblagents.active = 1) AND htblusers.userid > 0\r\n                                            ORDER BY name ASC");
                
            // "None selected..." posts 0 as the default agent.
            @__w.Write("\r\n                <select name=\"defagent\" title=\"defagent\" id=\"defagent\" class=\"selectp\">\r\n                    <option value=\"0\">None selected...</option>\r\n                    ");
                     foreach (DataRow row in dt.Rows) { 
            @__w.Write("\r\n                        <option value=\"");
            @__w.Write(HttpUtility.HtmlEncode(row["agentid"]));
            @__w.Write("\">");
            @__w.Write(HttpUtility.HtmlEncode(row["name"]));
            @__w.Write("</option>\r\n                    ");
                     } 
            @__w.Write("\r\n                </select>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>Icon:</td>\r\n            <td>\r\n                <select name=\"icon\" title=\"icon\" id=\"icon\" class=\"selectp\">\r\n                    ");
                     // Each icon name becomes an option whose data-content holds an image tag and
                     // the name, so the select widget can show a picture; the option value is the
                     // encoded name.
                     foreach (string icon in icons) { 
            @__w.Write("\r\n                        <option data-content=\"<img align='absbottom' style='float:none' width='16' height='16' src='");
            @__w.Write(General.PathPrefix());
            @__w.Write("helpdesk/icons/");
            @__w.Write(icon);
            @__w.Write("'>&nbsp");
            @__w.Write(HttpUtility.HtmlEncode(icon));
            @__w.Write("\" value=\"");
            @__w.Write(HttpUtility.HtmlEncode(icon));
            @__w.Write("\"></option>\r\n                    ");
                     } 
            @__w.Write("\r\n                </select>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>Agent team:</td>\r\n            <td>\r\n                ");
{ 
                    // Teams are sorted by name; each team's color is placed in an inline style
                    // inside the option's data-content so the widget can show the name in that
                    // color.
                    DataTable teams = DB.ExecuteDataset(@"SELECT teamid, teamname, color FROM htblteams ORDER BY teamname");
                
            @__w.Write("\r\n                <select id=\"defteam\" name=\"defteam\" class=\"selectp\">\r\n                    ");
                     foreach (DataRow team in teams.Rows) { 
            @__w.Write("\r\n                        <option data-content=\"<span style='color: ");
            @__w.Write(HttpUtility.HtmlEncode(team["color"]));
            @__w.Write("'>");
            // The team name is encoded twice. The first decoding happens when the attribute is
            // read, so the name still arrives encoded when the data-content markup is shown. For
            // example, "R&D" is written as "R&amp;amp;D", read as "R&amp;D", and shown as "R&D".
            @__w.Write(HttpUtility.HtmlEncode(HttpUtility.HtmlEncode(team["teamname"])));
            @__w.Write("</span>\" value=\"");
            // The option value is the team id, so the posted defteam is the id while the name is
            // only shown.
            @__w.Write(HttpUtility.HtmlEncode(team["teamid"]));
            @__w.Write("\"></option>\r\n                    ");
                     } 
            // The remaining lists post fixed numbers, and "Optional" is preselected for the
            // description. Following standard HTML form behaviour, the four checkboxes are posted
            // only when ticked, so a missing key means off.
            @__w.Write("\r\n                </select>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>Default note type:</td>\r\n            <td><select name=\"defnotetype\" id=\"defnotetype\" class=\"selectp\">\r\n                <option value=\"1\">Public reply</option>\r\n                <option value=\"2\">Internal note</option>\r\n            </select></td>\r\n        </tr>\r\n        <tr>\r\n            <td>Ticket description:</td>\r\n            <td>\r\n                <select id=\"initialdescription\" name=\"initialdescription\" class=\"selectp\">\r\n                    <option value=\"1\">Required</option>\r\n                    <option value=\"2\" selected=\"selected\">Optional</option>\r\n                    <option value=\"3\">Invisible</option>\r\n                </select>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>Extra new ticket options:</td>\r\n            <td>\r\n                <select id=\"extraticketoptions\" name=\"extraticketoptions\" class=\"selectp\">\r\n                    <option value=\"1\">Visible</option>\r\n                    <option value=\"2\">Only for agents</option>\r\n                    <option value=\"3\">Invisible</option>\r\n                </select>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td><label for=\"addccusers\">User may add cc users:</label></td>\r\n            <td><input type=\"checkbox\" id=\"addccusers\" name=\"addccusers\"/></td>\r\n        </tr>\r\n        <tr>\r\n            <td><label for=\"initialpriority\">User sets initial priority:</label></td>\r\n            <td><input type=\"checkbox\" id=\"initialpriority\" name=\"initialpriority\"/></td>\r\n        </tr>\r\n        <tr>\r\n            <td><label for=\"ignoredefaultstate\">Ignore default state:</label></td>\r\n            <td><input type=\"checkbox\" id=\"ignoredefaultstate\" name=\"ignoredefaultstate\"/></td>\r\n        </tr>\r\n        <tr>\r\n            <td><label for=\"timeworked\">Worktime tracking:</label></td>\r\n            <td><input type=\"checkbox\" id=\"timeworked\" name=\"timeworked\"/></td>\r\n        </tr>\r\n    </table>\r\n");
 } 
        }

        /// <summary>
        /// Builds the state form, whose whole body is one fixed literal. The visible colorSelect2
        /// input has no name and is not posted; only the hidden color field, which starts at
        /// #000000, carries the color.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()] 
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlForm1() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.Form1 = @__ctrl;
            @__ctrl.ID = "Form1";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(" \r\n    <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">\r\n        <tr>\r\n            <td>Name:</td>\r\n            <td><input type=\"text\" id=\"statename\" name=\"statename\" class=\"required\"/></td>\r\n        </tr>\r\n        <tr>\r\n            <td>Description:</td>\r\n            <td><input type=\"text\" id=\"description\" name=\"description\"/></td>\r\n        </tr>\r\n        <tr>\r\n            <td>Color:</td>\r\n            <td><input type=\"text\" id=\"colorSelect2\" style=\"background-color: #000000; color: #000000; width: 50px; cursor: pointer;\"/></td>\r\n        </tr>\r\n        <tr>\r\n            <td><label for=\"trackaswork\">Track as work:</label></td>\r\n            <td><input type=\"checkbox\" id=\"trackaswork\" name=\"trackaswork\"/></td>\r\n        </tr>\r\n    </table>\r\n    <input type=\"hidden\" id=\"color\" name=\"color\" value=\"#000000\"/>\r\n"));
            return @__ctrl;
        }

        /// <summary>
        /// Builds the priority form with the same pattern as Form1. Again only the hidden color
        /// field is posted, and the colorSelect3 input is only for display.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()] 
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlForm2() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.Form2 = @__ctrl;
            @__ctrl.ID = "Form2";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(" \r\n    <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">\r\n        <tr>\r\n            <td>Name:</td>\r\n            <td><input type=\"text\" id=\"priority\" name=\"priority\" class=\"required\"/></td>\r\n        </tr>\r\n        <tr>\r\n            <td>Color:</td>\r\n            <td><input type=\"text\" id=\"colorSelect3\" style=\"background-color: #000000; color: #000000; width: 50px; cursor: pointer;\"/></td>\r\n        </tr>\r\n    </table>\r\n    <input type=\"hidden\" id=\"color\" name=\"color\" value=\"#000000\"/>\r\n"));
            return @__ctrl;
        }

        /// <summary>
        /// Builds the form for creating a custom field; its body is written at render time by
        /// __RenderForm3.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()] 
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlForm3() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.Form3 = @__ctrl;
            @__ctrl.ID = "Form3";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderForm3));
            return @__ctrl;
        }
        
        private void @__RenderForm3(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write(" \r\n    <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif; font-size: 12px; table-layout: fixed;\">\r\n        <tr>\r\n            <td>Name:</td>\r\n            <td><input type=\"text\" id=\"name\" name=\"name\" class=\"required\"/></td>\r\n        </tr>\r\n        <tr>\r\n            <td>Info:</td>\r\n            <td><textarea id=\"labeltext\" name=\"labeltext\" style=\"width: 160px;\"></textarea></td>\r\n        </tr>\r\n        <tr>\r\n            <td>Type:</td>\r\n            <td>\r\n                <select id=\"fieldType\" title=\"type\" name=\"type\" style=\"font-size:11px;\">\r\n                    ");

                        // The type list comes from HDCustomFieldController.LoadCustomFieldTypes;
                        // each option posts typeid and shows typename.
                        DataTable ddt = LS.Controllers.Helpdesk.HDCustomFieldController.LoadCustomFieldTypes();
                        foreach (DataRow types in ddt.Rows) {
                    
            @__w.Write("\r\n                        <option value=\"");
            @__w.Write(HttpUtility.HtmlEncode(types["typeid"]));
            @__w.Write("\">");
            @__w.Write(HttpUtility.HtmlEncode(types["typename"]));
            @__w.Write("</option>\r\n                    ");
                        }
                    
            @__w.Write("\r\n                </select>\r\n            </td>\r\n        </tr>\r\n        <tr class=\"addcustomvalues\">\r\n            <td>Values:</td>\r\n            <td>&nbsp;</td>\r\n        </tr>  \r\n        <tr>\r\n            <td>&nbsp;</td>\r\n            <td>\r\n                <table id=\"valuestable\" style=\"width: 100%; margin: 0px; padding: 0px;\">      \r\n                    ");

                        for (int i = 1; i < 6; i++) {
                        
            @__w.Write("\r\n                        <tr class=\"addcustomvalues\">\r\n                            <td><div class=\"customfieldcolorselects\" style=\"margin-top: -6px;float:right;\">\r\n                                <input type=\"hidden\" class=\"colors\" id=\"color");
            @__w.Write(HttpUtility.HtmlEncode(i));
            @__w.Write("\" name=\"color");
            @__w.Write(HttpUtility.HtmlEncode(i));
            @__w.Write("\"/><input type=\"hidden\" class=\"colors2\" id=\"color2");
            @__w.Write(HttpUtility.HtmlEncode(i));
            @__w.Write("\" name=\"color2");
            @__w.Write(HttpUtility.HtmlEncode(i));
            @__w.Write("\"/>\r\n                                <img alt=\"\" width=\"16\" height=\"16\" src=\"");
            @__w.Write(General.PathPrefix());
            @__w.Write("images/dynamic/FFFFFF.png\"/>\r\n                                </div>\r\n                            </td>\r\n                            <td>\r\n                                <input style=\"width: 160px;\" class=\"nospecialsigns\" type=\"text\" id=\"Text1\" name=\"val");
            @__w.Write(HttpUtility.HtmlEncode(i));
            @__w.Write("\"/>\r\n                            </td>\r\n                        </tr> \r\n                    ");
                        }
                    
            // Writes the add-value-field link, a hidden delimitedfieldinput textarea, and
            // nroffields set to 5, which equals the number of rows the loop above writes.
            @__w.Write("\r\n                </table>\r\n            </td>\r\n        </tr>   \r\n        <tr>\r\n            <td>&nbsp;</td>\r\n            <td><a style=\"margin-left: 3px;\" href=\"#\" id=\"addvaluefield\" class=\"btn\" title=\"add value field\"><img src=\"");
            @__w.Write(General.PathPrefix());
            @__w.Write("images/plus.png\" alt=\"add value field\" width=\"10\" height=\"10\"/></a></td>\r\n        </tr>\r\n    </table>\r\n    <textarea id=\"Textarea1\" name=\"delimitedfieldinput\" style=\"display: none;\"></textarea>\r\n    <input type=\"hidden\" id=\"nroffields\" name=\"nroffields\" value=\"5\"/>\r\n");
        }

        /// <summary>
        /// Builds the custom-field layout editor form for one ticket type. It posts with a fixed
        /// pixel size and, unlike the popup forms, sets no enctype or class.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()] 
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControltypefieldform() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.typefieldform = @__ctrl;
            @__ctrl.Method = "POST";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 1000px;height: 750px");
            @__ctrl.ID = "typefieldform";
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Rendertypefieldform));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes two columns: fields not yet attached to the ticket type in Request["id"], and the
        /// attached fields as nested blocks. The resulting layout is posted through the hidden
        /// fieldsJSON input.
        /// </summary>
        private void @__Rendertypefieldform(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n        ");
 
            // These are fields with no htbltickettypecustomfield row for this type; they become
            // plain draggable blocks with empty content.
            DataTable DTableNonFields = DB.ExecuteDataset(@"SELECT * FROM htblcustomfields
            WHERE fieldid NOT IN (SELECT fieldid FROM htbltickettypecustomfield WHERE tickettypeid = @typeid)
            ORDER BY name", DB.NewDBParameter("@typeid", Request["id"]));

            // The left join keeps attached fields that have no value-link row. Rows are sorted by
            // orderindex, so that order is the order the top-level blocks are drawn in.
            DataTable DTableFields = DB.ExecuteDataset(@"SELECT * FROM htblcustomfields
            JOIN htbltickettypecustomfield ON htbltickettypecustomfield.fieldid = htblcustomfields.fieldid 
	        LEFT JOIN htblcustomfieldvaluelinks ON htblcustomfieldvaluelinks.fieldid = htbltickettypecustomfield.tickettypecustomfieldid
	        WHERE tickettypeid = @typeid
            ORDER BY orderindex", DB.NewDBParameter("@typeid", Request["id"]));

             
            @__w.Write("\r\n\r\n        <table>\r\n            <tr><td style=\"text-align: center;font-size: 18px;color: rgb(92, 92, 92);\">Available</td><td style=\"text-align: center;font-size: 18px;color: rgb(92, 92, 92);\">Selected <img src=\"");
            @__w.Write(General.PathPrefix());
            @__w.Write("images/collapse_all.png\" id=\"collapseAll\" style=\"float: right\"/></td></tr>\r\n            <tr>\r\n                <td style=\"vertical-align: top;\">\r\n                <div id=\"customFieldList\" style=\"display: inline-block; width: 250px;  height: 700px;max-height: 700px;vertical-align: top;border-radius: 3px;overflow-y: auto;overflow-x: hidden;\">\r\n                    ");
                     foreach (DataRow row in DTableNonFields.Rows) { 
            @__w.Write("\r\n                    <div class=\"draggable drag\" data-id=\"custom_");
            @__w.Write(HttpUtility.HtmlEncode(row["fieldid"]));
            @__w.Write("\" style=\"\">\r\n                        <div class=\"titleBar\"><img src=\"");
            @__w.Write(General.PathPrefix());
            @__w.Write("images/drag.png\" width=\"13\" height=\"13\" class=\"moveImg\" title=\"Drag me\" style=\"margin-right: 5px;\"/>");
            @__w.Write(HttpUtility.HtmlEncode(row["name"]));
            @__w.Write("<span style='font-size: 10px;color: rgb(168, 168, 168);margin-left:5px;'>(");
            @__w.Write(HttpUtility.HtmlEncode(((Enums.CustomFieldType)(row["type"])).GetDescription()));
            @__w.Write(")</span></div>\r\n                        <div class=\"fieldContent\"></div>\r\n                    </div>\r\n                    ");
                     } 
                    
                     // With nothing left to attach, a centred message takes the place of the list.
                     if (DTableNonFields.Rows.Count == 0) { 
                    
            @__w.Write("\r\n                          <div style=\"text-align: center; margin-top: 10px\">No custom fields to be selected.</div>\r\n                    ");
                     } 
                    
            @__w.Write("\r\n                </div>\r\n            </td>\r\n            <td style=\"vertical-align: top;\">\r\n                <div style=\"width: 700px; overflow-y: auto\" id=\"dropbox\">\r\n                    <div class=\"upper\" style=\"height: 25px;text-align: center;\"><img src=\"");
            @__w.Write(General.PathPrefix());
            @__w.Write("images/triangle_up.png\"/></div>\r\n                    <div style=\"width: 700px; overflow-y: auto\">\r\n                        <div class=\"droppable\" id=\"savedFields\" style=\"  width: 100%;display: inline-block;width: 700px;  height: 650px;max-height: 650px;vertical-align: top;border-radius: 3px;background-repeat: no-repeat;background-position: center;overflow-y: auto;background-image: url('");
            @__w.Write(General.PathPrefix());
            @__w.Write("images/big_plus.png');border-radius: 3px\">\r\n                            ");
                            // Only rows with linked false are drawn at the top level. Linked
                            // fields appear inside renderCustomField, under the value they hang
                            // from, and a DBNull in linked would make the cast throw.
                            foreach (DataRow customField in DTableFields.AsEnumerable().Where(row => !(bool)row["linked"]).ToList()) {
                                renderCustomField(customField);
                            }
                            
            @__w.Write("\r\n                        </div> \r\n                    </div>\r\n                    \r\n                    <div class=\"lower\" style=\"height: 25px;text-align: center;\"><img src=\"");
            @__w.Write(General.PathPrefix());
            // fieldsHidden is rendered empty and is posted under the name fieldsJSON; the empty
            // helper div follows it.
            @__w.Write("images/triangle_down.png\"/></div>\r\n                </div>\r\n            </td>\r\n        </tr>\r\n        </table>\r\n        <input type=\"hidden\" name=\"fieldsJSON\" id=\"fieldsHidden\"/>\r\n        <div class=\"helper\"></div>\r\n    ");
        }
    }
}
