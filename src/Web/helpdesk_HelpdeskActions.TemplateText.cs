/*
 * Builds the HTML for the edit-template form for the template picked by the request's id, and
 * returns it as one string. It reads that template and every category from the database. It
 * rewrites dragged-image references in the stored text into paths under helpdesk/templatefiles,
 * and fills a category drop-down with the template's own category preselected. If the
 * template-files folder exists, it also lists, in a hidden list, the files whose names start with
 * the id and an underscore. Two hidden fields close the form.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Data;
using System.IO;
using LS;
using LS.Models.Helpdesk;
using LS.Enums;

public partial class helpdesk_HelpdeskActions
{
    /// <summary>
    /// Displays the "Edit Template text" form
    /// </summary>
    protected string frmchangetemplatetext()
    {
        string form = " ";
        // Rows[0] is read below without a check, so the id must match a template row or indexing
        // throws.
        DataTable dt = DB.ExecuteDataset("SELECT name, text, categoryid FROM htbltemplates WHERE templateid=@p1", DB.NewDBParameter("@p1", Request["id"]));
        DataTable dtc = DB.ExecuteDataset("SELECT * FROM htbltemplatecategories");
        form += "<table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">" +
             "<tbody>" +
             "<tr>" +
             "<td>Name:</td>" +
             "<td><input type=\"text\" id=\"name\" name=\"name\" value=\"" + HttpUtility.HtmlEncode(dt.Rows[0]["name"]) + "\" style=\"width: 300px;\" class=\"required\"/></td>" +
             "</tr>";

        string input = dt.Rows[0]["text"].ToString();
        string output = "";
        int previousIndex = 0;
        int index;

        // Each pass finds the next src="cid:[draggedimg]@ marker after previousIndex, searching
        // only the remaining text, and then adds previousIndex back to turn the hit into a
        // position in the whole text.
        while ((index = input.Substring(previousIndex, input.Length - previousIndex).IndexOf("src=\"cid:[draggedimg]@")) > -1)
        {
            index += previousIndex;
            // The quote search starts at index+15, inside the fixed marker, so the first quote
            // found is the one closing the src value.
            int endIndex = (input.Substring(index + 15)).IndexOf('\"') + index + 15;
            // Copies text up to and including src=" (index+5), then the server path and the name
            // after the @ (index+22). With id 7, src="cid:[draggedimg]@a.png" becomes
            // src="<prefix>helpdesk/templatefiles/_7_a.png".
            output += input.Substring(previousIndex, index + 5 - previousIndex) + General.PathPrefix() + "helpdesk/templatefiles/_" + Request["id"] + "_" + input.Substring(index + 22, endIndex - (index + 22)) + "\"";
            // Resumes after the original closing quote, since a new one was already written.
            previousIndex = endIndex + 1;
        }

        // Appends the text after the last marker; if there is no marker, output is the whole input
        // unchanged.
        output += input.Substring(previousIndex, input.Length - previousIndex);

        form += 
             "<tr>" +
             "<td valign=\"top\">Text:</td>" +
             "<td><textarea rows=\"10\" cols=\"170\" style=\"resize: none;\" class=\"\" id=\"templatetext\" name=\"templatetext\">" + HttpUtility.HtmlEncode(output) + "</textarea></td>" +
             "</tr>" +
             "<tr><td></td><td id=\"pasteBtn\" style=\"text-align: center\"></td></tr>" +
             "<tr><td></td><td><img src=\"" + General.PathPrefix() + "images/lightbulb.png\"/><span style=\"color: blue\"> &nbsp;Hint: You can add following variables to automatically insert user and/or agent information : <br/><br/>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;%USERNAME% , %USERCOMPANY% , %USEREMAIL% , %AGENTNAME% , %AGENTEMAIL%</span></td></tr>" +
             "<tr>" +
             "<td><label for=\"templatecategory\">" + "Category".Translate() + ":</label></td>" +
             "<td>" +
             "<select id=\"templatecategory\" name=\"templatecategory\">";
             
            foreach (DataRow row in dtc.Rows)
            {
                // Category ids are compared as strings, so the template's current category gets
                // selected="selected".
                form += "<option value=\"" + HttpUtility.HtmlEncode(row["categoryid"]) + "\" " +
                     (row["categoryid"].ToString() == dt.Rows[0]["categoryid"].ToString() ? "selected=\"selected\"" : "")
                     + ">" + HttpUtility.HtmlEncode(row["name"]) + "</option> ";

            }
          
            form +=    "</select>" +
                    "</td>" +
             "</tr>";
        form += "<tr>" +
                     "<td valign=\"top\"><label for=\"templatefiles\">" + "Files".Translate() + ":</label></td>" +
                     "<td>" +
                     "<div style=\"position: relative;\">" +
                     "<a id=\"ButtonBrowseOverlap\" title=\"" + "Drag & drop documents on the text area above to add multiple attachments at once".Translate() + ".\" class=\"btn infoIcon\" style=\"min-width: 105px;margin-left:0px;margin-bottom: 5px;\"><img alt=\"\" src=\"" + General.PathPrefix() + "images/icon-paperclip.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;" + "Add attachment".Translate() + "</a>" +
                     "<input type=\"file\" class=\"multi\" name=\"templatefiles\" id=\"templatefiles\" style=\"opacity:0;width:0px;height:0px;\"/>" +
                     "</div>" +
                     "</td>" +
                     "<td>&nbsp;</td>" +
             "</tr>";
        form += "</tbody></table>";
        if (Directory.Exists(FolderMethods.GetPath(LSFolder.HelpDesk_TemplateFiles)))
        {
            DirectoryInfo folder = new DirectoryInfo(FolderMethods.GetPath(LSFolder.HelpDesk_TemplateFiles));
            // Int32.Parse throws if the id is not an integer; the pattern matches names such as
            // 7_report.pdf.
            FileInfo[] files = folder.GetFiles("" + Int32.Parse(Request["id"]) + "_*");
            // txtpos skips the id and the underscore, so with id 7 the name 7_report.pdf is shown
            // as report.pdf. The data-name attribute keeps the full file name.
            int txtpos = Request["id"].Length + 1;
            form += "<ul id=\"currentfiles\" style=\"display: none;\">";
            foreach (FileInfo file in files)
            {
                form += "<li><div class=\"MultiFile-label ExistingFile\" data-name=\"" + HttpUtility.HtmlAttributeEncode(file.Name) + "\">" +
                     "<a href=\"#\">x</a>" +
                     " <span class=\"MultiFile-title\" title=\"File selected: " + HttpUtility.HtmlAttributeEncode(file.Name.Substring(txtpos, file.Name.Length - txtpos)) + "\">" +
                     "&nbsp;<img width=\"16\" height=\"16\" align=\"absbottom\" src=\"" + General.PathPrefix() + "images/" + General.GetIcon(file.Name.Substring(txtpos, file.Name.Length - txtpos)) + "\" alt=\"\"/><b>" +
                     HttpUtility.HtmlEncode(file.Name.Substring(txtpos, file.Name.Length - txtpos)) + "</b></span> " +
                     "</div> " +
                     "</li>  ";
            }
            form += "</ul>";
        }
        // Both hidden fields are posted with the form; they start at 0 and empty.
        form += "<input type=\"hidden\" id=\"inlineattachmentste\" name=\"inlineattachmentste\" value=\"0\"/>" +
                "<input type=\"hidden\" id=\"filestodelete\" name=\"filestodelete\" value=\"\"/>";
        return form;
    }
}
