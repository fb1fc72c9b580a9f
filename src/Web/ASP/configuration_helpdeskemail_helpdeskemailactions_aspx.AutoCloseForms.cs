/*
 * Builds two pop-up forms for configuring automatic ticket closing and then puts together the
 * page's control tree. The autoclosefrm form is fixed markup added once as a single literal child.
 * The autoclosetypesfrm form has no parsed children; its content is written by a render delegate
 * that reads the state and type ids linked to the request's id and writes them into hidden inputs.
 * __BuildControlTree sets page-wide options, runs InitializeCulture, builds nine forms, adds them
 * to the page in a set order, and finally gives the page its own render delegate.
 */
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LS;

namespace ASP
{
    public partial class configuration_helpdeskemail_helpdeskemailactions_aspx : global::configuration_HelpdeskEmail_HelpdeskEmailActions, System.Web.IHttpHandler
    {
        #region <autoclosefrm>
        /// <summary>
        /// These debugger attributes make the debugger step over this builder. They have no effect
        /// on the form it produces.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlautoclosefrm()
        {
            
            // __ctrl is the reference that gets returned. It ends up pointing to the same HtmlForm
            // as __ctrl1.
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            

            // 
            // autoclosefrm
            // 
            System.Web.UI.HtmlControls.HtmlForm @__ctrl1 = new System.Web.UI.HtmlControls.HtmlForm();
            

            // Stores the new form in the page's autoclosefrm field, so other page code can reach
            // this instance after the tree is built.
            autoclosefrm = @__ctrl1;
            
            // The form posts its fields with the multipart/form-data encoding, and the
            // frmConfigPopup class and 610px minimum width shape it as a pop-up.
            @__ctrl1.ID = "autoclosefrm";
            @__ctrl1.Method = "post";
            @__ctrl1.Enctype = "multipart/form-data";
            
            @__ctrl1.Attributes.Add("class", "frmConfigPopup");
            @__ctrl1.Attributes.Add("style", "min-width: 610px;");
            
            @__ctrl = @__ctrl1;
            
            // IParserAccessor lets the block of markup below become a child of the form, the same
            // way parsed page content is added.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            // The markup is one LiteralControl, so none of its inputs are server controls. Their
            // values reach the server only as posted form fields. The state and type tables are
            // written empty, and the type columns start hidden with display:none. The defaults
            // give 14, then 7, then 1, each with unit option 1 (days) selected; option 0 is hours.
            // The message textareas are hidden, and a "None" span is shown in their place.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
        <table>
            <tr>
                <td valign=""top""><label for=""autoclosename"">Name:</label></td>
                <td valign=""top""><input type=""text"" id=""autoclosename"" name=""autoclosename"" style=""width: 200px;"" class=""required""/></td>
            </tr>
        </table>
        <table cellpadding=""2"" style=""font-family:Arial, Helvetica, sans-serif;font-size:12px;border: solid 1px #ccc;padding: 5px;background-color: #fafafa;box-shadow: 1px 1px 1px #ccc;margin-bottom: 7px;"">
            <tr>
                <td valign=""top""><div style=""width: 75px;"">Ticket states:</div></td>
                <td valign=""top"">
                    <table id=""tstates"" style=""display: block; max-height: 150px; overflow-y: auto; float: left; min-width: 200px; border: solid 1px #cccccc; box-shadow: 1px 1px 0 #ccc inset; background-color: #ffffff;""></table>
                </td>
                <td valign=""top"" class=""autoclosetypes"" style=""display: none;""><div style=""width: 75px;"">Ticket types:</div></td>
                <td valign=""top"" class=""autoclosetypes"" style=""display: none;""><table id=""ttypes"" style=""display: block; max-height: 150px; overflow-y: auto; float: left; min-width: 200px; border: solid 1px #cccccc; box-shadow: 1px 1px 0 #ccc inset; background-color: #ffffff;""></table></td>
            </tr>
            <tr>
                <td>&nbsp;</td>
                <td><a class=""btn"" id=""selectallstates"" style=""margin-left: 10px;"" rel=""1"">Select all available states</a></td>
                <td class=""autoclosetypes"" style=""display: none;"">&nbsp;</td>
                <td class=""autoclosetypes"" style=""display: none;""><a class=""btn"" id=""selectalltypes"" style=""margin-left: 10px;"" rel=""1"">Select all available types</a></td>
            </tr>
        </table>
        <table cellpadding=""2"">
            <tr>
                <td valign=""top""><label for=""time1a"" style=""white-space: nowrap;"">Time until first follow-up:</label></td>
                <td><input type=""text"" class=""number"" id=""time1a"" name=""time1a"" style=""width: 50px;"" value=""14""/>&nbsp;<select id=""time1b"" name=""time1b"" style=""width: 60px; margin-left: 5px;""><option value=""0"">hours</option><option value=""1"" selected=""selected"">days</option></select></td>
            </tr>
            <tr>
                <td valign=""top"">&nbsp;</td>
                <td><label><input type=""checkbox"" id=""mail1"" name=""mail1"" style=""margin-top: 1px;""/>&nbsp;Send mail</label></td>
            </tr>
            <tr>
                <td valign=""top""><label for=""message1"">First message:</label></td>
                <td>
                    <textarea id=""message1"" name=""message1"" rows=""7"" cols=""50"" style=""display: none;""></textarea>
                    <span id=""m1placeholder"">None</span>
                </td>
            </tr>
            <tr><td>&nbsp;</td><td>Add tag:&nbsp;<a href="""" class=""closependingtag"" title=""Time until close pending"">[closependingtime]</a>&nbsp;<a href="""" class=""closependingtag"" title=""Time until closed"">[closetime]</a></td></tr>
            <tr><td>&nbsp;</td><td>&nbsp;</td></tr>
            <tr>
                <td valign=""top""><label for=""time2a"" style=""white-space: nowrap;"">Time until close pending:</label></td>
                <td><input type=""text"" class=""number"" id=""time2a"" name=""time2a"" style=""width: 50px;"" value=""7""/>&nbsp;<select id=""time2b"" name=""time2b"" style=""width: 60px; margin-left: 5px;""><option value=""0"">hours</option><option value=""1"" selected=""selected"">days</option></select>&nbsp;after first follow-up</td>
            </tr>
            <tr>
                <td valign=""top"">&nbsp;</td>
                <td><label><input type=""checkbox"" id=""mail2"" name=""mail2"" style=""margin-top: 1px;""/>&nbsp;Send mail</label></td>
            </tr>
            <tr>
                <td valign=""top""><label for=""message2"" name=""message2"">Second message:</label></td>
                <td>
                    <textarea id=""message2"" name=""message2"" rows=""7"" cols=""50"" style=""display: none;""></textarea>
                    <span id=""m2placeholder"">None</span>
                </td>
            </tr>
            <tr><td>&nbsp;</td><td>Add tag:&nbsp;<a href="""" class=""closependingtag"" title=""Time until close pending"">[closependingtime]</a>&nbsp;<a href="""" class=""closependingtag"" title=""Time until closed"">[closetime]</a></td></tr>
            <tr><td>&nbsp;</td><td>&nbsp;</td></tr>
            <tr>
                <td valign=""top""><label for=""time3a"">Time until closed:</label></td>
                <td><input type=""text"" class=""number"" id=""time3a"" name=""time3a"" style=""width: 50px;"" value=""1""/>&nbsp;<select id=""time3b"" name=""time3b"" style=""width: 60px; margin-left:5px;""><option value=""0"">hours</option><option value=""1"" selected=""selected"">days</option></select>&nbsp;after close pending</td>
            </tr>
        </table>
        <input type=""hidden"" id=""selectedactypes"" name=""selectedactypes"" value=""""/>
        <input type=""hidden"" id=""shownstates"" name=""shownstates"" value=""""/>
        <input type=""hidden"" id=""showntypes"" name=""showntypes"" value=""""/>
    "));
            
            // Returns the form with its single literal child, ready for __BuildControlTree to add
            // to the page.
            return @__ctrl;
        }
        #endregion

        #region <autoclosetypesfrm>
        /// <summary>
        /// Builds a second, near-identical form. Its content is not fixed at build time; it is
        /// produced when the page renders.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlautoclosetypesfrm()
        {
            
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
                
            // 
            // autoclosetypesfrm
            // 
            System.Web.UI.HtmlControls.HtmlForm @__ctrl1 = new System.Web.UI.HtmlControls.HtmlForm();
            

            // Stores the form in the page's autoclosetypesfrm field, as the first builder does
            // with its own form.
            autoclosetypesfrm = @__ctrl1;
            
            @__ctrl1.ID = "autoclosetypesfrm";
            @__ctrl1.Method = "post";
            @__ctrl1.Enctype = "multipart/form-data";
            @__ctrl1.Attributes.Add("class", "frmConfigPopup");
            // Because a render delegate is set, this form's inner HTML comes from
            // __Renderautoclosetypesfrm instead of from child controls. The queries therefore run
            // during rendering, once per request.
            @__ctrl1.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderautoclosetypesfrm));
            
            @__ctrl = @__ctrl1;
            
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes this form's body directly to the writer, mixing fixed markup with comma-joined
        /// ids read for the auto-close entry named by Request["id"].
        /// </summary>
        private void __Renderautoclosetypesfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            @__w.Write(@"
        ");
            // tstates receives the type rows from the join of htbltickettypes with
            // htblautomaticclosetickettypes, limited to rows whose autocloseid matches the
            // request's id value, which is bound as @p1.
            System.Data.DataTable tstates = LS.DB.ExecuteDataset("SELECT htbltickettypes.tickettypeid, htbltickettypes.typename,\r\n                                                htbltickettypes.icon FROM htbltickettypes INNER JOIN htblautomaticclosetickettypes ON \r\n                                                htbltickettypes.tickettypeid = htblautomaticclosetickettypes.tickettypeid\r\n                                                WHERE htblautomaticclosetickettypes.autocloseid=@p1", new System.Data.IDbDataParameter[] { LS.DB.NewDBParameter("@p1", Request["id"]) });
            // tAutoClose receives the ticketstateid values linked to the same autocloseid, which
            // is again taken from Request["id"].
            System.Data.DataTable tAutoClose = LS.DB.ExecuteDataset("SELECT ticketstateid FROM htblautomaticcloseticketstates WHERE autocloseid = @p1", new System.Data.IDbDataParameter[] { LS.DB.NewDBParameter("@p1", Request["id"]) });

            // Writes the states and types layout. Unlike autoclosefrm, the type columns have no
            // display:none here, so both lists are visible. The tstates and ttypes tables are
            // still written empty.
            @__w.Write("\r\n        <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size" +
                    ":12px;border: solid 1px #ccc;padding: 5px;background-color: #fafafa;box-shadow" +
                    ": 1px 1px 1px #ccc;margin-bottom: 7px;\">\r\n            <tr>\r\n                <td v" +
                    "align=\"top\"><div style=\"width: 75px;\">Ticket states:</div></td>\r\n                " +
                    "<td valign=\"top\">\r\n                    <table id=\"tstates\" style=\"display: block;" +
                    " max-height: 150px; overflow-y: auto; float: left; min-width: 200px; border: so" +
                    "lid 1px #cccccc; box-shadow: 1px 1px 0 #ccc inset; background-color: #ffffff;\"><" +
                    "/table>\r\n                </td>\r\n                <td valign=\"top\"><div style=\"w" +
                    "idth: 75px;\">Ticket types:</div></td>\r\n                <td valign=\"top\"><table id=" +
                    "\"ttypes\" style=\"display: block; max-height: 150px; overflow-y: auto; float: le" +
                    "ft; min-width: 200px; border: solid 1px #cccccc; box-shadow: 1px 1px 0 #ccc inse" +
                    "t; background-color: #ffffff;\"></table></td>\r\n            </tr>\r\n            <tr>\r" +
                    "\n                <td>&nbsp;</td>\r\n                <td><a class=\"btn\" id=\"selectalls" +
                    "tates\" style=\"margin-left: 10px;\" rel=\"1\">Select all available states</a></td>" +
                    "\r\n                <td>&nbsp;</td>\r\n                <td><a class=\"btn\" id=\"selectallt" +
                    "ypes\" style=\"margin-left: 10px;\" rel=\"1\">Select all available types</a></td>\r\n " +
                    "           </tr>\r\n        </table>\r\n        ");
            // Joins the type ids into a comma list. For example, rows with ids 3, 7 and 12 give
            // "3,7,12". If there are no rows, the list stays "".
            string selectedTypes = "";
            foreach (System.Data.DataRow dr in tstates.Rows)
            {
                // Skips ids whose text is empty, which includes DBNull because its ToString gives
                // "". This keeps the list from getting stray or doubled commas.
                if (dr["tickettypeid"].ToString() != "")
                {
                    // A comma is added only once the list already holds an id, so there is never a
                    // leading comma.
                    if (selectedTypes != "")
                    {
                        selectedTypes += ",";
                    }
                    // Concatenating the object value uses its ToString, giving the same text that
                    // the check above tested.
                    selectedTypes = selectedTypes + dr["tickettypeid"];
                }
            }
            

            // Builds the state id list in the same way from tAutoClose. For example, ids 1 and 4
            // give "1,4".
            string selectedTstate = "";
            foreach (System.Data.DataRow dr in tAutoClose.Rows)
            {
                if (dr["ticketstateid"].ToString() != "")
                {
                    if (selectedTstate != "")
                    {
                        selectedTstate += ",";
                    }
                    selectedTstate = selectedTstate + dr["ticketstateid"];
                }
            }

            // The type list becomes the value of the showntypes hidden input, written as-is
            // between the quotes.
            @__w.Write("\r\n        <input type=\"hidden\" id=\"showntypes\" name=\"showntypes\" value=\"");
            @__w.Write(selectedTypes);
            @__w.Write("\"/>\r\n        <input type=\"hidden\" id=\"shownstates\" name=\"shownstates\" valu" +
                    "e=\"");
            // The state list fills the shownstates hidden input. An entry with no linked states
            // writes value="".
            @__w.Write(selectedTstate);
            // selectedactypes is always written empty here. Nothing in this method puts a value in
            // it.
            @__w.Write("\"/>\r\n        <input type=\"hidden\" id=\"selectedactypes\" name=\"selectedactypes" +
                    "\" value=\"\"/>\r\n    ");
            
        }
        #endregion


        #region __BuildControlTree
        /// <summary>
        /// Sets up the page object itself. It must run before any child or render delegate is used.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(configuration_helpdeskemail_helpdeskemailactions_aspx __ctrl)
        {
            // Responses are sent as UTF-8, view state is turned off for the whole page, and posted
            // values are not checked by event validation.
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            
            // Culture is set before any form is built, so any culture-dependent formatting during
            // the build already uses it.
            this.InitializeCulture();
            // Each form builder returns an HtmlForm, and each one is added as a child of the page
            // right after it is built. The resulting child order is addemailaccountfrm, Form2,
            // addtemplatefrm, frmchangetemplatetext, frmchangetemptt, frmAddRule, editrulefrm,
            // autoclosefrm, autoclosetypesfrm.
            System.Web.UI.HtmlControls.HtmlForm @__ctrl1 = this.__BuildControladdemailaccountfrm();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl2 = this.__BuildControlForm2();
            
            @__parser.AddParsedSubObject(@__ctrl2);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl3 = this.__BuildControladdtemplatefrm();
            
            @__parser.AddParsedSubObject(@__ctrl3);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl4 = this.__BuildControlfrmchangetemplatetext();
            
            @__parser.AddParsedSubObject(@__ctrl4);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl5 = this.__BuildControlfrmchangetemptt();
            
            @__parser.AddParsedSubObject(@__ctrl5);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl6 = this.__BuildControlfrmAddRule();
            
            @__parser.AddParsedSubObject(@__ctrl6);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl7 = this.__BuildControleditrulefrm();
            
            @__parser.AddParsedSubObject(@__ctrl7);
            // The auto-close form becomes the eighth child. Its builder also fills the page's
            // autoclosefrm field at this point.
            System.Web.UI.HtmlControls.HtmlForm @__ctrl8 = this.__BuildControlautoclosefrm();
            
            @__parser.AddParsedSubObject(@__ctrl8);
            // autoclosetypesfrm is the ninth and last child. Its database reads wait until it
            // renders, not until it is added here.
            System.Web.UI.HtmlControls.HtmlForm @__ctrl9 = this.__BuildControlautoclosetypesfrm();
            
            @__parser.AddParsedSubObject(@__ctrl9);
            // With this delegate set, the page's child rendering goes through __Render__control1,
            // which is handed the page as its container. Whatever order that method uses decides
            // where each of the nine forms appears in the output.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        #endregion
    }
}
