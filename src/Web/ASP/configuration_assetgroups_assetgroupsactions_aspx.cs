/*
 * Serves the HTML and script fragments that the asset group configuration screens load into
 * dialogs and panels, choosing one fragment per request from the "action" request value.
 * FrameworkInitialize builds a control tree of five forms once, but the page's render delegate
 * RenderPage writes only the fragment the action asks for and calls RenderControl on the single
 * form that fragment needs. The data comes from base class members such as CurrentIPLocation,
 * CurrentFilter, Filters, IPLocations, CustomFields and the lookup tables, which must be filled
 * for the chosen action before rendering. Most fragments render only when the request is not a
 * postback; loadFilters renders either way.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace ASP
{
    /// <summary>
    /// Adds the control tree and the rendering to the base page. Form1, Form2, importForm,
    /// ImportRangesAD, FileText, groupname and tempSelectedOptions are assigned here but declared
    /// on the base class; selectFilterType is the only field declared in this class.
    /// </summary>
    public class configuration_assetgroups_assetgroupsactions_aspx : global::configuration_AssetGroups_AssetgroupsActions, System.Web.IHttpHandler
    {
        /// <summary>
        /// The form that wraps the filter type and operator drop-downs. It is assigned in
        /// BuildSelectFilterTypeForm and written out only at the end of RenderFilterEditor, where
        /// the emitted script expects #filterTable, #filterTypeDrp and #filterSection to exist.
        /// </summary>
        private HtmlForm selectFilterType;

        public configuration_assetgroups_assetgroupsactions_aspx()
        {
            // The app-relative path is what TemplateControl uses to resolve relative URLs for this
            // page, including the relative form actions set in BuildImportForm and
            // BuildImportRangesADForm.
            AppRelativeVirtualPath = "~/configuration/Assetgroups/AssetgroupsActions.aspx";
        }

        /// <summary>
        /// Runs the base initialization first and then builds the tree. Every form member is
        /// therefore assigned before Init and before any render delegate dereferences it.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            BuildControlTree();
        }

        /// <summary>
        /// Sets page-level options, then adds the five forms as children in a fixed order and
        /// installs RenderPage as the page's render delegate.
        /// </summary>
        private void BuildControlTree()
        {
            // With view state off the controls keep nothing between requests. Every request
            // rebuilds its output from the query values and the base class data.
            ResponseEncoding = "utf-8";
            EnableViewState = false;
            EnableEventValidation = false;
            // Runs before any form is built. Culture-dependent calls made later, such as
            // CultureInfo.CurrentCulture in RenderFilterEditor and DateTime.TryParse, see whatever
            // culture this call sets.
            InitializeCulture();

            // The forms are added so they take part in the page lifecycle; a FileUpload, for
            // example, can only receive a posted file while it is in the tree. None of them is
            // written automatically, because the render delegate set below replaces the default
            // child rendering.
            IParserAccessor page = this;
            page.AddParsedSubObject(BuildForm1());
            page.AddParsedSubObject(BuildForm2());
            page.AddParsedSubObject(BuildSelectFilterTypeForm());
            page.AddParsedSubObject(BuildImportForm());
            page.AddParsedSubObject(BuildImportRangesADForm());
            // From here on the page's body output comes only from RenderPage. A form appears in
            // the response only when RenderPage explicitly renders it.
            SetRenderMethodDelegate(RenderPage);
        }

        /// <summary>
        /// Creates the IP location editor form and stores it in the base member Form1, which
        /// RenderIPLocationEditor later renders. Its content comes from RenderForm1 rather than
        /// from child controls.
        /// </summary>
        private HtmlForm BuildForm1()
        {
            HtmlForm form = new HtmlForm();
            Form1 = form;
            form.ID = "Form1";
            form.Attributes["class"] = "frmConfigPopup";
            form.Attributes["autocomplete"] = "off";
            // The form has no children, so the delegate is the only source of its markup.
            form.SetRenderMethodDelegate(RenderForm1);
            return form;
        }

        /// <summary>
        /// Writes the fields of the IP location add/edit form. In edit mode every visible field is
        /// prefilled from CurrentIPLocation and attribute-encoded; in add mode no value attributes
        /// are written and CurrentIPLocation is never read.
        /// </summary>
        private void RenderForm1(HtmlTextWriter writer, Control container)
        {
            writer.Write("\r\n            ");
            // Only "editIPLocation" counts as edit. Any other action, such as
            // "frmaddiprangelocation", renders the same empty form.
            bool edit = Request["action"] == "editIPLocation";
            // OldStartIP and OldEndIP carry the range exactly as it was loaded, apart from the
            // editable Realstart and Realend fields. A later post therefore sends both the
            // original range and the new one.
            writer.Write("\r\n            <input type=\"hidden\" ");
            if (edit)
                writer.Write("value='" + HttpUtility.HtmlAttributeEncode(CurrentIPLocation["RealStart"].ToString()) + "'");
            writer.Write(" name=\"OldStartIP\"/>\r\n            <input type=\"hidden\" ");
            if (edit)
                writer.Write("value='" + HttpUtility.HtmlAttributeEncode(CurrentIPLocation["RealEnd"].ToString()) + "'");
            writer.Write(" name=\"OldEndIP\"/>\r\n            <input type=\"hidden\" ");
            // LocationID travels as a hidden value so the post identifies the row even if the user
            // renames the location.
            if (edit)
                writer.Write("value='" + HttpUtility.HtmlAttributeEncode(CurrentIPLocation["LocationID"].ToString()) + "'");
            writer.Write(@" name=""LocationID""/>

            <label style=""width: 110px;"">Location name:</label>
            <input type=""text"" id=""txtlocationname"" name=""IPLocation"" class=""required stylish"" style=""width: 240px;"" ");
            if (edit)
                writer.Write("value='" + HttpUtility.HtmlAttributeEncode(CurrentIPLocation["IPLocation"].ToString()) + "'");
            writer.Write(@"> </input>
            <br class=""clear"" />
            <label style=""width: 110px;"">
                Start IP Address:
            </label>
            <input type=""text"" id=""txtstartip"" name=""Realstart"" class=""required ipv4 stylish"" style=""width: 240px;"" ");
            if (edit)
                writer.Write("value='" + HttpUtility.HtmlAttributeEncode(CurrentIPLocation["RealStart"].ToString()) + "'");
            writer.Write(@"> </input>
            <br class=""clear"" />
            <label style=""width: 110px;"">
                End IP Address:
            </label>
            <input type=""text"" id=""txtendip"" name=""Realend"" class=""required ipv4 stylish"" style=""width: 240px;"" ");
            if (edit)
                writer.Write("value='" + HttpUtility.HtmlAttributeEncode(CurrentIPLocation["RealEnd"].ToString()) + "'");
            writer.Write(@"> </input>
            <br class=""clear"" />
            <label style=""width: 110px;"">
                Package share:
            </label>
            <input type=""text"" id=""txtpackageshare"" name=""PackageShare"" class=""stylish nospecialsigns"" style=""width: 240px;"" ");
            // The package share value matters to the script in RenderIPLocationEditor: a non-empty
            // share makes the username and password fields required.
            if (edit)
                writer.Write("value='" + HttpUtility.HtmlAttributeEncode(CurrentIPLocation["PackageShare"].ToString()) + "'");
            writer.Write(@"> </input>
            <img class=""infoIcon"" src=""/images/unknown16.png"" style=""margin-left: 5px; position: relative; top: 6px;"" title=""This share will be used by deployment. The username and password for this share are required when filled in."">
            <br class=""clear"" />
            <label style=""width: 110px;"">
                Share Username:
            </label>
            <input type=""text"" id=""txtshareusername"" name=""ShareUsername"" class=""stylish nospecialsigns"" style=""width: 240px;"" autocomplete=""off"" ");
            if (edit)
                writer.Write("value='" + HttpUtility.HtmlAttributeEncode(CurrentIPLocation["ShareUsername"].ToString()) + "'");
            // The stored share password is never written to the page. The password field always
            // starts as five asterisks, and the toggle script in RenderIPLocationEditor treats
            // that exact text as empty when it switches the field to plain text.
            writer.Write(@"> </input>
            <br class=""clear"" />
            <label style=""width: 110px;"">
                Share Password:
            </label>
            
            <input style=""display: none""/><input type=""password"" id=""txtsharepassword"" name=""SharePassword"" class=""stylish"" style=""width: 240px;"" autocomplete=""off"" value=""*****""> </input>
            <br class=""clear""/>
            <table style=""margin-left: 105px;"">
                <tr>
                    <td><input type=""checkbox"" class=""togglePasswordMode"" id=""togglepassword""/></td>
                    <td><label for=""togglepassword"">Show password</label></td>
                </tr>
            </table>
        ");
        }

        /// <summary>
        /// Builds the group name form (Form2), which holds only a label and a TextBox. RenderPage
        /// writes it for the "frmAddGroup" and "addDynamicGroup" actions.
        /// </summary>
        private HtmlForm BuildForm2()
        {
            HtmlForm form = new HtmlForm();
            Form2 = form;
            form.ID = "Form2";
            form.Attributes["class"] = "frmConfigPopup";

            TextBox nameBox = new TextBox();
            groupname = nameBox;
            // The page's stylesheet skin is applied first, and the explicit attributes are set
            // after it.
            nameBox.ApplyStyleSheetSkin(this);
            nameBox.Attributes["type"] = "text";
            nameBox.Attributes["class"] = "required stylish";
            nameBox.ID = "groupname";
            nameBox.Attributes["style"] = "width: 256px; max-width: none; margin-top: 10px";

            // Form2 has no render delegate, so its children render in the order they are added
            // here: label literal, text box, trailing newline.
            IParserAccessor parser = form;
            parser.AddParsedSubObject(new LiteralControl("\r\n<label style=\"width: 90px; margin-top: 10px\">\r\n    Group name:\r\n</label>\r\n"));
            parser.AddParsedSubObject(nameBox);
            parser.AddParsedSubObject(new LiteralControl("\r\n"));
            return form;
        }

        /// <summary>
        /// Builds the form that hosts the filter drop-downs. Its markup comes entirely from
        /// RenderSelectFilterType.
        /// </summary>
        private HtmlForm BuildSelectFilterTypeForm()
        {
            HtmlForm form = new HtmlForm();
            selectFilterType = form;
            form.SetRenderMethodDelegate(RenderSelectFilterType);
            return form;
        }

        /// <summary>
        /// Writes the filter type and operator selects for the filter editor dialog. In
        /// "editFilter" mode the options matching CurrentFilter's Compare and Operator values are
        /// marked selected; in add mode none is, so the browser shows the first option.
        /// </summary>
        private void RenderSelectFilterType(HtmlTextWriter writer, Control container)
        {
            writer.Write("\r\n        <input type=\"hidden\" value=\"");
            // Echoes the assetGroupID request value, HTML-encoded, into a hidden input.
            writer.Write(HttpUtility.HtmlEncode(Request["assetGroupID"]));
            writer.Write(@"""/>
        <table id=""filterTable"">
            <tr>
                <td>
                    <select name=""filterType"" id=""filterTypeDrp"" class=""stylish"">
                        ");
            // Writes one option per built-in filter type: the value is the FilterTypes key and the
            // text is its mapped title. In edit mode the selection is found by comparing string
            // forms; a stored Compare of "7" selects key 7.
            foreach (int filterType in FilterTypes.Keys)
            {
                writer.Write("\r\n                        <option value=\"");
                writer.Write(filterType);
                writer.Write("\" ");
                if (Request["action"] == "editFilter" && CurrentFilter["Compare"].ToString() == filterType.ToString())
                    writer.Write("selected");
                writer.Write(">");
                writer.Write(FilterTypes[filterType]);
                writer.Write("</option>\r\n                        ");
            }
            // Appends one option per custom field row. The option value is the CustomNames key
            // whose value equals the row's Customname, the id is the Customname itself, and the
            // data attribute holds the row's Values text.
            foreach (DataRow row in CustomFields.Rows)
            {
                string customName = row["Customname"].ToString();
                writer.Write("\r\n                        <option data=\"");
                writer.Write(HttpUtility.HtmlAttributeEncode(row["Values"].ToString()));
                writer.Write("\" value=\"");
                // Single throws unless exactly one CustomNames entry has this name, so custom
                // field names must be unique in that map.
                writer.Write(HttpUtility.HtmlAttributeEncode(CustomNames.Single(x => x.Value == customName).Key.ToString()));
                writer.Write("\" id=\"");
                writer.Write(HttpUtility.HtmlAttributeEncode(customName));
                writer.Write("\" ");
                // A custom option is selected only in edit mode when the stored Compare is above
                // 18 and CustomNames maps that number to this row's name. Because &&
                // short-circuits, int.Parse runs only in edit mode and throws if Compare is not an
                // integer.
                if (Request["action"] == "editFilter" && int.Parse(CurrentFilter["Compare"].ToString()) > 18 && CustomNames[int.Parse(CurrentFilter["Compare"].ToString())] == customName)
                    writer.Write("selected");
                writer.Write(">");
                writer.Write(HttpUtility.HtmlEncode(row["Displayname"].ToString()));
                writer.Write("</option>\r\n                        ");
            }
            writer.Write(@"
                    </select>
                </td>
                <td>
                    <select name=""operator"" id=""operatorDrp"" class=""stylish"">");
            // Operator codes run from 1 to 6 in this array order. RenderFilterList decodes the
            // same numbering, with shorter labels for codes 5 and 6.
            string[] operatorNames = { "Equal To", "Not Equal To", "Like", "Not Like", "Greater Than or Equal To", "Less Than or Equal To" };
            // The option value is op and the label is operatorNames[op - 1]. A stored Operator of
            // 3 therefore selects "Like".
            for (int op = 1; op <= operatorNames.Length; op++)
            {
                writer.Write("\r\n                        <option value=\"" + op + "\" ");
                if (Request["action"] == "editFilter" && int.Parse(CurrentFilter["Operator"].ToString()) == op)
                    writer.Write("selected");
                writer.Write(">" + operatorNames[op - 1] + "</option>");
            }
            writer.Write(@"
                    </select>
                </td>
                <td id=""filterSection"">
                </td>
            </tr>
        </table>
    ");
        }

        /// <summary>
        /// Builds the CSV upload form. It posts multipart data to the importiplocation action and
        /// targets the hidden iframe "upload_target", so the response lands in that iframe and the
        /// dialog stays open.
        /// </summary>
        private HtmlForm BuildImportForm()
        {
            HtmlForm form = new HtmlForm();
            importForm = form;
            form.ID = "importForm";
            form.Method = "post";
            // The script in RenderImportDialog overwrites this relative action with a path built
            // from LS.General.PathPrefix() before submission.
            form.Action = "AssetgroupsActions.aspx?action=importiplocation";
            form.Enctype = "multipart/form-data";
            form.Target = "upload_target";

            // The FileUpload is stored in the base member FileText. The accept attribute only
            // narrows the browser's file picker to .csv; it does not check the uploaded content.
            FileUpload upload = new FileUpload();
            FileText = upload;
            upload.ApplyStyleSheetSkin(this);
            upload.ID = "FileText";
            upload.Attributes["size"] = "35";
            upload.Attributes["accept"] = ".csv";

            ((IParserAccessor)form).AddParsedSubObject(upload);
            // A render delegate on this form suppresses its children's default rendering, so
            // RenderImportForm must write FileText itself.
            form.SetRenderMethodDelegate(RenderImportForm);
            return form;
        }

        /// <summary>
        /// Lays out the upload table around the file input and adds the iframe the form targets.
        /// </summary>
        private void RenderImportForm(HtmlTextWriter writer, Control container)
        {
            writer.Write(@"
       <div>
           <table>
               <tr>
                   <td style=""padding-right:10px;""><label>Import File (CSV) </label></td>
                   <td>");
            // Explicitly renders the FileUpload child; without this call the file input would be
            // missing from the output.
            FileText.RenderControl(writer);
            writer.Write(@"</td>
               </tr>
               <iframe id=""upload_target"" name=""upload_target"" style=""width:0;height:0;border:0px solid #fff;""></iframe>
           </table>
       </div>
       ");
            // Appends the markup returned by LS.General.GetCsrfHtml() inside the form, so it is
            // posted along with the file.
            writer.Write(LS.General.GetCsrfHtml());
            writer.Write("\r\n   ");
        }

        /// <summary>
        /// Builds the form for importing IP ranges from Active Directory. It posts to the
        /// importiplocationAD action into the hidden iframe "upload_target2", which the script in
        /// RenderADImportDialog watches for the JSON reply.
        /// </summary>
        private HtmlForm BuildImportRangesADForm()
        {
            HtmlForm form = new HtmlForm();
            ImportRangesAD = form;
            form.ID = "ImportRangesAD";
            form.Method = "post";
            form.Action = "AssetgroupsActions.aspx?action=importiplocationAD";
            form.Enctype = "multipart/form-data";
            form.Target = "upload_target2";

            // The hidden input, stored in tempSelectedOptions, holds the JSON object of rows the
            // user picked in the table. The dialog script keeps it up to date, and it is posted
            // with the form.
            HtmlInputHidden selected = new HtmlInputHidden();
            tempSelectedOptions = selected;
            selected.Attributes["type"] = "hidden";
            selected.ID = "tempSelectedOptions";

            // This form has no render delegate, so the wrapper div, the hidden input and the table
            // skeleton render in the order added. The table body starts empty and is filled by the
            // script's server-side data table.
            IParserAccessor parser = form;
            parser.AddParsedSubObject(new LiteralControl("\r\n    <div id=\"tblImportOptionswrap\" style=\"height: 376px; width: 341px;max-width: 341px;\">\r\n        "));
            parser.AddParsedSubObject(selected);
            parser.AddParsedSubObject(new LiteralControl(@"
        <table id=""addImportOptions"" class=""selecttable"" style=""width: 100%"">
            
            <thead>
                <tr>
                    <th class=""focusedElement"" width=""20px;""></th>
                    <th>Active directory IP Ranges</th>
                </tr>
                <tr>
                    <th width=""20px;""></th>
                    <th style=""padding-right: 4px""><input type=""text"" id=""search_1"" class=""colsearch"" style=""width: 100%"" /></th>
                </tr>
            </thead>
            <iframe id=""upload_target2"" name=""upload_target2"" style=""width:0;height:0;border:0px solid #fff;""></iframe>
            <tbody></tbody>
       </table>
    </div>
"));
            return form;
        }

        /// <summary>
        /// Dispatches on the "action" value and writes at most one fragment. When a fragment's
        /// action is a postback, that fragment is not written; the later checks do not match the
        /// same action, so the page body stays empty.
        /// </summary>
        private void RenderPage(HtmlTextWriter writer, Control container)
        {
            // Marks the response as not cacheable, so every dialog or panel load fetches a fresh
            // fragment.
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = -1;

            // Both the add and the edit action use the same editor; RenderForm1 switches to edit
            // mode only for "editIPLocation".
            if (Request["action"] == "frmaddiprangelocation" || Request["action"] == "editIPLocation")
            {
                if (!(IsPostBack))
                {
                    RenderIPLocationEditor(writer);
                    return;
                }
            }

            if (Request["action"] == "frmAddGroup" || Request["action"] == "addDynamicGroup")
            {
                if (!(IsPostBack))
                {
                    Form2.RenderControl(writer);
                    writer.Write("\r\n");
                    return;
                }
            }

            // The filter list is the only fragment written regardless of IsPostBack.
            if (Request["action"] == "loadFilters")
            {
                RenderFilterList(writer);
                return;
            }

            if (Request["action"] == "addFilter" || Request["action"] == "editFilter")
            {
                if (!IsPostBack)
                {
                    RenderFilterEditor(writer);
                    return;
                }
            }

            if (Request["action"] == "loadiplocations" && !IsPostBack)
            {
                RenderIPLocationList(writer);
                return;
            }

            if (Request["action"] == "importipranges" && !IsPostBack)
            {
                RenderImportDialog(writer);
                return;
            }

            // The last case, so no return is needed after it.
            if (Request["action"] == "loadimportrangesADScreen" && !IsPostBack)
            {
                RenderADImportDialog(writer);
            }
        }

        /// <summary>
        /// Writes the editor script first and then Form1. In edit mode with a stored package share,
        /// the script marks the share username and password as required as soon as the page is
        /// ready.
        /// </summary>
        private void RenderIPLocationEditor(HtmlTextWriter writer)
        {
            writer.Write(@"
        <script>
            $(document).ready(function() {
                ");
            if (Request["action"] == "editIPLocation" && CurrentIPLocation["PackageShare"].ToString() != "")
            {
                writer.Write(@"
                $(""#txtshareusername"").prop(""required"", true);
                $(""#txtsharepassword"").prop(""required"", true);
                ");
            }
            // The emitted script keeps the required flags in step with the package share field. It
            // swaps the password input between password and text types by building a replacement
            // input with the same id and name and escaping quotes in the value. It blocks space
            // keys in the IP fields and trims both IP fields whenever either loses focus.
            writer.Write(@"
                $("".infoIcon"").tooltip();
            });
            
            $(document).on(""change"", ""#txtpackageshare"", function () {
                if ($(this).val() != """") {
                    $(""#txtshareusername"").prop(""required"", true);
                    $(""#txtsharepassword"").prop(""required"", true);
                } else {
                    $(""#txtshareusername"").prop(""required"", false);
                    $(""#txtsharepassword"").prop(""required"", false);
                }
            });
            
            $(""#Form1 .togglePasswordMode"").change(function (event) {
                var id = ""txtsharepassword"";
                var text = $(""#"" + id).val().replace(/\'/g, '&#39;').replace(/""/g, '&quot;');
                if ($(""#"" + id).prop(""type"") == ""password"") {
                    if (text == ""*****"") text = """";
                    $(""#"" + id).after('<input type=""text""  id=""txtsharepassword"" name=""SharePassword"" style=""width:240px"" class=""stylish"" value=""' + text + '"" spellcheck=""false"" autocomplete=""off""/>');
                    $(""#"" + id).remove();
                } else if ($(""#"" + id).prop(""type"") == ""text"") {
                    $(""#"" + id).after('<input type=""password""  id=""txtsharepassword"" name=""SharePassword"" style=""width:240px"" class=""stylish"" value=""' + text + '"" spellcheck=""false"" autocomplete=""off""/>');
                    $(""#"" + id).remove();
                } else {
                    CustomAlert(""error showing/hiding password"", ""Error"", ""error"");
                }
            });

            $(document).ready(function () {
                $(""#txtstartip, #txtendip"").keydown(function (event) {
                    if (event.keyCode == 32) {
                        event.preventDefault();
                    }
                });

                $(""#txtstartip, #txtendip"").focusout(function (event) {
                    var trimmedStartIp = $.trim($(""#txtstartip"").val());
                    var trimmedEndIp = $.trim($(""#txtendip"").val());
                    $(""#txtstartip"").val(trimmedStartIp);
                    $(""#txtendip"").val(trimmedEndIp);
                });
            });
        </script>

        ");
            // Form1's fields follow the script; the script binds its change and focus handlers by
            // id once the document is ready.
            Form1.RenderControl(writer);
            writer.Write("\r\n");
        }

        /// <summary>
        /// Writes the filter panel for one asset group: a script that wires the table and the edit
        /// dialog, an Add Filter link, one table row per row of Filters, and a trailing blank row.
        /// </summary>
        private void RenderFilterList(HtmlTextWriter writer)
        {
            // The asset group id is HTML-encoded once and reused in every URL built below. If it
            // is absent, those URLs carry an empty assetGroupID.
            string assetGroupId = HttpUtility.HtmlEncode(Request["assetGroupID"]);
            // The script lets the table helper render column 6 as an edit link. A click reads the
            // filter id from the clicked row: parents().eq(1) is the row, because the link sits in
            // a cell, and children().eq(1) is the FilterID cell. If the saved dialog returns JSON
            // with Error, Emsg is shown and the dialog stays open; otherwise #filterBox reloads
            // through "loadFilters".
            writer.Write(@"
<script type=""text/javascript"">
    $(document).ready(function () {
        window.tables[""filterTbl""] = MakeConfigtablesArray(""#filterTbl"", ""AssetgroupsActions.aspx"",
        {
            ""aoColumnDefs"": [
            { ""fnRender"": function () {
                    var temp = $(""<div/>"");
                    var link = $(""<a/>"", { href: '#'}).addClass(""editFilter"");
                    var img = $(""<img />"", { src: '" + LS.General.PathPrefix() + @"images/edit.png' }).addClass(""left icon2"");
                    img.appendTo(link);
                    link.appendTo(temp);
                    return temp.html();
                }, ""aTargets"": [6]
            }]
        })[""filterTbl""];
            
        $("".rightBlock"").show();
    });
        
    $(document).on(""click"", "".editFilter"", function (event) {
        event.preventDefault();
        var filterId = $(this).parents().eq(1).children().eq(1).text();
        StandardDialog(""" + LS.General.PathPrefix() + @"configuration/Assetgroups/AssetgroupsActions.aspx?action=editFilter&assetGroupID=" + assetGroupId + @"&filterID=""+filterId,""Edit Filter"", function (data) {
            var r = $.parseJSON(data);
            if (r.Error) {
                $("".ui-dialog-buttonpane .verror"").remove();
                $("".ui-dialog-buttonpane"").prepend(""<div style='float: left;' class='verror'>  <span class='rred'>Error while saving:<br /> "" + r.Emsg + ""</span><br></div>"");
                return false;
            }
            $(""#filterBox"").load(""" + LS.General.PathPrefix() + @"configuration/Assetgroups/AssetgroupsActions.aspx?action=loadFilters&assetGroupID=" + assetGroupId + @""");
            return true;
        });
    });
</script>
<div class=""configbartop"" style=""float: inherit; margin:0px;""><span id=""assetGroupTitle"" class=""bold"">Filters</span></div>
<div class=""smallGeneralMargin"">
    <a href=""" + LS.General.PathPrefix() + @"configuration/Assetgroups/AssetgroupsActions.aspx?action=addFilter&assetGroupID=" + assetGroupId + @""" class=""btn AddForm"" title=""Add Filter""
        rel=""filterTbl"">
        <img src=""../../images/plus.png"" width=""10"" height=""10"" style=""padding-top: 2px"" />&nbsp;Add Filter</a>
    <table class=""configtable verySmallTopMargin"" id=""filterTbl"">
        <thead>
            <tr>
                <th></th>
                <th class=""dummy""></th>
                <th class=""dummy""></th>
                <th>Compare</th>
                <th>Operator</th>
                <th>Filter</th>
                <th></th>
                <th></th>
            </tr>
        </thead>
        <tbody>
            ");
            // Each Filters row becomes one table row with columns in this order: icon, FilterID,
            // raw Compare, compare title, operator label, filter value, edit column, delete link.
            foreach (DataRow row in Filters.Rows)
            {
                writer.Write(@"
            <tr>
                <td><img src=""" + LS.General.PathPrefix() + @"images/filter.png"" width=""16"" height=""16"" class=""assetgrimg"" /></td>
                <td class=""dummy"" axis=""filterID"">");
                writer.Write(HttpUtility.HtmlEncode(row["FilterID"]));
                writer.Write("</td>\r\n                <td class=\"lock dummy\" axis=\"filterTypeID\">");
                writer.Write(row["Compare"]);
                writer.Write("</td>\r\n                <td class=\"lock\">\r\n                    ");

                // Compare numbers below 19 are built-in types looked up in FilterTypes. Higher
                // numbers are custom fields: CustomNames gives the field name, and the first
                // CustomFields row with that Customname gives the Displayname. Single quotes are
                // doubled for the DataTable filter expression, so a name like Owner's tag becomes
                // "Customname = 'Owner''s tag'". If no row matches, indexing [0] throws.
                int compareValue = int.Parse(row["Compare"].ToString());
                string filterTitle;

                if (compareValue < 19)
                    filterTitle = FilterTypes[compareValue];
                else
                    filterTitle = (CustomFields.Select("Customname = '" + CustomNames[int.Parse(row["Compare"].ToString())].Replace("'", "''") + "'")[0]["Displayname"]).ToString();
                writer.Write(HttpUtility.HtmlEncode(filterTitle));

                writer.Write("\r\n                </td>\r\n                <td class=\"lock centeredText\">\r\n                    ");
                // Maps operator codes 1 to 6 to labels. Any other code shows an empty cell instead
                // of failing.
                int operatorValue = int.Parse(row["Operator"].ToString());
                string operatorTitle;
                switch (operatorValue)
                {
                    case (1):
                        operatorTitle = "Equal To";
                        break;
                    case (2):
                        operatorTitle = "Not Equal To";
                        break;
                    case (3):
                        operatorTitle = "Like";
                        break;
                    case (4):
                        operatorTitle = "Not Like";
                        break;
                    case (5):
                        operatorTitle = ">=";
                        break;
                    case (6):
                        operatorTitle = "<=";
                        break;
                    default:
                        operatorTitle = "";
                        break;
                }
                writer.Write(operatorTitle);

                writer.Write("\r\n                </td>\r\n                <td class=\"lock\">\r\n                    ");
                // By default the cell shows the stored Comparevalue. Compare 3 appends
                // VersionCompareValue, so "Office" with version "16" shows "Office 16". Compare 7,
                // 12, 14 and 18 parse the value as an integer id and show the string returned by
                // the matching lookup method; a non-numeric value there throws.
                string compareTitle = row["Comparevalue"].ToString();
                switch (int.Parse(row["Compare"].ToString()))
                {
                    case (3):
                        compareTitle = row["Comparevalue"] + " " + row["VersionCompareValue"];
                        break;
                    case (7):
                        compareTitle = LS.CF.AssetgroupsActions.GetAssetTypeByID(int.Parse(compareTitle));
                        break;
                    case (12):
                        compareTitle = LS.CF.AssetgroupsActions.GetStateByID(int.Parse(compareTitle));
                        break;
                    case (14):
                        compareTitle = LS.CF.AssetgroupsActions.GetDomainRoleByID(int.Parse(compareTitle));
                        break;
                    case (18):
                        compareTitle = LS.CF.AssetgroupsActions.GetChassisByID(int.Parse(compareTitle));
                        break;
                }
                // Custom fields whose type code is 2, a date, are reformatted with the current
                // user's date format. Only the text before the first space is kept, so a format
                // that includes a time shows just the date part.
                if (int.Parse(row["Compare"].ToString()) > 18)
                {
                    int customTypeValue = LS.CF.AssetgroupsActions.GetCustomType(int.Parse(row["Compare"].ToString()));
                    //date
                    if (customTypeValue == 2)
                        compareTitle = DateTime.Parse(compareTitle).ToString(LS.User.Current().DateFormat).Split(' ')[0];
                }
                // The title is attribute-encoded before it is written into the cell.
                writer.Write(HttpUtility.HtmlAttributeEncode(compareTitle));

                writer.Write(@"
                </td>
                <td class=""lock"">
                </td>
                <td class=""lock"">
                    <a class=""table-action-deletelink"" href=""#"" rel=""delFilter"">
                        <img src=""" + LS.General.PathPrefix() + @"images/delete16.png"" /></a>
                </td>
            </tr>
            ");
            }
            // A blank row with class "dummy" follows the data rows. It has the same cells, classes
            // and delete link as a data row.
            writer.Write(@"
            <tr class=""dummy"">
                <td>
                    <img src=""" + LS.General.PathPrefix() + @"images/filter.png"" width=""16"" height=""16"" class=""assetgrimg"" />
                </td>
                <td class=""dummy"" axis=""filterID"">
                </td>
                <td class=""lock dummy"" axis=""filterTypeID""></td>
                <td class=""lock"">
                </td>
                <td class=""lock centeredText"" style=""text-align: center"">
                </td>
                <td class=""lock"">
                </td>
                <td>
                </td>
                <td>
                    <a class=""table-action-deletelink"" href=""#"" rel=""delFilter"">
                        <img src=""" + LS.General.PathPrefix() + @"images/delete16.png"" /></a>
                </td>
            </tr>
        </tbody>
    </table>
</div>
");
        }

        /// <summary>
        /// Emits the filter editor: a script defining swapFilterType, which rebuilds the value
        /// input in #filterSection for the chosen filter type, followed by the type and operator
        /// selects. Stored values are prefilled only when the rendered type matches CurrentFilter's
        /// Compare. Switching to another type therefore gives an empty input, and switching back
        /// restores the stored value.
        /// </summary>
        private void RenderFilterEditor(HtmlTextWriter writer)
        {
            // type == edit or add
            bool editType = Request["action"] == "editFilter";

            writer.Write(@"
  <script type=""text/javascript"">
      $(""#filterTypeDrp"").on(""change"", function () {
          if($(this).find(""option:selected"").attr(""type"") != undefined) {
              swapFilterType($(this).find(""option:selected"").attr(""id""));
          }else {
              swapFilterType($(this).val());
          }
      });

      $(document).ready(function () {
          ");
            // In edit mode the first swap uses the stored Compare; in add mode it starts on type
            // "11", so the dialog opens with the architecture select.
            if (editType)
                writer.Write("\r\n          swapFilterType(\"" + CurrentFilter["Compare"] + "\");\r\n          ");
            else
                writer.Write("\r\n          swapFilterType(\"11\");    \r\n          ");
            writer.Write(@"
          $("".numeric"").numeric();
      });
      

      //INPUT TYPE SWAPPEN
      function swapFilterType(type) {
          var input;
          var option;
          $(""#versionRow"").remove();
          if(type < 19){
              switch (type) {");

            // These built-in types get a plain text input. Types 9 and 13 add the numeric and
            // required classes, so they get a number-only, mandatory field.
            string[] textTypes = { "0", "1", "2", "6", "9", "13", "15", "16", "17" };
            foreach (string type in textTypes)
            {
                WriteTextFilterInput(writer, editType, type, type == "9" || type == "13" ? "stylish numeric number required" : "stylish");
                writer.Write("\r\n                  break;");
            }

            // Type 3 gets a text input plus a "Software Version Like" row appended to
            // #filterTable. Every swap starts by removing #versionRow, so the extra row never
            // appears twice or stays behind for other types.
            WriteTextFilterInput(writer, editType, "3", "stylish");
            writer.Write(@"
                  var tr = $(""<tr/>"",{id:""versionRow""});
                  var td = $(""<td/>"").css(""padding-left"",""8px"");
                  var versionInput = $(""<input/>"",{name:""version"", value:""");
            // The version value is prefilled only when editing a filter whose stored Compare is 3.
            if (editType && HttpUtility.JavaScriptStringEncode(CurrentFilter["Compare"].ToString()) == "3")
                writer.Write(HttpUtility.JavaScriptStringEncode(CurrentFilter["VersionComparevalue"].ToString()));
            writer.Write(@"""}).addClass(""stylish"");
                  td.html(""Software Version"");
                  tr.append(td);
                  td = $(""<td/>"").css(""padding-left"",""8px"");
                  td.html(""Like"");
                  tr.append(td);
                  td = $(""<td/>"");
                  td.append(versionInput);
                  tr.append(td);
                  $(""#filterTable"").append(tr);
                  break;");

            // Select-based built-in types: each case starts a select, adds one option per lookup
            // row, and in edit mode sets the stored value if the case matches. For Compare 5, for
            // example, the options are location names, and input.val selects the stored location.
            WriteSelectCaseStart(writer, "5");
            foreach (DataRow row in IPLocations.Rows)
                WriteOption(writer, HttpUtility.JavaScriptStringEncode(row["IPLocation"].ToString()), HttpUtility.JavaScriptStringEncode(row["IPLocation"].ToString()));
            WriteSelectCaseEnd(writer, editType, "5");

            WriteSelectCaseStart(writer, "7");
            foreach (DataRow row in AssetTypes.Rows)
                WriteOption(writer, HttpUtility.JavaScriptStringEncode(row["AssetType"].ToString()), HttpUtility.JavaScriptStringEncode(row["AssetTypeName"].ToString()));
            WriteSelectCaseEnd(writer, editType, "7");

            WriteSelectCaseStart(writer, "8");
            foreach (DataRow row in Oss.Rows)
                WriteOption(writer, row["OSname"].ToString().Replace("\"", "\\\""), HttpUtility.JavaScriptStringEncode(row["OSname"].ToString()));
            WriteSelectCaseEnd(writer, editType, "8");

            WriteSelectCaseStart(writer, "10");
            foreach (DataRow row in ScanServers.Rows)
                WriteOption(writer, HttpUtility.JavaScriptStringEncode(row["Servername"].ToString()), HttpUtility.JavaScriptStringEncode(row["Servername"].ToString()));
            WriteSelectCaseEnd(writer, editType, "10");

            // Type 11 offers two fixed architecture values instead of a lookup table.
            WriteSelectCaseStart(writer, "11");
            WriteOption(writer, "X86-based PC", "X86-based PC");
            WriteOption(writer, "X64-based PC", "X64-based PC");
            WriteSelectCaseEnd(writer, editType, "11");

            WriteSelectCaseStart(writer, "12");
            foreach (DataRow row in States.Rows)
                WriteOption(writer, HttpUtility.JavaScriptStringEncode(row["State"].ToString()), HttpUtility.JavaScriptStringEncode(row["StateName"].ToString()));
            WriteSelectCaseEnd(writer, editType, "12");

            WriteSelectCaseStart(writer, "14");
            foreach (DataRow row in DomainRoles.Rows)
                WriteOption(writer, HttpUtility.JavaScriptStringEncode(row["Domainrole"].ToString()), HttpUtility.JavaScriptStringEncode(row["Domainrolename"].ToString()));
            WriteSelectCaseEnd(writer, editType, "14");

            WriteSelectCaseStart(writer, "18");
            foreach (DataRow row in Chassiss.Rows)
                WriteOption(writer, HttpUtility.JavaScriptStringEncode(row["ChassisType"].ToString()), HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(row["ChassisName"].ToString())));
            WriteSelectCaseEnd(writer, editType, "18");

            // Any other built-in number below 19 falls back to a text input, prefilled in edit
            // mode with no check against the stored type.
            writer.Write(@"
              default:
                  input = $(""<input/>"", { type: ""text"",  name: ""filter"", id: ""filterInput"" }).addClass(""stylish"");
                  input.val(""");
            if (editType)
                writer.Write(HttpUtility.JavaScriptStringEncode(CurrentFilter["Comparevalue"].ToString()));
            // After the built-in switch, the new input replaces the contents of #filterSection and
            // the date, time and numeric widgets are initialised. Numbers of 19 and above go to
            // the else branch, which posts "getCustomType" to this page and builds the input from
            // the returned JSON's type and comma-separated values.
            writer.Write(@""");
              }
              $(""#filterSection"").empty();
              $(""#filterSection"").append(input);
              $("".datepicker"").datepicker({ dateFormat: '" + LS.User.Current().JDateFormat + @"', firstDay: '" + LS.User.Current().Firstdayofweek + @"' });
              $("".timepicker"").LSTimePicker();
              $("".numeric"").numeric();
          }
          else
          {
              $.post(""" + LS.General.PathPrefix() + @"configuration/Assetgroups/AssetgroupsActions.aspx"",{action:""getCustomType"",compare:type},function (data) {
                  var custom = $.parseJSON(data);
                  switch(custom.type){
                  case ""1"":
                      input = $(""<textarea/>"", { type: ""text"", name: ""filter"", id: ""filterInput"", rows:5}).addClass(""stylish"");");
            // The custom type is known only in the browser, so the prefill is written as a
            // script-side test of type against the stored Compare instead of a server-side check.
            WriteEditedValueSetter(writer, editType, "input.text");
            writer.Write(@"
                      break;
                  case ""2"":
                      input = $(""<input/>"", { type: ""text"", name: ""filter"", id: ""filterInput""}).addClass(""datepicker stylish date required"");
                      break;
                  case ""3"":
                      input = $(""<input/>"", { type: ""checkbox"", name: ""filter"", id: ""filterInput"", value: ""Yes""});");
            // Checkbox custom fields carry the value "Yes". In edit mode the box is checked only
            // when the stored value is exactly "Yes".
            if (editType)
            {
                writer.Write("\r\n                      if(type == " + CurrentFilter["Compare"] + ") {\r\n                          input.prop(\"checked\", \"" +
                    HttpUtility.JavaScriptStringEncode(CurrentFilter["Comparevalue"].ToString()) + "\" == \"Yes\");\r\n                      }");
            }
            writer.Write(@"
                      break;
                  case ""4"":
                      input = $(""<select/>"", { name: ""filter"", id: ""filterInput""}).addClass(""stylish"");
                      $.each(custom.values.split("",""),function () {
                          option = $(""<option/>"",{value:this, text:this});
                          option.appendTo(input);
                      });");
            // Select custom fields get one option per comma-separated value; the edit prefill then
            // selects the stored value if it is one of them.
            WriteEditedValueSetter(writer, editType, "input.val");
            writer.Write(@"
                      break;
                  case ""5"":
                      input = $(""<div/>"");
                      $.each(custom.values.split("",""),function () {
                          var rbtn = $(""<input/>"",{type:""radio"",name:""filter"",value:this});
                          input.append(rbtn);");
            // For radio custom fields, the button whose value equals the stored value is checked,
            // provided the type matches the stored Compare.
            if (editType)
            {
                writer.Write("\r\n                          if(type == " + CurrentFilter["Compare"] + " && \"" +
                    HttpUtility.JavaScriptStringEncode(CurrentFilter["Comparevalue"].ToString()) + "\" == this) {\r\n                              rbtn.prop(\"checked\", true);\r\n                          }");
            }
            writer.Write(@"
                          var label = $(""<label/>"",{text: this});
                          input.append(label);
                      });
                      break;
                  case ""7"":
                      input = $(""<div/>"");
                      var field = $(""<input/>"", { type: ""text"",  name: ""filter"", id: ""filterInput""}).addClass(""stylish numeric number required"");
                      input.append(field);
                      var currency = $(""<label/>"",{text: """ + HttpUtility.HtmlEncode(Server.HtmlEncode(CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol)) + @"""});
                      input.append(currency);");
            WriteEditedValueSetter(writer, editType, "field.val");
            writer.Write(@"
                      break;
                  case ""8"":
                      input = $(""<input/>"", { type: ""text"",  name: ""filter"", id: ""filterInput""}).addClass(""stylish numeric number required"");");
            WriteEditedValueSetter(writer, editType, "input.val");
            writer.Write(@"
                      break;
                  case ""9"":
                      input = $(""<input/>"", { type: ""text"",  name: ""filter"", id: ""filterInput""}).addClass(""timepicker"").addClass(""stylish time required"");");
            WriteEditedValueSetter(writer, editType, "input.val");
            writer.Write(@"
                      break;
                  default:
                      input = $(""<input/>"", { type: ""text"",  name: ""filter"", id: ""filterInput"" }).addClass(""stylish"");");
            WriteEditedValueSetter(writer, editType, "input.val");
            writer.Write(@"
                  }
                  $(""#filterSection"").empty();
                  $(""#filterSection"").append(input);
                  if(custom.type == ""2""){
                      $("".datepicker"").datepicker({ dateFormat: '" + LS.User.Current().JDateFormat + @"', firstDay: '" + LS.User.Current().Firstdayofweek + @"' });");
            // The date picker is preset only in edit mode and only when the stored value parses as
            // a date under the current culture. The date part of the parsed value's default string
            // form, the text before the first space, is handed to the browser's Date constructor.
            DateTime val;
            if (editType && DateTime.TryParse(HttpUtility.JavaScriptStringEncode(CurrentFilter["Comparevalue"].ToString()), out val))
                writer.Write("\r\n                      $('.datepicker').datepicker('setDate', new Date(\"" + val.ToString().Split(' ')[0] + "\"));");
            writer.Write(@"
                  }
                  if(custom.type == ""9"") {
                      $("".timepicker"").LSTimePicker();
                  }
                  $("".numeric"").numeric();
              }); 
          }
      }
  </script>
<div>
    ");
            // The selects come after the script; the script refers to #filterTable and
            // #filterSection, which this form contains.
            selectFilterType.RenderControl(writer);
            writer.Write("\r\n</div>\r\n");
        }

        /// <summary>
        /// Writes one JavaScript case label that builds a text input named "filter". The stored
        /// value is embedded as the input's initial value only when editing and the stored Compare
        /// equals this case's type.
        /// </summary>
        private void WriteTextFilterInput(HtmlTextWriter writer, bool editType, string type, string cssClass)
        {
            writer.Write("\r\n              case \"" + type + "\":\r\n                  input = $(\"<input/>\", { type: \"text\", name: \"filter\", id: \"filterInput\", value:\"");
            if (editType && CurrentFilter["Compare"].ToString() == type)
                writer.Write(HttpUtility.JavaScriptStringEncode(CurrentFilter["Comparevalue"].ToString()));
            writer.Write("\"}).addClass(\"" + cssClass + "\");");
        }

        /// <summary>
        /// Opens a case that builds an empty select named "filter"; WriteOption calls fill it and
        /// WriteSelectCaseEnd closes it.
        /// </summary>
        private static void WriteSelectCaseStart(HtmlTextWriter writer, string type)
        {
            writer.Write("\r\n              case \"" + type + "\":\r\n                  input = $(\"<select/>\", { name: \"filter\", id: \"filterInput\"}).addClass(\"stylish\");");
        }

        /// <summary>
        /// Puts value and text inside double-quoted JavaScript string literals exactly as given, so
        /// callers must pass them already escaped for that context.
        /// </summary>
        private static void WriteOption(HtmlTextWriter writer, string value, string text)
        {
            writer.Write("\r\n                  option = $(\"<option/>\",{value:\"" + value + "\", text:\"" + text + "\"});\r\n                  option.appendTo(input);");
        }

        /// <summary>
        /// Closes a select case. In edit mode with a matching stored Compare it first sets the
        /// select to the stored value, which selects nothing if no option has that value.
        /// </summary>
        private void WriteSelectCaseEnd(HtmlTextWriter writer, bool editType, string type)
        {
            if (editType && CurrentFilter["Compare"].ToString() == type)
                writer.Write("\r\n                  input.val(\"" + HttpUtility.JavaScriptStringEncode(CurrentFilter["Comparevalue"].ToString()) + "\");");
            writer.Write("\r\n                  break;");
        }

        /// <summary>
        /// Writes nothing in add mode. In edit mode it writes a script-side guard comparing type
        /// with the stored Compare, followed by the given setter call with the encoded stored
        /// value.
        /// </summary>
        private void WriteEditedValueSetter(HtmlTextWriter writer, bool editType, string setter)
        {
            if (!editType)
                return;
            writer.Write("\r\n                      if(type == " + CurrentFilter["Compare"] + ") {\r\n                          " + setter + "(\"" +
                HttpUtility.JavaScriptStringEncode(CurrentFilter["Comparevalue"].ToString()) + "\");\r\n                      }");
        }

        /// <summary>
        /// Writes the IP location list: optional CSS hiding the password hash column, a script for
        /// the import and edit buttons, a table with filter inputs prefilled from the request, one
        /// row per location, a blank template row and the hidden row count.
        /// </summary>
        private void RenderIPLocationList(HtmlTextWriter writer)
        {
            writer.Write("\r\n <style type=\"text/css\">\r\n     ");
            // While hasherror is false, every cell carrying iprangelocationsPasswordHash is
            // hidden, so the password hash column shows only when hasherror is set.
            if (!hasherror)
            {
                writer.Write(@"
        #iprangelocations .iprangelocationsPasswordHash {
            display: none;
        } 
      ");
            }
            // Each load of this fragment re-runs the script. Handlers are removed with off before
            // on so they do not stack across reloads. The edit handler reads the start and end IP
            // from cells 2 and 3 of the clicked row and opens the "editIPLocation" dialog with
            // them; on success it reloads the list.
            writer.Write(@"
 </style>
 <script type=""text/javascript"">
     $(document).ready(function() {

         $(""#importBtn"").off(""click"");
         $(""#importBtn"").on(""click"", function(e) {
             e.preventDefault();
             $(""body"").append(""<div id='DialogLoader'></div>"");
             $(""#DialogLoader"").load(""" + LS.General.PathPrefix() + @"configuration/AssetGroups/AssetgroupsActions.aspx?action=importipranges"", function() {
                 $(""#DialogLoader"").dialog({
                     maxHeight: $(window).height(),
                     modal: ""true"",
                     title: ""Import"",
                     width: ""450px"",
                     resizable: false,
                     close: function() {
                         $(""#DialogLoader"").dialog('destroy');
                         $(""#DialogLoader"").remove();
                     },
                     buttons: {
                         ""OK"": function() {
                             $(""#importForm"").submit();
                         },
                         ""Cancel"": function() {
                             $(""#DialogLoader"").dialog('destroy');
                             $(""#DialogLoader"").remove();
                         }
                     }
                 });
             });
         });

        $(document).off('click','.editLocation');
        $(document).on('click','.editLocation', function (event) {
                event.preventDefault();
                var startIP = $(this).parents().eq(1).children().eq(2).text();
                var endIP = $(this).parents().eq(1).children().eq(3).text();
                StandardDialog(""" + LS.General.PathPrefix() + @"configuration/Assetgroups/AssetgroupsActions.aspx?action=editIPLocation&startIP=""+startIP+""&endIP=""+ endIP ,""Edit IP Location"", function (data) {
                    var r = $.parseJSON(data);
                    if (r.Error) {
                        $("".ui-dialog-buttonpane .verror"").remove();
                        $("".ui-dialog-buttonpane"").prepend(""<div style='float: left;' class='verror'>  <span class='rred'>Error while saving:<br /> "" + r.Emsg + ""</span><br></div>"");

                        return false;
                    }else{
                        loadIPLocations();
                    }
                    return true;
                });
            });

            
    });


 </script>
 
 
 
    <div class=""content"">
        <table id=""iprangelocations"" cellspacing=""0"" cellpadding=""0"" class=""configtable configtableGO"">
            <thead>
                <tr>
                    <th>&nbsp;</th>
                    <th style=""cursor: pointer;"" class=""iplocsorter"">Location name</th>
                    <th style=""cursor: pointer;"" class=""iplocsorter"">IP-range start</th>
                    <th style=""cursor: pointer;"" class=""iplocsorter"">IP-range end</th>
                    <th style=""cursor: pointer;"" class=""iplocsorter"">Package share</th>
                    <th style=""cursor: pointer;"" class=""iplocsorter"">Share Username</th>
                    <th style=""cursor: pointer;"" class=""iplocsorter iprangelocationsPasswordHash"">Password Hash</th>
                    <th width=""16""></th>
                    <th width=""16""></th>
                </tr>
                <tr>
                    <th>&nbsp;</th>
                    <th><input type=""text"" id=""iplocfilter1"" value=""" + HttpUtility.HtmlAttributeEncode(Request["name"]) + @"""/></th>
                    <th><input type=""text"" id=""iplocfilter2"" value=""" + HttpUtility.HtmlAttributeEncode(Request["start"]) + @"""/></th>
                    <th><input type=""text"" id=""iplocfilter3"" value=""" + HttpUtility.HtmlAttributeEncode(Request["end"]) + @"""/></th>
                    <th><input type=""text"" id=""iplocfilter4"" value=""" + HttpUtility.HtmlAttributeEncode(Request["share"]) + @"""/></th>
                    <th><input type=""text"" id=""iplocfilter5"" value=""" + HttpUtility.HtmlAttributeEncode(Request["sharename"]) + @"""/></th>
                    <th class=""iprangelocationsPasswordHash""></th>
                    <th width=""16""></th>
                    <th width=""16""></th>
                </tr>
            </thead>
            <tbody>
                ");
            // Rows whose LocationID is -1 are skipped. The cast requires the column to hold a
            // boxed int and throws for any other type.
            foreach (DataRow row in IPLocations.Rows)
            {
                if ((int)row["LocationID"] != -1)
                {
                    writer.Write(@"
                <tr>
                    <td><img src=""" + LS.General.PathPrefix() + @"images/network.gif"" width=""16"" height=""16"" /></td>
                    <td axis=""IPLocation"">" + HttpUtility.HtmlEncode(row["IPLocation"].ToString()) + @"</td>
                    <td axis=""Realstart"" class=""ipv4 required startip lock"">" + HttpUtility.HtmlEncode(row["Realstart"].ToString()) + @"</td>
                    <td axis=""Realend"" class=""ipv4 required endip lock"">" + HttpUtility.HtmlEncode(row["Realend"].ToString()) + @"</td>
                    <td axis=""PackageShare""class=""lock"">" + HttpUtility.HtmlEncode(row["PackageShare"].ToString()) + @"</td>
                    <td axis=""ShareUsername"" class=""lock"">" + HttpUtility.HtmlEncode(row["ShareUsername"].ToString()) + @"</td>
                    <td class=""lock iprangelocationsPasswordHash"" style=""text-align: center"">");
                    // An empty SharePassword shows the online icon. Any other value shows the
                    // warning icon whose tooltip says the share password and website hashes do not
                    // match.
                    if (row["SharePassword"].ToString() == "")
                        writer.Write("<img src=\"" + LS.General.PathPrefix() + "images/online.png\" style=\"margin: 0 auto;\"/>");
                    else
                        writer.Write("<img src=\"" + LS.General.PathPrefix() + "images/bugsmall.gif\" style=\"margin: 0 auto;\" title=\"Packet share password and website hashes don't match.\"/>");
                    writer.Write(@"</td>
                    <td style=""text-align: center;"" class=""lock""><a href=""#"" class=""editLocation""><img alt="""" src=""" + LS.General.PathPrefix() + @"images/edit.png"" width=""16"" height=""16""/></a></td>
                    <td style=""text-align: center;""><a href=""#"" class=""deliplocation"" rel=""deliplocation"" class=""table-action-deletelink""><img src=""" + LS.General.PathPrefix() + @"images/delete16.png"" /></a></td>
                </tr>
                    ");
                }
            }
            // Blank row with class "dummy" that follows the location rows. Unlike the data rows it
            // has no edit link.
            writer.Write(@"
                <tr class=""dummy"">
                    <td><img src=""" + LS.General.PathPrefix() + @"images/network.gif"" width=""16"" height=""16"" /></td>
                    <td axis=""IPLocation""></td>
                    <td axis=""Realstart"" class=""ipv4 required lock""></td>
                    <td axis=""Realend"" class=""ipv4 required lock""></td>
                    <td axis=""PackageShare"" class=""lock""></td>
                    <td axis=""ShareUsername"" class=""lock""></td>
                    <td class=""lock iprangelocationsPasswordHash"" style=""text-align: center""></td>
                    <td style=""text-align: center;"" class=""lock""></td>
                    <td style=""text-align: center;""><a href=""#"" rel=""deliplocation"" class=""table-action-deletelink""><img src=""" + LS.General.PathPrefix() + @"images/delete16.png"" /></a></td>
                </tr>
            </tbody>
        </table>
        <input type=""hidden"" id=""iplocationscount"" value=""");
            // Writes the count member into a hidden input for the client script; it is written as
            // given, not derived from the rows above.
            writer.Write(count);
            writer.Write("\"/>\r\n    </div>\r\n");
        }

        /// <summary>
        /// Writes the CSV import dialog. Its script points importForm at the prefixed
        /// importiplocation URL, shows a loader on submit and handles the JSON the server writes
        /// into the iframe.
        /// </summary>
        private void RenderImportDialog(HtmlTextWriter writer)
        {
            // In uploadDone, an empty iframe body does nothing beyond hiding the loader.
            // Otherwise, column 5 of every added row is replaced with the online icon; on success
            // the list reloads from page 0 and the dialog closes; on Error the message is shown
            // and the dialog stays open for another attempt.
            writer.Write(@"
    
        <script type=""text/javascript"">
            $(document).ready(function () {
                $('#importForm').attr('action', '" + LS.General.PathPrefix() + @"configuration/Assetgroups/AssetgroupsActions.aspx?action=importiplocation');
                document.getElementById('importForm').onsubmit = function () {
                    document.getElementById('importForm').target = 'upload_target'; //'upload_target' is the name of the iframe
                    ShowLoading();
                    $(""#upload_target"").load(function () { uploadDone(); });
                };
            });

            function uploadDone() {
                HideLoading();
                var ret = frames['upload_target'].document.getElementsByTagName(""body"")[0].innerHTML;
                if (ret != """") {
                    var r = $.parseJSON(ret); //Parse JSON
                    for (var i = 0; i < r.AddedRows.length; i++) {
                        r.AddedRows[i][5] = '<img style=""margin: 0 auto;"" src=""" + LS.General.PathPrefix() + @"images/online.png"">';
                    }
                    var succes = true;
                    if (!r.Error) {
                        window.locationspage = 0;
                        loadIPLocations();
                        CustomAlert(r.Emsg, ""Import"", ""info"");
                    } else {
                        succes = false;
                        CustomAlert(r.Emsg, ""Import"", ""error"");
                    }
                    if (succes) {
                        $(""#DialogLoader"").dialog('destroy');
                        $(""#DialogLoader"").remove();
                    }
                }
            }
        </script>
 
    ");
            // Renders importForm after the script; its delegate writes the file input, the target
            // iframe and the GetCsrfHtml markup.
            importForm.RenderControl(writer);
            writer.Write("   \r\n    \r\n    ");
        }

        /// <summary>
        /// Writes the Active Directory import dialog: a script that drives a server-side paged
        /// table of ranges, tracks the user's picks in the hidden tempSelectedOptions field and
        /// submits them through ImportRangesAD, followed by dialog styles and the form.
        /// </summary>
        private void RenderADImportDialog(HtmlTextWriter writer)
        {
            // The search box hides every row and then shows rows with any cell whose lowercased
            // HTML contains the typed text. The reply counts as success even when AddedRows is
            // empty, but then the overlap message is shown as an error; either way a success
            // reloads the location list and closes the dialog.
            writer.Write(@"
   
     <script type=""text/javascript"">
     
     $(document).ready(function () {

        $('#ImportRangesAD').attr('action', '" + LS.General.PathPrefix() + @"configuration/Assetgroups/AssetgroupsActions.aspx?action=importiplocationAD');

                document.getElementById('ImportRangesAD').onsubmit = function () {
                    document.getElementById('ImportRangesAD').target = 'upload_target2';
                    ShowLoading();
                    $(""#upload_target2"").load(function () { uploadDone(); });
                };
                            
                $('#search_1').on(""keyup"", function (event) {
                    var field = $(event.target);
                    var value = field.val();
                    $(""#addImportOptions tr"").hide();
                    $(""#addImportOptions td"").filter(function() {
                        if($(this).html().toLowerCase().indexOf(value)!=-1) {
                            return true;
                        } else {
                            return false;
                        }
                    }).parent().show();
                    $("".sorting_1"").width('20');
            });

            });

            function uploadDone() {
                HideLoading();
                var ret = frames['upload_target2'].document.getElementsByTagName(""body"")[0].innerHTML;
                if (ret != """") {
                    var r = JSON.parse(ret); //Parse JSON
                    var succes = true;
                    if (!r.Error) {
                        window.locationspage = 0;
                        loadIPLocations();
                        var msg = r.AddedRows.length === 0 ? ""The IP ranges below overlap with ones already present in the system, which is not allowed.<br/>Please adjust the IP ranges below and re-import.<br/>"" : ""The locations from Active Directory have been succesfully imported."";
                        CustomAlert(msg + ""<br>"" + r.Emsg, ""Import"", r.AddedRows.length === 0 ? ""error"" : ""info"");
                    }else{
                        succes = false;
                        CustomAlert(r.Emsg, ""Import"", ""error"");
                    }
                    if (succes) {
                        $("".sorting_1"").width('20');
                        $(""#DialogLoader"").dialog('destroy');
                        $(""#DialogLoader"").remove();
                    }
                }
            }
         
            var table = $('#addImportOptions').dataTable({
                ""bSortCellsTop"": true,
                ""bProcessing"": true,
                ""bServerSide"": true,
                ""sAjaxSource"": """ + LS.General.PathPrefix() + @"configuration/AssetGroups/AssetgroupsActions.aspx?action=loadimportrangesAD&servername=" + HttpUtility.HtmlEncode(Request["servername"]) + @""",
                ""bScrollInfinite"": true,
                ""bScrollCollapse"": true,
                ""width"": 350,
                ""bAutoWidth"": false, //speed boost
                ""bDeferRender"": true, //speed boost
                ""sScrollY"": $(""#tblImportOptionswrap"").height() - 55,
                ""iDisplayLength"": 80,
                ""fnDrawCallback"": function (oSettings) {
                    var addLocationsTable = $(""#addImportOptions"");
                    var selectedOptionsStr = $(""#tempSelectedOptions"").val();
                    var selectedOptions = selectedOptionsStr != """" ? JSON.parse(selectedOptionsStr) : new Object();
                    if (Object.keys(selectedOptions).length != 0) {
                        $.each(Object.keys(selectedOptions), function () {
                            var OptionsRow = addLocationsTable.find(""#"" + this);
                            OptionsRow.children().first().find(""input"").prop(""checked"", true);
                            OptionsRow.addClass(""selectedrow"");
                        });
                    }
                },
                ""fnInitComplete"": function (oSettings, json) {
                $(""#search_1"").focus();
                var selectedOptionsStr = $(""#tempSelectedOptions"").val();
                var selectedOptions = selectedOptionsStr != """" ? JSON.parse(selectedOptionsStr) : new Object();
                var addLocationsTable = $(""#addImportOptions"");
                if (Object.keys(selectedOptions).length != 0) {
                    $.each(Object.keys(selectedOptions), function () {
                        var OptionsRow = addLocationsTable.find(""#"" + this);
                        OptionsRow.children().first().find(""input"").prop(""checked"", true);
                        OptionsRow.addClass(""selectedrow"");
                    });
                }
                
                $.each($(addLocationsTable).find('.chksoft'), function() {
                    if ($(this).prop('checked')) {
                        $(this).closest('tr').addClass(""selectedrow"");
                        selectedOptions[$(this).closest('tr').attr(""id"")] = $(this).closest('tr').find(""td:nth-child(2)"").html();
                    }
                });

                $(""#tempSelectedOptions"").val(JSON.stringify(selectedOptions));
                $(document).off(""click"", ""#addImportOptions.selecttable tbody tr"");
                $(document).on(""click"", ""#addImportOptions.selecttable tbody tr"", function (event){
                    if ($(this).children("":first"").hasClass(""dataTables_empty"")) return false;
                    var clickedid = $(this).attr(""id"");
                    if (!$(this).hasClass(""selectedrow"")) {
                        var clickedname = $(this).find(""td:nth-child(2)"").html();
                        $(this).addClass(""selectedrow"");
                        $(this).find('.chksoft').prop('checked', true);
                        selectedOptions[clickedid] = clickedname;
                    }
                    else {
                        $(this).removeClass(""selectedrow"");
                        $(this).find('.chksoft').prop('checked', false);
                        delete selectedOptions[clickedid];
                    }
                    var assetHidden = $(""#tempSelectedOptions"");
                    assetHidden.val(JSON.stringify(selectedOptions));
                });
            },
            ""aoColumns"": [
                { ""sWidth"": ""20px"" },
                { ""sWidth"": ""300px"" }
            ]
        });

       
    </script>
  <style type=""text/css"">
      
      .dataTables_filter {
          display: none;
      }
      
      #DialogLoader {
          padding: 0px;
        
      }
      #addImportOptions td {
          overflow: hidden;
          white-space: nowrap;
          text-overflow: ellipsis;
      }
      #addImportOptions {
          table-layout: fixed;
      }
      .alignRight {
          text-align: right;
      }
      
      .focusedElement:focus {
          outline: none;
      }
  </style>

");
            // Renders ImportRangesAD last; it carries the hidden selection field and the table
            // skeleton the script turns into the data table.
            ImportRangesAD.RenderControl(writer);
            writer.Write("\r\n       \r\n  ");
        }
    }
}
