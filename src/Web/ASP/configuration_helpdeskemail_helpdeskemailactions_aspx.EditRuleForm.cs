/*
 * Builds the HTML edit form for one stored e-mail rule, picked by the request's "id" value. It
 * first loads the rule, its conditions and its actions from the database, along with cached event
 * types, a filtered list of agents and a name-sorted list of teams. It then writes the name,
 * description and stop-processing fields, then one numbered row per condition and one per action.
 * The action list opens with a hidden template row whose fields end in "dummy", and each stored
 * action repeats that layout with its own values and a 1-based suffix. Hidden nrofconditions and
 * nrofactions inputs at the end carry the row counts that match those suffixes.
 */
namespace ASP {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Compilation;
    using System.Web.DynamicData;
    using System.Web.Hosting;
    using System.Web.Mobile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.MobileControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using LS;
    using LS.Controllers.Helpdesk;
    using LS.Models.Helpdesk;
    
    
    public partial class configuration_helpdeskemail_helpdeskemailactions_aspx : global::configuration_HelpdeskEmail_HelpdeskEmailActions, System.Web.IHttpHandler {
        
        private void @__Rendereditrulefrm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n        ");
// Reads the rule's name, description and stop flag, passing the request id as parameter @p1. If no
// rule has that id the result has no rows, and Rows[0] throws before anything else is written.
DataRow rule = DB.ExecuteDataset("SELECT name, description, stopdispatching FROM htblspecialrules WHERE ruleid=@p1", DB.NewDBParameter("@p1", Request["id"])).Rows[0];
// Holds one row per condition of the rule. With no ORDER BY, the database's row order decides
// which condition becomes number 1, 2 and so on, and which one gets the id conditiontr.
DataTable conditions = DB.ExecuteDataset("SELECT type, condition, text FROM htblspecialrulesconditions WHERE ruleid=@p1", DB.NewDBParameter("@p1", Request["id"]));
// Merges two sources into one action shape. Task rows become type 6 by a constant, and their own
// typeid moves into eventtypeid while typeid is set to NULL. Plain action rows keep type and
// typeid, and all task columns are NULL. For example, a task with typeid 3 reads as type=6,
// eventtypeid=3, typeid=NULL. UNION, unlike UNION ALL, drops fully identical rows. The single
// @ruleid parameter serves both WHERE clauses.
DataTable actions = DB.ExecuteDataset("SELECT 6 as type, typeid as eventtypeid, NULL as typeid, taskid, minutesdelay, minutesrequired, title, description, allday, showtoteam FROM htblspecialrulestasks\r\n                                                    WHERE ruleid=@ruleid\r\n                                                    union\r\n                                                    SELECT type, null, typeid, NULL, NULL, NULL, NULL, NULL, NULL, NULL FROM htblspecialrulesactions WHERE ruleid= @ruleid", DB.NewDBParameter("@ruleid", Request["id"]));
// Supplies the options of every event Type select. The same dictionary is walked once for the
// template row and once more for each action row.
Dictionary<int, EventType> eventTypes = EventTypeController.GetClonedCachedEventTypes();
// Keeps only agents whose Active flag is set and whose Client.ClientID is not -1, rebuilt into a
// dictionary with the same keys. Inactive agents are therefore never offered as available, though
// they can still appear in an action's selected list from the database.
Dictionary<int, Agent> agents = AgentController.GetClonedCachedAgents().Where(agent => agent.Value.Active && !(agent.Value.Client.ClientID == -1)).ToDictionary(agent => agent.Key, agent => agent.Value);
Dictionary<int, Team> teams = TeamController.GetClonedCachedTeams().OrderBy(team => team.Value.Name).ToDictionary(team => team.Key, team => team.Value);

            // The name input gets the class "required", and its value is the stored name,
            // HTML-encoded so quotes and angle brackets can't end the attribute early.
            @__w.Write("\r\n        <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">\r\n            <tr>\r\n                <td valign=\"top\"><label for=\"name\">Name:</label></td>\r\n                <td valign=\"top\"><input type=\"text\" id=\"name\" name=\"name\" class=\"required\" value=\"");
            @__w.Write(HttpUtility.HtmlEncode(rule["name"]));
            @__w.Write("\" style=\"width: 304px;\"/></td>\r\n            </tr>\r\n            <tr>\r\n                <td valign=\"top\"><label for=\"description\">Description:</label></td>\r\n                <td valign=\"top\"><textarea rows=\"2\" cols=\"50\" id=\"description\" name=\"description\" style=\"width: 304px;\">");
            // HtmlEncode(object) turns the value into a string first, so a NULL description, read
            // back as DBNull, renders as an empty textarea.
            @__w.Write(HttpUtility.HtmlEncode(rule["description"]));
            @__w.Write("</textarea></td>\r\n            </tr>\r\n            <tr>\r\n                <td></td>\r\n                <td>\r\n                    <table>\r\n                        <tr>\r\n                            <td><input type=\"checkbox\" id=\"stopdispatching\" name=\"stopdispatching\" ");
            // The unboxing cast needs stopdispatching to come back as a non-null boolean. A NULL
            // value here would throw an InvalidCastException in the middle of rendering.
            if ((bool)rule["stopdispatching"]) {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write("/></td>\r\n                            <td><label for=\"stopdispatching\">Stop processing more rules</label></td>\r\n                        </tr>\r\n                    </table>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n\r\n        <fieldset style=\"min-width: 450px;padding: 7px\">\r\n            <legend>Conditions</legend>\r\n            <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif; font-size:12px; margin-top: 5px; width: 100%;\" id=\"conditionstable\">\r\n                ");
            // Writes one row per stored condition. i starts at 0, but every name and id uses i +
            // 1, so the fields run conditiontype1, conditioncondition1, conditiontext1, and so on.
            // With zero conditions the table stays empty, and nrofconditions is written as 0.
            for (var i = 0; i < conditions.Rows.Count; i++) {
                @__w.Write("\r\n                    <tr ");
                // Only the first condition row gets the id conditiontr, so that id appears at most
                // once on the page.
                if (i == 0) {
                    @__w.Write("id=\"conditiontr\"");
                }
                @__w.Write(">\r\n                        <td class=\"conditiontd\" style=\"position: relative;\">\r\n                            <select class=\"conditiontype\" name=\"conditiontype");
                // The suffix is i + 1 as a string. For i = 2 the select is named and identified as
                // "conditiontype3", matching the third condition row counted by nrofconditions.
                @__w.Write(HttpUtility.HtmlEncode((i + 1).ToString()));
                @__w.Write("\" id=\"conditiontype");
                @__w.Write(HttpUtility.HtmlEncode((i + 1).ToString()));
                @__w.Write("\" style=\"width: 100px; float: left;\">\r\n                                <option value=\"1\" ");
                // The field type is compared as text through ToString, so any numeric column type
                // matches "1". The options offered are 1, 2, 5 and 6. A stored type outside these
                // marks no option as selected, and the browser then shows the first option,
                // Subject.
                if (conditions.Rows[i]["type"].ToString() == "1") {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(">Subject</option>\r\n                                <option value=\"2\" ");
                if (conditions.Rows[i]["type"].ToString() == "2") {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(">Description</option>\r\n                                \r\n                                \r\n                                <option value=\"5\" ");
                if (conditions.Rows[i]["type"].ToString() == "5") {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(">From E-mail</option>\r\n                                <option value=\"6\" ");
                if (conditions.Rows[i]["type"].ToString() == "6") {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(">To E-mail</option>\r\n                            </select>\r\n                            <select class=\"conditioncondition\" name=\"conditioncondition");
                @__w.Write(HttpUtility.HtmlEncode((i + 1).ToString()));
                @__w.Write("\" id=\"conditioncondition");
                @__w.Write(HttpUtility.HtmlEncode((i + 1).ToString()));
                @__w.Write("\" style=\"width: 90px; float: left; margin-left: 10px;\">\r\n                                <option value=\"1\" ");
                // The match operator uses the same text comparison over values 1 to 4. An unknown
                // value again leaves Equal, the first option, showing.
                if (conditions.Rows[i]["condition"].ToString() == "1") {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(">Equal</option>\r\n                                <option value=\"2\" ");
                if (conditions.Rows[i]["condition"].ToString() == "2") {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(">Not Equal</option>\r\n                                <option value=\"3\" ");
                if (conditions.Rows[i]["condition"].ToString() == "3") {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(">Like</option>\r\n                                <option value=\"4\" ");
                if (conditions.Rows[i]["condition"].ToString() == "4") {
                    @__w.Write("selected=\"selected\"");
                }
                // The text box carries the classes conditiontext and required, and the empty
                // errorTd span after it starts hidden with the message "Invalid Regex!".
                @__w.Write(">Not Like</option>\r\n                            </select>\r\n                            <input type=\"text\" class=\"conditiontext required\" name=\"conditiontext");
                @__w.Write(HttpUtility.HtmlEncode((i + 1).ToString()));
                @__w.Write("\" id=\"conditiontext");
                @__w.Write(HttpUtility.HtmlEncode((i + 1).ToString()));
                @__w.Write("\" style=\"margin-left: 10px;width:400px\" value=\"");
                // The stored text is encoded into the value attribute, so patterns that contain
                // quotes or angle brackets come back as they were saved.
                @__w.Write(HttpUtility.HtmlEncode(conditions.Rows[i]["text"]));
                @__w.Write("\"/>\r\n                            <a style=\"margin-left: 10px;");
                // The remove link is written for every row but hidden on the first one. With one
                // or more conditions shown, the first row therefore has no visible remove control.
                if (i == 0) {
                    @__w.Write("display: none;");
                }
                @__w.Write("\" href=\"#\" class=\"removeCondition btn\" title=\"remove condition\"><img src=\"");
                // Every image path is prefixed with LS.General.PathPrefix(), so the plus, minus
                // and switch images all resolve against the same base.
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/minus.png\" alt=\"remove condition\" width=\"10\" height=\"10\"/></a>\r\n                        </td>\r\n                        <td class=\"errorTd\">\r\n                            <span class=\"regexerror\" style=\"display: none; color: tomato\">Invalid Regex!</span>\r\n                        </td>\r\n                    </tr>\r\n                ");
            }
            // One add link with id addCondition serves the whole condition table. It sits outside
            // the table, so it is written even when there are no conditions.
            @__w.Write("\r\n            </table>\r\n            <div style=\"margin-top: 10px; margin-bottom: 5px;\">\r\n                <a style=\"margin-left: 4px; margin-top: -4px;\" href=\"#\" id=\"addCondition\" class=\"btn\" title=\"add condition\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            // Opens the actions section with a hidden template row, id actiontr, whose fields end
            // in "dummy". It lists the nine action types 1 to 9 with none selected, an empty value
            // select, and a task block with Duration 15 and Minimum delay 60 as defaults. The
            // template is not counted in nrofactions.
            @__w.Write("images/plus.png\" alt=\"add condition\" width=\"10\" height=\"10\"/></a>\r\n            </div>\r\n        </fieldset>\r\n\r\n        <fieldset style=\"min-width: 450px;padding: 5px\">\r\n            <legend>Actions</legend>\r\n            <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif; font-size:12px; margin-top: 5px; width: 100%;margin-right: 25px\" id=\"actionstable\">\r\n                <tr id=\"actiontr\" style=\"display: none\">\r\n                        <td class=\"actiontd\" style=\"position: relative;\">\r\n                            <table style=\"width: 100%\">\r\n                            <tr>\r\n                                    <td valign=\"top\" style=\"width: 125px;\">\r\n                                        <select class=\"actiontype\" name=\"actiontypedummy\" id=\"actiontypedummy\" style=\"float: left; width: 320px;\">\r\n                                            <option value=\"1\">Set Ticket Type</option>\r\n                                            <option value=\"2\">Set State</option>\r\n                                            <option value=\"3\">Set Priority</option>\r\n                                            <option value=\"4\">Assign to Team</option>\r\n                                            <option value=\"5\">Assign to Agent</option>\r\n                                            <option value=\"6\">Add Event</option>\r\n                                            <option value=\"7\">Set follow up</option>\r\n                                            <option value=\"8\">Set personal</option>\r\n                                            <option value=\"9\">Assign to Agent and subscribe previous Agent</option>\r\n                                        </select>\r\n                                    </td>\r\n                                    <td valign=\"top\">\r\n                                        <select class=\"actionaction\" name=\"actionactiondummy\" id=\"actionactiondummy\" style=\"float: left; width: 227px; margin-left: 10px;\" ></select>\r\n                                        <div class=\"taskconstruction\" style=\"margin-left: 10px; float: left; margin-top: -5px;\">\r\n                                            <table>\r\n                                                <tr>\r\n                                                    <td><label><strong>Title</strong></label></td>\r\n                                                    <td>\r\n                                                        <input type=\"text\" class=\"tasktitle required\" id=\"tasktitledummy\" name=\"tasktitledummy\" style=\"width: 250px;\" />\r\n                                                    </td>\r\n                                                </tr>\r\n                                                <tr>\r\n                                                    <td valign=\"top\"><label><strong>Description</strong></label></td>\r\n                                                    <td>\r\n                                                        <textarea cols=\"24\" rows=\"5\" class=\"taskdescription\" id=\"taskdescriptiondummy\" name=\"taskdescriptiondummy\" style=\"width: 250px\"></textarea>\r\n                                                    </td>\r\n                                                </tr>\r\n                                                <tr>\r\n                                                    <td><label><strong>Type</strong></label></td>\r\n                                                    <td>\r\n                                                        <select class=\"tasktypeselect\" id=\"tasktypeselectdummy\" name=\"tasktypeselectdummy\" style=\"width: 250px\">\r\n                                                            ");
            // The template's event type options are written with none marked selected, each
            // option's text color taken from its event type's Color.
            foreach (EventType type in eventTypes.Values) {
                @__w.Write("\r\n                                                                <option value=\"");
                @__w.Write(type.EventTypeID);
                @__w.Write("\" style=\"color: ");
                // Color is encoded because it lands inside a style attribute.
                @__w.Write(HttpUtility.HtmlEncode(type.Color));
                @__w.Write(";\" >");
                @__w.Write(HttpUtility.HtmlEncode(type.Name));
                @__w.Write("</option>    \r\n                                                            ");
            }
            // Continues the template's task block with the All day and Show to team checkboxes,
            // the Duration and Minimum delay inputs, and the start of the agent picker.
            @__w.Write("\r\n                                                        </select>\r\n                                                    </td>\r\n                                                </tr>\r\n                                                <tr>\r\n                                                    <td style=\"white-space: nowrap;\"><label for=\"alldaydummy\"><strong>All day</strong></label></td>\r\n                                                    <td style=\"white-space: nowrap;\">\r\n                                                        <input type=\"checkbox\" class=\"allday\" id=\"alldaydummy\" name=\"alldaydummy\"/>\r\n                                                    </td>\r\n                                                </tr>\r\n                                                \r\n                                                <tr>\r\n                                                    <td style=\"white-space: nowrap;\"><label for=\"showtoteamdummy\"><strong>Show to team</strong></label></td>\r\n                                                    <td style=\"white-space: nowrap;\">\r\n                                                        <input type=\"checkbox\" class=\"showtoteam\" id=\"showtoteamdummy\" name=\"showtoteamdummy\" />\r\n                                                    </td>\r\n                                                </tr>\r\n                                                \r\n                                                <tr>\r\n                                                    <td style=\"white-space: nowrap;\"><label><strong>Duration</strong></label></td>\r\n                                                    <td style=\"white-space: nowrap;\">\r\n                                                        <input type=\"text\" class=\"taskrequired number required\" id=\"taskrequireddummy\" name=\"taskrequireddummy\" style=\"width: 60px;\" value=\"15\"/>&nbsp;minutes\r\n                                                    </td>\r\n                                                </tr>\r\n                                                <tr>\r\n                                                    <td style=\"white-space: nowrap;\"><label><strong>Minimum delay</strong></label></td>\r\n                                                    <td style=\"white-space: nowrap;\">\r\n                                                        <input type=\"text\" class=\"taskdelay number required\" id=\"taskdelaydummy\" name=\"taskdelaydummy\" style=\"width: 60px;\" value=\"60\"/>&nbsp;minutes\r\n                                                    </td>\r\n                                                </tr>\r\n                                                <tr style=\"white-space: nowrap\">\r\n                                                    <td style=\"vertical-align: top\"><label style=\"margin-top: 30px; display: inline-block\"><strong>Agent</strong></label></td>\r\n                                                    <td>\r\n                                                        <div class=\"agents\" style=\"width: 675px;\">\r\n                                                          <div class=\"tableMultiselect-wrapper\">\r\n                                                            <div id=\"allAgents\" class=\"tableMultiselect-scroll\">\r\n                                                              <table class=\"selectable tableMultiselect\">\r\n                                                                <thead>\r\n                                                                  <tr>\r\n                                                                    <th>");
            @__w.Write(Tr.Do("Agent", Tr.TranslationEncoding.Html));
            @__w.Write("</th>\r\n                                                                    </tr>\r\n                                                                  </thead>\r\n                                                                <tbody>\r\n                                                                    ");
            foreach (var agent in agents.Values) {
                @__w.Write("\r\n                                                                                <tr data-id=\"");
                // data-id carries the numeric AgentID, and the visible text is the agent's
                // Client.Name.
                @__w.Write(agent.AgentID);
                @__w.Write("\">\r\n                                                                                    <td class=\"name\">");
                @__w.Write(HttpUtility.HtmlEncode(agent.Client.Name));
                @__w.Write("</td>\r\n                                                                                </tr>\r\n                                                                    ");
            }
            // The switch image sits between the available table and the selected table of the
            // agent picker.
            @__w.Write("\r\n                                                                  </tbody>\r\n                                                                </table>\r\n                                                              </div>\r\n                                                            </div>\r\n                                                          <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("img/switch.png\" class=\"swapImage\"/>\r\n                                                          <div class=\"tableMultiselect-wrapper\">\r\n                                                            <p class=\"selectTitle\" style=\"margin-top: 0\">\r\n                                                              ");
            @__w.Write(Tr.Do("Selected", Tr.TranslationEncoding.Html));
            @__w.Write("\r\n                                                             </p>\r\n                                                            <div class=\"tableMultiselect-scroll\">\r\n                                                              <table class=\"selecteds tableMultiselect\">\r\n                                                                <thead>\r\n                                                                  <tr>\r\n                                                                    <th>");
            @__w.Write(Tr.Do("Name", Tr.TranslationEncoding.Html));
            @__w.Write("</th>\r\n                                                                    <th>");
            @__w.Write(Tr.Do("Allow Edit", Tr.TranslationEncoding.Html));
            // Ends the template's agent picker with an empty hidden agentsdummy input, then starts
            // the team picker.
            @__w.Write("</th>\r\n                                                                    </tr>\r\n                                                                  </thead>\r\n                                                                <tbody>\r\n                                                                  </tbody>\r\n                                                                </table>\r\n                                                             </div>\r\n                                                            </div>\r\n                                                          <input type=\"hidden\" class=\"agentsHdn\" name=\"agentsdummy\"/>\r\n                                                      </div>\r\n                                                    \r\n\r\n                                                    <div class=\"teams\" style=\"margin-top: 10px;\">\r\n                                                          <div class=\"tableMultiselect-wrapper teams\" style=\"vertical-align: top\">\r\n                                                            <div class=\"tableMultiselect-scroll\">\r\n                                                              <table class=\"selectable tableMultiselect\">\r\n                                                                <thead>\r\n                                                                  <tr>\r\n                                                                    <th>");
            @__w.Write(Tr.Do("Team", Tr.TranslationEncoding.Html));
            @__w.Write("</th>\r\n                                                                    </tr>\r\n                                                                  </thead>\r\n                                                                <tbody>\r\n                                                                ");
            // The template's available teams are every team, in the order walked from the
            // name-sorted dictionary.
            foreach (var team in teams.Values) {
                @__w.Write("\r\n                                                                        <tr data-id=\"");
                @__w.Write(team.TeamID);
                @__w.Write("\">\r\n                                                                        <td style=\"color: ");
                // Each team cell is colored with the team's Color value, encoded because it sits
                // inside a style attribute.
                @__w.Write(HttpUtility.HtmlEncode(team.Color));
                @__w.Write("\" class=\"name\">");
                // The cell shows the text that GetNameTranslation(null) returns for the team.
                @__w.Write(HttpUtility.HtmlEncode(team.GetNameTranslation(null)));
                @__w.Write("</td>\r\n                                                                        </tr>\r\n                                                                        ");
            }
            @__w.Write("\r\n                                                                  </tbody>\r\n                                                                </table>\r\n                                                              </div>\r\n                                                            </div>\r\n                                                          <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            // The template's selected-team table is written empty, followed by an empty hidden
            // teamsdummy input.
            @__w.Write("img/switch.png\" class=\"swapImage\"/>\r\n                                                          <div class=\"tableMultiselect-wrapper\">\r\n                                                            <div class=\"tableMultiselect-scroll\">\r\n                                                              <table class=\"selecteds tableMultiselect\">\r\n                                                                <thead>\r\n                                                                  <tr>\r\n                                                                    <th>");
            @__w.Write(Tr.Do("Team", Tr.TranslationEncoding.Html));
            @__w.Write("</th>\r\n                                                                    <th>");
            @__w.Write(Tr.Do("Allow Edit", Tr.TranslationEncoding.Html));
            // The template's follow-up block has neither radio checked, and its days input has no
            // value.
            @__w.Write("</th>\r\n                                                                    </tr>\r\n                                                                  </thead>\r\n                                                                    <tbody>\r\n                                                                  </tbody>\r\n                                                                </table>\r\n                                                             </div>\r\n                                                            </div>\r\n                                                          <input type=\"hidden\" class=\"teamsHdn\" name=\"teamsdummy\"/>\r\n                                                      </div>\r\n                                                    </td>\r\n                                                </tr>\r\n                                            </table>\r\n                                        </div>\r\n                                        <div class=\"followupconstruction\" style=\"margin-left: 10px;margin-top: 1px;\">\r\n                                            <table>\r\n                                                <tr>\r\n                                                    <td><input class=\"followuptypex\" style=\"margin: 0px;\" type=\"radio\" name=\"followuptypedummy\" id=\"followuptypexdummy\" value=\"0\"/></td>\r\n                                                    <td><label class=\"followuptypexlabel\" for=\"followuptypexdummy\">Simply flagged</label></td>\r\n                                                    <td>&nbsp;</td>\r\n                                                </tr>\r\n                                                <tr>\r\n                                                    <td><input class=\"followuptypey\" style=\"margin: 0px;\" type=\"radio\" name=\"followuptypedummy\" id=\"followuptypeydummy\"  value=\"1\"/></td>\r\n                                                    <td><label class=\"followuptypeylabel\" for=\"followuptypeydummy\">Delayed</label></td>\r\n                                                    <td>\r\n                                                        <input class=\"number followupdays\" id=\"followupdaysdummy\" name=\"followupdaysdummy\" style=\"width: 50px;\"/>\r\n                                                        <span>days</span>\r\n                                                    </td>\r\n                                                </tr>\r\n                                            </table>\r\n                                        </div>\r\n                                    </td>\r\n                                    <td valign=\"top\">\r\n                                        <a href=\"#\" style=\"float: right;\" class=\"removeAction btn\" title=\"remove action\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            // Closes the template row. The remove link's image alt text reads "remove condition"
            // even though it sits in the action table.
            @__w.Write("images/minus.png\" alt=\"remove condition\" width=\"10\" height=\"10\"/></a>\r\n                                    </td>\r\n                                </tr>\r\n                            </table>\r\n                    </td>\r\n                </tr>\r\n                ");
            for (var i = 0; i < actions.Rows.Count; i++) {
                @__w.Write("\r\n                <tr>\r\n                        <td class=\"actiontd\" style=\"position: relative;\">\r\n                            <table style=\"width: 100%\">\r\n                                <tr>\r\n                                    <td valign=\"top\" style=\"width: 125px;\">\r\n                                        <select class=\"actiontype\" name=\"actiontype");
                // The HtmlEncode(object) overload turns the int i + 1 into text. Action 1 gets
                // actiontype1, actionaction1, tasktitle1, and so on.
                @__w.Write(HttpUtility.HtmlEncode(i + 1));
                @__w.Write("\" id=\"actiontype");
                @__w.Write(HttpUtility.HtmlEncode(i + 1));
                @__w.Write("\" style=\"float: left; width: 320px;\">\r\n                                            <option value=\"1\" ");
                // The (int) unboxing needs type to arrive as a non-null Int32. The constant 6 in
                // the union and the stored type must both give that type, or this cast throws
                // InvalidCastException.
                if ((int)actions.Rows[i]["type"] == 1) {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(">Set Ticket Type</option>\r\n                                            <option value=\"2\" ");
                if ((int)actions.Rows[i]["type"] == 2) {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(">Set State</option>\r\n                                            <option value=\"3\" ");
                if ((int)actions.Rows[i]["type"] == 3) {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(">Set Priority</option>\r\n                                            <option value=\"4\" ");
                if ((int)actions.Rows[i]["type"] == 4) {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(">Assign to Team</option>\r\n                                            <option value=\"5\" ");
                if ((int)actions.Rows[i]["type"] == 5) {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(">Assign to Agent</option>\r\n                                            <option value=\"6\" ");
                if ((int)actions.Rows[i]["type"] == 6) {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(">Add Event</option>\r\n                                            <option value=\"7\" ");
                if ((int)actions.Rows[i]["type"] == 7) {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(">Set follow up</option>\r\n                                            <option value=\"8\" ");
                if ((int)actions.Rows[i]["type"] == 8) {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(">Set personal</option>\r\n                                            <option value=\"9\" ");
                if ((int)actions.Rows[i]["type"] == 9) {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(">Assign to Agent and subscribe previous Agent</option>\r\n                                        </select>\r\n                                    </td>\r\n                                    <td valign=\"top\">\r\n                                        <select class=\"actionaction\" name=\"actionaction");
                @__w.Write(HttpUtility.HtmlEncode(i + 1));
                @__w.Write("\" id=\"actionaction");
                @__w.Write(HttpUtility.HtmlEncode(i + 1));
                // The value select is hidden for types 6, 7 and 8. Type 6 shows the task block
                // instead, 7 shows the follow-up block, and 8 shows neither, so a Set personal row
                // shows only its type select.
                @__w.Write("\" style=\"float: left; width: 227px; margin-left: 10px; ");
                if ((int)actions.Rows[i]["type"] == 7 || (int)actions.Rows[i]["type"] == 8 || (int)actions.Rows[i]["type"] == 6) {
                    @__w.Write("display: none;");
                }
                @__w.Write("\" data-selected=\"");
                // The value select is written with no options. The stored typeid is kept in
                // data-selected instead. Task rows have a NULL typeid, which encodes to an empty
                // string.
                @__w.Write(HttpUtility.HtmlEncode(actions.Rows[i]["typeid"]));
                @__w.Write("\"></select>\r\n                                        <div class=\"taskconstruction\" style=\"margin-left: 10px; float: left; margin-top: -5px; ");
                // The task block is always written, so each row has a full set of suffixed task
                // fields, but it is hidden unless the row is an Add Event row.
                if ((int)actions.Rows[i]["type"] != 6) {
                    @__w.Write("display: none;");
                }
                @__w.Write("\">\r\n                                            <table>\r\n                                                <tr>\r\n                                                    <td><label><strong>Title</strong></label></td>\r\n                                                    <td>\r\n                                                        <input type=\"text\" class=\"tasktitle required\" id=\"tasktitle");
                @__w.Write(HttpUtility.HtmlEncode(i + 1));
                @__w.Write("\" name=\"tasktitle");
                @__w.Write(HttpUtility.HtmlEncode(i + 1));
                @__w.Write("\" style=\"width: 250px;\" value=\"");
                // Non-task rows get an empty title. Their title column is NULL from the union
                // anyway, and the ternary keeps the value out of the field.
                @__w.Write(HttpUtility.HtmlEncode((int)actions.Rows[i]["type"] == 6 ? actions.Rows[i]["title"] : ""));
                @__w.Write("\" />\r\n                                                    </td>\r\n                                                </tr>\r\n                                                <tr>\r\n                                                    <td valign=\"top\"><label><strong>Description</strong></label></td>\r\n                                                    <td>\r\n                                                        <textarea cols=\"24\" rows=\"5\" class=\"taskdescription\" id=\"taskdescription");
                @__w.Write(HttpUtility.HtmlEncode(i + 1));
                @__w.Write("\" name=\"taskdescription");
                @__w.Write(HttpUtility.HtmlEncode(i + 1));
                @__w.Write("\" style=\"width: 250px\">");
                // The description follows the same rule as the title: filled for type 6, empty for
                // every other row.
                @__w.Write(HttpUtility.HtmlEncode((int)actions.Rows[i]["type"] == 6 ? actions.Rows[i]["description"] : ""));
                @__w.Write("</textarea>\r\n                                                    </td>\r\n                                                </tr>\r\n                                                <tr>\r\n                                                    <td><label><strong>Type</strong></label></td>\r\n                                                    <td>\r\n                                                        <select class=\"tasktypeselect\" id=\"tasktypeselect");
                @__w.Write(HttpUtility.HtmlEncode(i + 1));
                @__w.Write("\" name=\"tasktypeselect");
                @__w.Write(HttpUtility.HtmlEncode(i + 1));
                @__w.Write("\" style=\"width: 250px\">\r\n                                                            ");
                foreach (EventType type in eventTypes.Values) {
                    @__w.Write("\r\n                                                                <option value=\"");
                    @__w.Write(type.EventTypeID);
                    @__w.Write("\" style=\"color: ");
                    @__w.Write(HttpUtility.HtmlEncode(type.Color));
                    @__w.Write(";\" ");
                    // The type == 6 test comes first, so the (int) cast of eventtypeid only runs
                    // on task rows. On every other row eventtypeid is DBNull, and casting it would
                    // throw. A task row with a NULL stored type id would still throw here.
                    if ((int)actions.Rows[i]["type"] == 6 && type.EventTypeID == (int)actions.Rows[i]["eventtypeid"]) {
                        @__w.Write("selected=\"selected\"");
                    }
                    @__w.Write(">");
                    @__w.Write(HttpUtility.HtmlEncode(type.Name));
                    @__w.Write("</option>    \r\n                                                            ");
                }
                @__w.Write("\r\n                                                        </select>\r\n                                                    </td>\r\n                                                </tr>\r\n                                                <tr>\r\n                                                    <td style=\"white-space: nowrap;\"><label for=\"allday");
                @__w.Write(HttpUtility.HtmlEncode(i + 1));
                @__w.Write("\"><strong>All day</strong></label></td>\r\n                                                    <td style=\"white-space: nowrap;\">\r\n                                                        <input type=\"checkbox\" class=\"allday\" id=\"allday");
                @__w.Write(HttpUtility.HtmlEncode(i + 1));
                @__w.Write("\" name=\"allday");
                @__w.Write(HttpUtility.HtmlEncode(i + 1));
                @__w.Write("\" ");
                // The same short-circuit keeps the (bool) cast of allday off non-task rows, where
                // the union gives NULL.
                if ((int)actions.Rows[i]["type"] == 6 && (bool)actions.Rows[i]["allday"]) {
                    @__w.Write("checked=\"checked\"");
                }
                @__w.Write("/>\r\n                                                    </td>\r\n                                                </tr>\r\n                                                \r\n                                                <tr>\r\n                                                    <td style=\"white-space: nowrap;\"><label for=\"showtoteam");
                @__w.Write(HttpUtility.HtmlEncode(i + 1));
                @__w.Write("\"><strong>Show to team</strong></label></td>\r\n                                                    <td style=\"white-space: nowrap;\">\r\n                                                        <input type=\"checkbox\" class=\"showtoteam\" id=\"showtoteam");
                @__w.Write(HttpUtility.HtmlEncode(i + 1));
                @__w.Write("\" name=\"showtoteam");
                @__w.Write(HttpUtility.HtmlEncode(i + 1));
                @__w.Write("\" ");
                // Show to team uses the same guard. Only task rows read showtoteam, which must
                // then be non-null.
                if ((int)actions.Rows[i]["type"] == 6 && (bool)actions.Rows[i]["showtoteam"]) {
                    @__w.Write("checked=\"checked\"");
                }
                @__w.Write("/>\r\n                                                    </td>\r\n                                                </tr>\r\n                                                \r\n                                                <tr>\r\n                                                    <td style=\"white-space: nowrap;\"><label><strong>Duration</strong></label></td>\r\n                                                    <td style=\"white-space: nowrap;\">\r\n                                                        <input type=\"text\" class=\"taskrequired number required\" id=\"taskrequired");
                @__w.Write(HttpUtility.HtmlEncode(i + 1));
                @__w.Write("\" name=\"taskrequired");
                @__w.Write(HttpUtility.HtmlEncode(i + 1));
                @__w.Write("\" style=\"width: 60px;\" value=\"");
                // NULL minutesrequired, as on every non-task row, falls back to 15, the template
                // default. A Set State row therefore shows 15 in its hidden Duration field.
                @__w.Write(HttpUtility.HtmlEncode(actions.Rows[i]["minutesrequired"] != DBNull.Value ? actions.Rows[i]["minutesrequired"] : 15));
                @__w.Write("\"/>&nbsp;minutes\r\n                                                    </td>\r\n                                                </tr>\r\n                                                <tr>\r\n                                                    <td style=\"white-space: nowrap;\"><label><strong>Minimum delay</strong></label></td>\r\n                                                    <td style=\"white-space: nowrap;\">\r\n                                                        <input type=\"text\" class=\"taskdelay number required\" id=\"taskdelay");
                @__w.Write(HttpUtility.HtmlEncode(i + 1));
                @__w.Write("\" name=\"taskdelay");
                @__w.Write(HttpUtility.HtmlEncode(i + 1));
                @__w.Write("\" style=\"width: 60px;\" value=\"");
                // NULL minutesdelay falls back to 60, matching the template's Minimum delay.
                @__w.Write(HttpUtility.HtmlEncode(actions.Rows[i]["minutesdelay"] != DBNull.Value ? actions.Rows[i]["minutesdelay"] : 60));
                @__w.Write("\"/>&nbsp;minutes\r\n                                                    </td>\r\n                                                </tr>\r\n                                                <tr style=\"white-space: nowrap\">\r\n                                                    <td style=\"vertical-align: top\"><label style=\"margin-top: 30px; display: inline-block\"><strong>Agent</strong></label></td>\r\n                                                    <td>\r\n                                                        <div class=\"agents\" style=\"width: 675px;\">\r\n                                                          <div class=\"tableMultiselect-wrapper\">\r\n                                                            <div id=\"allAgents\" class=\"tableMultiselect-scroll\">\r\n                                                              <table class=\"selectable tableMultiselect\">\r\n                                                                <thead>\r\n                                                                  <tr>\r\n                                                                    <th>");
                @__w.Write(Tr.Do("Agent", Tr.TranslationEncoding.Html));
                @__w.Write("</th>\r\n                                                                    </tr>\r\n                                                                  </thead>\r\n                                                                <tbody>\r\n                                                                    ");
                // Loads this task's chosen agents joined to their agent and user records, which
                // supply the active flag and display name, sorted by user name. The taskid comes
                // from the union's first branch. On rows from the actions table it is NULL.
                DataTable selectedAgents = DB.ExecuteDataset(@"SELECT htblspecialrulestaskagents.agentid, htblspecialrulestaskagents.editAllowed, htblagents.active, htblusers.name 
                                                                                                                FROM htblspecialrulestaskagents 
                                                                                                                JOIN htblagents ON htblagents.agentid = htblspecialrulestaskagents.agentid
                                                                                                                JOIN htblusers ON htblusers.userid = htblagents.userid 
                                                                                                                WHERE ruletaskid = @ruletaskid
                                                                                                                ORDER BY htblusers.name", DB.NewDBParameter("@ruletaskid", actions.Rows[i]["taskid"]));
                // Available agents are the filtered agents that are not already among this task's
                // selected ones. All(...) returns true when no selected row has the same agentid.
                // For example, with agents 1, 2 and 3 and agent 2 selected, rows 1 and 3 are
                // written. Each check scans the selected rows once per agent.
                foreach (var agent in agents.Values) {
                    if (selectedAgents.AsEnumerable().All(selectedAgent => !((int)selectedAgent["agentid"] == agent.AgentID))) {
                        @__w.Write("\r\n                                                                                <tr data-id=\"");
                        @__w.Write(agent.AgentID);
                        @__w.Write("\">\r\n                                                                                    <td class=\"name\">");
                        @__w.Write(HttpUtility.HtmlEncode(agent.Client.Name));
                        @__w.Write("</td>\r\n                                                                                </tr>\r\n                                                                        ");
                    }
                }
                @__w.Write("\r\n                                                                  </tbody>\r\n                                                                </table>\r\n                                                              </div>\r\n                                                            </div>\r\n                                                          <img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("img/switch.png\" class=\"swapImage\"/>\r\n                                                          <div class=\"tableMultiselect-wrapper\">\r\n                                                            <p class=\"selectTitle\" style=\"margin-top: 0\">\r\n                                                              ");
                @__w.Write(Tr.Do("Selected", Tr.TranslationEncoding.Html));
                @__w.Write("\r\n                                                             </p>\r\n                                                            <div class=\"tableMultiselect-scroll\">\r\n                                                              <table class=\"selecteds tableMultiselect\">\r\n                                                                <thead>\r\n                                                                  <tr>\r\n                                                                    <th>");
                @__w.Write(Tr.Do("Name", Tr.TranslationEncoding.Html));
                @__w.Write("</th>\r\n                                                                    <th>");
                @__w.Write(Tr.Do("Allow Edit", Tr.TranslationEncoding.Html));
                @__w.Write("</th>\r\n                                                                    </tr>\r\n                                                                  </thead>\r\n                                                                <tbody>\r\n                                                                ");
                // Selected agents are written in the query's name order, including inactive ones,
                // since this list comes from the database and not from the filtered dictionary.
                foreach (DataRow selectedAgent in selectedAgents.Rows) {
                    @__w.Write("\r\n                                                                        <tr data-id=\"");
                    // data-id holds the raw agentid, the same key the available list uses, so a
                    // row can be matched on either side.
                    @__w.Write(selectedAgent["agentid"]);
                    @__w.Write("\" class=\"");
                    // An inactive selected agent gets the class value " nonActive". An active one
                    // gets an empty class attribute.
                    if (!(bool)selectedAgent["active"]) {
                        @__w.Write(" nonActive");
                    }
                    @__w.Write("\">\r\n                                                                        <td class=\"name\">");
                    @__w.Write(HttpUtility.HtmlEncode(selectedAgent["name"]));
                    @__w.Write("</td>\r\n                                                                        <td><input type='checkbox' class='allowEdit' ");
                    if ((bool)selectedAgent["editAllowed"]) { Response.Write("checked"); }
                    @__w.Write("/></td>\r\n                                                                        </tr>\r\n                                                                    ");
                }
                // The hidden agents input with this row's suffix is written with no value.
                @__w.Write("\r\n                                                                  </tbody>\r\n                                                                </table>\r\n                                                             </div>\r\n                                                            </div>\r\n                                                          <input type=\"hidden\" class=\"agentsHdn\" name=\"agents");
                @__w.Write(HttpUtility.HtmlEncode(i + 1));
                @__w.Write("\"/>\r\n                                                      </div>\r\n                                                    \r\n\r\n                                                    <div class=\"teams\" style=\"margin-top: 10px;\">\r\n                                                          <div class=\"tableMultiselect-wrapper teams\" style=\"vertical-align: top\">\r\n                                                            <div class=\"tableMultiselect-scroll\">\r\n                                                              <table class=\"selectable tableMultiselect\">\r\n                                                                <thead>\r\n                                                                  <tr>\r\n                                                                    <th>");
                @__w.Write(Tr.Do("Team", Tr.TranslationEncoding.Html));
                @__w.Write("</th>\r\n                                                                    </tr>\r\n                                                                  </thead>\r\n                                                                <tbody>\r\n                                                                ");
                // Loads this task's chosen teams with their color and name, sorted by team name,
                // using the same taskid as the agent query.
                DataTable selectedTeams = DB.ExecuteDataset(@"SELECT htblspecialrulestaskteams.TeamID, htblspecialrulestaskteams.editAllowed, htblteams.color, htblteams.teamname 
                                                                                                                    FROM htblspecialrulestaskteams 
                                                                                                                    JOIN htblteams on htblteams.teamid = htblspecialrulestaskteams.teamid
                                                                                                                    WHERE htblspecialrulestaskteams.ruletaskid = @ruletaskid
                                                                                                                    ORDER BY htblteams.teamname", DB.NewDBParameter("@ruletaskid", actions.Rows[i]["taskid"]));
                // Available teams are those not already selected, in the dictionary's name order.
                // DataRow looks up "teamid" by name, and DataTable falls back to a
                // case-insensitive match, so it reads the TeamID column from the query.
                foreach (var team in teams.Values) {
                    if (selectedTeams.AsEnumerable().All(selectedTeam => !((int)selectedTeam["teamid"] == team.TeamID))) {
                        @__w.Write("\r\n                                                                        <tr data-id=\"");
                        @__w.Write(team.TeamID);
                        @__w.Write("\">\r\n                                                                        <td style=\"color: ");
                        @__w.Write(HttpUtility.HtmlEncode(team.Color));
                        @__w.Write("\" class=\"name\">");
                        @__w.Write(HttpUtility.HtmlEncode(team.GetNameTranslation(null)));
                        @__w.Write("</td>\r\n                                                                        </tr>\r\n                                                                        ");
                    }
                }
                @__w.Write("\r\n                                                                  </tbody>\r\n                                                                </table>\r\n                                                              </div>\r\n                                                            </div>\r\n                                                          <img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("img/switch.png\" class=\"swapImage\"/>\r\n                                                          <div class=\"tableMultiselect-wrapper\">\r\n                                                            <div class=\"tableMultiselect-scroll\">\r\n                                                              <table class=\"selecteds tableMultiselect\">\r\n                                                                <thead>\r\n                                                                  <tr>\r\n                                                                    <th>");
                @__w.Write(Tr.Do("Team", Tr.TranslationEncoding.Html));
                @__w.Write("</th>\r\n                                                                    <th>");
                @__w.Write(Tr.Do("Allow Edit", Tr.TranslationEncoding.Html));
                @__w.Write("</th>\r\n                                                                    </tr>\r\n                                                                  </thead>\r\n                                                                    <tbody>\r\n                                                                    ");
                // Selected teams come straight from the query, colored with the stored htblteams
                // color and labelled with teamname instead of GetNameTranslation.
                foreach (DataRow selectedTeam in selectedTeams.Rows) {
                    @__w.Write("\r\n                                                                        <tr data-id=\"");
                    @__w.Write(selectedTeam["teamid"]);
                    @__w.Write("\" >\r\n                                                                        <td style=\"color: ");
                    @__w.Write(HttpUtility.HtmlEncode(selectedTeam["color"]));
                    @__w.Write("\" class=\"name\">");
                    @__w.Write(HttpUtility.HtmlEncode(selectedTeam["teamname"]));
                    @__w.Write("</td>\r\n                                                                        <td><input type='checkbox' class='allowEdit' ");
                    if ((bool)selectedTeam["editAllowed"]) { Response.Write("checked"); }
                    @__w.Write(" /></td>\r\n                                                                        </tr>\r\n                                                                    ");
                }
                // The hidden teams input with this row's suffix is written with no value, like the
                // agents input above.
                @__w.Write("\r\n                                                                  </tbody>\r\n                                                                </table>\r\n                                                             </div>\r\n                                                            </div>\r\n                                                          <input type=\"hidden\" class=\"teamsHdn\" name=\"teams");
                @__w.Write(HttpUtility.HtmlEncode(i + 1));
                // The follow-up block is always written but hidden unless the row is type 7, Set
                // follow up.
                @__w.Write("\"/>\r\n                                                      </div>\r\n                                                    </td>\r\n                                                </tr>\r\n                                            </table>\r\n                                        </div>\r\n                                        <div class=\"followupconstruction\" style=\"margin-left: 10px;margin-top: 1px; ");
                if ((int)actions.Rows[i]["type"] != 7) {
                    @__w.Write("display: none;");
                }
                @__w.Write("\">\r\n                                            <table>\r\n                                                <tr>\r\n                                                    <td><input class=\"followuptypex\" style=\"margin: 0px;\" type=\"radio\" name=\"followuptype");
                @__w.Write(HttpUtility.HtmlEncode(i + 1));
                @__w.Write("\" id=\"followuptypex");
                @__w.Write(HttpUtility.HtmlEncode((i + 1).ToString()));
                @__w.Write("\" ");
                // Simply flagged is checked on every row that is not type 7, and on type 7 rows
                // whose typeid is -99999. The type != 7 test short-circuits, so typeid is only
                // unboxed on type 7 rows, where it must be non-null.
                if ((int)actions.Rows[i]["type"] != 7 || ((int)actions.Rows[i]["typeid"] == -99999 && (int)actions.Rows[i]["type"] == 7)) {
                    @__w.Write("checked=\"checked\"");
                }
                @__w.Write(" value=\"0\"/></td>\r\n                                                    <td><label class=\"followuptypexlabel\" for=\"followuptypex");
                @__w.Write(HttpUtility.HtmlEncode(i + 1));
                @__w.Write("\">Simply flagged</label></td>\r\n                                                    <td>&nbsp;</td>\r\n                                                </tr>\r\n                                                <tr>\r\n                                                    <td><input class=\"followuptypey\" style=\"margin: 0px;\" type=\"radio\" name=\"followuptype");
                @__w.Write(HttpUtility.HtmlEncode(i + 1));
                @__w.Write("\" id=\"followuptypey");
                @__w.Write(HttpUtility.HtmlEncode((i + 1).ToString()));
                @__w.Write("\" ");
                if ((int)actions.Rows[i]["type"] == 7 && (int)actions.Rows[i]["typeid"] != -99999) {
                    @__w.Write("checked=\"checked\"");
                }
                @__w.Write(" value=\"1\"/></td>\r\n                                                    <td><label class=\"followuptypeylabel\" for=\"followuptypey");
                @__w.Write(HttpUtility.HtmlEncode(i + 1));
                @__w.Write("\">Delayed</label></td>\r\n                                                    <td>\r\n                                                        <input ");
                // The days input is disabled under the same condition that checks Simply flagged,
                // so it is editable only when Delayed is chosen.
                if ((int)actions.Rows[i]["type"] != 7 || ((int)actions.Rows[i]["type"] == 7 && (int)actions.Rows[i]["typeid"] == -99999)) {
                    @__w.Write("disabled=\"disabled\"");
                }
                @__w.Write(" class=\"number followupdays\" id=\"followupdays");
                @__w.Write(HttpUtility.HtmlEncode((i + 1).ToString()));
                @__w.Write("\" name=\"followupdays");
                @__w.Write(HttpUtility.HtmlEncode(i + 1));
                @__w.Write("\" style=\"width: 50px;\" value=\"");
                // The days value is 15 for non-follow-up rows, empty when typeid is -99999, and
                // otherwise the typeid itself. For example, type 7 with typeid 3 shows 3 days,
                // with Delayed checked and the input enabled, while a Set Priority row shows 15,
                // disabled.
                @__w.Write((int)actions.Rows[i]["type"] != 7 ? 15 : (int)actions.Rows[i]["typeid"] == -99999 ? "" : actions.Rows[i]["typeid"]);
                @__w.Write("\"/>\r\n                                                        <span>days</span>\r\n                                                    </td>\r\n                                                </tr>\r\n                                            </table>\r\n                                        </div>\r\n                                    </td>\r\n                                    <td valign=\"top\">\r\n                                        <a href=\"#\" style=\"float: right;\" class=\"removeAction btn\" title=\"remove action\"><img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/minus.png\" alt=\"remove condition\" width=\"10\" height=\"10\"/></a>\r\n                                    </td>\r\n                                </tr>\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n                ");
            }
            // After the loop comes a single addAction link below the action table, written whether
            // or not any actions exist.
            @__w.Write("\r\n\r\n            </table>\r\n            <div style=\"margin-top: 10px; margin-bottom: 5px;\">\r\n                <a style=\"margin-left: 4px; margin-top: -4px;\" href=\"#\" id=\"addAction\" class=\"btn\" title=\"add action\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            // nrofconditions equals the number of condition rows written, so suffixes 1 to
            // nrofconditions each match a condition field set.
            @__w.Write("images/plus.png\" alt=\"add action\" width=\"10\" height=\"10\"/></a>\r\n            </div>\r\n        </fieldset>\r\n\r\n        <input id=\"nrofconditions\" name=\"nrofconditions\" value=\"");
            @__w.Write(HttpUtility.HtmlEncode(conditions.Rows.Count));
            @__w.Write("\" style=\"display: none;\"/>\r\n        <input id=\"nrofactions\" name=\"nrofactions\" value=\"");
            // nrofactions counts only stored action rows. The hidden template row, whose fields
            // end in "dummy", is left out, so suffixes 1 to nrofactions match the numbered action
            // rows.
            @__w.Write(HttpUtility.HtmlEncode(actions.Rows.Count));
            @__w.Write("\" style=\"display: none;\"/>\r\n    ");
        }
    }
}
