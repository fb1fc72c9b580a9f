/*
 * Builds and renders HTML popup forms for managing helpdesk email templates. Each builder method
 * creates an HtmlForm that posts multipart data, stores it in the page field of the same name and
 * registers a render delegate, so the form's inner markup is written directly to the
 * HtmlTextWriter. The add form writes blank inputs. The edit form loads the template named by the
 * request's id, prefills the same inputs and rewrites inline cid image references into download
 * URLs. Both leave the empty tstates, ttypes and tpriorities tables and the shown* hidden fields
 * for page script to work with, and the subject/text form loads only subject and text.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using LS.Extensions;
using LS.Enums;
using LS.Models.Helpdesk;

namespace ASP
{
public partial class configuration_helpdeskemail_helpdeskemailactions_aspx : global::configuration_HelpdeskEmail_HelpdeskEmailActions, System.Web.IHttpHandler
{
    #region addtemplatefrm

    /// <summary>
    /// Creates the add-template form and sets its id, post method, multipart encoding, popup class
    /// and width. It then hands rendering of the form's content to __Renderaddtemplatefrm, so the
    /// form has no child controls of its own.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private System.Web.UI.HtmlControls.HtmlForm __BuildControladdtemplatefrm()
    {
        System.Web.UI.HtmlControls.HtmlForm result = new System.Web.UI.HtmlControls.HtmlForm();
		  // The field is assigned before the form is configured, so the page's addtemplatefrm
		  // reference and the returned object are the same instance.
		  addtemplatefrm = result;
		  result.ID = @"addtemplatefrm";
		  result.Method = @"post";
		  result.Enctype = @"multipart/form-data";
		  result.Attributes.Add(@"class", @"frmConfigPopup");
		  result.Attributes.Add(@"style", @"max-width: 940px;");
		// With a render delegate set, HtmlForm still writes its own form tag and calls this method
		// for the content between the tags.
		result.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderaddtemplatefrm));
		  return result;
    }

    /// <summary>
    /// Writes the empty add-template markup. Nothing is read from the database, so every input
    /// starts blank apart from the two checked boxes and the reply-type list.
    /// </summary>
    private void __Renderaddtemplatefrm(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer)
    {
        // For a new template the Enabled and Add note history boxes start checked, and the name
        // input carries the required class.
        __w.Write(" \r\n        <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px;\">\r\n            <tr>\r\n                <td>Name:</td>\r\n                <td><input type=\"text\" id=\"name\" name=\"name\" style=\"width: 650px;\" class=\"required\"/></td>\r\n            </tr>\r\n            <tr><td>&nbsp;</td><td>&nbsp;</td></tr>\r\n            <tr>\r\n                <td>&nbsp;</td>\r\n                <td>\r\n                    <table>\r\n                        <tr>\r\n                            <td><input type=\"checkbox\" id=\"enabled\" name=\"enabled\" checked=\"checked\" style=\"margin-left: -2px;\"/></td>\r\n                            <td><label for=\"enabled\">Enabled</label></td>\r\n                        </tr>\r\n                    </table>\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td>&nbsp;</td>\r\n                <td>\r\n                    <table>\r\n                        <tr>\r\n                            <td><input type=\"checkbox\" id=\"addnotehistory\" name=\"addnotehistory\" checked=\"checked\" style=\"margin-left: -2px;\"/></td>\r\n                            <td><label for=\"addnotehistory\">Add note history</label></td>\r\n                        </tr>\r\n                    </table>\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td>Auto-reply options:</td>\r\n                <td>\r\n                    <select id=\"autoreplyoptions\" name=\"autoreplyoptions\" style=\"width: auto;\">\r\n                        ");
				// Enum.GetValues returns the members ordered by value, so the options appear in
				// that order. Each option's value is the member's integer and its text is
				// GetDescription. For example, a member with value 2 produces <option value="2" >
				// followed by its description.
				foreach (ReplyType value in Enum.GetValues(typeof(ReplyType))) {
					// ReplyType.None is never offered, so a template cannot be created with that
					// reply type from this list.
					if(value != ReplyType.None) {
						__w.Write("\r\n                            <option value=\"");
						__w.Write((int) value);
						__w.Write("\" >");
						__w.Write(value.GetDescription()
                                );
						__w.Write("</option>\r\n                        ");

					}
				}

        __w.Write("\r\n                    </select>\r\n                    <img align=\"absmiddle\" class=\"infoImageBalloon2\" id=\"autoreplyinfo\" style=\"cursor: help; margin-top: 2px; margin-left: 5px;display: none\" src=\"");
				// The icon path is prefixed with General.PathPrefix() rather than written as a
				// fixed path. The icon and the error span both start hidden.
				__w.Write(General.PathPrefix()
                        );
				// The state, type and priority tables are written empty, and the hidden subject,
				// showntypes, shownstates and shownpriorities inputs have no value here. The edit
				// form fills the shown* inputs from the stored template instead.
				__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1State change will not be triggered when changing the state while sending a note.\"/>\r\n                    <span id=\"templateoptionserr\" style=\"color: red; display: none; margin-left: 5px;\">All states and types have been used for this auto-reply option.</span> \r\n                </td>\r\n            </tr>\r\n        </table>\r\n        <table id=\"templateoptions\" cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px;border: solid 1px #ccc;padding: 5px;margin-left: 111px;background-color: #fafafa;box-shadow: 1px 1px 1px #ccc;\">\r\n            <tr>\r\n                <td valign=\"top\">Ticket states:</td>\r\n                <td valign=\"top\" class=\"templateoptionstypes\">Ticket types:</td>\r\n                <td valign=\"top\" class=\"templateoptionslists\">Ticket priorities:</td>\r\n            </tr>\r\n            <tr>\r\n                <td valign=\"top\"><table id=\"tstates\" style=\"display: block; max-height: 150px; overflow-y: auto; float: left; min-width: 200px; border: solid 1px #cccccc; box-shadow: 1px 1px 0 #ccc inset; background-color: #ffffff;\"></table></td>\r\n                <td valign=\"top\" class=\"templateoptionstypes\">\r\n                    <table id=\"ttypes\" style=\"display: block; max-height: 150px; overflow-y: auto; float: left; min-width: 200px; border: solid 1px #cccccc; box-shadow: 1px 1px 0 #ccc inset; background-color: #ffffff;\"></table>\r\n                    <span id=\"templateoptionstypeserr\" style=\"color: red; display: none; margin-left: 5px;\">All types have been used for this auto-reply option and state combination.</span>\r\n                </td>\r\n                <td valign=\"top\"  class=\"templateoptionslists\"><table id=\"tpriorities\" style=\"display: block; max-height: 150px; overflow-y: auto; float: left; min-width: 200px; border: solid 1px #cccccc; box-shadow: 1px 1px 0 #ccc inset; background-color: #ffffff;\"></table></td>\r\n            </tr>\r\n            <tr>\r\n                <td><a class=\"btn\" id=\"selectallstates\" style=\"margin-left: 10px;\" rel=\"1\">Select all available states</a></td>\r\n                <td class=\"templateoptionstypes\"><a class=\"btn\" id=\"selectalltypes\" style=\"margin-left: 10px;\" rel=\"1\">Select all available types</a></td>\r\n                <td class=\"templateoptionslists\"><a class=\"btn\" id=\"selectallpriorities\" style=\"margin-left: 10px;\" rel=\"1\">Select all available priorities</a></td>\r\n            </tr>\r\n        </table>\r\n        <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">\r\n            <tr>\r\n                <td style=\"vertical-align: top;\">Text:</td>\r\n                <td><textarea rows=\"30\" cols=\"50\" style=\"height: 100px;\" id=\"templatetext\" name=\"templatetext\"></textarea></td>\r\n            </tr>\r\n            <tr>\r\n                <td>Tags:</td>\r\n                <td>\r\n                    <div>\r\n                        <div id=\"tagbtns\">\r\n                            <ul style=\"padding: 0px; list-style: none; margin: 0px;\">\r\n                                <li><a class=\"addtag\" href=\"#\">[useremail]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[userid]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[username]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[ticketid]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[subject]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[state]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[tickettype]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[agentemail]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[agentid]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[agentname]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[updateremail]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[updaterid]</a></li>\r\n                                <li style=\"margin-right: 0px;\"><a class=\"addtag\" href=\"#\">[updatername]</a></li>\r\n                            </ul>\r\n                        </div>\r\n                    </div>\r\n                </td>\r\n            </tr>  \r\n        </table>\r\n        <input type=\"text\" id=\"subject\" name=\"subject\" style=\"display: none;\"/>\r\n        <input type=\"hidden\" id=\"showntypes\" name=\"showntypes\"/>\r\n        <input type=\"hidden\" id=\"shownstates\" name=\"shownstates\"/>\r\n        <input type=\"hidden\" id=\"shownpriorities\" name=\"shownpriorities\"/>\r\n    ");
    }

    #endregion

    #region frmchangetemplatetext

    /// <summary>
    /// Creates the edit form with the same settings as the add form and registers
    /// __Renderfrmchangetemplatetext for its content.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmchangetemplatetext()
    {
        System.Web.UI.HtmlControls.HtmlForm result = new System.Web.UI.HtmlControls.HtmlForm();
		  frmchangetemplatetext = result;
		  result.ID = @"frmchangetemplatetext";
		  result.Method = @"post";
		  result.Enctype = @"multipart/form-data";
		  result.Attributes.Add(@"class", @"frmConfigPopup");
		  result.Attributes.Add(@"style", @"max-width: 940px;");
		result.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderfrmchangetemplatetext));
		  return result;
    }

    /// <summary>
    /// Loads one template by Request["id"] together with its linked ticket types, states and
    /// priorities. It then writes the same layout as the add form with every field prefilled.
    /// </summary>
    private void __Renderfrmchangetemplatetext(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer)
    {
        __w.Write(" \r\n        ");
			// The two left outer joins return one row per linked ticket type, each repeating the
			// template columns, or a single row with null type columns when no type is linked.
			// Rows[0] is used for the template fields, so an id that matches no template throws
			// here.
			DataTable dt = DB.ExecuteDataset("SELECT htblemailtemplates.templateid, htblemailtemplates.name, htblemailtemplates.text, htblemailtemplates.replytype,\r\n                                                htbltickettypes.tickettypeid, htbltickettypes.typename, htblemailtemplates.addnotehistory, htblemailtemplates.addnotehistory,\r\n                                                htbltickettypes.icon, htblemailtemplates.enabled FROM htblemailtemplates LEFT OUTER JOIN\r\n                                                htblemailtemplatestickettypes ON htblemailtemplates.templateid = htblemailtemplatestickettypes.templateid LEFT OUTER JOIN\r\n                                                htbltickettypes ON htblemailtemplatestickettypes.tickettypeid = htbltickettypes.tickettypeid \r\n                                                WHERE htblemailtemplates.templateid=@p1", DB.NewDBParameter("@p1", Request["id"]));
			// States and priorities come from separate queries with one row per linked value. They
			// are not joined into the first query, which would multiply its rows.
			DataTable templateStates = DB.ExecuteDataset("SELECT ticketstateid FROM htblemailtemplatesticketstates WHERE templateid = @p1", DB.NewDBParameter("@p1", Request["id"]));
			DataTable templatePriorities = DB.ExecuteDataset("SELECT priority FROM htblemailtemplatespriorities WHERE templateid = @p1", DB.NewDBParameter("@p1", Request["id"]));

			// The loop below copies text into parsedtext and replaces each src="cid:..." reference
			// with a URL to the getemailtemplateattachment action. prestring marks the first
			// character not yet copied.
			string text = dt.Rows[0]["text"].ToString();
            string parsedtext = "";
            string uid = "";
            int prestring = 0;
            int pos;
            // The search runs on the remainder after prestring, so pos is relative to that
            // remainder. The next line turns it back into an absolute index.
            while ((pos = text.Substring(prestring, text.Length - prestring).IndexOf("src=\"cid:")) > -1)
            {
                pos += prestring;
                // 9 is the length of src="cid:, so pos + 9 is the first character of the content
                // id and posEnd is its closing quote. For <img src="cid:ab">, pos is 5, the id
                // starts at 14 and posEnd is 16, giving the id "ab"; lEnd, the next '>', is 17.
                int posEnd = text.Substring(pos + 9).IndexOf('"') + pos + 9;
                int lEnd = text.Substring(pos + 9).IndexOf(">") + pos + 9;
                // nam holds the text of the last alt=" found before the tag's closing '>'. If that
                // is empty or there is none, nam falls back to the content id.
                int lenOfAlt = text.Substring(0, lEnd).LastIndexOf("alt=\"");
                string nam = lenOfAlt == -1 ? "" : text.Substring(lenOfAlt + 5, text.Substring(lenOfAlt + 5).IndexOf('"'));
                if (nam == "")
                {
                    nam = text.Substring(pos + 9, posEnd - pos - 9);
                }
                // uid is cleared for every image, so a failed lookup leaves an empty fileuid
                // rather than the previous image's uid.
                uid = "";
                try
                {
                    // The file uid is found by content id and template id together. If no row
                    // matches, Rows[0] throws and the empty catch leaves uid empty.
                    uid = DB.ExecuteDataset("select uid from htblfiles inner join htblemailtemplatesattachements on htblemailtemplatesattachements.fileid = htblfiles.fileid where htblemailtemplatesattachements.contentid = @p1 AND htblemailtemplatesattachements.templateid = @p2", DB.NewDBParameter("@p1", text.Substring(pos + 9, posEnd - pos - 9)), DB.NewDBParameter("@p2", Request["id"])).Rows[0][0].ToString();
                }
                catch
                {
                }

                // Copies everything from prestring up to and including src=" (pos + 5), then the
                // URL and a closing quote. In the example this copies <img src=" (10 characters),
                // and prestring becomes 17, so the '>' is copied next.
                parsedtext = parsedtext + text.Substring(prestring, pos + 5 - prestring) + "HelpdeskEmailActions.aspx?action=getemailtemplateattachment&fileuid=" + uid + "&templateid=" + Request["id"] + "\"";
                prestring = posEnd + 1;
            }

            // Appends the text after the last replacement. When the text contains no cid
            // reference, parsedtext ends up equal to the whole stored text.
            parsedtext += text.Substring(prestring, text.Length - prestring);

        __w.Write("\r\n        <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">\r\n            <tr>\r\n                <td>Name:</td>\r\n                <td><input type=\"text\" id=\"name\" name=\"name\" value=\"");
				// HTML-encoded because the name is written inside a quoted value attribute.
				__w.Write(HttpUtility.HtmlEncode(dt.Rows[0]["name"]
                        ));
				__w.Write("\" style=\"width: 650px;\" class=\"required\"/></td>\r\n            </tr>\r\n            <tr><td>&nbsp;</td><td>&nbsp;</td></tr>\r\n            <tr>\r\n                <td>&nbsp;</td>\r\n                <td>\r\n                    <table>\r\n                        <tr>\r\n                            <td><input type=\"checkbox\" id=\"enabled\" name=\"enabled\" ");
				// bool.Parse accepts only "True" or "False" in any letter case, so this depends on
				// the column's string form. A null column gives an empty string and throws.
				if(bool.Parse(dt.Rows[0]["enabled"].ToString())) {
					__w.Write("checked=\"checked\"");

				}

        __w.Write(" style=\"margin-left: -2px;\"/></td>\r\n                            <td><label for=\"enabled\">Enabled</label></td>\r\n                        </tr>\r\n                    </table>\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td>&nbsp;</td>\r\n                <td>\r\n                    <table>\r\n                        <tr>\r\n                            <td><input type=\"checkbox\" id=\"addnotehistory\" name=\"addnotehistory\" ");
				if(bool.Parse(dt.Rows[0]["addnotehistory"].ToString())) {
					__w.Write("checked=\"checked\"");

				}

        __w.Write(" style=\"margin-left: -2px;\"/></td>\r\n                            <td><label for=\"addnotehistory\">Add note history</label></td>\r\n                        </tr>\r\n                    </table>\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td>Auto-reply options:</td>\r\n                <td>\r\n                    <select id=\"autoreplyoptions\" name=\"autoreplyoptions\" style=\"width: auto;\">\r\n                        ");
				foreach (ReplyType value in Enum.GetValues(typeof(ReplyType))) {
					if(value != ReplyType.None) {
						__w.Write("\r\n                            <option value=\"");
						__w.Write((int) value);
						__w.Write("\" ");
						// Casting the boxed column to int succeeds only if it holds an Int32. The
						// option whose value equals the stored reply type is marked selected.
						if((int) dt.Rows[0]["replytype"] == (int) value) {
							__w.Write("selected=\"selected\"");

						}

						__w.Write(">");
						__w.Write(value.GetDescription()
                                );
						__w.Write("</option>\r\n                        ");

					}
				}

        __w.Write("\r\n                    </select>\r\n                    <img id=\"autoreplyinfo\" align=\"absmiddle\" class=\"infoImageBalloon2\" style=\"cursor: help; margin-top: 2px; margin-left: 5px;display: none\" src=\"");
				__w.Write(General.PathPrefix() );
        __w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1State change will not be triggered when changing the state while sending a note.\"/>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n        <table id=\"templateoptions\" cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px;border: solid 1px #ccc;padding: 5px;margin-left: 111px;background-color: #fafafa;box-shadow: 1px 1px 1px #ccc;\">\r\n            <tr>\r\n                <td valign=\"top\">Ticket states:</td>\r\n                <td valign=\"top\" class=\"templateoptionstypes\">Ticket types:</td>\r\n                <td class=\"templateoptionslists\" valign=\"top\">Ticket priorities:</td>\r\n            </tr>\r\n            <tr>\r\n                <td valign=\"top\"><table id=\"tstates\" style=\"display: block; max-height: 150px; overflow-y: auto; float: left; min-width: 200px; border: solid 1px #cccccc; box-shadow: 1px 1px 0 #ccc inset; background-color: #ffffff;\"></table></td>\r\n                <td valign=\"top\" class=\"templateoptionstypes\"><table id=\"ttypes\" style=\"display: block; max-height: 150px; overflow-y: auto; float: left; min-width: 200px; border: solid 1px #cccccc; box-shadow: 1px 1px 0 #ccc inset; background-color: #ffffff;\"></table></td>\r\n                <td class=\"templateoptionslists\" valign=\"top\"><table id=\"tpriorities\" style=\"display: block; max-height: 150px; overflow-y: auto; float: left; min-width: 200px; border: solid 1px #cccccc; box-shadow: 1px 1px 0 #ccc inset; background-color: #ffffff;\"></table></td>\r\n            </tr>\r\n            <tr>\r\n                <td><a class=\"btn\" id=\"selectallstates\" style=\"margin-left: 10px;\" rel=\"1\">Select all available states</a></td>\r\n                <td class=\"templateoptionstypes\"><a class=\"btn\" id=\"selectalltypes\" style=\"margin-left: 10px;\" rel=\"1\">Select all available types</a></td>\r\n                <td class=\"templateoptionslists\"><a class=\"btn\" id=\"selectallpriorities\" style=\"margin-left: 10px;\" rel=\"1\">Select all available priorities</a></td>\r\n            </tr>\r\n        </table>\r\n        <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">\r\n            <tr>\r\n                <td style=\"vertical-align: top;\">Text:</td>\r\n                <td><textarea rows=\"30\" cols=\"50\" style=\"height: 100px; resize: none;\" id=\"templatetext\" name=\"templatetext\">");
				// The rewritten text is HTML-encoded so the textarea shows the template markup as
				// literal text. The edited markup is then posted back in templatetext.
				__w.Write(HttpUtility.HtmlEncode(parsedtext
                        ));
				__w.Write("</textarea></td>\r\n            </tr>\r\n            <tr>\r\n                <td>Tags:</td>\r\n                <td>\r\n                    <div>\r\n                        <div id=\"tagbtns\">\r\n                            <ul style=\"padding: 0px; list-style: none; margin: 0px;\">\r\n                                <li><a class=\"addtag\" href=\"#\">[useremail]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[userid]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[username]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[ticketid]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[subject]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[state]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[tickettype]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[agentemail]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[agentid]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[agentname]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[updateremail]</a></li>\r\n                                <li><a class=\"addtag\" href=\"#\">[updaterid]</a></li>\r\n                                <li style=\"margin-right: 0px;\"><a class=\"addtag\" href=\"#\">[updatername]</a></li>\r\n                            </ul>\r\n                        </div>\r\n                    </div>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n        <span id=\"startedreplytype\" style=\"display: none;\">");
				// Keeps the reply type the template was loaded with in a hidden span, separate
				// from the select, which the user can change.
				__w.Write(dt.Rows[0]["replytype"]);
				__w.Write("</span>\r\n        ");

            {
			// Joins the linked ticket type ids into a comma-separated list, skipping rows whose
			// type id is null. Join rows with types 3 and 7 give "3,7", and a template with no
			// types gives its single null row and therefore "".
			string tickettypes = "";
			foreach (DataRow row in dt.Rows) {
				if(row["tickettypeid"].ToString() != "") {
					// A comma is added only before the second and later ids, so the list never
					// starts or ends with one.
					if(tickettypes != "") {
						tickettypes += ",";
					}
					tickettypes += row["tickettypeid"];
				}
			}

            {
			// Same comma-joining as for types, applied to the rows of the separate state query.
			string ticketstates = "";
			foreach (DataRow row in templateStates.Rows) {
				if(row["ticketstateid"].ToString() != "") {
					if(ticketstates != "") {
						ticketstates += ",";
					}
					ticketstates += row["ticketstateid"];
				}
			}

            {
			// Same comma-joining for the stored priorities.
			string priority = "";
			foreach (DataRow row in templatePriorities.Rows) {
				if(row["priority"].ToString() != "") {
					if(priority != "") {
						priority += ",";
					}
					priority += row["priority"];
				}
			}

        // The three lists become the initial values of the shown* hidden inputs, which carry the
        // template's current types, states and priorities. The add form leaves these inputs empty.
        __w.Write("\r\n        <input type=\"hidden\" id=\"showntypes\" name=\"showntypes\" value=\"");
				__w.Write(tickettypes );
        __w.Write("\"/>\r\n        <input type=\"hidden\" id=\"shownstates\" name=\"shownstates\" value=\"");
				__w.Write(ticketstates );
        __w.Write("\"/>\r\n        <input type=\"hidden\" id=\"shownpriorities\" name=\"shownpriorities\" value=\"");
				__w.Write(priority );
        __w.Write("\"/>\r\n    ");

            }
            }
            }

    }

    #endregion

    #region frmchangetemptt

    /// <summary>
    /// Creates the subject and text form. Unlike the two template forms it sets no max-width style,
    /// and its content comes from __Renderfrmchangetemptt.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmchangetemptt()
    {
        System.Web.UI.HtmlControls.HtmlForm result = new System.Web.UI.HtmlControls.HtmlForm();
		  frmchangetemptt = result;
		  result.ID = @"frmchangetemptt";
		  result.Method = @"post";
		  result.Enctype = @"multipart/form-data";
		  result.Attributes.Add(@"class", @"frmConfigPopup");
		result.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderfrmchangetemptt));
		  return result;
    }

    /// <summary>
    /// Reads the template by Request["id"] and writes its subject into an input and its text into a
    /// textarea, both HTML-encoded. Here the stored text is written as it is, without the cid
    /// rewriting used by the edit form. A missing template makes Rows[0] throw.
    /// </summary>
    private void __Renderfrmchangetemptt(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer)
    {
        __w.Write(" \r\n        ");
			DataTable dt = DB.ExecuteDataset("SELECT name, subject, text FROM htblemailtemplates WHERE templateid=@p1", DB.NewDBParameter("@p1", Request["id"]));

        __w.Write("\r\n        <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">\r\n            <tr>\r\n                <td style=\"vertical-align: top;\">Subject:</td>\r\n                <td><input type=\"text\" id=\"subject\" name=\"subject\" value=\"");
				__w.Write(HttpUtility.HtmlEncode(dt.Rows[0]["subject"].ToString()));
				__w.Write("\"/></td>\r\n            </tr>\r\n            <tr>\r\n                <td style=\"vertical-align: top;\">Text:</td>\r\n                <td><textarea rows=\"30\" cols=\"50\" style=\"height: 100px; resize: none;\" id=\"text\" name=\"text\">");
				__w.Write(HttpUtility.HtmlEncode(dt.Rows[0]["text"].ToString())
              );
				__w.Write("</textarea></td>\r\n            </tr>\r\n        </table>\r\n    ");

    }

    #endregion

    #region frmAddRule

    /// <summary>
    /// Creates the add-rule form with a minimum width of 800px and no popup class. It posts
    /// multipart data and takes its content from __RenderfrmAddRule.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmAddRule()
    {
        System.Web.UI.HtmlControls.HtmlForm result = new System.Web.UI.HtmlControls.HtmlForm();
		  frmAddRule = result;
		  result.ID = @"frmAddRule";
		  result.Method = @"post";
		  result.Enctype = @"multipart/form-data";
		  result.Attributes.Add(@"style", @"min-width: 800px;");
		result.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderfrmAddRule));
		  return result;
    }
    #endregion
}
}
