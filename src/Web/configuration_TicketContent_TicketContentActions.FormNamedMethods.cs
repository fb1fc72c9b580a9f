/*
 * Answers ticket-configuration requests by reading the "action" request value in Page_Load and
 * running one private handler, which reads more request values, calls the helpdesk controllers and
 * writes a bare response fragment straight to Response. The fragments are HTML option lists, table
 * markup, new ids, "id;…" strings or short status text. The handlers cover ticket types, ticket
 * states, priorities, teams, sources, templates and template categories, and the per-type field
 * settings. Handlers return nothing; each writes its own output, and a missing or unrecognised
 * action writes nothing at all. View state and event validation are switched off, so every call
 * works only from the values sent with that request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LS;
using LS.Controllers.Helpdesk;
using LS.Models.Helpdesk;

public partial class configuration_TicketContent_TicketContentActions : System.Web.UI.Page
{

    #region Load

    /// <summary>
    /// Runs before page processing: UTF-8 response encoding, and with view state and event
    /// validation disabled no hidden state fields are written into the fragments or checked on
    /// post.
    /// </summary>
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        ResponseEncoding = "utf-8";
        EnableViewState = false;
        EnableEventValidation = false;
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // The HttpRequest indexer searches query string, form, cookies and server variables in
        // turn, so the action may arrive by GET or POST; a null action matches no case and the
        // response stays empty.
        switch (Request["action"])
        {
            case("changetypes"):
                // An empty argument is passed because a non-empty one makes changetypes return
                // before writing any options.
                changetypes("");                        
                break;
            case ("changetemplatetexts"):                
                changetemplatetexts("");
                break;
            case ("addtickettype"):
                addtickettype();
                break;
            case ("typefields"):
                typefields();
                break;
            case ("activitystatustypes"):
                activitystatustypes();
                break;
            case ("templatecategory"):
                templatecategory();
                break;
            case ("settemplatecategory"):
                settemplatecategory();
                break;
            case ("addtemplatecategoryfrm"):
                addtemplatecategoryfrm();
                break;
            case ("save_typefields"):
                save_typefields();
                break;                              
            case ("deltickettypefrm"):
                deltickettypefrm();
                break;
            case ("addtemplatefrm"):
                addtemplatefrm();
                break;
            case ("addsourcefrm"):
                addsourcefrm();
                break;
            case ("addvaluefrm"):
                addvaluefrm();
                break;
            case ("deltickettypefrm2"):
                deltickettypefrm2();
                break;
            case ("delsourcefrm"):
                delsourcefrm();
                break;
            case ("delticketstatefrm"):
                delticketstatefrm();
                break;
            case ("delpriorityfrm"):
                delpriorityfrm();
                break;
            case ("delteamfrm"):
                delteamfrm();
                break;
        }
    }

    #endregion

    /// <summary>
    /// Writes an option for every ticket state, selecting a default chosen in three steps: the
    /// ticket-type/activity-status default if above 0, else the activity status type's
    /// DefaultTicketStateID if above 0, else the fixed id 17. Example: type 3 with actid 2, where
    /// the pair default is 0 and the activity default is 5, selects state 5.
    /// </summary>
    private void changetypes(string html)
    {
        int ticketTypeId = Convert.ToInt32(Request["type"]);
        int activityStatusTypeId = Convert.ToInt32(Request["actid"]);
        int ticketTypeDefaultStateId;
        int ticketTypeDefaultState = TicketTypeController.GetTicketTypeActivityStatusTypeDefaultFromId(ticketTypeId, activityStatusTypeId);
        if (ticketTypeDefaultState > 0)
            ticketTypeDefaultStateId = ticketTypeDefaultState;
        else
        {
            int ticketTypeDefaultStateFromActivityId = (int)ActivityStatusTypeController.GetActivityStatusTypeFromId(activityStatusTypeId).DefaultTicketStateID;
            if (ticketTypeDefaultStateFromActivityId > 0)
                ticketTypeDefaultStateId = ticketTypeDefaultStateFromActivityId;
            else
                ticketTypeDefaultStateId = 17;
        }
        Dictionary<int, State> ticketStates = StateController.GetTicketStates();
        // The lookups above run even when html is non-empty; only the writing of options is
        // skipped in that case.
        if (html.Trim().Length > 0) return;
        foreach (State state in ticketStates.Values)
        {
            // If no state carries the chosen id, no option is marked selected and the browser
            // shows the first one.
            if (state.TicketStateID == ticketTypeDefaultStateId)
            {
                Response.Write("<option value=\"" + state.TicketStateID + "\" selected=\"selected\">" + Server.HtmlEncode(state.Name) + "</option>");
            }
            else
            {
                Response.Write("<option value=\"" + state.TicketStateID + "\">" + Server.HtmlEncode(state.Name) + "</option>");
            }
        }
    }

    /// <summary>
    /// Writes a placeholder option whose value equals its text, then one option per cached template
    /// whose TemplateTypeID equals the id request value. Convert.ToInt32 of a missing id gives 0,
    /// so templates of type 0 are listed then.
    /// </summary>
    private void changetemplatetexts(string html)
    {
        if (html.Trim().Length <= 0)
        {
            Response.Write("<option value=\"Please choose if applicable\">Please choose if applicable</option>");
            foreach (KeyValuePair<int, Template> template in TemplateController.GetCachedTemplates())
            {
                if(template.Value.TemplateTypeID == Convert.ToInt32(Request["id"])){
                    Response.Write("<option value=\"" + Server.HtmlEncode(template.Value.TemplateID.ToString()) + "\">" + Server.HtmlEncode(template.Value.Name) + "</option>");
                }
            }
        }
    }

    /// <summary>
    /// Adds a ticket type and its per-activity-status defaults, then writes the new type id. A
    /// listpositions value that does not parse as an integer ends the call with no type added and
    /// nothing written.
    /// </summary>
    private void addtickettype()
    {
        int id = 0;
        string listPositions = Request["listpositions"].ToString();

        if (!Int32.TryParse(listPositions, out id)) return;
        int masterTicketTypeId = TicketTypeController.AddTicketType((Request["newtype"].ToString()), Convert.ToInt32(id), Convert.ToInt32(Request["newstate"].ToString()), Convert.ToInt32(Request["newteam"].ToString()), Convert.ToInt32(Request["newmodifyagentteam"].ToString()), Convert.ToInt32(Request["newmodifyuserteam"].ToString()));
        // The loop uses the numbers 1 through this count as activity status type ids rather than
        // the ids held in the list; with 3 types, links are added for ids 1, 2 and 3, each using
        // newstate as its default state.
        int activityStatusTypeList = ActivityStatusTypeController.GetActivityStatusTypes().Count;
        for(int x = 1; x <= activityStatusTypeList; x++)
        {
            TicketTypeController.AddTicketTypeActivityStatusType(masterTicketTypeId, x, Convert.ToInt32(Request["newstate"].ToString()));
        }
        Response.Write(masterTicketTypeId);
    }

    /// <summary>
    /// Writes the field-settings table for one ticket type. Each row holds a hidden checkbox
    /// chk_{id}_{fieldId}, selects ddl_{id}_{fieldId}_m and ddl_{id}_{fieldId}_r, and text input
    /// txt_{id}_{fieldId}; save_typefields parses these exact names back, so both must change
    /// together.
    /// </summary>
    private void typefields()
    {
        int id = Convert.ToInt32(Request["id"]);

        TicketType tt = TicketTypeController.GetTicketTypeFromId(id);
        System.Collections.Generic.List<object> TList = new System.Collections.Generic.List<object>();

        loadFulltypefields(TypeFieldController.GetCachedTypeFields());
        // Rows come from TList; when it holds no items nothing is written, not even the header
        // row.
        if (TList.Count > 0)
        {
            Response.Write(@"
        <table>
            <tr>
                <td></td>
                <td></td>
                <td>Mandatory</td>
                <td>Read only</td>
                <td></td>
            </tr>");
            foreach (TypeField field in TList)
            {
                Response.Write("<tr data-id=\"" + field.FieldID + "\">");
                Response.Write("<td><img src=\"" + LS.General.PathPrefix() + "images/16x16/" + ((TypeField)field).Icon + "\" width=\"16\" height=\"16\" align=\"absbottom\"/></td>");
                Response.Write("<td>" + Server.HtmlEncode(((TypeField)field).Name) + "<input id=\"chk_" + id + "_" + ((TypeField)field).FieldID + "\" type=\"checkbox\" value=\"1\" style=\"display: none\"></td>");
                Response.Write("<td><select id=\"ddl_" + id + "_" + ((TypeField)field).FieldID + "_m\">");
                // Both selects take their options from LS.General.TicketTypeSettings; the field's
                // Mandatory or ReadOnly value picks the selected key, and a value matching no key
                // leaves none selected.
                foreach (KeyValuePair<int, string> dd in LS.General.TicketTypeSettings)
                {
                    if (dd.Key == ((TypeField)field).Mandatory)
                    {
                        Response.Write("<option value=\"" + dd.Key + "\" selected=\"selected\">" + Server.HtmlEncode(dd.Value) + "</option>");
                    }
                    else
                    {
                        Response.Write("<option value=\"" + dd.Key + "\">" + Server.HtmlEncode(dd.Value) + "</option>");
                    }
                }
                Response.Write("</select></td>");
                Response.Write("<td><select id=\"ddl_" + id + "_" + ((TypeField)field).FieldID + "_r\">");
                foreach (KeyValuePair<int, string> dd in LS.General.TicketTypeSettings)
                {
                    if (dd.Key == ((TypeField)field).ReadOnly)
                    {
                        Response.Write("<option value=\"" + dd.Key + "\" selected=\"selected\">" + Server.HtmlEncode(dd.Value) + "</option>");
                    }
                    else
                    {
                        Response.Write("<option value=\"" + dd.Key + "\">" + Server.HtmlEncode(dd.Value) + "</option>");
                    }
                }
                Response.Write("</select></td>");
                Response.Write("<td><input type=\"text\" id=\"txt_" + id + "_" + ((TypeField)field).FieldID + "\" value=\"" + Server.HtmlEncode(((TypeField)field).HelpTag) + "\" style=\"width: 400px;\"/></td>");
                Response.Write("</tr>");
            }
            Response.Write(@"
        </table>
        ");
        }
    }

    /// <summary>
    /// Writes only the number of activity status types, as plain text.
    /// </summary>
    private void activitystatustypes()
    {
        Response.Write(ActivityStatusTypeController.GetActivityStatusTypes().Count);
    }

    private void templatecategory()
    {
        // An empty txtname writes "{}"; otherwise it writes the id of the first category returned
        // for the trimmed name. First() throws InvalidOperationException when no category matches,
        // so the request fails instead of writing output.
        Response.Write(Request["txtname"] == "" ? "{}" : TemplateCategoryController.GetListFromName(Request["txtname"].Trim()).First().Value.TemplateCategoryID.ToString());
    }

    /// <summary>
    /// Stores a template's category from templateId and catid using a Templates object that carries
    /// only those two values, then writes 1.
    /// </summary>
    private void settemplatecategory()
    {
        TicketTypeController.GetTicketTypes();
        Templates tTemplate = new Templates
        {
            TemplateID = Convert.ToInt32(Request["templateId"]),
            TemplateCategoryID = Convert.ToInt32(Request["catid"])
        };
        TemplateController.SetTemplateCategory(tTemplate);
        Response.Write(1);
    }

    /// <summary>
    /// Finds or creates a category by trimmed name, then writes template options for
    /// templatetypeid, marking selected every template in that category. With several name matches
    /// the loop leaves the last one's id. If the insert returns 0 or less the id stays 0, so
    /// templates with category 0 are selected instead.
    /// </summary>
    private void addtemplatecategoryfrm()
    {
        TemplateCategoryController.GetTemplateCategories();
        string returnResult = "";
        int templateCategoryListCount = TemplateCategoryController.GetListFromName(Request["txtnewcat"].Trim()).Count;
        int selectedTemplateCategoryID = 0;
        if (templateCategoryListCount > 0)
        {
            foreach (KeyValuePair<int, TemplateCategory> singleTemplateCategory in TemplateCategoryController.GetListFromName(Request["txtnewcat"].Trim()))
            {
                selectedTemplateCategoryID = singleTemplateCategory.Value.TemplateCategoryID;
            }
        }
        else
        {
            int insertTemplateCategoryId = TemplateCategoryController.AddTemplateCategory(Request["txtnewcat"].Trim());
            if (insertTemplateCategoryId > 0)
                selectedTemplateCategoryID = insertTemplateCategoryId;
        }

        // Reads TemplateController.GetTemplates, not the cached list used by the other template
        // handlers.
        foreach (var template in TemplateController.GetTemplates())
        {
            if (template.Value.TemplateTypeID != Convert.ToInt32(Request["templatetypeid"])) continue;
            string selected = "";
            if (template.Value.TemplateCategoryID == selectedTemplateCategoryID)
                selected = " selected=\"selected\"";

            // More than one option can carry selected, one for each template sharing the category.
            returnResult = returnResult + "<option value=\"" + template.Value.TemplateID + "\" " + selected + ">" + Server.HtmlEncode(template.Value.Name) + "</option>";
        }
        Response.Write(returnResult);
    }

    /// <summary>
    /// Clears the ticket type's field settings first, then calls UpdateTypeField once for each
    /// posted key starting with "chk_". Only fields whose checkbox key was posted are written back.
    /// </summary>
    private void save_typefields()
    {
        TicketTypeController.DeleteTypeFieldsForTicketType(Convert.ToInt32(Request["id"]));

        for (int i = 0; i < Request.Form.Count; i++)
        {
            var controlId = Request.Form.Keys[i];
            if (controlId == null || !controlId.StartsWith("chk_")) continue;

            // Stripping the prefix leaves "{typeId}_{fieldId}"; for "chk_4_12" the remainder is
            // "4_12", so index 1 gives field "12" and index 0 gives type 4.
            controlId = controlId.Replace("chk_", "");

            var fieldId = controlId.Split(Convert.ToChar("_"))[1];

            // If any of the three companion inputs was posted, their values are used: a missing
            // select converts to 0 and a missing text stays null. Otherwise the field is stored
            // with 0, 0 and empty help text. The input names are built from Request["id"], while
            // the type id passed in comes from the checkbox key.
            if (Request["ddl_" + Request["id"] + "_" + fieldId + "_m"] != null || Request["ddl_" + Request["id"] + "_" + fieldId + "_r"] != null || Request["txt_" + Request["id"] + "_" + fieldId] != null)
                TypeFieldController.UpdateTypeField(Convert.ToInt32(fieldId), Convert.ToInt32(controlId.Split(Convert.ToChar("_"))[0]), Convert.ToInt32(Request["ddl_" + Request["id"] + "_" + fieldId + "_m"]), Convert.ToInt32(Request["ddl_" + Request["id"] + "_" + fieldId + "_r"]), Request["txt_" + Request["id"] + "_" + fieldId]);
            else
                TypeFieldController.UpdateTypeField(Convert.ToInt32(fieldId), Convert.ToInt32(controlId.Split(Convert.ToChar("_"))[0]), 0, 0, "");
        }
    }

    /// <summary>
    /// Deletes the ticket type and writes "Deleted"; tickets are not reassigned here, unlike in
    /// deltickettypefrm2.
    /// </summary>
    private void deltickettypefrm()
    {
        TicketTypeController.DeleteTicketType(Convert.ToInt32(Request["id"]));
        Response.Write("Deleted");
    }

    /// <summary>
    /// Adds a template with the trimmed name, the type id and an empty message, then writes options
    /// for all cached templates of that type. AddTemplate returns the id as a string, converted
    /// here for the comparison.
    /// </summary>
    private void addtemplatefrm()
    {
        string returnResults = "";

        Templates tTemplate = new Templates
        {
            Name = Request["txtname"].Trim(),
            TemplateTypeID = Convert.ToInt32(Request["typeid"]),
            Message = ""
        };
        string templateId = TemplateController.AddTemplate(tTemplate);
        foreach (KeyValuePair<int, Template> template in TemplateController.GetCachedTemplates())
        {
            if (template.Value.TemplateTypeID == Convert.ToInt32(Request["typeid"]))
            {
                string selected = "";
                // The new template is marked selected only if the cached list read after the
                // insert contains its id.
                if (template.Value.TemplateID == Convert.ToInt32(templateId))
                    selected = "selected=\"selected\"";

                returnResults = returnResults + "<option value=\"" + template.Value.TemplateID + "\" " + selected + ">" + Server.HtmlEncode(template.Value.Name) + "</option>";
            }
        }

        Response.Write(returnResults);
    }

    /// <summary>
    /// listpositions and txtname are parallel newline-separated lists read by the same index.
    /// Splitting on each character of Environment.NewLine means "\r\n" yields an empty entry
    /// between lines: "Phone\r\nEmail" gives ["Phone", "", "Email"].
    /// </summary>
    private void addsourcefrm()
    {
        string[] listPositions = Request["listpositions"].ToString().Split(Environment.NewLine.ToCharArray());
        string[] newName = Request["txtname"].ToString().Split(Environment.NewLine.ToCharArray());
        string output = "";

        for (int i = 0; i < listPositions.Length; i++)
        {
            // Skips the empty entries made by the split, and any line whose position is "-1".
            if (string.IsNullOrEmpty(newName[i]) || listPositions[i] == "-1") continue;

            if (!string.IsNullOrEmpty(newName[i]))
            {
                // The name is HTML-encoded before it is stored, and the single newhide flag
                // applies to every source added in this call.
                TicketSource ts = new TicketSource
                {
                    Name = Server.HtmlEncode(newName[i]),
                    Position = Convert.ToInt32(listPositions[i]),
                    Hide = Request["newhide"] == "1" ? 1 : 0
                };

                var sourceId = TicketSourceController.AddTicketSource(ts);
                output += Server.HtmlEncode(sourceId) + ";" + Server.HtmlEncode(newName[i]) + ",";
            }
        }

        // Output has the form "id;name,id;name", with the trailing comma removed; it is empty when
        // nothing was added.
        Response.Write(output.TrimEnd(Convert.ToChar(",")));
    }

    /// <summary>
    /// Dispatches on selectname; any value other than the four listed writes nothing.
    /// </summary>
    private void addvaluefrm()
    {
        if (Request["selectname"] == "state")
        {
            AddValueState();
        }
        else if (Request["selectname"] == "priority")
        {
            AddValuePriority();
        }
        else if (Request["selectname"] == "team")
        {
            AddValueTeam();
        }
        else if (Request["selectname"] == "templatecategory")
        {
            AddValueTemplateCategory();
        }
    }

    /// <summary>
    /// Builds a state and a CSS class string. Later steps override earlier ones: customer access
    /// Yes replaces the status-code class, due date and clock type set a class only when no status
    /// code matched, and html and lockicon are appended. Example: Pending, customer access Yes,
    /// HTML Yes gives "cssstatusba html".
    /// </summary>
    private void AddValueState()
    {
        string selectlistCss = "";
        
        //Create newStatusCode
        int newStatusCode = 0;
        switch (Request["AddStatusCode"])
        {
            case "Active":
                newStatusCode = 1;
                selectlistCss = "cssactive";
                break;
            case "Pending":
                newStatusCode = 2;
                selectlistCss = "csspending";
                break;
            case "Hold":
                newStatusCode = 3;
                selectlistCss = "csshold";
                break;
            case "Closed":
                newStatusCode = 4;
                selectlistCss = "cssclosed";
                break;
        }

        //Create newCustomerAccess
        int newCustomerAccess = 0;
        if (Request["AddCustomerAccess"] == "Yes")
        {
            newCustomerAccess = 1;
            selectlistCss = "cssstatusba";
        }

        //Create newAssetDuedate
        int newAssetDuedate = 0;
        // With no status code, due date Yes replaces even cssstatusba. With no status code, due
        // date Yes and clock Solved, the clock step runs later, so the result is "cssclocksolved".
        if (Request["AddAssetDuedate"] == "Yes")
        {
            newAssetDuedate = 1;
            if(newStatusCode == 0)
                selectlistCss = "cssduedate";
        }

        //Create newITILClockType
        int newITILClockType = 0;
        // The clock codes run New 1, Answered 2, Solved 5, Closed 3, not in the order of the
        // cases; stored values must keep these numbers.
        switch (Request["AddITILClockType"])
        {
            case "New":
                newITILClockType = 1;
                if (newStatusCode == 0)
                    selectlistCss = "cssclocknew";
                break;
            case "Answered":
                newITILClockType = 2;
                if (newStatusCode == 0)
                    selectlistCss = "cssclockanswered";
                break;
            case "Solved":
                newITILClockType = 5;
                if (newStatusCode == 0)
                    selectlistCss = "cssclocksolved";
                break;
            case "Closed":
                newITILClockType = 3;
                if (newStatusCode == 0)
                    selectlistCss = "cssclockclosed";
                break;
        }

        //Create newTicketHTMLAllow
        int newTicketHTMLAllow = 0;
        if (Request["AddTicketHTMLAllow"] == "Yes")
        {
            newTicketHTMLAllow = 1;
            selectlistCss += " html";
        }

        //Create newReleaseCheckout
        int newReleaseCheckout = 0;
        if (Request["AddReleaseCheckout"] == "Yes")
        {
            newReleaseCheckout = 1;
            selectlistCss += " lockicon";
        }

        // Decoding before encoding keeps an already encoded name from gaining a second layer: "A
        // &amp; B" decodes to "A & B" and is encoded back to "A &amp; B". The result is used for
        // both Name and Description.
        string addValueStateStateName = Server.HtmlEncode(Server.HtmlDecode(Request["AddValueState"].Trim()));
        string addValueStateStateColor = Server.HtmlDecode(Request["AddStateColor"]);
        int defaultTicketStateId = Convert.ToInt32(Request["AddDefaultTicketState"]);
        int defaultAgentTeamId = Convert.ToInt32(Request["AddDefaultAgentTeam"]);
        int order = Convert.ToInt32(Request["AddOrder"]);

        // The AddDefaultTicketState value is stored in DefaultUserTeamId, and AddDefaultAgentTeam
        // in DefaultAgentTeamId.
        State tState = new State
        {
            Name = addValueStateStateName,
            StatusCode = newStatusCode,
            AllowCustomerAccess = newCustomerAccess,
            DueDateType = newAssetDuedate,
            ITILClockType = newITILClockType,
            HTMLType = newTicketHTMLAllow,
            Locked = newReleaseCheckout,
            Description = addValueStateStateName,
            CSSType = selectlistCss,
            Color = addValueStateStateColor,
            DefaultAgentTeamId = defaultAgentTeamId,
            DefaultUserTeamId = defaultTicketStateId,
            Order = order
        };

        var ticketState = StateController.AddTicketState(tState);

        // Writes "id;css;name" with the whole string HTML-encoded; the client splits on ";".
        Response.Write(Server.HtmlEncode(ticketState + ";" + selectlistCss + ";" + addValueStateStateName));
    }
    /// <summary>
    /// Adds a priority. AddThemeHighContrastText 1 sets " highcontrasttext", with a leading space,
    /// and AddOrder is stored in PriorityID. Writes the encoded string
    /// "id;textColor;background;name".
    /// </summary>
    private void AddValuePriority()
    {
        string addValuePriorityPriorityName = Server.HtmlEncode(Server.HtmlDecode(Request["AddValuePriority"].Trim()));

        string addValuePriorityPriorityHighContrastText = "";
        if (Convert.ToInt32(Request["AddThemeHighContrastText"]) == 1)
        {addValuePriorityPriorityHighContrastText = " highcontrasttext";}
        
        string addValuePriorityPriorityTextColor = Server.HtmlDecode(Request["AddTextColor"]);
        string addValuePriorityPriorityCustom = Server.HtmlDecode(Request["AddBackgroundColor"]);
        int addValuePriorityPriorityID = Convert.ToInt32(Request["AddOrder"]);
        int activeStatus = Convert.ToInt32(Request["AddActiveStatus"]);

        Priority testPriority = new Priority();
        testPriority.Name = addValuePriorityPriorityName;
        testPriority.CustomHighContrastText = addValuePriorityPriorityHighContrastText;
        testPriority.CustomTextColor = addValuePriorityPriorityTextColor;
        testPriority.CustomBackground = addValuePriorityPriorityCustom;
        testPriority.PriorityID = addValuePriorityPriorityID;
        testPriority.Active = activeStatus;
        var ticketPriority = PriorityController.AddTicketPriority(testPriority);
        
        Response.Write(Server.HtmlEncode(ticketPriority + ";" + addValuePriorityPriorityTextColor + ";" + addValuePriorityPriorityCustom + ";" + addValuePriorityPriorityName));
    }
    /// <summary>
    /// Adds a team with the name decoded then encoded. The email, user and agent flags convert to 0
    /// when missing, and the controller's result is written unencoded.
    /// </summary>
    private void AddValueTeam()
    {
        string addValueTeamTeamName = Server.HtmlEncode(Server.HtmlDecode(Request["AddValueTeam"].Trim()));
        string addValueTeamTeamColor = Server.HtmlDecode(Request["AddTeamColor"]);
        int addValueTeamEmail = Convert.ToInt32(Request["AddTeamEmail"]);
        int addValueTeamIsUser = Convert.ToInt32(Request["AddTeamIsUser"]);
        int addValueTeamIsAgent = Convert.ToInt32(Request["AddTeamIsAgent"]);

        Team tTeam = new Team
        {
            Name = addValueTeamTeamName,
            TeamEmail = addValueTeamEmail,
            IsUserTeam = addValueTeamIsUser,
            IsAgentTeam = addValueTeamIsAgent,
            Color = addValueTeamTeamColor
        };
        var result = TeamController.AddTeam(tTeam);

        Response.Write(result);
    }

    /// <summary>
    /// Adds a category under the decoded-then-encoded name and writes the returned id.
    /// </summary>
    private void AddValueTemplateCategory()
    {
        string addValueTemplateCategoryTemplateCategoryName = Server.HtmlEncode(Server.HtmlDecode(Request["AddValueTemplateCategory"].Trim()));
        Response.Write(Server.HtmlEncode(TemplateCategoryController.AddTemplateCategory(addValueTemplateCategoryTemplateCategoryName).ToString()));
    }

    /// <summary>
    /// Deletes ticket type deleteid, then moves its tickets to the replacement given in
    /// newticketname, which is normally an id. The word "Unclassified" instead uses the type of
    /// that name when exactly one exists; zero or several matches both add a new "Unclassified"
    /// type.
    /// </summary>
    private void deltickettypefrm2()
    {
        TicketTypeController.DeleteTicketType(Convert.ToInt32(Request["deleteid"]));
        string sendNewTicketTypeId = Server.HtmlEncode(Request["newticketname"]);

        if (Request["newticketname"] == "Unclassified")
        {
            System.Collections.Generic.List<KeyValuePair<int, TicketType>> getTicketTypeName = TicketTypeController.GetListFromName("Unclassified");
            sendNewTicketTypeId = getTicketTypeName.Count == 1 ? getTicketTypeName[0].Value.TicketTypeID.ToString() : TicketTypeController.AddTicketType("Unclassified").ToString();
        }

        // LoadByField fills the state that Count() and ReturnList read next, so it has to run
        // before them.
        TicketController.LoadByField("TicketTypeId", Convert.ToInt32(Request["deleteid"]));

        if (TicketController.Count() > 0)
        {
            List<LS.Models.Helpdesk.Ticket> getTicketslist = TicketController.ReturnList;

            foreach (LS.Models.Helpdesk.Ticket ticket in getTicketslist)
            {
                // The id string was HTML-encoded; digits are unchanged by encoding, so the
                // conversion still works.
                ticket.TicketTypeID = Convert.ToInt32(sendNewTicketTypeId);
            }
            TicketController.BulkUpdate(getTicketslist);
        }
        Response.Write("");
    }

    /// <summary>
    /// Marks a source as deleted by overwriting it with Name "Deleted", Position 0 and Hide 1 in
    /// both the TicketSources and TicketSourcesArchive tables. The controller keeps the table name
    /// it was given, so SetTableName must come before each update. Writes an empty response.
    /// </summary>
    private void delsourcefrm()
    {
        TicketSource ticketSource = new TicketSource
        {
            Name = "Deleted",
            Position = 0,
            Hide = 1
        };
            
        TicketSourceController.SetTableName("TicketSources");
        TicketSourceController.UpdateTicketSource(Convert.ToInt32(Request["sourceId"]), ticketSource);
        ticketSource.Name = "Deleted";
        ticketSource.Position = 0;
        ticketSource.Hide = 1;
            
        TicketSourceController.SetTableName("TicketSourcesArchive");
        TicketSourceController.UpdateTicketSource(Convert.ToInt32(Request["sourceId"]), ticketSource);
        Response.Write("");
    }

    /// <summary>
    /// Deactivates a state by setting Active to 0 and saving it, writing "Deleted"; the row is
    /// kept. StatusCode 4 is the code AddValueState gives to "Closed", and such states are refused
    /// with a notice instead.
    /// </summary>
    private void delticketstatefrm()
    {
        String verifyCloseOut = StateController.GetTicketStateFromId(Convert.ToInt32(Request["id"])).StatusCode.ToString();
        
        if(verifyCloseOut != "4"){
            State testerState = StateController.GetTicketStateFromId(Convert.ToInt32(Request["id"]));
            testerState.Active = 0;
            StateController.UpdateTicketState(Convert.ToInt32(Request["id"]), testerState);
            Response.Write("Deleted");
        }else{
            //Do not delete any state where StatusCode = 4. Statues deleted this there way have significant side-affects.
            Response.Write("Notice: To perserve database integrity and functionality, statuses with the Close Out status type cannot be deleted.");
        }
    }

    /// <summary>
    /// Builds a plain-text prompt: how many tickets use the priority, extra lines chosen by
    /// emailtype, then every other priority as "id:name", one per line, ending with "No change to
    /// priority". Example: with 1 Low and 2 High and id 2, only "1:Low" is listed.
    /// </summary>
    private void delpriorityfrm()
    {
        int id = Convert.ToInt32(Request["id"]);
        int type = Convert.ToInt32(Request["emailtype"]);


        String returnOutput;
        TicketController.LoadByField("PriorityID", Convert.ToInt32(id));
        returnOutput = "This priority is currently assigned to " + TicketController.Count() + " tickets." + Environment.NewLine + "Select a replacement priority:" + Environment.NewLine;

        String loopEmailPriorityStateList;
        String noChange = "No change to priority";

        // emailtype 2 and 3 each add a further prompt line and leave the closing suffix empty; any
        // other value adds " for the priority state:*:." to the next line.
        if (type == 2)
        {
            // The "\\" escape writes one backslash character around each quoted phrase.
            returnOutput += Environment.NewLine + "Select a priority to change the priority to on other emails sent to support that contain \\" + " asset tag (s:#)\\:";
            loopEmailPriorityStateList = "";
        }
        else if (type == 3)
        {
            returnOutput += Environment.NewLine + "Select a priority to change the priority to on other emails sent to support that contain \\" + " ticket id (l:#)\\:";
            loopEmailPriorityStateList = "";
        }
        else
        {
            loopEmailPriorityStateList = " for the priority state:*:.";
        }

        returnOutput += Environment.NewLine + "Select a priority to change the name to on other emails sent to support" + loopEmailPriorityStateList + ":";
        returnOutput += Environment.NewLine + Environment.NewLine + Environment.NewLine + Environment.NewLine;

        // Entries are filtered on the dictionary key, but each line prints the PriorityID held in
        // the value.
        foreach (LS.Models.Helpdesk.Priority priority in (LS.Controllers.Helpdesk.PriorityController.GetPriorities().Where<KeyValuePair<int, Priority>>(x =>
                     {
                         if (x.Key == id)
                         {
                             return false;
                         }

                         return true;
                     }).ToDictionary<KeyValuePair<int, LS.Models.Helpdesk.Priority>, int, LS.Models.Helpdesk.Priority>(x => x.Key, x => x.Value)).Values)
        {
            returnOutput += priority.PriorityID + ":" + priority.Name + Environment.NewLine;
        }

        returnOutput += noChange;
        Response.Write(returnOutput);
    }

    /// <summary>
    /// Writes a two-column table. On the left are the replacement teams, being every cached team
    /// except id, each row carrying data-id and data-color. On the right, when ReturnList has
    /// items, is a warning listing each configuration that uses the team. It ends with a hidden
    /// newid input.
    /// </summary>
    private void delteamfrm()
    {
        Response.Write(@"
    <table>
        <tr>
            <td valign=""top"">
                <p style=""width: 400px;"">All tickets with this state will change to the following state:</p>
        
                ");
        var teams = LS.Controllers.Helpdesk.TeamController.GetClonedCachedTeams().Where(x =>
                     {
                         // Request["id"] is parsed again for each team; a value that is not a
                         // number makes int.Parse throw FormatException.
                         if (x.Key == int.Parse(Request["id"]))
                         {
                             return false;
                         }

                         return true;
                     }).ToDictionary<KeyValuePair<int, LS.Models.Helpdesk.Team>, int, Team>(x => x.Key, x => x.Value);

        Response.Write(@"
        
                <div style=""max-height: 350px; overflow-y: auto;"">
                    <table id=""replacementTeamsTbl"" cellpadding=""5"" cellspacing=""5"">
                        ");
        foreach (KeyValuePair<int, LS.Models.Helpdesk.Team> team in teams)
        {
            Response.Write(@"
                            <tr data-id=""" + Server.HtmlEncode(team.Value.TeamID.ToString()) + @""" style=""color: " + Server.HtmlEncode(team.Value.Color) + @";"" data-color=""" + Server.HtmlEncode(team.Value.Color) + @""">
                                <td>" + Server.HtmlEncode(team.Value.Name) + @"</td>
                            </tr>
                        ");
        }
        Response.Write(@"
                    </table>
                </div>
            </td>
            <td valign=""top"">
                ");
        if (ReturnList.Count > 0)
        {
            Response.Write(@"
                    <table style=""background: #ffffd5; padding: 3px; color: #262626; line-height: 20px; border-radius: 3px; margin: 0px 0px 5px 0px; width: 420px;"">
                        <tr>
                            <td valign=""top""><img alt="""" src=""" + LS.General.PathPrefix() + @"images/p2.gif"" align=""absbottom"" width=""20"" height=""20""/></td>
                            <td valign=""top"">
                                <p style=""margin-top: 0px;"">
                                    <b>Warning: </b>this agent team is used in the following configurations. The agent team will be replaced with the one selected.
                                </p>
                                <div style=""max-height: 320px; overflow-y: auto;"">
                                    <ul style=""list-style-type: none; margin: 0px 0px 20px 15px; padding: 0px;"">
                                        ");
            // Each entry is read through dynamic, so it must expose Image, Title, Link and Data at
            // run time; a missing member throws RuntimeBinderException.
            foreach (object config in ReturnList)
            {
                Response.Write(@"
                                                <li>
                                                    <table>
                                                        <tr>
                                                            <td><img alt="""" src=""" + LS.General.PathPrefix() + "images/");
                Response.Write(Server.HtmlEncode(((dynamic)config).Image));
                Response.Write(@""" width=""16"" height=""16"" align=""absbottom""/></td>
                                                            <td style=""width: 100%;""><b>");
                Response.Write(((dynamic)config).Title);
                Response.Write(@":</b></td>
                                                            <td align=""right"">
                                                                <a href=""" + LS.General.PathPrefix());
                Response.Write(((dynamic)config).Link);
                Response.Write(@""" target=""_blank"" style=""float: right; font-size: 12px;"">Edit</a>
                                                            </td>
                                                        </tr>
                                                    </table>
                                                    <ul style=""margin: 0px 0px 10px 40px; padding: 0px;"">
                                                        ");
                // Data is enumerated and each item cast to KeyValuePair<int, string>; an item of
                // any other type throws InvalidCastException.
                foreach (dynamic data in (IEnumerable)((dynamic)config).Data)
                {
                    Response.Write(@"
                                                            <li data-id=""" + Server.HtmlEncode(((KeyValuePair<int, string>)data).Key.ToString()) + @""">
                                                                <label>" + Server.HtmlEncode(((KeyValuePair<int, string>)data).Value) + @"</label>
                                                            </li>
                                                        ");
                }
                Response.Write(@"
                                                    </ul>
                                                </li>
                                        ");
            }
            Response.Write(@"
                                    </ul>
                                </div>
                            </td>
                        </tr>
                    </table>
                ");
        }
        // The hidden newid input is written with no value.
        Response.Write(@"
            </td>
        </tr>
    </table>
    <input type=""hidden"" id=""newid"" name=""newid""/>
");
    }
}
