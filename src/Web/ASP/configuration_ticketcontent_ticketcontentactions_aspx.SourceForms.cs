/*
 * Builds the markup for the popup forms on a ticket-type configuration page. Each builder method
 * creates an HtmlForm, stores it in the page's matching field, and gives it either one fixed
 * literal child or a render delegate. The delegates run while the page renders and write HTML
 * straight to the HtmlTextWriter, reading shared page state as they go: Request["id"], ReturnList
 * and icons. The ticket-type delete form lists the other enabled types that can replace the one
 * being removed. When ReturnList has entries, that form also warns which configurations use the
 * type.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    ///ticketcontentactions_aspx 的 AutoGen 类型
    ///</summary>
    public partial class configuration_ticketcontent_ticketcontentactions_aspx : global::configuration_TicketContent_TicketContentActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Writes a two-cell table. The left cell lists candidate replacement types and the right
        /// cell holds an optional warning. A hidden "newid" input follows the table; this method
        /// writes it empty and gives it no value.
        /// </summary>
        private void __Renderdeltickettypefrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n        <table>\r\n            <tr>\r\n                " +
                    "<td valign=\"top\">\r\n                    <p style=\"width: 400px;\">All tickets wi" +
                    "th this type will change to the following type:</p>\r\n        \r\n                  " +
                    "  ");
            // The query excludes the type named by the request's "id" value and any type whose
            // enabled flag is not 1, and sorts by name. The id is passed as the parameter @p1
            // rather than being concatenated into the SQL text.
            System.Data.DataTable replacementTypes = LS.DB.ExecuteDataset("SELECT tickettypeid, typename, icon FROM htbltickettypes WHERE tickettypei" +
                        "d <> @p1 AND enabled = 1 ORDER BY typename", LS.DB.NewDBParameter("@p1", Request["id"]));
            __w.Write("\r\n        \r\n                    <div style=\"max-height: 350px; overflow-y: auto;\">\r\n     " +
                    "                   <table id=\"replacementTypesTbl\" cellpadding=\"5\" cellspacing=\"5\">\r\n" +
                    "                            ");
            // Writes one row per replacement type; if the query returns no rows, the table is
            // written empty. The row's data-id attribute carries the type id, HTML-encoded.
            foreach (System.Data.DataRow dr in replacementTypes.Rows) {
                __w.Write("\r\n                                <tr data-id=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(dr["tickettypeid"]));
                __w.Write("\">\r\n                                    <td><img alt=\"\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("helpdesk/icons/");
                // The icon file name is URL-encoded, not HTML-encoded, because it is used as a
                // path segment under helpdesk/icons/.
                __w.Write(System.Web.HttpUtility.UrlEncode(dr["icon"].ToString()));
                __w.Write("\" valign=\"absbottom\" width=\"16\" height=\"16\"/></td>\r\n                              " +
                        "      <td>");
                __w.Write(System.Web.HttpUtility.HtmlEncode(dr["typename"]));
                __w.Write("</td>\r\n                                </tr>\r\n                            ");
            }
            __w.Write("\r\n                        </table>\r\n                    </div>\r\n               " +
                    " </td>\r\n                <td valign=\"top\">\r\n                    ");
            // The warning block is written only when ReturnList holds at least one entry; with an
            // empty list the right cell contains only whitespace.
            if (ReturnList.Count > 0) {
                __w.Write("\r\n                        <table style=\"background: #ffffd5; padding: 3px; color: #" +
                        "262626; line-height: 20px; border-radius: 3px; margin: 0px 0px 5px 0px; width: 42" +
                        "0px;\">\r\n                            <tr>\r\n                                <td val" +
                        "ign=\"top\"><img alt=\"\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/p2.gif\" align=\"absbottom\" width=\"20\" height=\"20\"/></td>\r\n               " +
                        "                 <td valign=\"top\">\r\n                                    <p styl" +
                        "e=\"margin-top: 0px;\">\r\n                                        <b>Warning: </b>" +
                        "this ticket type is used in the following configurations. The ticket type will be" +
                        " replaced with the one selected.\r\n                                    </p>\r\n      " +
                        "                              <div style=\"max-height: 320px; overflow-y: auto;\">\r\n" +
                        "                                        <ul style=\"list-style-type: none; margin: 0" +
                        "px 0px 20px 15px; padding: 0px;\">\r\n                                            " +
                        "");
                // Each entry is dynamic, so its members Image, Title, Link and Data are resolved
                // at run time. An entry missing one of them fails with a binder exception while
                // the page is rendering. Image is HTML-encoded, while Title and Link are written
                // as they are.
                foreach (dynamic e in ReturnList) {
                    __w.Write("\r\n                                                    <li>\r\n                       " +
                            "                                 <table>\r\n                                          " +
                            "          <tr>\r\n                                                                <td><" +
                            "img alt=\"\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(e.Image));
                    __w.Write("\" width=\"16\" height=\"16\" align=\"absbottom\"/></td>\r\n                             " +
                            "                   <td style=\"width: 100%;\"><b>");
                    __w.Write(e.Title);
                    __w.Write(":</b></td>\r\n                                                                <td al" +
                            "ign=\"right\">\r\n                                                                    " +
                            "<a href=\"");
                    __w.Write(LS.General.PathPrefix());
                    // The Edit link is built by putting the entry's Link directly after
                    // PathPrefix(), so Link is expected to be a path relative to that prefix.
                    __w.Write(e.Link);
                    __w.Write("\" target=\"_blank\" style=\"float: right; font-size: 12px;\">Edit</a>\r\n             " +
                            "                                                   </td>\r\n                           " +
                            "                                 </tr>\r\n                                            " +
                            "                </table>\r\n                                                        <" +
                            "ul style=\"margin: 0px 0px 10px 40px; padding: 0px;\" id=\"");
                    // Chooses the nested list's id from the entry's title, ignoring case. For
                    // example, "Automatic Closing Rules" lowercases to a match and gives id
                    // "autoCloseConflicts", while any other title gives "templateConflicts".
                    __w.Write((e.Title.ToLower() == "automatic closing rules") ? "autoClose" : "template");
                    __w.Write("Conflicts\">\r\n                                                            ");
                    // Data must enumerate KeyValuePair<int, string>. Each pair becomes one list
                    // item, with the key in data-id and the value as the label text.
                    foreach (System.Collections.Generic.KeyValuePair<int, string> pair in e.Data) {
                        __w.Write("\r\n                                                                <li data-id=\"");
                        // The cast to object selects the HtmlEncode(object) overload, which
                        // encodes the integer's string form; for example, key 42 is written as
                        // "42".
                        __w.Write(System.Web.HttpUtility.HtmlEncode((object)pair.Key));
                        __w.Write("\">\r\n                                                                    <label>");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(pair.Value));
                        __w.Write("</label>\r\n                                                                </li>\r\n" +
                                "                                                            ");
                    }
                    __w.Write("\r\n                                                        </ul>\r\n                 " +
                            "                               </li>\r\n                                          " +
                            "  ");
                }
                __w.Write("\r\n                                        </ul>\r\n                                  " +
                        "  </div>\r\n                                </td>\r\n                            </t" +
                        "r>\r\n                        </table>\r\n                    ");
            }
            // Closes the outer table and writes the empty hidden "newid" input after it, inside
            // the same form.
            __w.Write("\r\n                </td>\r\n            </tr>\r\n        </table>\r\n        <input ty" +
                    "pe=\"hidden\" id=\"newid\" name=\"newid\"/>\r\n    ");
        }
        
        /// <summary>
        /// Creates the add-template-category form and assigns it to the page field before setting
        /// its properties, so the field and the built control are the same object. The form posts
        /// as multipart/form-data and carries the CSS class frmConfigPopup.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControladdtemplatecategoryfrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.addtemplatecategoryfrm = @__ctrl;
            @__ctrl.ID = "addtemplatecategoryfrm";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Unlike the other builders here, this form gets its content as one parsed
            // LiteralControl child instead of a render delegate. The content is a single text
            // input named "name" with the class "required".
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        <table>\r\n            <tr>\r\n                <td><label for=\"name\">Name:<" +
                        "/label></td>\r\n                <td><input type=\"text\" id=\"name\" name=\"name\" sty" +
                        "le=\"width: 250px;\" class=\"required\"/></td>\r\n            </tr>\r\n        </table>" +
                        "\r\n    "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the add-source form with the same id, method, encoding and class pattern as the
        /// other builders. Its body comes from __Renderaddsourcefrm instead of child controls.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControladdsourcefrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.addsourcefrm = @__ctrl;
            @__ctrl.ID = "addsourcefrm";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            // With a render delegate set, the form writes its content by calling
            // __Renderaddsourcefrm at render time rather than by rendering child controls.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderaddsourcefrm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes a table with a required Name input, an icon picker and a Description textarea.
        /// The field names name, icon and description are the names the post will carry.
        /// </summary>
        private void __Renderaddsourcefrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write(" \r\n    <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;fon" +
                    "t-size:12px\">\r\n        <tr>\r\n            <td valign=\"top\">Name:</td>\r\n            " +
                    "<td valign=\"top\"><input type=\"text\" id=\"name\" name=\"name\" class=\"required\" style" +
                    "=\"width: 220px;\"/></td>\r\n        </tr>\r\n        <tr>\r\n            <td>Icon:</td>\r\n" +
                    "            <td>\r\n                <select name=\"icon\" title=\"icon\" id=\"icon\" cla" +
                    "ss=\"selectp\">\r\n                    ");
            // Writes one option per entry in icons; an empty collection leaves the select with no
            // options. Each option's data-content attribute holds an img snippet written as
            // markup, which uses single quotes inside the double-quoted attribute.
            foreach (string s in icons) {
                __w.Write("\r\n                        <option data-content=\"<img align=\'absbottom\' style=\'fl" +
                        "oat:none\' width=\'16\' height=\'16\' src=\'");
                __w.Write(LS.General.PathPrefix());
                __w.Write("helpdesk/icons/");
                // In the src path the file name is URL-encoded, while in the label and value it is
                // HTML-encoded. For example, a name containing "&" appears as "&amp;" in the
                // markup, and the browser posts the original character back as the icon value.
                __w.Write(System.Web.HttpUtility.UrlEncode(s));
                __w.Write("\'>&nbsp");
                __w.Write(System.Web.HttpUtility.HtmlEncode(s));
                __w.Write("\" value=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(s));
                __w.Write("\"></option>\r\n                    ");
            }
            __w.Write("\r\n                </select>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n    " +
                    "        <td valign=\"top\">Description:</td>\r\n            <td valign=\"top\"><textare" +
                    "a id=\"description\" name=\"description\" rows=\"2\" style=\"width: 220px;\"></textarea></" +
                    "td>\r\n        </tr>\r\n    </table>\r\n");
        }
        
        
        /// <summary>
        /// Builds the delete-source form in the same way as addsourcefrm: it assigns the page
        /// field, posts as multipart/form-data with the class frmConfigPopup, and takes its body
        /// from the __Renderdelsourcefrm delegate.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControldelsourcefrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.delsourcefrm = @__ctrl;
            @__ctrl.ID = "delsourcefrm";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderdelsourcefrm));
            return @__ctrl;
        }
    }
}

#pragma warning restore 1591
