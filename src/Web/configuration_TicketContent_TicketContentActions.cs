/*
 * Builds the popup forms for ticket content configuration: editing a reply template, adding a
 * template, adding values to a custom field, and deleting a ticket type. Each builder method
 * creates an HtmlForm, stores it in the page field of the same name, and sets a render delegate.
 * When the form renders, that delegate writes the form's markup straight to the writer. The edit
 * and add-value forms take the record to show from the "id" request value. The edit form also
 * reads the database and the template files folder to fill in the current text, category and
 * attachments.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using LS;
using LS.Models.Helpdesk;
using Newtonsoft.Json;

public partial class configuration_TicketContent_TicketContentActions : Page
{
    #region load_controls

    protected HtmlForm __BuildControlfrmchangetemplatetext()
    {
        // The form is stored in the page field before its setup is finished, so page code can
        // reach it through that field once the builder has run.
        HtmlForm frmchangetemplatetext = new HtmlForm();
        this.frmchangetemplatetext = frmchangetemplatetext;
        frmchangetemplatetext.ID = "frmchangetemplatetext";
        frmchangetemplatetext.Method = "post";
        frmchangetemplatetext.Enctype = "multipart/form-data";
        frmchangetemplatetext.Attributes["class"] = "frmConfigPopup";
        // With a render delegate set, the form's inner markup comes from the render method below
        // rather than from child controls.
        frmchangetemplatetext.SetRenderMethodDelegate(new RenderMethod(this.__Renderfrmchangetemplatetext));
        return frmchangetemplatetext;
    }
    void __Renderfrmchangetemplatetext(HtmlTextWriter __w, Control parameterContainer)
    {
        __w.Write(" \r\n        ");
// Loads the template chosen by the "id" request value. Every dt.Rows[0] read below assumes a
// matching row exists; with no row, the first of those reads throws.
DataTable dt = LS.DB.ExecuteDataset("SELECT name, text, categoryid FROM htbltemplates WHERE templateid=@p1", LS.DB.NewDBParameter("@p1", Request["id"]));
	DataTable dtc = LS.DB.ExecuteDataset("SELECT * FROM htbltemplatecategories");
        __w.Write("\r\n        <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">\r\n            <tbody>\r\n                <tr>\r\n                    <td>Name:</td>\r\n                    <td><input type=\"text\" id=\"name\" name=\"name\" value=\"");
__w.Write(HttpUtility.HtmlEncode(dt.Rows[0]["name"]));
        __w.Write("\" style=\"width: 300px;\" class=\"required\"/></td>\r\n                </tr>\r\n                ");
// Rewrites each inline image reference of the form src="cid:[draggedimg]@name" into a URL under
// helpdesk/templatefiles. The stored file is named "_", then the template id, then "_", then the
// name. indexn marks where the unprocessed rest of the text starts.
string textarea = dt.Rows[0]["text"].ToString();
            string strreplacedimages = "";
            int indexn = 0;
            int indexr;
            // The search runs only on the rest of the text, so the match position is relative to
            // indexn. The next line adds indexn back to get the absolute position.
            while ((indexr = textarea.Substring(indexn, textarea.Length - indexn).IndexOf("src=\"cid:[draggedimg]@")) > -1)
            {
                indexr += indexn;
                // Finds the closing quote after the image name. The search starts at offset 15,
                // inside the marker, which contains no quote. The code relies on a closing quote
                // being there.
                int indexq = textarea.Substring(indexr + 15).IndexOf('"') + indexr + 15;
                // The marker is 22 characters long, so the image name starts at indexr + 22. Up to
                // indexr + 5 is kept, which ends just after src=". Example with id 7: `<img
                // src="cid:[draggedimg]@a.png">` gives indexr 5 and indexq 32. The name is
                // Substring(27, 5) = "a.png", so the output is `<img src="` + prefix +
                // `helpdesk/templatefiles/_7_a.png"`.
                strreplacedimages += textarea.Substring(indexn, indexr + 5 - indexn) + LS.General.PathPrefix() + "helpdesk/templatefiles/_" + Request["id"] + "_" + textarea.Substring(indexr + 22, indexq - (indexr + 22)) + "\"";
                // Processing resumes just past the closing quote, so the quote already written on
                // the line above is not copied a second time.
                indexn = indexq + 1;
            }
            // Appends the text after the last match. If nothing matched, this is the whole text
            // unchanged.
            strreplacedimages += textarea.Substring(indexn, textarea.Length - indexn);
        __w.Write("\r\n                <tr>\r\n                    <td valign=\"top\">Text:</td>\r\n                    <td><textarea rows=\"10\" cols=\"170\" style=\"resize: none;\" class=\"\" id=\"templatetext\" name=\"templatetext\">");
__w.Write(HttpUtility.HtmlEncode(strreplacedimages));
        __w.Write("</textarea></td>\r\n                </tr>\r\n                <tr><td></td><td id=\"pasteBtn\" style=\"text-align: center\"></td></tr>\r\n                <tr><td></td><td><img src=\"");
__w.Write(General.PathPrefix());
        __w.Write("images/lightbulb.png\"/><span style=\"color: blue\"> &nbsp;Hint: You can add following variables to automatically insert user and/or agent information : <br/><br/>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;%USERNAME% , %USERCOMPANY% , %USEREMAIL% , %AGENTNAME% , %AGENTEMAIL%</span></td></tr>\r\n                <tr>\r\n                    <td><label for=\"templatecategory\">");
__w.Write(Tr.Do("Category"));
        __w.Write(":</label></td>\r\n                    <td>\r\n                        <select id=\"templatecategory\" name=\"templatecategory\">\r\n                            ");
// Lists every category. The option whose id matches the template's categoryid is marked selected.
// The ids are compared as strings, which avoids depending on the column types.
foreach (DataRow rowc in dtc.Rows)
            {
        __w.Write("\r\n                                    <option value=\"");
__w.Write(rowc["categoryid"]);
        __w.Write("\" ");
if (rowc["categoryid"].ToString() == dt.Rows[0]["categoryid"].ToString()) { 
        __w.Write("selected=\"selected\"");
}
        __w.Write(">");
__w.Write(HttpUtility.HtmlEncode(rowc["name"]));
        __w.Write("</option> \r\n                                ");
} 
        __w.Write("\r\n                        </select>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td valign=\"top\"><label for=\"templatefiles\">");
__w.Write(Tr.Do("Files"));
        __w.Write(":</label></td>\r\n                    <td>\r\n                        <div style=\"position: relative;\">\r\n                            <a id=\"ButtonBrowseOverlap\" title=\"");
__w.Write(Tr.Do("Drag & drop documents on the text area above to add multiple attachments at once"));
        __w.Write(".\" class=\"btn infoIcon\" style=\"min-width: 105px;margin-left:0px;margin-bottom: 5px;\"><img alt=\"\" src=\"");
__w.Write(General.PathPrefix());
        __w.Write("images/icon-paperclip.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
__w.Write(Tr.Do("Add attachment"));
        __w.Write("</a>\r\n                            <input type=\"file\" class=\"multi\" name=\"templatefiles\" id=\"templatefiles\" style=\"opacity:0;width:0px;height:0px;\"/>\r\n                        </div>\r\n                    </td>\r\n                    <td>&nbsp;</td>\r\n                </tr>\r\n            </tbody>\r\n        </table>\r\n        ");
__w.Write(General.GetCsrfHtml());
        __w.Write("\r\n        ");
 // Existing attachments are listed only if the template files folder exists. Otherwise no
 // currentfiles list is written.
 if (Directory.Exists(LS.Enums.FolderMethods.GetPath(LS.Enums.LSFolder.HelpdeskTemplateFiles))){

                            DirectoryInfo di = new DirectoryInfo(LS.Enums.FolderMethods.GetPath(LS.Enums.LSFolder.HelpdeskTemplateFiles));
                            // Attachment files on disk are named with the template id, an
                            // underscore, and the original name. Parsing the id as int throws if
                            // it is not numeric.
                            FileInfo[] Files = di.GetFiles((int.Parse(Request["id"])) + "_*");
                            // nrchars is the length of the "id_" prefix. For id "7" it is 2, so
                            // "7_report.pdf" is shown as "report.pdf".
                            int nrchars = Request["id"].Length + 1;

        __w.Write("\r\n            <ul id=\"currentfiles\" style=\"display: none;\">\r\n                ");
foreach (FileInfo file in Files){ 
        __w.Write("\r\n                    <li><div class=\"MultiFile-label ExistingFile\" data-name=\"");
// data-name holds the full file name on disk, prefix included. The title, icon and bold label use
// the name with the prefix removed.
__w.Write(HttpUtility.HtmlAttributeEncode(file.Name));
        __w.Write("\">\r\n                        <a href=\"#\">x</a>\r\n                        <span class=\"MultiFile-title\" title=\"File selected: ");
__w.Write(HttpUtility.HtmlAttributeEncode(file.Name.Substring(nrchars, file.Name.Length - nrchars)));
        __w.Write("\">&nbsp;<img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
__w.Write(General.PathPrefix());
        __w.Write("images/");
__w.Write(HttpUtility.HtmlAttributeEncode(General.GetIcon(file.Name.Substring(nrchars, file.Name.Length - nrchars))));
        __w.Write("\" alt=\"\"/><b>");
__w.Write(HttpUtility.HtmlEncode(file.Name.Substring(nrchars, file.Name.Length - nrchars)));
        __w.Write("</b></span>\r\n                    </div></li>  \r\n                ");
} 
        __w.Write("\r\n            </ul>\r\n        ");
} 
        // These hidden fields start at "0" and empty, so a form posted without changes to them
        // sends those values.
        __w.Write("\r\n        <input type=\"hidden\" id=\"inlineattachments\" name=\"inlineattachments\" value=\"0\"/>\r\n        <input type=\"hidden\" id=\"filestodelete\" name=\"filestodelete\" value=\"\"/>\r\n    ");
}
    protected HtmlForm __BuildControladdtemplatefrm()
    {
        HtmlForm addtemplatefrm = new HtmlForm();
        this.addtemplatefrm = addtemplatefrm;
        addtemplatefrm.ID = "addtemplatefrm";
        addtemplatefrm.Method = "post";
        addtemplatefrm.Enctype = "multipart/form-data";
        addtemplatefrm.Attributes["class"] = "frmConfigPopup";
        // Unlike the other forms, this one caps its width at 1000px.
        addtemplatefrm.Attributes["style"] = "max-width: 1000px;";
        addtemplatefrm.SetRenderMethodDelegate(new RenderMethod(this.__Renderaddtemplatefrm));
        return addtemplatefrm;
    }
    void __Renderaddtemplatefrm(HtmlTextWriter __w, Control parameterContainer)
    {
        // The add form writes no existing values. Its name and text fields carry the "required"
        // class, while the edit form's textarea has an empty class.
        __w.Write(" \r\n        <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">\r\n            <tbody>\r\n                <tr>\r\n                    <td>Name:</td>\r\n                    <td><input type=\"text\" id=\"name\" name=\"name\" style=\"width: 300px;\" class=\"required\"/></td>\r\n                </tr>\r\n                <tr>\r\n                    <td valign=\"top\">Text:</td>\r\n                    <td><textarea rows=\"10\" cols=\"170\" style=\"resize: none;\" id=\"templatetext\" name=\"templatetext\" class=\"text required\"></textarea></td>\r\n                </tr>\r\n                <tr><td></td><td id=\"pasteBtn\" style=\"text-align: center\"></td></tr>\r\n                <tr><td></td><td><img src=\"");
__w.Write(General.PathPrefix());
        __w.Write("images/lightbulb.png\"/><span style=\"color: blue\"> &nbsp;Hint: You can add following variables to automatically insert user and/or agent information : <br/><br/>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;%USERNAME% , %USERCOMPANY% , %USEREMAIL% , %AGENTNAME% , %AGENTEMAIL%</span></td></tr>\r\n                <tr>\r\n                    <td valign=\"top\"><label for=\"templatefiles\" style=\"width: 55px;\">");
__w.Write(Tr.Do("Files"));
        __w.Write(":</label></td>\r\n                    <td>\r\n                        <div style=\"position: relative;\">\r\n                            <a id=\"ButtonBrowseOverlap\" title=\"");
__w.Write(Tr.Do("Drag & drop documents on the text area above to add multiple attachments at once"));
        __w.Write(".\" class=\"btn infoIcon\" style=\"min-width: 105px;margin-bottom: 5px\"><img alt=\"\" src=\"");
__w.Write(General.PathPrefix());
        __w.Write("images/icon-paperclip.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
__w.Write(Tr.Do("Add attachment"));
        __w.Write("</a>\r\n                            <input type=\"file\" class=\"multi\" name=\"templatefiles\" id=\"templatefiles\" style=\"opacity:0;width:0px;height:0px;\"/>\r\n                        </div>\r\n                    </td>\r\n                </tr>\r\n            </tbody>\r\n        </table>\r\n        ");
// The add form has no currentfiles list, because a new template has no stored attachments yet. It
// does write the same hidden inlineattachments and filestodelete fields as the edit form.
__w.Write(General.GetCsrfHtml());
        __w.Write("\r\n        <input type=\"hidden\" id=\"inlineattachments\" name=\"inlineattachments\" value=\"0\"/>\r\n        <input type=\"hidden\" id=\"filestodelete\" name=\"filestodelete\" value=\"\"/>\r\n    ");
}
    protected HtmlForm __BuildControladdvaluefrm()
    {
        HtmlForm addvaluefrm = new HtmlForm();
        this.addvaluefrm = addvaluefrm;
        addvaluefrm.ID = "addvaluefrm";
        addvaluefrm.Method = "post";
        addvaluefrm.Enctype = "multipart/form-data";
        addvaluefrm.Attributes["class"] = "frmConfigPopup";
        addvaluefrm.SetRenderMethodDelegate(new RenderMethod(this.__Renderaddvaluefrm));
        return addvaluefrm;
    }
    void __Renderaddvaluefrm(HtmlTextWriter __w, Control parameterContainer)
    {
        __w.Write(" \r\n        \r\n        <p>Values:</p>\r\n        <div id=\"manualfieldinput\">\r\n            <table id=\"valuestable\" style=\"width: 100%; margin: 0px; padding: 0px;\">\r\n                ");
// Writes five value rows, i from 1 to 5. Their inputs are named val1..val5, color1..color5 and
// color21..color25. This matches the starting "5" in the nroffields hidden field.
for (int i = 1; i < 6; i++){
        __w.Write("\r\n                    <tr class=\"addcustomvalues\">\r\n                        <td><div class=\"customfieldcolorselects\" style=\"margin-top: -6px; display:none;float:right;\">\r\n                            <input type=\"hidden\" class=\"colors\" id=\"color");
__w.Write(HttpUtility.HtmlEncode(i));
        __w.Write("\" name=\"color");
__w.Write(HttpUtility.HtmlEncode(i));
        __w.Write("\"/><input type=\"hidden\" class=\"colors2\" id=\"color2");
__w.Write(HttpUtility.HtmlEncode(i));
        __w.Write("\" name=\"color2");
__w.Write(HttpUtility.HtmlEncode(i));
        __w.Write("\"/>\r\n                            <img alt=\"\" src=\"");
__w.Write(General.PathPrefix());
        // Every row's text input shares the id "Text1". Rows are told apart only by their name
        // attribute, which is val plus the row number.
        __w.Write("images/dynamic/FFFFFF.png\" width=\"16\" height=\"16\"/>\r\n                            </div>\r\n                        </td>\r\n                        <td>\r\n                            <input style=\"width: 160px;\" class=\"nospecialsigns\" type=\"text\" id=\"Text1\" name=\"val");
__w.Write(HttpUtility.HtmlEncode(i));
        __w.Write("\"/>\r\n                        </td>\r\n                    </tr> \r\n                ");
}
        __w.Write("\r\n            </table>\r\n            <a style=\"margin-left: 3px;\" href=\"#\" id=\"addvaluefield\" class=\"btn\" title=\"add value field\"><img src=\"");
__w.Write(General.PathPrefix());
        // delimitedfieldinput starts hidden. The manualfieldinput table above is the input shown
        // at first.
        __w.Write("images/plus.png\" alt=\"add value field\" width=\"10\" height=\"10\"/></a>\r\n        </div>\r\n        <textarea id=\"delimitedfieldinput\" name=\"delimitedfieldinput\" style=\"display: none;\"></textarea>\r\n        \r\n        <input type=\"hidden\" id=\"nroffields\" name=\"nroffields\" value=\"5\"/>\r\n        <input type=\"hidden\" id=\"type\" name=\"type\" value=\"");
// Reads the custom field's type for the "id" request value and puts it in the hidden "type" field,
// so it is posted back with the values.
__w.Write(HttpUtility.HtmlEncode((DB.ExecuteScalar("SELECT type FROM htblcustomfields WHERE fieldid = @p1", DB.NewDBParameter("@p1", Request["id"]))).ToString()));
        __w.Write("\"/>\r\n    ");
}
    protected HtmlForm __BuildControldeltickettypefrm()
    {
        // Sets up the delete ticket type form in the same way as the other builders: it stores the
        // form in its page field and renders through its own render method.
        HtmlForm deltickettypefrm = new HtmlForm();
        this.deltickettypefrm = deltickettypefrm;
        deltickettypefrm.ID = "deltickettypefrm";
        deltickettypefrm.Method = "post";
        deltickettypefrm.Enctype = "multipart/form-data";
        deltickettypefrm.Attributes["class"] = "frmConfigPopup";
        deltickettypefrm.SetRenderMethodDelegate(new RenderMethod(this.__Renderdeltickettypefrm));
        return deltickettypefrm;
    }
    #endregion
}
