/*
 * Serves the help desk setup pop-up dialogs, choosing one fragment by the action query value and
 * writing that dialog's styles, jQuery script and HTML form. The control tree holds seven server
 * forms in a fixed order, and the page's own render delegate renders just one of them by child
 * index, or writes an inline form or banner for two actions that have no server form. Each form's
 * render delegate runs its database queries or folder listing only while that form is rendered, so
 * other actions cost nothing. Client scripts copy the user's choices into hidden inputs that are
 * sent when the form is submitted. A postback, or an unknown or missing action, writes nothing.
 */
namespace ASP {
    /// <summary>
    /// Page class whose constructor and FrameworkInitialize set up file dependencies and the
    /// control tree. The form fields it assigns (Form1, frmaddexclusion and the rest) are inherited
    /// from its base class, and ProcessRequest passes straight through to that base.
    /// </summary>
    public class configuration_helpdesksetup_helpdesksetupactions_aspx : global::configuration_HelpdeskSetup_HelpdeskSetupActions, System.Web.IHttpHandler {
        /// <summary>
        /// Becomes true once the shared dependency list has been built, so later instances skip
        /// building it again. Because it is static, one value is shared by every request in the
        /// application domain.
        /// </summary>
        private static bool __initialized;
        /// <summary>
        /// Holds the wrapped list of the markup and code-behind paths. The first constructor call
        /// builds it, and FrameworkInitialize attaches it to every instance so ASP.NET can watch
        /// those two files for changes.
        /// </summary>
        private static object __fileDependencies;
        /// <summary>
        /// Records the page's app-relative path. Only on the first construction does it build the
        /// two-entry dependency array (the .aspx markup and its .aspx.cs file) and store the
        /// wrapped result in the static field. The flag is set after the field, so the flag is only
        /// true once a list has been stored.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public configuration_helpdesksetup_helpdesksetupactions_aspx() {
            base.AppRelativeVirtualPath = "~/configuration/HelpdeskSetup/HelpdeskSetupActions.aspx";
            if ((configuration_helpdesksetup_helpdesksetupactions_aspx.__initialized == false)) {
                string[] fileDependencies = new string[2];
                fileDependencies[0] = "~/configuration/HelpdeskSetup/HelpdeskSetupActions.aspx";
                fileDependencies[1] = "~/configuration/HelpdeskSetup/HelpdeskSetupActions.aspx.cs";
                configuration_helpdesksetup_helpdesksetupactions_aspx.__fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                configuration_helpdesksetup_helpdesksetupactions_aspx.__initialized = true;
            }
        }
        /// <summary>
        /// Builds the server form for the agent-exclusion dialog, stores it in Form1, and gives it
        /// the frmConfigPopup class and a fixed 280px width through IAttributeAccessor, which
        /// writes them as plain HTML attributes. Its content is the __RenderForm1 delegate rather
        /// than child controls, so the agent query runs only when this form is actually rendered.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlForm1() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.Form1 = @__ctrl;
            @__ctrl.ID = "Form1";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 280px;");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderForm1));
            return @__ctrl;
        }
        /// <summary>
        /// Lists the agents that can still be excluded: active agents joined to their users, with
        /// user ids above zero, minus every agent id already stored in htblassignexclusions under
        /// type 1, sorted by user name. Each agent becomes a dd carrying its agentid in data-aid
        /// and its encoded name in a span; the page script reads both on click. With no rows it
        /// writes a notice instead of the list, so there is nothing to click and the dialog's first
        /// button stays disabled.
        /// </summary>
        private void __RenderForm1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n        ");
            System.Data.DataTable dt = LS.DB.ExecuteDataset(@"SELECT htblagents.agentid,htblusers.name FROM htblagents INNER JOIN htblusers ON htblagents.userid = htblusers.userid 
                                    WHERE htblagents.active = 1 AND htblusers.userid > 0 AND htblagents.agentid NOT IN (SELECT htblassignexclusions.typeid FROM htblassignexclusions WHERE htblassignexclusions.type = 1) 
                                    ORDER BY htblusers.name");
            // The text box is a filter that works only in the browser. The script in
            // __Render__control1 hides dd items whose text does not contain the typed value after
            // a 500 ms pause, and no query is sent.
            __w.Write("\r\n        <input id=\"usertxt\" type=\"text\" style=\"width: 322px;\"/>\r\n       ");
            if ((dt.Rows.Count == 0)) {
                __w.Write("\r\n            <div style=\"display: inline-block\">There are no agents to exclude </div>\r\n        ");
            }
            else {
                __w.Write("\r\n        <dl id=\"selectagent\">\r\n            ");
                foreach (System.Data.DataRow row in dt.Rows) {
                    __w.Write("\r\n                <dd data-aid=\"");
                    // Values are HTML-encoded because they land inside attribute quotes and
                    // element text. jQuery's data() reads the aid value back from the encoded
                    // attribute on click.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["agentid"]));
                    __w.Write("\">\r\n                    <span style=\"margin-top: 15px;\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["name"]));
                    __w.Write("</span>\r\n                </dd>   \r\n            ");
                }
                __w.Write("\r\n        </dl>\r\n        ");
            }
            // These hidden inputs start empty and are filled by the click handler. They are the
            // only fields in this form that carry the chosen agent, because the text box and the
            // list items have no name attribute.
            __w.Write("\r\n        <input type=\"hidden\" id=\"agentid\" name=\"agentid\"/>\r\n        <input type=\"hidden\" id=\"agentname\" name=\"agentname\"/>\r\n    ");
        }
        /// <summary>
        /// Builds the form for adding an assignment exclusion by team, ticket type, ticket state or
        /// priority. Like Form1 it renders through a delegate, so its four queries run only for the
        /// addexclusion action.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmaddexclusion() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.frmaddexclusion = @__ctrl;
            @__ctrl.ID = "frmaddexclusion";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderfrmaddexclusion));
            return @__ctrl;
        }
        /// <summary>
        /// Runs one query per exclusion kind, each dropping the ids already listed in
        /// htblassignexclusions under that kind's type number: 2 teams, 3 ticket types, 4 ticket
        /// states, 5 priorities. These numbers must match the option values of the type select
        /// written below, because the client script switches lists by that value and copies it into
        /// selectedtype. Each list item carries its id in data-id and its name in a span, which the
        /// click handler copies into itemid and itemname.
        /// </summary>
        private void __Renderfrmaddexclusion(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n        ");
            System.Data.DataTable teams = LS.DB.ExecuteDataset("SELECT * FROM htblteams WHERE htblteams.teamid NOT IN (SELECT typeid FROM htblassignexclusions WHERE type = 2) ORDER BY teamname");
            System.Data.DataTable tickettypes = LS.DB.ExecuteDataset("SELECT * FROM htbltickettypes WHERE htbltickettypes.tickettypeid NOT IN (SELECT typeid FROM htblassignexclusions WHERE type = 3) ORDER BY typename");
            System.Data.DataTable ticketstates = LS.DB.ExecuteDataset("SELECT * FROM htblticketstates WHERE htblticketstates.ticketstateid NOT IN (SELECT typeid FROM htblassignexclusions WHERE type = 4) ORDER BY statename");
            System.Data.DataTable priorities = LS.DB.ExecuteDataset("SELECT * FROM htblpriorities WHERE htblpriorities.priority NOT IN (SELECT typeid FROM htblassignexclusions WHERE type = 5) ORDER BY name");
            // Only the teams list starts visible, matching the select's first option, 2, and the
            // hidden selectedtype default of 2; the other lists carry the class hidden until the
            // select changes. itemid is readonly, marked required, and placed 900px to the left
            // with zero width rather than set to display none, so it stays in the layout but
            // cannot be typed into. A list click is its only source of a value.
            __w.Write("\r\n        <table cellspacing=\"3\" cellpadding=\"3\">\r\n            <tr>\r\n                <td>Type</td>\r\n                <td style=\"position: relative;\">\r\n                    <select id=\"type\" name=\"type\" style=\"margin-bottom: 0px; z-index: 5;\">\r\n                        <option value=\"2\">Agent team</option>\r\n                        <option value=\"3\">Ticket type</option>\r\n                        <option value=\"4\">Ticket state</option>\r\n                        <option value=\"5\">Ticket priority</option>\r\n                    </select>\r\n                    <input type=\"text\" class=\"required\" id=\"itemid\" name=\"itemid\" readonly=\"readonly\" style=\"position: absolute; top: 0px; left: -900px; z-index: 0; width: 0px;\"/>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n\r\n        <ul id=\"teams\">\r\n            ");
            foreach (System.Data.DataRow row in teams.Rows) {
                __w.Write("\r\n               <li style=\"color: ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(row["color"]));
                __w.Write("\" data-id=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(row["teamid"]));
                __w.Write("\"><span>");
                __w.Write(System.Web.HttpUtility.HtmlEncode(row["teamname"]));
                __w.Write("</span></li>    \r\n            ");
            }
            __w.Write("\r\n        </ul>\r\n\r\n        <ul id=\"types\" class=\"hidden\">\r\n            ");
            foreach (System.Data.DataRow row in tickettypes.Rows) {
                __w.Write("\r\n               <li data-id=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(row["tickettypeid"]));
                __w.Write("\"><img alt=\"\" src=\"");
                // Ticket-type icons load from helpdesk/icons under the prefix from
                // LS.General.PathPrefix, the same folder the deadline form lists. The file name
                // comes from the icon column.
                __w.Write(LS.General.PathPrefix());
                __w.Write("helpdesk/icons/");
                __w.Write(System.Web.HttpUtility.HtmlEncode(row["icon"]));
                __w.Write("\" width=\"16\" height=\"16\"/>&nbsp;<span>");
                __w.Write(System.Web.HttpUtility.HtmlEncode(row["typename"]));
                __w.Write("</span></li>    \r\n            ");
            }
            __w.Write("\r\n        </ul>\r\n\r\n        <ul id=\"states\" class=\"hidden\">\r\n            ");
            foreach (System.Data.DataRow row in ticketstates.Rows) {
                __w.Write("\r\n               <li style=\"color: ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(row["color"]));
                __w.Write("\" data-id=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(row["ticketstateid"]));
                __w.Write("\"><span>");
                __w.Write(System.Web.HttpUtility.HtmlEncode(row["statename"]));
                __w.Write("</span></li>    \r\n            ");
            }
            __w.Write("\r\n        </ul>\r\n\r\n        <ul id=\"priorities\" class=\"hidden\">\r\n            ");
            foreach (System.Data.DataRow row in priorities.Rows) {
                __w.Write("\r\n               <li style=\"color: ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(row["color"]));
                __w.Write("\" data-id=\"");
                // For priorities the id written to data-id is the priority column itself, the same
                // column the exclusion query compares against typeid.
                __w.Write(System.Web.HttpUtility.HtmlEncode(row["priority"]));
                __w.Write("\"><span>");
                __w.Write(System.Web.HttpUtility.HtmlEncode(row["name"]));
                __w.Write("</span></li>    \r\n            ");
            }
            // selectedtype starts at 2 to match the visible teams list. The type change handler
            // overwrites it and clears itemid, so an id picked under one type does not stay behind
            // after switching to another.
            __w.Write("\r\n        </ul>\r\n\r\n        <input type=\"hidden\" style=\"display: none;\" id=\"selectedtype\" name=\"selectedtype\" value=\"2\"/>\r\n        <input type=\"hidden\" style=\"display: none;\" id=\"itemname\" name=\"itemname\"/>\r\n    ");
        }
        /// <summary>
        /// Builds the add-schedule-type form with post method and multipart encoding. Unlike the
        /// other forms, its content is one static LiteralControl child rather than a render
        /// delegate, because the markup needs no data: a name field, a colour swatch and a hidden
        /// color field defaulting to #000000. The swatch has no name, so only the hidden field
        /// sends the colour; the colour picker script in __Render__control1 writes the chosen hex
        /// into it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmaddscheduletype() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.frmaddscheduletype = @__ctrl;
            @__ctrl.ID = "frmaddscheduletype";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            System.Web.UI.IParserAccessor @__parser;
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The swatch sets its text colour equal to its background, both #000000, so any text
            // in it is invisible. The picker's onChange updates both together to keep it a plain
            // block of colour.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(" \r\n    <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">\r\n        <tr>\r\n            <td>Name:</td>\r\n            <td><input type=\"text\" id=\"name\" name=\"name\" class=\"required\"/></td>\r\n        </tr>\r\n        <tr>\r\n            <td>Color:</td>\r\n            <td><input type=\"text\" id=\"colorSelect1\" style=\"background-color: #000000; color: #000000; width: 50px; cursor: pointer;\"/></td>\r\n        </tr>\r\n        \r\n    </table>\r\n    <input type=\"hidden\" id=\"color\" name=\"color\" value=\"#000000\"/>\r\n"));
            return @__ctrl;
        }
        /// <summary>
        /// Builds the form for choosing which asset relation types to show, with post method and
        /// multipart encoding. Its list comes from __Renderaddshownrelationfrm at render time.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControladdshownrelationfrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.addshownrelationfrm = @__ctrl;
            @__ctrl.ID = "addshownrelationfrm";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderaddshownrelationfrm));
            return @__ctrl;
        }
        /// <summary>
        /// Lists the asset relation types not yet in htblshownclientrelations, one li per type with
        /// its RelationTypeID in data-id, its 16px icon from images/ and its name. DISTINCT
        /// collapses repeated rows that share id, icon and name. A click toggles the class
        /// selected, and countShownRelations joins the selected ids with semicolons into the hidden
        /// showthese input, so ids 3 and 7 give "3;7". An empty selection keeps the dialog's first
        /// button disabled.
        /// </summary>
        private void __Renderaddshownrelationfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write(" \r\n    ");
            System.Data.DataTable relations = LS.DB.ExecuteDataset(@"SELECT distinct RelationTypeID, RelationTypeIcon16 AS icon, Name FROM tsysAssetRelationTypes
                                        WHERE (RelationTypeID NOT IN (SELECT RelationTypeID FROM htblshownclientrelations))");
            __w.Write("\r\n    <p id=\"selectallrelations\">Select all</p>\r\n    <ul id=\"shownrelationsul\">\r\n        ");
            foreach (System.Data.DataRow row in relations.Rows) {
                __w.Write("\r\n           <li data-id=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(row["RelationTypeID"]));
                __w.Write("\"><img alt=\"\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/");
                __w.Write(System.Web.HttpUtility.HtmlEncode(row["icon"]));
                __w.Write("\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
                __w.Write(System.Web.HttpUtility.HtmlEncode(row["Name"]));
                __w.Write("</li>    \r\n        ");
            }
            __w.Write("\r\n    </ul>\r\n    ");
            // The list tags are written even when there are no rows. The message follows them so
            // the dialog still shows why there is nothing to pick, and the Select all paragraph
            // stays in the markup either way.
            if ((relations.Rows.Count == 0)) {
                __w.Write("\r\n        <p>All relations have been added.</p>       \r\n    ");
            }
            __w.Write("\r\n    <input type=\"hidden\" id=\"showthese\" name=\"showthese\"/>\r\n");
        }
        /// <summary>
        /// Builds the deadline form, used by the adddeadline action at child index 4, with post
        /// method and multipart encoding. Its content comes from __RenderForm3, which reads the
        /// icon folder each time it renders.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlForm3() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.Form3 = @__ctrl;
            @__ctrl.ID = "Form3";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderForm3));
            return @__ctrl;
        }
        /// <summary>
        /// Writes description and time fields plus a unit select whose values are minutes per unit:
        /// 1 for minutes, 60 for hours and 1440 (24 × 60) for days. A time of 2 with hours selected
        /// therefore stands for 2 × 60 = 120 minutes. It then lists the files in the helpdesk/icons
        /// folder as image options, with the bare file name as both value and text.
        /// </summary>
        private void __RenderForm3(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write(" \r\n    <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">\r\n        <tr>\r\n            <td>Description:</td>\r\n            <td><input type=\"text\" id=\"description\" name=\"description\" class=\"required\"/></td>\r\n        </tr>\r\n        <tr>\r\n            <td>Time:</td>\r\n            <td>\r\n                <input type=\"text\" id=\"time\" name=\"time\" style=\"width: 50px;\" class=\"required number\"/>\r\n                <select name=\"deadlinetype\" title=\"deadlinetype\" style=\"width: 80px; margin-left: 5px;\">\r\n                    <option value=\"1\">minutes</option>\r\n                    <option value=\"60\">hours</option>\r\n                    <option value=\"1440\">days</option>\r\n                </select>\r\n            </td>\r\n        </tr>\r\n        ");
            // Server.MapPath turns the app-relative folder into a disk path. The folder is read on
            // every render, so icons added or removed there show up without any other change;
            // GetFiles returns files only, not subfolders.
            System.IO.DirectoryInfo directory = new System.IO.DirectoryInfo(System.Web.HttpContext.Current.Server.MapPath("~/helpdesk/icons"));
            System.IO.FileInfo[] files = directory.GetFiles();
            __w.Write("\r\n        <tr>\r\n            <td>Image:</td>\r\n            <td>\r\n                <select name=\"image\" id=\"image\">\r\n                    ");
            foreach (System.IO.FileInfo file in files) {
                __w.Write("\r\n                        <option value=\"");
                __w.Write(file.Name);
                __w.Write("\">");
                __w.Write(file.Name);
                __w.Write("</option>\r\n                    ");
            }
            // The preview image starts at the first file in the array, the same file the browser
            // selects by default as the first option. The adddeadline script swaps its src
            // whenever #image changes.
            __w.Write("\r\n                </select>\r\n                <img id=\"previmg\" alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("helpdesk/icons/");
            __w.Write(files[0]);
            // The hidden input has the id Hidden1 but the name color, so this form sends #ffffff
            // as color. Nothing in this dialog changes that value.
            __w.Write("\" style=\"margin-left: 5px;\" width=\"16\" height=\"16\"/>\r\n            </td>\r\n        </tr>\r\n    </table>\r\n    <input type=\"hidden\" id=\"Hidden1\" name=\"color\" value=\"#ffffff\"/>\r\n");
        }
        /// <summary>
        /// Builds the add-SLA form with post method and multipart encoding, rendered through
        /// __Renderaddslafrm at child index 5.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControladdslafrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.addslafrm = @__ctrl;
            @__ctrl.ID = "addslafrm";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderaddslafrm));
            return @__ctrl;
        }
        /// <summary>
        /// Writes the add-SLA form: a name, calendar or business hours (0 or 1), two duration
        /// pickers, an enabled checkbox and target lists. Each duration is three selects for days
        /// (0–30), hours (0–23) and minutes (0–59). Ticket type, priority and source lists come
        /// from the database; users, companies and departments start empty and are filled by the
        /// addsla script. That script copies every choice into the selected... hidden inputs as
        /// comma-separated ids, and an empty value goes with the matching All box being ticked.
        /// </summary>
        private void __Renderaddslafrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write(" \r\n    <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">\r\n        <tr>\r\n            <td>Name:</td>\r\n            <td><input type=\"text\" id=\"name\" name=\"name\" class=\"required\"/></td>\r\n        </tr>\r\n        <tr>\r\n            <td>Hours:</td>\r\n            <td>\r\n                <select name=\"hours\" title=\"hours\">\r\n                    <option value=\"0\">Calendar hours</option>\r\n                    <option value=\"1\">Business hours</option>\r\n                </select>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>Initial response time:</td>\r\n            <td>\r\n                <select id=\"days1\" name=\"days1\">\r\n                    <option value=\"0\" selected=\"selected\">0</option>\r\n                    ");
            // Day option 0 is already in the static markup with selected, so the loop starts at 1.
            // The bound i < 31 ends it at 30 days.
            for (int i = 1; (i < 31); i = (i + 1)) {
                __w.Write("\r\n                        <option value=\"");
                __w.Write(i);
                __w.Write("\">");
                __w.Write(i);
                __w.Write("</option>\r\n                    ");
            }
            __w.Write("\r\n                </select>\r\n                <span style=\"float: left; margin-top: 4px;\">&nbsp;days</span>\r\n                <select id=\"hours1\" name=\"hours1\">\r\n                    ");
            for (int i = 0; (i < 24); i = (i + 1)) {
                __w.Write("\r\n                        <option value=\"");
                __w.Write(i);
                __w.Write("\" ");
                // Only hour 1 is marked selected, so the initial response time opens at 0 days, 1
                // hour, 0 minutes.
                if ((i == 1)) {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">");
                __w.Write(i);
                __w.Write("</option>\r\n                    ");
            }
            __w.Write("\r\n                </select>\r\n                <span style=\"float: left; margin-top: 4px;\">&nbsp;hours </span>\r\n                <select id=\"minutes1\" name=\"minutes1\">\r\n                    ");
            for (int i = 0; (i < 60); i = (i + 1)) {
                __w.Write("\r\n                        <option value=\"");
                __w.Write(i);
                __w.Write("\">");
                __w.Write(i);
                __w.Write("</option>\r\n                    ");
            }
            // Both 0 and 1 are written with selected. In a single-choice select the browser keeps
            // the later one, so the resolve time opens at 1 day, 0 hours, 0 minutes, and the loop
            // continues from 2.
            __w.Write("\r\n                </select>\r\n                <span style=\"float: left; margin-top: 4px;\">&nbsp;minutes</span>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>Resolve time:</td>\r\n            <td>\r\n                <select id=\"days2\" name=\"days2\">\r\n                    <option value=\"0\" selected=\"selected\">0</option>\r\n                    <option value=\"1\" selected=\"selected\">1</option>\r\n                    ");
            for (int i = 2; (i < 31); i = (i + 1)) {
                __w.Write("\r\n                        <option value=\"");
                __w.Write(i);
                __w.Write("\">");
                __w.Write(i);
                __w.Write("</option>\r\n                    ");
            }
            __w.Write("\r\n                </select>\r\n                <span style=\"float: left; margin-top: 4px;\">&nbsp;days</span>\r\n                <select id=\"hours2\" name=\"hours2\">\r\n                    ");
            for (int i = 0; (i < 24); i = (i + 1)) {
                __w.Write("\r\n                        <option value=\"");
                __w.Write(i);
                __w.Write("\">");
                __w.Write(i);
                __w.Write("</option>\r\n                    ");
            }
            __w.Write("\r\n                </select>\r\n                <span style=\"float: left; margin-top: 4px;\">&nbsp;hours </span>\r\n                <select id=\"minutes2\" name=\"minutes2\">\r\n                    ");
            for (int i = 0; (i < 60); i = (i + 1)) {
                __w.Write("\r\n                        <option value=\"");
                __w.Write(i);
                __w.Write("\">");
                __w.Write(i);
                __w.Write("</option>\r\n                    ");
            }
            __w.Write("\r\n                </select>\r\n                <span style=\"float: left; margin-top: 4px;\">&nbsp;minutes</span>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>&nbsp;</td>\r\n            <td>\r\n                <label><input type=\"checkbox\" id=\"enabled\" name=\"enabled\" checked=\"checked\" style=\"margin-top: 0px\"/>&nbsp;enabled</label>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>Targets:</td>\r\n            <td>\r\n                <dl style=\"*width: 100%;\">\r\n                    ");
            // Takes all ticket types with no exclusion filter. Each gets a checkbox with the id
            // slatype plus its id and the class slatype, which the addsla script collects into
            // selectedslatypes.
            System.Data.DataTable tickettypes = LS.DB.ExecuteDataset("SELECT tickettypeid, typename, icon FROM htbltickettypes ORDER BY typename");
            __w.Write("\r\n                    <dt style=\"margin-bottom: 5px; font-weight: bold;\">Ticket types:</dt>   \r\n                    <dd style=\"overflow-y: auto;\">\r\n                        <table>\r\n                            <tr>\r\n                                <td><input type=\"checkbox\" id=\"allslatypes\" checked=\"checked\"/></td>\r\n                                <td><label for=\"allslatypes\" style=\"margin-bottom: 10px; margin-top: 2px;\">All ticket types</label></td>\r\n                            </tr>\r\n                            ");
            foreach (System.Data.DataRow row in tickettypes.Rows) {
                __w.Write("\r\n                                <tr>\r\n                                    <td><input type=\"checkbox\" id=\"slatype");
                __w.Write(row["tickettypeid"]);
                __w.Write("\" class=\"slatype\" data-id=\"");
                __w.Write(row["tickettypeid"]);
                __w.Write("\"/></td>\r\n                                    <td><label title=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(row["typename"]));
                __w.Write("\" for=\"slatype");
                __w.Write(System.Web.HttpUtility.HtmlEncode(row["tickettypeid"]));
                __w.Write("\" style=\"color: ");
                // The label colour comes from the cache entry for ticket-type colours, keyed by
                // the type id as a string, because this query returns no colour column.
                __w.Write(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.HELPDESK_TICKETTYPETRANSLATIONCOLORNAME, LS.Enums.TranslationAttribute.COLORNAME, row["tickettypeid"].ToString(), null));
                __w.Write("; margin-top: 2px;\"><img alt=\"\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("helpdesk/icons/");
                __w.Write(row["icon"]);
                __w.Write("\" width=\"16\" height=\"16\" align=\"absbottom\"/> ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(row["typename"]));
                __w.Write("</label></td>\r\n                                </tr>   \r\n                            ");
            }
            __w.Write("\r\n                        </table>\r\n                    </dd>\r\n                </dl>\r\n                <dl style=\"*width: 100%;\">\r\n                    ");
            // Priorities are ordered by sortorder here, whereas the exclusion form orders them by
            // name. Each checkbox carries the priority value in data-id.
            System.Data.DataTable priorities = LS.DB.ExecuteDataset("SELECT priority, name, color FROM htblpriorities ORDER BY sortorder");
            __w.Write("\r\n                    <dt style=\"margin-bottom: 5px; font-weight: bold;\">Ticket priorities:</dt>\r\n                    <dd style=\"overflow-y: auto;\">\r\n                        <table>\r\n                            <tr>\r\n                                <td><input type=\"checkbox\" id=\"allslapriorities\" checked=\"checked\"/></td>\r\n                                <td><label for=\"allslapriorities\" style=\"margin-bottom: 10px; margin-top: 2px;\">All ticket priorities</label></td>\r\n                            </tr>\r\n                            ");
            foreach (System.Data.DataRow row in priorities.Rows) {
                __w.Write("\r\n                                <tr>\r\n                                    <td><input type=\"checkbox\" id=\"slaprio");
                __w.Write(row["priority"]);
                __w.Write("\" class=\"slaprio\" data-id=\"");
                __w.Write(row["priority"]);
                __w.Write("\"/></td>\r\n                                    <td><label for=\"slaprio");
                __w.Write(row["priority"]);
                __w.Write("\" style=\"color: ");
                __w.Write(row["color"]);
                __w.Write("; margin-top: 2px;\">");
                __w.Write(row["name"]);
                __w.Write("</label></td>\r\n                                </tr>   \r\n                            ");
            }
            __w.Write("\r\n                        </table>\r\n                    </dd>\r\n                </dl>\r\n                <dl style=\"width: 100%;\">\r\n                    ");
            // Sources follow the same pattern as types and priorities: an All box ticked by
            // default, then one checkbox of class slasource per row with sourceid in data-id.
            System.Data.DataTable sources = LS.DB.ExecuteDataset("SELECT sourceid, name, icon FROM htblsource ORDER BY name");
            __w.Write("\r\n                    <dt style=\"margin-bottom: 5px; font-weight: bold;\">Ticket source:</dt>\r\n                    <dd style=\"overflow-y: auto;\">\r\n                        <table>\r\n                            <tr>\r\n                                <td><input type=\"checkbox\" id=\"allslasources\" checked=\"checked\"/></td>\r\n                                <td><label for=\"allslasources\" style=\"margin-bottom: 10px; margin-top: 2px;\">All ticket sources</label></td>\r\n                            </tr>\r\n                            ");
            foreach (System.Data.DataRow row in sources.Rows) {
                __w.Write("\r\n                                <tr>\r\n                                    <td><input type=\"checkbox\" id=\"slasource");
                __w.Write(row["sourceid"]);
                __w.Write("\" class=\"slasource\" data-id=\"");
                __w.Write(row["sourceid"]);
                __w.Write("\"/></td>\r\n                                    <td><label for=\"slasource");
                __w.Write(row["sourceid"]);
                __w.Write("\" style=\"margin-top: 2px;\"><img align=\"absbottom\" alt=\"\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("helpdesk/icons/");
                __w.Write(row["icon"]);
                __w.Write("\" width=\"16\" height=\"16\"/>&nbsp;");
                __w.Write(row["name"]);
                __w.Write("</label></td>\r\n                                </tr>   \r\n                            ");
            }
            // The Add user link opens a user picker through the addsla script. Companies and
            // departments are free-text rows that the script appends, numbered from 1 upwards.
            __w.Write("\r\n                        </table>\r\n                    </dd>\r\n                </dl>\r\n                <dl style=\"*width: 100%;\">\r\n                    <dt style=\"margin-bottom: 5px; font-weight: bold;\">Users:</dt>\r\n                    <dd style=\"overflow-y: auto;\">\r\n                        <a class=\"btn\" href=\"#\" id=\"addslaclient\" style=\"margin-bottom: 10px;\"><img style=\"padding-top: 1px;\" alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/plus.png\" align=\"absbottom\" width=\"10\" height=\"10\"/>&nbsp;Add user</a>\r\n                        <table id=\"slaclientstbl\" style=\"min-width: 160px;\">\r\n                            \r\n                        </table>\r\n                    </dd>\r\n                </dl>\r\n                <dl style=\"*width: 100%;\">\r\n                    <dt style=\"margin-bottom: 5px; font-weight: bold;\">Companies:</dt>\r\n                    <dd style=\"overflow-y: auto;\">\r\n                        <a class=\"btn\" href=\"#\" id=\"addslacompany\" style=\"margin-bottom: 10px;\"><img style=\"padding-top: 1px;\" alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/plus.png\" align=\"absbottom\" width=\"10\" height=\"10\"/>&nbsp;Add company</a>\r\n                        <table id=\"slacompaniestbl\" style=\"min-width: 160px;\">\r\n                            \r\n                        </table>\r\n                    </dd>\r\n                </dl>\r\n                <dl style=\"*width: 100%;\">\r\n                    <dt style=\"margin-bottom: 5px; font-weight: bold;\">Departments:</dt>\r\n                    <dd style=\"overflow-y: auto;\">\r\n                        <a class=\"btn\" href=\"#\" id=\"addsladep\" style=\"margin-bottom: 10px;\"><img style=\"padding-top: 1px;\" alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            // slacolor1 and slacolor2 hold the fixed colours #d4cb17 and #c71616, and the six
            // selected... inputs start empty. With every All box ticked by default, a form
            // submitted untouched sends empty lists for types, priorities and sources.
            __w.Write("images/plus.png\" align=\"absbottom\" width=\"10\" height=\"10\"/>&nbsp;Add department</a>\r\n                        <table id=\"sladepstbl\" style=\"min-width: 160px;\">\r\n                            \r\n                        </table>\r\n                    </dd>\r\n                </dl>\r\n            </td>\r\n        </tr>\r\n    </table>\r\n    <input type=\"hidden\" id=\"slacolor1\" name=\"slacolor1\" value=\"#d4cb17\"/>\r\n    <input type=\"hidden\" id=\"slacolor2\" name=\"slacolor2\" value=\"#c71616\"/>\r\n    <input type=\"hidden\" id=\"selectedslatypes\" name=\"selectedslatypes\" value=\"\"/>\r\n    <input type=\"hidden\" id=\"selectedslapriorities\" name=\"selectedslapriorities\" value=\"\"/>\r\n    <input type=\"hidden\" id=\"selectedslasources\" name=\"selectedslasources\" value=\"\"/>\r\n    <input type=\"hidden\" id=\"selectedslaclients\" name=\"selectedslaclients\" value=\"\"/>\r\n    <input type=\"hidden\" id=\"selectedslacompanies\" name=\"selectedslacompanies\" value=\"\"/>\r\n    <input type=\"hidden\" id=\"selectedsladeps\" name=\"selectedsladeps\" value=\"\"/>\r\n");
        }
        /// <summary>
        /// Builds the form that picks a replacement event type when one is deleted. It renders
        /// through __Renderdelctypefrm at child index 6.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControldelctypefrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.delctypefrm = @__ctrl;
            @__ctrl.ID = "delctypefrm";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderdelctypefrm));
            return @__ctrl;
        }
        /// <summary>
        /// Offers the replacement types. It takes the cloned cached event types, drops the one
        /// whose key equals the id query value parsed as an int, and builds a dictionary with the
        /// same keys and values. For example, with types 1, 2 and 3 and id=2, rows for 1 and 3 are
        /// written. Each row carries its id and colour; the click script copies the id into the
        /// hidden newid input and uses data-color to restore a row's colour when another row is
        /// picked.
        /// </summary>
        private void __Renderdelctypefrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    <table>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                <p style=\"width: 400px;\">All events with this type will change to the following type:</p>\r\n        \r\n                ");
            // int.Parse runs inside the Where predicate, once per cached type, rather than once
            // before filtering. Rows come out in the dictionary's enumeration order, and no sort
            // is applied.
            System.Collections.Generic.Dictionary<int, LS.Models.Helpdesk.EventType> types = System.Linq.Enumerable.ToDictionary(System.Linq.Enumerable.Where(LS.Controllers.Helpdesk.EventTypeController.GetClonedCachedEventTypes(), ((System.Func<System.Collections.Generic.KeyValuePair<int, LS.Models.Helpdesk.EventType>, bool>)(((System.Collections.Generic.KeyValuePair<int, LS.Models.Helpdesk.EventType> x) => (x.Key != int.Parse(this.Request["id"])))))), ((System.Func<System.Collections.Generic.KeyValuePair<int, LS.Models.Helpdesk.EventType>, int>)(((System.Collections.Generic.KeyValuePair<int, LS.Models.Helpdesk.EventType> x) => x.Key))), ((System.Func<System.Collections.Generic.KeyValuePair<int, LS.Models.Helpdesk.EventType>, LS.Models.Helpdesk.EventType>)(((System.Collections.Generic.KeyValuePair<int, LS.Models.Helpdesk.EventType> x) => x.Value))));
            __w.Write("\r\n        \r\n                <div style=\"max-height: 350px; overflow-y: auto;\">\r\n                    <table id=\"replacementTypeTbl\" cellpadding=\"5\" cellspacing=\"5\">\r\n                        ");
            foreach (LS.Models.Helpdesk.EventType et in types.Values) {
                __w.Write("\r\n                            <tr data-id=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(et.EventTypeID));
                __w.Write("\" style=\"color: ");
                __w.Write(et.Color);
                __w.Write(";\" data-color=\"");
                __w.Write(et.Color);
                __w.Write("\">\r\n                                <td>");
                __w.Write(System.Web.HttpUtility.HtmlEncode(et.Name));
                __w.Write("</td>\r\n                            </tr>\r\n                        ");
            }
            __w.Write("\r\n                    </table>\r\n                </div>\r\n            </td>\r\n        </tr>\r\n    </table>\r\n    <input type=\"hidden\" id=\"newid\" name=\"newid\"/>\r\n");
        }
        /// <summary>
        /// Sets the page to utf-8 output with view state and event validation switched off, applies
        /// the culture, then adds the seven forms as children in a fixed order. That order fixes
        /// the indexes __Render__control1 uses: 0 agent exclusion, 1 general exclusion, 2 schedule
        /// type, 3 shown relations, 4 deadline, 5 SLA, 6 event-type deletion. Inserting or moving a
        /// form shifts every later index. Finally, the page's render delegate is replaced.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(configuration_helpdesksetup_helpdesksetupactions_aspx __ctrl) {
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlForm @__ctrl1;
            @__ctrl1 = this.__BuildControlForm1();
            System.Web.UI.IParserAccessor @__parser;
            @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl2;
            @__ctrl2 = this.__BuildControlfrmaddexclusion();
            @__parser.AddParsedSubObject(@__ctrl2);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl3;
            @__ctrl3 = this.__BuildControlfrmaddscheduletype();
            @__parser.AddParsedSubObject(@__ctrl3);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl4;
            @__ctrl4 = this.__BuildControladdshownrelationfrm();
            @__parser.AddParsedSubObject(@__ctrl4);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl5;
            @__ctrl5 = this.__BuildControlForm3();
            @__parser.AddParsedSubObject(@__ctrl5);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl6;
            @__ctrl6 = this.__BuildControladdslafrm();
            @__parser.AddParsedSubObject(@__ctrl6);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl7;
            @__ctrl7 = this.__BuildControldelctypefrm();
            @__parser.AddParsedSubObject(@__ctrl7);
            // With this delegate set, the page writes only what __Render__control1 writes, instead
            // of rendering all seven children in turn. This matters because ASP.NET raises an
            // error when more than one server-side form is rendered in a page.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        /// <summary>
        /// Chooses the dialog fragment by Request["action"]. Each branch requires that the request
        /// is not a postback, writes that dialog's style and script block, then renders one child
        /// form by index; getslatargets and deletedemodatadisplay build their output inline
        /// instead. The comparison uses ==, so a missing action is null and matches no branch, and
        /// case matters, so AddSla writes nothing. Every branch tests IsPostBack == false, so a
        /// postback writes nothing.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            if (((this.IsPostBack == false) 
                        && (this.Request["action"] == "addagentexclusion"))) {
                // The script disables the dialog's first button when the document is ready and
                // enables it only after an agent is clicked. Each keystroke restarts a 500 ms
                // timer held in window.timeout; refillAgentlist then clears the selection,
                // disables the button again and shows only the dd items matched by the added
                // :Contains selector. That selector upper-cases both sides, so "ann" matches
                // "Anna".
                __w.Write("\r\n\r\n<style type=\"text/css\">\r\n    #selectagent \r\n    {\r\n        width: 323px; \r\n        float: left; \r\n        height: 250px; \r\n        margin-left: 15px;\r\n        overflow-x: hidden;\r\n        overflow-y: auto;\r\n    }\r\n    #selectagent dt \r\n    {\r\n        margin: 5px 0px 5px 0px;\r\n        font-weight: bold;\r\n        cursor: pointer;\r\n    }\r\n    \r\n    #selectagent dd\r\n    {\r\n        margin: 3px 0px 3px 0px;\r\n        cursor: pointer;\r\n        padding: 2px;\r\n    }\r\n    #selectagent dd:hover\r\n    {\r\n        background-color: #eef;   \r\n    }\r\n    #selectagent dd.selectedagent, #selectagent dd.selectedagent:hover \r\n    {\r\n        background-color: #3399FF;   \r\n        color: #ffffff;\r\n    }\r\n    #usertxt \r\n    {\r\n        float: left; \r\n        margin-right: 20px; \r\n        max-height: 160px; \r\n        margin-left: 16px; \r\n        width: 200px;\r\n    }\r\n  </style>\r\n\r\n  <script type=\"text/javascript\">\r\n      $(document).ready(function () {\r\n          $(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n          $(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n      });\r\n\r\n      $(document).off('click', '#selectagent dd');\r\n      $(document).on('click', '#selectagent dd', function () {\r\n          $('#agentid').val($(this).data('aid'));\r\n          $('#agentname').val($(this).find('span').html());\r\n          $('#selectagent dd').removeClass('selectedagent');\r\n          $(this).addClass('selectedagent');\r\n          $(\".ui-dialog-buttonset button:first-child\").removeClass(\"ui-state-disabled\");\r\n          $(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", false);\r\n      });\r\n\r\n      $(document).on('keyup', '#usertxt', function () {\r\n          clearTimeout(window.timeout);\r\n          window.timeout = setTimeout(function () { refillAgentlist(); }, 500);\r\n      });\r\n\r\n      jQuery.expr[':'].Contains = function (a, i, m) {\r\n          return (a.textContent || a.innerText || \"\").toUpperCase().indexOf(m[3].toUpperCase()) >= 0;\r\n      };\r\n\r\n      function refillAgentlist() {\r\n          $(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n          $(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n          $('#selectagent dd').removeClass('selectedagent');\r\n          var search = $('#usertxt').val();\r\n          if (search == '') $(\"#selectagent dd\").show();\r\n          else {\r\n              $(\"#selectagent dd\").hide();\r\n              $(\"#selectagent dd:Contains('\" + search + \"')\").show();\r\n          }\r\n      }\r\n\r\n  </script>\r\n\r\n    ");
                // Controls[0] is Form1, because of the order in __BuildControlTree. Rendering it
                // runs __RenderForm1 and its agent query.
                this.Controls[0].RenderControl(__w);
                __w.Write("\r\n");
            }
            else {
                if (((this.IsPostBack == false) 
                            && (this.Request["action"] == "addexclusion"))) {
                    // The script allows one selected li at a time across all four lists. A click
                    // copies the item's data-id and span text into itemid and itemname and enables
                    // the first dialog button. Changing the type select hides every list, shows
                    // the one for the new value (any value other than 2, 3 or 4 shows priorities),
                    // clears itemid, disables the button and stores the value in selectedtype.
                    __w.Write("\r\n\r\n<style type=\"text/css\">\r\n    #frmaddexclusion ul \r\n    {\r\n        max-height: 300px;\r\n        overflow-x: hidden;\r\n        overflow-y: auto;   \r\n    }\r\n    #frmaddexclusion ul li:hover \r\n    {\r\n        cursor: pointer;\r\n    }\r\n    #frmaddexclusion ul li \r\n    {\r\n        margin: 5px 0px; \r\n        padding: 3px;  \r\n    }\r\n    #frmaddexclusion .selecteditem \r\n    {\r\n        background-color: #3399FF;   \r\n        color: #ffffff; \r\n    }\r\n    #frmaddexclusion .selecteditem span \r\n    {\r\n        color: white;   \r\n    }\r\n    #frmaddexclusion .hidden \r\n    {\r\n        display: none;   \r\n    }\r\n</style>\r\n\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n        $(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n    });\r\n\r\n    $(document).on('click', 'ul li', function () {\r\n        $('ul li').removeClass('selecteditem');\r\n        $(this).addClass('selecteditem');\r\n        $('#itemid').val($(this).data('id'));\r\n        $('#itemname').val($(this).find('span').html());\r\n        $(\".ui-dialog-buttonset button:first-child\").removeClass(\"ui-state-disabled\");\r\n        $(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", false);\r\n    });\r\n\r\n    $(document).on('change', '#type', function () {\r\n        $(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n        $(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n        $('#frmaddexclusion ul').addClass('hidden');\r\n        switch ($(this).val()) {\r\n\r\n        case '2': $('#teams').removeClass('hidden'); break;\r\n        case '3': $('#types').removeClass('hidden'); break;\r\n        case '4': $('#states').removeClass('hidden'); break;\r\n        default: $('#priorities').removeClass('hidden'); break;\r\n        }\r\n        $('#itemid').val('');\r\n        $('#selectedtype').val($(this).val());\r\n    });\r\n    \r\n    \r\n</script>\r\n\r\n    ");
                    // Controls[1] is frmaddexclusion; rendering it runs its four exclusion
                    // queries.
                    this.Controls[1].RenderControl(__w);
                    __w.Write("\r\n");
                }
                else {
                    if (((this.Request["action"] == "addscheduletype") 
                                && (this.IsPostBack == false))) {
                        // The script attaches a colour picker to the swatch, starting from its
                        // current background colour converted by rgb2hex. When shown, the picker
                        // is moved under the parent of #DialogLoader and placed 65px below and 7px
                        // right of the swatch's position. Each change sets the swatch's background
                        // and text to the new hex and writes '#' plus the hex into the hidden
                        // color input.
                        __w.Write("\r\n\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $('#colorSelect1').each(function () {\r\n            var element = $(this);\r\n            element.ColorPicker({\r\n                color: rgb2hex(element.css('backgroundColor')),\r\n                onShow: function (colpkr) {\r\n                    $(colpkr).show();\r\n                    if (!$(colpkr).parent().hasClass('.ui-dialog')) $(colpkr).appendTo($('#DialogLoader').parent());\r\n                    $(colpkr).css({ 'top': parseInt($('#colorSelect1').position().top) + 65 + 'px', 'left': parseInt($('#colorSelect1').position().left) + 7 + 'px' });\r\n                    return false;\r\n                },\r\n                onHide: function (colpkr) {\r\n                    $(colpkr).fadeOut(500);\r\n                    return false;\r\n                },\r\n                onChange: function (hsb, hex, rgb) {\r\n                    element.css('backgroundColor', '#' + hex);\r\n                    element.css('color', '#' + hex);\r\n                    $('#color').val('#' + hex);\r\n                }\r\n            });\r\n        });\r\n    });\r\n</script>\r\n\r\n<style type=\"text/css\">\r\n    .colorpicker {\r\n        z-index: 10000;\r\n        position: absolute;\r\n        left: 100px;\r\n        top: 100px;\r\n    }\r\n</style>\r\n\r\n");
                        // Controls[2] is the static schedule-type form; it runs no query.
                        this.Controls[2].RenderControl(__w);
                        __w.Write("    \r\n");
                    }
                    else {
                        if (((this.Request["action"] == "addshownrelations") 
                                    && (this.IsPostBack == false))) {
                            // Each handler is removed with off before it is bound with on, so
                            // loading the dialog again does not attach a second copy; a second
                            // copy would toggle each click twice and undo it. Select all decides
                            // its action by comparing the paragraph's own text: "Select all"
                            // selects every item and flips the text, and anything else clears both
                            // the selection and showthese.
                            __w.Write("\r\n\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function() {\r\n        $('#DialogLoader').parent().find(\".ui-dialog-buttonset\").children().first().addClass(\"ui-state-disabled\");\r\n        $('#DialogLoader').parent().find(\".ui-dialog-buttonset\").children().first(\"button\").prop(\"disabled\", true);\r\n    });\r\n\r\n    $(document).off('click', '#shownrelationsul li');\r\n    $(document).on('click', '#shownrelationsul li', function () {\r\n        if ($(this).hasClass('selected')) {\r\n            $(this).removeClass();\r\n        }\r\n        else $(this).addClass('selected');\r\n        countShownRelations();\r\n    });\r\n\r\n    $(document).off('click', '#selectallrelations');\r\n    $(document).on('click', '#selectallrelations', function () {\r\n        if ($(this).html() == 'Select all') {\r\n            $('#shownrelationsul li').addClass('selected');\r\n            $(this).html('Deselect all');\r\n            countShownRelations();\r\n        }\r\n        else {\r\n            $('#shownrelationsul li').removeClass();\r\n            $(this).html('Select all');\r\n            $('#showthese').val('');\r\n            $('#DialogLoader').parent().find(\".ui-dialog-buttonset\").children().first().addClass(\"ui-state-disabled\");\r\n            $('#DialogLoader').parent().find(\".ui-dialog-buttonset\").children().first(\"button\").prop(\"disabled\", true);\r\n        }\r\n    });\r\n\r\n    function countShownRelations() {\r\n        var dashown = '';\r\n        $('#shownrelationsul li').each(function () {\r\n            if ($(this).hasClass('selected')) {\r\n                if (dashown != '') dashown += ';';\r\n                dashown += $(this).data('id');\r\n            }\r\n        });\r\n        if (dashown == '') {\r\n            $('#DialogLoader').parent().find(\".ui-dialog-buttonset\").children().first().addClass(\"ui-state-disabled\");\r\n            $('#DialogLoader').parent().find(\".ui-dialog-buttonset\").children().first(\"button\").prop(\"disabled\", true);\r\n        }\r\n        else {\r\n            $('#DialogLoader').parent().find(\".ui-dialog-buttonset\").children().first().removeClass(\"ui-state-disabled\");\r\n            $('#DialogLoader').parent().find(\".ui-dialog-buttonset\").children().first(\"button\").prop(\"disabled\", false);\r\n        }\r\n        $('#showthese').val(dashown);\r\n    }\r\n</script>\r\n\r\n<style type=\"text/css\">\r\n    #shownrelationsul li:hover:not(.selected) {\r\n        color: #FF6600;         \r\n    }      \r\n    #DialogLoader {\r\n        overflow-x: hidden;           \r\n    }\r\n    #shownrelationsul {\r\n    width: 405px;\r\n    list-style: none;\r\n    padding: 0px;\r\n    margin: 0px;\r\n    cursor: pointer;\r\n    -webkit-touch-callout: none;\r\n    -webkit-user-select: none;\r\n    -khtml-user-select: none;\r\n    -moz-user-select: none;\r\n    -ms-user-select: none;\r\n    user-select: none;\r\n    }\r\n    .popupselect span {\r\n\r\n    }\r\n      \r\n    #shownrelationsul li\r\n    {\r\n    display: block;\r\n    float: left;\r\n    width: 400px;\r\n    height: 18px;\r\n    text-overflow:ellipsis; \r\n    overflow:hidden;\r\n    padding: 2px;\r\n    }\r\n    \r\n    .selected \r\n    {\r\n        background-color: #3399FF;   \r\n        color: #ffffff;\r\n    }\r\n    \r\n    #selectallrelations \r\n    {\r\n        width: 100%;\r\n        border-bottom: solid 1px lightgrey;   \r\n        cursor: pointer;\r\n    }\r\n    \r\n    #selectallrelations:hover\r\n    {\r\n        color: #FF6600;\r\n    }\r\n</style>\r\n\r\n");
                            // Controls[3] is the shown-relations form, listing the relation types
                            // not yet added.
                            this.Controls[3].RenderControl(__w);
                            __w.Write("    \r\n");
                        }
                        else {
                            if (((this.Request["action"] == "adddeadline") 
                                        && (this.IsPostBack == false))) {
                                // The deadline script only swaps the preview image when another
                                // icon is picked. It builds the src from the same path prefix and
                                // helpdesk/icons folder the form used for the first file.
                                __w.Write("\r\n\r\n<script type=\"text/javascript\">\r\n    $(document).on('change', '#image', function () {\r\n        $('#previmg').attr('src', '");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("helpdesk/icons/' + $(this).val());\r\n    });\r\n</script>\r\n\r\n");
                                // Controls[4] is Form3; rendering it lists the icon folder.
                                this.Controls[4].RenderControl(__w);
                                __w.Write("    \r\n");
                            }
                            else {
                                if (((this.Request["action"] == "addsla") 
                                            && (this.IsPostBack == false))) {
                                    // For types, priorities and sources the script keeps two
                                    // states in step. Ticking an All box clears the hidden list
                                    // and unticks every item; ticking any item unticks All and
                                    // rebuilds the hidden list from the ticked items' data-id
                                    // values joined by commas, so items 2 and 5 give "2,5".
                                    // Unticking All by hand changes nothing else.
                                    __w.Write("\r\n<style type=\"text/css\">\r\n    #addslafrm > table tr:first-child + tr + tr select, #addslafrm table tr:first-child + tr + tr + tr select\r\n    {\r\n        width: 45px;\r\n        text-align: right;\r\n        float: left;\r\n        margin-right: 1px;\r\n        font-size: 11px;\r\n    }\r\n    #addslafrm > table tr:nth-child(3) span, #addslafrm table tr:nth-child(4) span\r\n    {\r\n        float: left;\r\n        margin-right: 2px;\r\n        font-size: 11px;\r\n        margin-top: 1px;\r\n    }\r\n    #addslafrm > table tr td \r\n    {\r\n        vertical-align: top;   \r\n    }\r\n    #addslafrm > table tr td dl \r\n    {\r\n        margin: 0px;\r\n        padding: 2px;\r\n        float: left;\r\n        margin-right: 10px;\r\n        max-height: 200px; min-height: 200px; min-width: 250px; max-width: 250px;\r\n        margin-top: 10px;\r\n        border: 1px solid #DDEEFF;\r\n    }\r\n    #addslafrm > table tr td dl dt, #addslafrm table tr td dl dd\r\n    {\r\n        float: left;  \r\n        width: 100%;\r\n        margin: 0px;\r\n    }\r\n    #addslafrm table tr td dl dd \r\n    {\r\n        margin-left: 10px;\r\n        max-height: 180px; min-height: 180px; min-width: 240px; max-width: 240px;\r\n    }\r\n    .colorpicker {\r\n        z-index: 10000;\r\n        position: absolute;\r\n        left: 100px;\r\n        top: 100px;\r\n    }\r\n    #slacol1, #slacol2 \r\n    {\r\n        cursor: pointer;   \r\n    }\r\n    #addslafrm table label \r\n    {\r\n        width: 185px;\r\n        white-space: normal;\r\n    }\r\n</style>\r\n<script type=\"text/javascript\">\r\n    $(document).off('change', '#addslafrm #allslatypes');\r\n    $(document).on('change', '#addslafrm #allslatypes', function () {\r\n        if($(this).prop('checked'))\r\n        {\r\n            $('#addslafrm #selectedslatypes').val('');\r\n            $('.slatype').prop('checked', false);\r\n        }\r\n    });\r\n    $(document).off('change', '#addslafrm .slatype');\r\n    $(document).on('change', '#addslafrm .slatype', function () {\r\n        $('#addslafrm #allslatypes').prop('checked', false);\r\n        var types = '';\r\n        $('#addslafrm .slatype:checked').each(function () {\r\n            if (types != '') types += ',';\r\n            types += $(this).attr('data-id');\r\n        });\r\n        $('#addslafrm #selectedslatypes').val(types);\r\n    });\r\n\r\n    $(document).off('change', '#addslafrm #allslapriorities');\r\n    $(document).on('change', '#addslafrm #allslapriorities', function () {\r\n        if ($(this).prop('checked')) {\r\n            $('#addslafrm #selectedslapriorities').val('');\r\n            $('#addslafrm .slaprio').prop('checked', false);\r\n        }\r\n    });\r\n    $(document).off('change', '#addslafrm .slaprio');\r\n    $(document).on('change', '#addslafrm .slaprio', function () {\r\n        $('#addslafrm #allslapriorities').prop('checked', false);\r\n        var prios = '';\r\n        $('#addslafrm .slaprio:checked').each(function () {\r\n            if (prios != '') prios += ',';\r\n            prios += $(this).attr('data-id');\r\n        });\r\n        $('#addslafrm #selectedslapriorities').val(prios);\r\n    });\r\n    \r\n    $(document).off('change', '#addslafrm #allslasources');\r\n    $(document).on('change', '#addslafrm #allslasources', function () {\r\n        if ($(this).prop('checked')) {\r\n            $('#addslafrm #selectedslasources').val('');\r\n            $('#addslafrm .slasource').prop('checked', false);\r\n        }\r\n    });\r\n    $(document).off('change', '#addslafrm .slasource');\r\n    $(document).on('change', '#addslafrm .slasource', function () {\r\n        $('#addslafrm #allslasources').prop('checked', false);\r\n        var srcs = '';\r\n        $('#addslafrm .slasource:checked').each(function () {\r\n            if (srcs != '') srcs += ',';\r\n            srcs += $(this).attr('data-id');\r\n        });\r\n        $('#addslafrm #selectedslasources').val(srcs);\r\n    });\r\n    \r\n    $(document).off('click', '#addslafrm #addslaclient');\r\n    $(document).on('click', '#addslafrm #addslaclient', function (e) {\r\n        e.preventDefault();\r\n        StandardAppendDialog('");
                                    __w.Write(LS.General.PathPrefix());
                                    // Add user opens the selectclient dialog of
                                    // helpdesk/HelpdeskActions.aspx. Its callback parses the
                                    // returned JSON and, unless Error is set, appends one row per
                                    // AddedRows entry, using index 0 as data-id and indexes 1 and
                                    // 2 as the name and bracketed detail, then rebuilds
                                    // selectedslaclients. When Error is set, it shows Emsg
                                    // instead.
                                    __w.Write("helpdesk/HelpdeskActions.aspx?action=selectclient', 'Select user', function (data) {\r\n            var ret = $.parseJSON(data);\r\n            if (!ret.Error) {\r\n                for (var i = 0; i < ret.AddedRows.length; i++)\r\n                    $('#addslafrm #slaclientstbl').append('<tr data-id=\"' + ret.AddedRows[i][0] + '\"><td><img alt=\"\" src=\"");
                                    __w.Write(LS.General.PathPrefix());
                                    __w.Write("images/user.png\" width=\"16\" height=\"16\"\\/><\\/td><td>' + ret.AddedRows[i][1] + ' (' + ret.AddedRows[i][2] + ')<\\/td><td><a href=\"#\" class=\"delslaclient\"><img alt=\"\" src=\"");
                                    __w.Write(LS.General.PathPrefix());
                                    // A new company row gets the last row's data-id plus one, or 1
                                    // when the table is empty. For example, with rows 1, 2 and 3,
                                    // deleting 2 and adding again gives 4, because only the last
                                    // row is read. selectedslacompanies holds these row numbers,
                                    // not the typed names, which are sent as the numbered
                                    // slacompanies inputs.
                                    __w.Write("images/delete16.png\" width=\"16\" height=\"16\"\\/><\\/a><\\/td><\\/tr>');\r\n                setSLAClients();\r\n            } else CustomAlert(ret.Emsg, \"Error during saving to DB...\", \"error\");\r\n        });\r\n    });\r\n    $(document).off('click', '#addslafrm .delslaclient');\r\n    $(document).on('click', '#addslafrm .delslaclient', function (e) {\r\n        e.preventDefault();\r\n        $(this).parent().parent().remove();\r\n        setSLAClients();\r\n    });\r\n    function setSLAClients() {\r\n        var clients = '';\r\n        $('#addslafrm #slaclientstbl tr').each(function () {\r\n            if (clients != '') clients += ',';\r\n            clients += $(this).attr('data-id');\r\n        });\r\n        $('#addslafrm #selectedslaclients').val(clients);\r\n    }\r\n\r\n    $(document).off('click', '#addslafrm #addslacompany');\r\n    $(document).on('click', '#addslafrm #addslacompany', function (e) {\r\n        e.preventDefault();\r\n        var maxcomp = 1;\r\n        if ($('#addslafrm #slacompaniestbl tr').length > 0) maxcomp = parseInt($('#addslafrm #slacompaniestbl tr:last-child').attr('data-id')) + 1;\r\n        $('#addslafrm #slacompaniestbl').append('<tr data-id=\"' + maxcomp + '\"><td><img alt=\"\" src=\"");
                                    __w.Write(LS.General.PathPrefix());
                                    __w.Write("images/domain.gif\" width=\"16\" height=\"16\"\\/><\\/td><td><input type=\"text\" class=\"required\" id=\"slacompanies' + maxcomp + '\" name=\"slacompanies' + maxcomp + '\"/><\\/td><td><a href=\"#\" class=\"delslacompany\"><img alt=\"\" src=\"");
                                    __w.Write(LS.General.PathPrefix());
                                    // Department rows use the same numbering from the last row,
                                    // with inputs named sladeps plus the number, and setSLADeps
                                    // rebuilds selectedsladeps after each add or delete.
                                    __w.Write("images/delete16.png\" width=\"16\" height=\"16\"\\/><\\/a></td><\\/tr>');\r\n        setSLACompanies();\r\n    });\r\n    $(document).off('click', '#addslafrm .delslacompany');\r\n    $(document).on('click', '#addslafrm .delslacompany', function (e) {\r\n        e.preventDefault();\r\n        $(this).parent().parent().remove();\r\n        setSLACompanies();\r\n    });\r\n    function setSLACompanies() {\r\n        var comps = '';\r\n        $('#addslafrm #slacompaniestbl tr').each(function () {\r\n            if (comps != '') comps += ',';\r\n            comps += $(this).attr('data-id');\r\n        });\r\n        $('#addslafrm #selectedslacompanies').val(comps);\r\n    }\r\n\r\n    $(document).off('click', '#addslafrm #addsladep');\r\n    $(document).on('click', '#addslafrm #addsladep', function (e) {\r\n        e.preventDefault();\r\n        var maxdep = 1;\r\n        if ($('#addslafrm #sladepstbl tr').length > 0) maxdep = parseInt($('#addslafrm #sladepstbl tr:last-child').attr('data-id')) + 1;\r\n        $('#addslafrm #sladepstbl').append('<tr data-id=\"' + maxdep + '\"><td><img alt=\"\" src=\"");
                                    __w.Write(LS.General.PathPrefix());
                                    __w.Write("images/company.png\" width=\"16\" height=\"16\"\\/><\\/td><td><input type=\"text\" class=\"required\" id=\"sladeps' + maxdep + '\" name=\"sladeps' + maxdep + '\"/><\\/td><td><a href=\"#\" class=\"delsladep\"><img alt=\"\" src=\"");
                                    __w.Write(LS.General.PathPrefix());
                                    __w.Write("images/delete16.png\" width=\"16\" height=\"16\"\\/><\\/a><\\/td><\\/tr>');\r\n        setSLADeps();\r\n    });\r\n    $(document).off('click', '#addslafrm .delsladep');\r\n    $(document).on('click', '#addslafrm .delsladep', function (e) {\r\n        e.preventDefault();\r\n        $(this).parent().parent().remove();\r\n        setSLADeps();\r\n    });\r\n    function setSLADeps() {\r\n        var deps = '';\r\n        $('#addslafrm #sladepstbl tr').each(function () {\r\n            if (deps != '') deps += ',';\r\n            deps += $(this).attr('data-id');\r\n        });\r\n        $('#addslafrm #selectedsladeps').val(deps);\r\n    }\r\n</script>\r\n\r\n");
                                    // Controls[5] is the add-SLA form; rendering it runs its
                                    // ticket type, priority and source queries.
                                    this.Controls[5].RenderControl(__w);
                                    __w.Write("    \r\n");
                                }
                                else {
                                    if (((this.Request["action"] == "getslatargets") 
                                                && (this.IsPostBack == false))) {
                                        // Builds an editable SLA targets form without any child
                                        // control. The id query value names the form
                                        // (getslatargetsfrm plus the id) and goes into data-slaid,
                                        // and an empty form element is written before it. Six
                                        // queries fetch what the SLA with that id already targets,
                                        // passing the id as parameter @p1. Each All box is ticked
                                        // when its list has no rows for the SLA.
                                        __w.Write("\r\n    <img width=\"65\" height=\"70\" style=\"position: absolute; top: -15px; right: 0px; z-index: 10;\" src=\"");
                                        __w.Write(LS.General.PathPrefix());
                                        __w.Write("images/dragdrop.png\">\r\n    <form></form>\r\n    <form id=\"getslatargetsfrm");
                                        __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["id"]));
                                        __w.Write("\" data-slaid=\"");
                                        __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["id"]));
                                        __w.Write("\" class=\"frmConfigPopup getslatargetsfrm\" method=\"post\" enctype=\"multipart/form-data\" style=\"width: 800px; border: 2px solid #CCCCCC; height: auto; top: 15px; padding-left: 10px; padding-bottom: 10px;\"> \r\n        ");
                                        System.Data.DataTable ttypes = LS.DB.ExecuteDataset("SELECT tickettypeid FROM htblslatickettypes WHERE slaid = @p1", LS.DB.NewDBParameter("@p1", this.Request["id"]));
                                        // Each id table is turned into a list of its first column
                                        // as strings, so the IndexOf checks below compare text: a
                                        // ticket type id of 4 matches the string "4" whatever
                                        // numeric type the column has.
                                        System.Collections.Generic.List<string> exttypes = System.Linq.Enumerable.ToList(((System.Collections.Generic.IEnumerable<string>)(System.Data.EnumerableRowCollectionExtensions.Select(System.Data.DataTableExtensions.AsEnumerable(ttypes), ((System.Func<System.Data.DataRow, string>)(((System.Data.DataRow x) => x[0].ToString())))))));
                                        System.Data.DataTable prios = LS.DB.ExecuteDataset("SELECT priority FROM htblslapriorities WHERE slaid = @p1", LS.DB.NewDBParameter("@p1", this.Request["id"]));
                                        System.Collections.Generic.List<string> extprios = System.Linq.Enumerable.ToList(((System.Collections.Generic.IEnumerable<string>)(System.Data.EnumerableRowCollectionExtensions.Select(System.Data.DataTableExtensions.AsEnumerable(prios), ((System.Func<System.Data.DataRow, string>)(((System.Data.DataRow x) => x[0].ToString())))))));
                                        System.Data.DataTable sources = LS.DB.ExecuteDataset("SELECT sourceid FROM htblslasource WHERE slaid = @p1", LS.DB.NewDBParameter("@p1", this.Request["id"]));
                                        System.Collections.Generic.List<string> extsources = System.Linq.Enumerable.ToList(((System.Collections.Generic.IEnumerable<string>)(System.Data.EnumerableRowCollectionExtensions.Select(System.Data.DataTableExtensions.AsEnumerable(sources), ((System.Func<System.Data.DataRow, string>)(((System.Data.DataRow x) => x[0].ToString())))))));
                                        System.Data.DataTable users = LS.DB.ExecuteDataset("SELECT htblusers.name, htblusers.userid FROM htblusers INNER JOIN htblslausers ON htblusers.userid = htblslausers.userid WHERE htblslausers.slaid = @p1", LS.DB.NewDBParameter("@p1", this.Request["id"]));
                                        System.Data.DataTable comps = LS.DB.ExecuteDataset("SELECT company FROM htblslacompanies WHERE slaid = @p1", LS.DB.NewDBParameter("@p1", this.Request["id"]));
                                        System.Data.DataTable deps = LS.DB.ExecuteDataset("SELECT department FROM htblsladepartments WHERE slaid = @p1", LS.DB.NewDBParameter("@p1", this.Request["id"]));
                                        __w.Write("\r\n        <dl>\r\n            ");
                                        System.Data.DataTable tickettypes = LS.DB.ExecuteDataset("SELECT tickettypeid, typename, icon FROM htbltickettypes ORDER BY typename");
                                        __w.Write("\r\n            <dt style=\"margin-bottom: 5px; font-weight: bold;\">Ticket types:</dt>   \r\n            <dd style=\"overflow-y: auto;\">\r\n                <table>\r\n                    <tr>\r\n                        <td class=\"lock\"><input style=\"margin-bottom: 10px;\" type=\"checkbox\" class=\"allslatypes\" id=\"allslatypes");
                                        __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["id"]));
                                        __w.Write("\" ");
                                        // No stored ticket types for this SLA means the All box
                                        // starts ticked, matching the add form, where an empty
                                        // list goes with All.
                                        if ((ttypes.Rows.Count == 0)) {
                                            __w.Write("checked=\"checked\"");
                                        }
                                        __w.Write("/></td>\r\n                        <td><label for=\"allslatypes");
                                        __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["id"]));
                                        __w.Write("\" style=\"margin-bottom: 10px; margin-top: 2px;\">All ticket types</label></td>\r\n                    </tr>\r\n                    ");
                                        foreach (System.Data.DataRow row in tickettypes.Rows) {
                                            __w.Write("\r\n                        <tr>\r\n                            <td class=\"lock\"><input type=\"checkbox\" id=\"slatype");
                                            // Checkbox ids join the item id and the SLA id as
                                            // strings, because a DataRow value plus a string
                                            // concatenates. Type 3 in SLA 12 gives slatype312 and
                                            // in SLA 13 gives slatype313, so the same type gets a
                                            // different id in each SLA's form. The label's for
                                            // attribute is built the same way.
                                            __w.Write(System.Web.HttpUtility.HtmlEncode((row["tickettypeid"] + this.Request["id"])));
                                            __w.Write("\" class=\"slatype\" data-id=\"");
                                            __w.Write(System.Web.HttpUtility.HtmlEncode(row["tickettypeid"]));
                                            __w.Write("\" ");
                                            // A type is ticked when its id string appears in the
                                            // SLA's list; IndexOf returns -1 when it is absent.
                                            if ((exttypes.IndexOf(row["tickettypeid"].ToString()) > -1)) {
                                                __w.Write("checked=\"checked\"");
                                            }
                                            __w.Write("/></td>\r\n                            <td><label title=\"");
                                            __w.Write(System.Web.HttpUtility.HtmlEncode(row["typename"]));
                                            __w.Write("\" for=\"slatype");
                                            __w.Write(System.Web.HttpUtility.HtmlEncode((row["tickettypeid"] + this.Request["id"])));
                                            __w.Write("\" style=\"color: ");
                                            __w.Write(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.HELPDESK_TICKETTYPETRANSLATIONCOLORNAME, LS.Enums.TranslationAttribute.COLORNAME, row["tickettypeid"].ToString(), null));
                                            __w.Write("; margin-top: 2px;\"><img alt=\"\" src=\"");
                                            __w.Write(LS.General.PathPrefix());
                                            __w.Write("helpdesk/icons/");
                                            __w.Write(row["icon"]);
                                            __w.Write("\" height=\"16\" width=\"16\" align=\"absbottom\"/><span>&nbsp;");
                                            __w.Write(System.Web.HttpUtility.HtmlEncode(row["typename"]));
                                            __w.Write("</span></label></td>\r\n                        </tr>   \r\n                    ");
                                        }
                                        __w.Write("\r\n                </table>\r\n            </dd>\r\n        </dl>\r\n        <dl>\r\n            ");
                                        {
                                            System.Data.DataTable priorities = LS.DB.ExecuteDataset("SELECT priority, name, color FROM htblpriorities ORDER BY sortorder");
                                            __w.Write("\r\n            <dt style=\"margin-bottom: 5px; font-weight: bold;\">Ticket priorities:</dt>\r\n            <dd style=\"overflow-y: auto;\">\r\n                <table>\r\n                    <tr>\r\n                        <td class=\"lock\"><input style=\"margin-bottom: 10px;\" type=\"checkbox\" class=\"allslapriorities\" id=\"allslapriorities");
                                            __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["id"]));
                                            __w.Write("\" ");
                                            if ((prios.Rows.Count == 0)) {
                                                __w.Write("checked=\"checked\"");
                                            }
                                            __w.Write("/></td>\r\n                        <td><label for=\"allslapriorities");
                                            __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["id"]));
                                            __w.Write("\" style=\"margin-bottom: 10px; margin-top: 2px;\">All ticket priorities</label></td>\r\n                    </tr>\r\n                    ");
                                            foreach (System.Data.DataRow row in priorities.Rows) {
                                                __w.Write("\r\n                        <tr>\r\n                            <td class=\"lock\"><input type=\"checkbox\" id=\"slaprio");
                                                __w.Write(System.Web.HttpUtility.HtmlEncode((row["priority"] + this.Request["id"])));
                                                __w.Write("\" class=\"slaprio\" data-id=\"");
                                                __w.Write(System.Web.HttpUtility.HtmlEncode(row["priority"]));
                                                __w.Write("\" ");
                                                if ((extprios.IndexOf(row["priority"].ToString()) > -1)) {
                                                    __w.Write("checked=\"checked\"");
                                                }
                                                __w.Write("/></td>\r\n                            <td><label for=\"slaprio");
                                                __w.Write(System.Web.HttpUtility.HtmlEncode((row["priority"] + this.Request["id"])));
                                                __w.Write("\" style=\"color: ");
                                                __w.Write(System.Web.HttpUtility.HtmlEncode(row["color"]));
                                                __w.Write(";\"><span style=\"margin-left: 3px;\">");
                                                __w.Write(System.Web.HttpUtility.HtmlEncode(row["name"]));
                                                __w.Write("</span></label></td>\r\n                        </tr>   \r\n                    ");
                                            }
                                            __w.Write("\r\n                </table>\r\n            </dd>\r\n        </dl>\r\n        <dl>\r\n            ");
                                            {
                                                System.Data.DataTable sources2 = LS.DB.ExecuteDataset("SELECT sourceid, name, icon FROM htblsource ORDER BY name");
                                                __w.Write("\r\n            <dt style=\"margin-bottom: 5px; font-weight: bold;\">Ticket source:</dt>\r\n            <dd style=\"overflow-y: auto;\">\r\n                <table>\r\n                    <tr>\r\n                        <td class=\"lock\"><input style=\"margin-bottom: 10px;\" type=\"checkbox\" class=\"allslasources\" id=\"allslasources");
                                                __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["id"]));
                                                __w.Write("\" ");
                                                // The All sources box tests sources, the SLA's
                                                // stored rows, while the list iterates sources2,
                                                // every source. A source is ticked only when the SLA
                                                // stores its id.
                                                if ((sources.Rows.Count == 0)) {
                                                    __w.Write("checked=\"checked\"");
                                                }
                                                __w.Write("/></td>\r\n                        <td><label for=\"allslasources");
                                                __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["id"]));
                                                __w.Write("\" style=\"margin-bottom: 10px; margin-top: 2px;\">All ticket sources</label></td>\r\n                    </tr>\r\n                    ");
                                                foreach (System.Data.DataRow row in sources2.Rows) {
                                                    __w.Write("\r\n                        <tr>\r\n                            <td class=\"lock\"><input type=\"checkbox\" id=\"slasource");
                                                    __w.Write(System.Web.HttpUtility.HtmlEncode((row["sourceid"] + this.Request["id"])));
                                                    __w.Write("\" class=\"slasource\" data-id=\"");
                                                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["sourceid"]));
                                                    __w.Write("\" ");
                                                    if ((extsources.IndexOf(row["sourceid"].ToString()) > -1)) {
                                                        __w.Write("checked=\"checked\"");
                                                    }
                                                    __w.Write("/></td>\r\n                            <td><label for=\"slasource");
                                                    __w.Write(System.Web.HttpUtility.HtmlEncode((row["sourceid"] + this.Request["id"])));
                                                    __w.Write("\"><img align=\"absbottom\" alt=\"\" src=\"");
                                                    __w.Write(LS.General.PathPrefix());
                                                    __w.Write("helpdesk/icons/");
                                                    __w.Write(row["icon"]);
                                                    __w.Write("\" width=\"16\" height=\"16\"/><span style=\"margin-left: 3px;\">");
                                                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["name"]));
                                                    __w.Write("</span></label></td>\r\n                        </tr>   \r\n                    ");
                                                }
                                                __w.Write("\r\n                </table>\r\n            </dd>\r\n        </dl>\r\n        <dl>\r\n            <dt style=\"margin-bottom: 5px; font-weight: bold;\">Users:</dt>\r\n            <dd style=\"overflow-y: auto;\">\r\n                <a class=\"btn addslaclient\" href=\"#\" style=\"margin-bottom: 10px;\"><img style=\"padding-top: 1px;\" alt=\"\" src=\"");
                                                __w.Write(LS.General.PathPrefix());
                                                __w.Write("images/plus.png\" align=\"absbottom\" width=\"10\" height=\"10\"/>&nbsp;Add user</a>\r\n                <table class=\"slaclientstbl\" style=\"min-width: 160px;\">\r\n                    ");
                                                // Stored users are written as rows with data-id set
                                                // to the user id and the name encoded. This is the
                                                // same row shape the add-user callback builds, so
                                                // the same comma-joined id list can be rebuilt from
                                                // either.
                                                foreach (System.Data.DataRow row in users.Rows) {
                                                    __w.Write("\r\n                        <tr data-id=\"");
                                                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["userid"]));
                                                    __w.Write("\"><td><img alt=\"\" src=\"");
                                                    __w.Write(LS.General.PathPrefix());
                                                    __w.Write("images/user.png\" width=\"16\" height=\"16\"/></td><td>");
                                                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["name"]));
                                                    __w.Write("</td><td><a href=\"#\" class=\"delslaclient\"><img alt=\"\" src=\"");
                                                    __w.Write(LS.General.PathPrefix());
                                                    __w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td></tr> \r\n                    ");
                                                }
                                                __w.Write("    \r\n                </table>\r\n            </dd>\r\n        </dl>\r\n        <dl>\r\n            <dt style=\"margin-bottom: 5px; font-weight: bold;\">Companies:</dt>\r\n            <dd style=\"overflow-y: auto;\">\r\n                <a class=\"btn addslacompany\" href=\"#\" style=\"margin-bottom: 10px;\"><img style=\"padding-top: 1px;\" alt=\"\" src=\"");
                                                __w.Write(LS.General.PathPrefix());
                                                __w.Write("images/plus.png\" align=\"absbottom\" width=\"10\" height=\"10\"/>&nbsp;Add company</a>\r\n                <table id=\"slacompaniestbl\" style=\"min-width: 160px;\">\r\n                    ");
                                                // Companies and departments are stored as text, so
                                                // each row shows its stored value in an editable
                                                // text input, encoded for the value attribute. These
                                                // rows carry no data-id, unlike the user rows.
                                                foreach (System.Data.DataRow row in comps.Rows) {
                                                    __w.Write("\r\n                        <tr><td><img alt=\"\" src=\"");
                                                    __w.Write(LS.General.PathPrefix());
                                                    __w.Write("images/domain.gif\" width=\"16\" height=\"16\"/></td><td class=\"lock\"><input style=\"border: 1px solid #CCCCCC; margin: 0px;\" type=\"text\" class=\"required slacompany\" value=\"");
                                                    __w.Write(System.Web.HttpUtility.HtmlEncode(row[0]));
                                                    __w.Write("\"/></td><td><a href=\"#\" class=\"delslacompany\"><img alt=\"\" src=\"");
                                                    __w.Write(LS.General.PathPrefix());
                                                    __w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td></tr> \r\n                    ");
                                                }
                                                __w.Write("\r\n                </table>\r\n            </dd>\r\n        </dl>\r\n        <dl>\r\n            <dt style=\"margin-bottom: 5px; font-weight: bold;\">Departments:</dt>\r\n            <dd style=\"overflow-y: auto;\">\r\n                <a class=\"btn addsladep\" href=\"#\" style=\"margin-bottom: 10px;\"><img style=\"padding-top: 1px;\" alt=\"\" src=\"");
                                                __w.Write(LS.General.PathPrefix());
                                                __w.Write("images/plus.png\" align=\"absbottom\" width=\"10\" height=\"10\"/>&nbsp;Add department</a>\r\n                <table id=\"sladepstbl\" style=\"min-width: 160px;\">\r\n                    ");
                                                foreach (System.Data.DataRow row in deps.Rows) {
                                                    __w.Write("\r\n                        <tr><td><img alt=\"\" src=\"");
                                                    __w.Write(LS.General.PathPrefix());
                                                    __w.Write("images/company.png\" width=\"16\" height=\"16\"/></td><td class=\"lock\"><input style=\"border: 1px solid #CCCCCC; margin: 0px;\" type=\"text\" class=\"required sladepartment\" value=\"");
                                                    __w.Write(System.Web.HttpUtility.HtmlEncode(row[0]));
                                                    __w.Write("\"/></td><td><a href=\"#\" class=\"delsladepartment\"><img alt=\"\" src=\"");
                                                    __w.Write(LS.General.PathPrefix());
                                                    __w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td></tr> \r\n                    ");
                                                }
                                                __w.Write("  \r\n                </table>\r\n            </dd>\r\n        </dl>\r\n    </form>\r\n");
                                            }
                                        }
                                    }
                                    else {
                                        if (((this.Request["action"] == "deletedemodatadisplay") 
                                                    && (this.IsPostBack == false))) {
                                            // Writes a banner with a confirm-then-post script.
                                            // After confirmation the script hides the button,
                                            // shows a loading image and posts to this same page
                                            // with action=deletedemotickets. A JSON reply with
                                            // Error set shows Emsg and restores the button; any
                                            // other reply reloads the window. Clicking #demodata
                                            // toggles the message, flips the arrow span between up
                                            // and down, and triggers resize so the layout is
                                            // recomputed.
                                            __w.Write("\r\n    <script type=\"text/javascript\">\r\n        $(document).on('click', '#removedemobtn', function (e) {\r\n            e.preventDefault();\r\n            var element = $(this);\r\n            CustomConfirmdialog('Are you sure you want to remove all demo data?', function (data) {\r\n                if (data) {\r\n                    element.hide();\r\n                    element.after('<img id=\"deletedemowait\" alt=\"\" src=\"");
                                            __w.Write(LS.General.PathPrefix());
                                            __w.Write("images/loading.gif\">');\r\n                    $.post('");
                                            __w.Write(LS.General.PathPrefix());
                                            __w.Write("configuration/HelpdeskSetup/HelpdeskSetupActions.aspx?action=deletedemotickets', function (data) {\r\n                        data = JSON.parse(data);\r\n                        if (data.Error) {\r\n                            CustomAlert(data.Emsg, 'Error', 'error');\r\n                            $('#deletedemowait').remove();\r\n                            $('#removedemobtn').show();\r\n                        } else {\r\n                            window.location.reload();\r\n                        }\r\n                    });\r\n                }\r\n                else return false;\r\n            });\r\n        });\r\n\r\n        $(document).on('click', '#demodata', function () {\r\n            $('.demodatamsg').toggle();\r\n            if ($(this).find('span').hasClass('active')) {\r\n                $(this).find('span').html('&#x25B4;');\r\n                $(this).find('span').removeClass('active');\r\n            }\r\n            else {\r\n                $(this).find('span').html('&#x25BE;');\r\n                $(this).find('span').addClass('active');\r\n            }\r\n            $(window).trigger('resize');\r\n        });\r\n    </script>\r\n    <div class=\"demodatamsg\" style=\" ");
                                            // config=1 widens the banner to 600px with a bottom
                                            // margin, adds a lightbulb cell and indents the button
                                            // by 21px instead of 1px. config=-1 only changes the
                                            // left padding from 7px to 8px; any other value gets
                                            // the defaults.
                                            if ((this.Request["config"] == "1")) {
                                                __w.Write("width:600px;margin-bottom: 10px;");
                                            }
                                            __w.Write("background:#ffffd5;padding: 7px 12px 7px ");
                                            __w.Write((this.Request["config"] == "-1") ? "8" : "7");
                                            __w.Write("px;color:#262626;line-height:20px;border-radius: 3px;\">\r\n        <table>\r\n            <tr>\r\n                ");
                                            if ((this.Request["config"] == "1")) {
                                                __w.Write("\r\n                    <td valign=\"top\"><img style=\"width: 16px; height: 16px;\" alt=\"\" align=\"absbottom\" src=\"");
                                                __w.Write(LS.General.PathPrefix());
                                                __w.Write("images/lightbulb.png\" /></td>\r\n                ");
                                            }
                                            __w.Write("\r\n                <td valign=\"top\">\r\n                    When you installed Ralvorix, we created some demo <b>tickets, users and events</b> to show you what the help desk could look like. To remove this data, click the button below.\r\n                </td>\r\n            </tr>\r\n        </table>\r\n        <a class=\"btn\" id=\"removedemobtn\" style=\"margin-left: ");
                                            if ((this.Request["config"] == "1")) {
                                                __w.Write("21");
                                            }
                                            else {
                                                __w.Write("1");
                                            }
                                            __w.Write("px;\"><img alt=\"\" src=\"");
                                            __w.Write(LS.General.PathPrefix());
                                            __w.Write("images/layers-delete.png\" align=\"absbottom\" style=\"float: left;\"><span style=\"margin-left:5px; margin-top: 2px; float: left;\">Delete DEMO data</span></a>\r\n        <br class=\"clear\"/>\r\n    </div>\r\n");
                                        }
                                        else {
                                            if (((this.Request["action"] == "deletescheduletype") 
                                                        && (this.IsPostBack == false))) {
                                                // The first dialog button starts disabled. Clicking
                                                // a row restores each previously selected row's
                                                // colour from its data-color, writes the clicked
                                                // row's id into #delctypefrm #newid, paints that row
                                                // white and enables the button, so only one
                                                // replacement is marked at a time.
                                                __w.Write("\r\n<style type=\"text/css\">\r\n     #replacementTypeTbl {\r\n         border-collapse: collapse;\r\n     }\r\n     #replacementTypeTbl tr \r\n     {\r\n         cursor: pointer;\r\n         border-radius: 3px;\r\n     }\r\n</style>\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $(\".ui-dialog-buttonset\").children().first().addClass(\"ui-state-disabled\");\r\n        $(\".ui-dialog-buttonset\").children().first(\"button\").prop(\"disabled\", true);\r\n    });\r\n\r\n    $(document).off('click', '#replacementTypeTbl tr');\r\n    $(document).on('click', '#replacementTypeTbl tr', function (e) {\r\n        $('#replacementTypeTbl tr.selectedrow').each(function () {\r\n            $(this).css('color', $(this).attr('data-color')).removeClass('selectedrow');\r\n        });\r\n        $('#delctypefrm #newid').val($(this).attr('data-id'));\r\n        $(this).css('color', '#ffffff').addClass('selectedrow');\r\n        $(\".ui-dialog-buttonset\").children().first().removeClass(\"ui-state-disabled\");\r\n        $(\".ui-dialog-buttonset\").children().first(\"button\").prop(\"disabled\", false);\r\n    });\r\n</script>\r\n");
                                                // Controls[6] is delctypefrm; rendering it reads the
                                                // cached event types and skips the one being
                                                // deleted.
                                                this.Controls[6].RenderControl(__w);
                                                __w.Write(" \r\n");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The page framework calls this before the rest of the request's page life cycle. The base
        /// call runs first; then the control tree is built so the seven forms exist before
        /// rendering, and the dependencies stored by the constructor are attached. Last, request
        /// validation is switched on, so query string, form and cookie values are checked when
        /// read, which includes the Request["action"], Request["id"] and Request["config"] reads
        /// during rendering.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(configuration_helpdesksetup_helpdesksetupactions_aspx.__fileDependencies);
            this.Request.ValidateInput();
        }
        /// <summary>
        /// Returns a fixed constant for this page type instead of computing one. ASP.NET uses a
        /// page's type hash code when handling view state, which __BuildControlTree switches off
        /// for this page.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -397259689;
        }
        /// <summary>
        /// Runs the request through the standard Page pipeline with no changes. Rendering ends in
        /// __Render__control1, which picks the fragment.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
