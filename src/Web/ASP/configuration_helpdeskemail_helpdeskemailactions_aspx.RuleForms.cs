/*
 * Supplies two pieces of the helpdesk e-mail rule page: a builder for the edit-rule popup form and
 * a renderer that writes the add-rule markup. The builder creates the form control, stores it in
 * the page field editrulefrm and hands the form's content rendering to __Rendereditrulefrm. The
 * renderer writes one composite format string. Its slots are filled from the path prefix,
 * translated header labels and HTML rows built from the cached event types, agents and teams. The
 * markup holds one condition row and one action row, and hidden counters set to 1 match their
 * numbered field names.
 */
using LS;
using LS.Controllers;
using LS.Controllers.Helpdesk;
using LS.Enums;
using LS.Extensions;
using LS.Models.Helpdesk;
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI.HtmlControls;

namespace ASP
{
    public partial class configuration_helpdeskemail_helpdeskemailactions_aspx : global::configuration_HelpdeskEmail_HelpdeskEmailActions, System.Web.IHttpHandler
    {
        #region HTML Builders

        /// <summary>
        /// Builds the edit-rule form control and returns it to the caller, which places it in the
        /// page's control tree. It has the side effect of setting the page field editrulefrm. The
        /// form itself carries only attributes; its inner markup comes from the render delegate set
        /// at the end, so changing the form's content means changing __Rendereditrulefrm rather
        /// than this builder.
        /// </summary>
        HtmlForm __BuildControleditrulefrm()
        {
            // A new HtmlForm is created on every call, so calling the builder twice replaces the
            // field's reference with the second instance.
            HtmlForm f = new HtmlForm();
            // The field is assigned before any attribute is set, so code reading editrulefrm sees
            // this instance even if a later step throws. Other members refer to the form through
            // this field.
            editrulefrm = f;
            // The ID becomes the element id in the rendered HTML, so any script or style that
            // looks up "editrulefrm" depends on this exact string.
            f.ID = "editrulefrm";
            // A post method keeps the rule fields in the request body rather than the query
            // string. ASP.NET then exposes them through Request.Form.
            f.Method = "post";
            // The multipart/form-data encoding is required for the browser to upload file inputs.
            // Plain text fields are still posted under their names with this encoding.
            f.Enctype = "multipart/form-data";
            // The class frmConfigPopup ties this form to the popup styling and any script that
            // selects on that class; renaming it detaches both.
            f.Attributes["class"] = "frmConfigPopup";
            // The inline minimum width keeps the popup from shrinking below 800 pixels. The
            // add-rule markup alone contains a 400-pixel condition text box plus two selects
            // beside it, so a narrower form would wrap those rows.
            f.Attributes["style"] = "min-width: 800px;";
            // SetRenderMethodDelegate makes ASP.NET call __Rendereditrulefrm to write the form's
            // content instead of rendering its child controls the default way. The form tag and
            // its attributes are still written by the form itself around that output.
            f.SetRenderMethodDelegate(this.__Rendereditrulefrm);
            return f;
        }

        #endregion

        #region Renders

        /// <summary>
        /// Writes the add-rule editor straight into the writer and returns nothing. It reads the
        /// event type, agent and team caches at render time, so each render reflects their current
        /// contents. The single condition row and action row it writes use names ending in 1
        /// (conditiontype1, actiontype1, tasktitle1, agents1, teams1 and so on). The hidden
        /// nrofconditions and nrofactions inputs start at 1 to match them.
        /// </summary>
        void __RenderfrmAddRule(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            __w.Write(
@"
        <table cellpadding=""2"" style=""font-family:Arial, Helvetica, sans-serif;font-size:12px"">
            <tr>
                <td valign=""top""><label for=""name"">Name</label></td>
                <td valign=""top""><input type=""text"" id=""name"" name=""name"" class=""required stylish"" style=""width: 300px;""/></td>
            </tr>
            <tr>
                <td valign=""top""><label for=""description"">Description</label></td>
                <td valign=""top""><textarea rows=""2"" cols=""50"" id=""description"" name=""description"" class=""stylish"" style=""width: 300px;""></textarea></td>
            </tr>
            <tr>
                <td></td>
                <td>
                    <table>
                        <tr>
                            <td><input type=""checkbox"" id=""stopdispatching"" name=""stopdispatching""/></td>
                            <td><label for=""stopdispatching"">Stop processing more rules</label></td>
                        </tr>
                    </table>
                </td>
            </tr>
        </table>

        <fieldset style=""min-width: 450px;padding: 7px"">
            <legend>Conditions</legend>
            <table cellpadding=""2"" style=""font-family:Arial, Helvetica, sans-serif; font-size:12px; margin-top: 5px; width: 100%;"" id=""conditionstable"">
                <tr id=""conditiontr"">
                    <td class=""conditiontd"" style=""position: relative;"">
                        <select class=""conditiontype"" name=""conditiontype1"" id=""conditiontype1"" style=""width: 100px; float: left;"">
                            <option value=""1"">Subject</option>
                            <option value=""2"">Description</option>
                            
                            
                            <option value=""5"">From E-mail</option>
                            <option value=""6"">To E-mail</option>
                        </select>
                        <select class=""conditioncondition"" name=""conditioncondition1"" id=""conditioncondition1"" style=""width: 90px; float: left; margin-left: 10px;"">
                            <option value=""1"">Equal</option>
                            <option value=""2"">Not Equal</option>
                            <option value=""3"">Like</option>
                            <option value=""4"">Not Like</option>
                        </select>
                        <input type=""text"" class=""conditiontext required"" name=""conditiontext1"" id=""conditiontext1"" style=""margin-left: 10px;width:400px""/>
                        <a style=""margin-left: 10px;display: none;"" href=""#"" class=""removeCondition btn"" title=""remove condition""><img src=""{0}images/minus.png"" alt=""remove condition"" width=""10"" height=""10""/></a>
                    </td>
                    <td class=""errorTd"">
                        <span class=""regexerror"" style=""display: none; color: tomato"">Invalid Regex!</span>
                    </td>
                </tr>
            </table>
            <div style=""margin-top: 10px; margin-bottom: 5px;"">
                <a style=""margin-left: 4px; margin-top: -4px;"" href=""#"" id=""addCondition"" class=""btn"" title=""add condition""><img src=""{0}images/plus.png"" alt=""add condition"" width=""10"" height=""10""/></a>
            </div>
        </fieldset>

        <fieldset style=""min-width: 450px;padding: 5px"">
            <legend>Actions</legend>
            <table cellpadding=""2"" style=""font-family:Arial, Helvetica, sans-serif; font-size:12px; margin-top: 5px; margin-right: 25px; width: 100%;"" id=""actionstable"">
                <tr id=""actiontr"">
                    <td class=""actiontd"" style=""position: relative;"">
                        <table style=""width: 100%;"">
                            <tr>
                                <td valign=""top"" style=""width: 125px;"">
                                    <select class=""actiontype"" name=""actiontype1"" id=""actiontype1"" style=""width:320px"">
                                        <option value=""1"">Set Ticket Type</option>
                                        <option value=""2"">Set State</option>
                                        <option value=""3"">Set Priority</option>
                                        <option value=""4"">Assign to Team</option>
                                        <option value=""5"">Assign to Agent</option>
                                        <option value=""6"">Add Event</option>
                                        <option value=""7"">Set follow up</option>
                                        <option value=""8"">Set personal</option>
                                        <option value=""9"">Assign to Agent and subscribe previous Agent</option>
                                    </select>
                                </td>
                                <td valign=""top"">
                                    <select class=""actionaction"" name=""actionaction1"" id=""actionaction1"" style=""float: left; margin-left: 10px;""></select>
                                    <div class=""taskconstruction dynBlock"" style=""display: none; margin-left: 10px; margin-top: -5px;"">
                                        <table style=""width: 100%"">
                                            <tr>
                                                <td style=""width: 105px;""><label><strong>Title</strong></label></td>
                                                <td>
                                                    <input type=""text"" class=""tasktitle required stylish"" id=""tasktitle1"" name=""tasktitle1"" style=""width: 250px;""/>
                                                </td>
                                            </tr>
                                            <tr>
                                                <td valign=""top"" style=""width: 105px;""><label><strong>Description</strong></label></td>
                                                <td>
                                                    <textarea cols=""24"" rows=""5"" class=""taskdescription stylish"" id=""taskdescription1"" name=""taskdescription1"" style=""width: 250px""></textarea>
                                                </td>
                                            </tr>
                                            <tr>
                                                <td style=""white-space: nowrap;width: 105px;""><label><strong>Type</strong></label></td>
                                                <td>
                                                    <select class=""tasktypeselect stylish"" id=""tasktypeselect1"" name=""tasktypeselect1"" style=""width: 250px"">
                                                         {1}
                                                    </select>
                                                </td>
                                            </tr>
                                            <tr>
                                                <td style=""white-space: nowrap;width: 105px;""><label for=""allday1""><strong>All day</strong></label></td>
                                                <td style=""white-space: nowrap;"">
                                                    <input type=""checkbox"" class=""allday"" id=""allday1"" name=""allday1""/>
                                                </td>
                                            </tr>
                                            <tr>
                                                <td style=""white-space: nowrap;width: 105px;""><label for=""showtoteam1""><strong>Visible to all agents</strong></label></td>
                                                <td style=""white-space: nowrap;"">
                                                    <input type=""checkbox"" class=""showtoteam"" id=""showtoteam1"" name=""showtoteam1""/>
                                                </td>
                                            </tr>
                                            <tr>
                                                <td style=""white-space: nowrap;width: 105px;""><label><strong>Duration</strong></label></td>
                                                <td style=""white-space: nowrap;"">
                                                    <input type=""text"" class=""taskrequired number required stylish"" id=""taskrequired1"" name=""taskrequired1"" style=""width: 60px;"" value=""15""/>&nbsp;minutes
                                                </td>
                                            </tr>
                                            <tr>
                                                <td style=""white-space: nowrap;width: 105px;""><label><strong>Minimum delay</strong></label></td>
                                                <td style=""white-space: nowrap;"">
                                                    <input type=""text"" class=""taskdelay number required stylish"" id=""taskdelay1"" name=""taskdelay1"" style=""width: 60px;"" value=""60""/>&nbsp;minutes
                                                </td>
                                            </tr>
                                            <tr style=""white-space: nowrap;width: 105px;"">
                                                <td style=""vertical-align: top""><label style=""margin-top: 30px; display: inline-block""><strong>Agents</strong></label></td>
                                                <td>
                                                    <div class=""agents tableMultiselect-container"">
                                                      <div class=""tableMultiselect-wrapper"">
                                                        <div id=""allAgents"" class=""tableMultiselect-scroll"">
                                                          <table class=""selectable tableMultiselect"">
                                                            <thead>
                                                              <tr>
                                                                <th>{2}</th>
                                                                </tr>
                                                              </thead>
                                                            <tbody>
                                                              {3}
                                                              </tbody>
                                                            </table>
                                                          </div>
                                                        </div>
                                                      <img src=""{0}img/switch.png"" class=""swapImage""/>
                                                      <div class=""tableMultiselect-wrapper"">
                                                        <p class=""selectTitle"" style=""margin-top: 0"">
                                                          {4}
                                                         </p>
                                                        <div class=""tableMultiselect-scroll"">
                                                          <table class=""selecteds tableMultiselect"">
                                                            <thead>
                                                              <tr>
                                                                <th>{5}</th>
                                                                <th>{6}</th>
                                                                </tr>
                                                              </thead>
                                                            <tbody>
                                                              </tbody>
                                                            </table>
                                                         </div>
                                                        </div>
                                                      <input type=""hidden"" class=""agentsHdn"" name=""agents1""/>
                                                      </div>
                                                    

                                                    <div class=""teams tableMultiselect-container"" style=""margin-top: 10px;"">
                                                      <div class=""tableMultiselect-wrapper"" style=""vertical-align: top"">
                                                        <div class=""tableMultiselect-scroll"">
                                                          <table class=""selectable tableMultiselect"">
                                                            <thead>
                                                              <tr>
                                                                <th>{7}</th>
                                                                </tr>
                                                              </thead>
                                                            <tbody>
                                                              {8}
                                                              </tbody>
                                                            </table>
                                                          </div>
                                                        </div>
                                                      <img src=""{0}img/switch.png"" class=""swapImage""/>
                                                      <div class=""tableMultiselect-wrapper"">
                                                        <div class=""tableMultiselect-scroll"">
                                                          <table class=""selecteds tableMultiselect"">
                                                            <thead>
                                                              <tr>
                                                                <th>{9}</th>
                                                                <th>{10}</th>
                                                                </tr>
                                                              </thead>
                                                                <tbody>
                                                              </tbody>
                                                            </table>
                                                         </div>
                                                        </div>
                                                      <input type=""hidden"" class=""teamsHdn"" name=""teams1""/>
                                                      </div>
                                                </td>
                                            </tr>
                                            
                                        </table>
                                    </div>
                                    <div class=""followupconstruction dynBlock"" style=""display: none; margin-left: 10px; float: left; margin-top: 1px;"">
                                        <table>
                                            <tr>
                                                <td><input class=""followuptypex"" style=""margin: 0px;"" type=""radio"" name=""followuptype1"" id=""followuptypex1"" checked=""checked"" value=""0""/></td>
                                                <td><label class=""followuptypexlabel"" for=""followuptypex1"">Simply flagged</label></td>
                                                <td>&nbsp;</td>
                                            </tr>
                                            <tr>
                                                <td><input class=""followuptypey"" style=""margin: 0px;"" type=""radio"" name=""followuptype1"" id=""followuptypey1"" value=""1""/></td>
                                                <td><label class=""followuptypeylabel"" for=""followuptypey1"">Delayed</label></td>
                                                <td>
                                                    <input disabled=""disabled"" class=""number followupdays"" id=""followupdays1"" name=""followupdays1"" style=""width: 50px;"" value=""15""/>
                                                    <span>days</span>
                                                </td>
                                            </tr>
                                        </table>
                                    </div>
                                </td>
                                <td valign=""top"">
                                    <a href=""#"" style=""float: right;"" class=""removeAction btn"" title=""remove action""><img src=""{0}images/minus.png"" alt=""remove condition"" width=""10"" height=""10""/></a>
                                </td>
                            </tr>
                        </table>
                    </td>
                </tr>
            </table>
            <div style=""margin-top: 10px; margin-bottom: 5px;"">
                <a style=""margin-left: 4px; margin-top: -4px;"" href=""#"" id=""addAction"" class=""btn"" title=""add action""><img src=""{0}images/plus.png"" alt=""add action"" width=""10"" height=""10""/></a>
            </div>
        </fieldset>

        <input id=""nrofconditions"" name=""nrofconditions"" value=""1"" style=""display: none;""/>
        <input id=""nrofactions"" name=""nrofactions"" value=""1"" style=""display: none;""/>
    ",
            General.PathPrefix(),
            
            EventTypeController.GetClonedCachedEventTypes().Values
            .Select(et =>
    @"<option value=""{0}"" style=""color: {2};"">{1}</option>    
                        ".FormatWith(HttpUtility.HtmlEncode(et.EventTypeID), HttpUtility.HtmlEncode(et.Name), HttpUtility.HtmlEncode(et.Color))).Join("\r\n"),
            
            Tr.Do("Agent"),
            AgentController.GetClonedCachedAgents().AsEnumerable().Where(agent => agent.Value.Active && agent.Value.Client.ClientID != -1).ToDictionary(agent => agent.Key, agent => agent.Value).Values.Select(agent => @"
                                                                    <tr data-id=""{0}"">
                                                                        <td class=""name"">{1}</td>
                                                                    </tr>
                                                                ".FormatWith(agent.AgentID, HttpUtility.HtmlEncode(agent.Client.Name))).Join("\r\n"),
            Tr.Do("Selected"),
            Tr.Do("Name"),
            Tr.Do("Allow Edit"),
            Tr.Do("Team"),
            TeamController.GetClonedCachedTeams().OrderBy(team => team.Value.Name).ToDictionary(team => team.Key, team => team.Value).Values.Select(team => @"
                                                                    <tr data-id=""{0}"">
                                                                        <td style=""color: {2}"" class=""name"">{1}</td>
                                                                    </tr>
                                                                 ".FormatWith(team.TeamID, HttpUtility.HtmlEncode(team.GetNameTranslation()), HttpUtility.HtmlEncode(team.Color))).Join("\r\n"),
            Tr.Do("Team"),
            Tr.Do("Allow Edit")
            );
        }
        #endregion
    }
}
