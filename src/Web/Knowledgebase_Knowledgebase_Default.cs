/*
 * Renders the knowledgebase options page: one setup form for the global knowledgebase settings and
 * an editable, reorderable table of knowledgebase categories. FrameworkInitialize attaches the
 * master page and registers RenderHead and RenderContent as the render delegates of two content
 * placeholders. Page_Load runs before rendering and fills the two public fields that RenderContent
 * reads: the category dictionary and the setup table taken from application state. Changes are not
 * posted back to this page. The emitted script sends every edit (settings, colours, order,
 * languages) by AJAX to separate action pages and reloads fragments of this page.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RalvorixKData;
using LS.Models.Helpdesk;
using LS.Objects.Helpdesk;

public partial class Knowledgebase_Knowledgebase_Default : LSPage
{
    /// <summary>
    /// Categories keyed by int, filled in Page_Load and enumerated by RenderContent to emit one
    /// table row per entry; null until Page_Load has run.
    /// </summary>
    public Dictionary<int, KBCategory> kbcategories;
    /// <summary>
    /// Setup table shared through application state under "hdsetup"; RenderContent reads only its
    /// first row, so it must hold at least one row by render time.
    /// </summary>
    public DataTable kbsetup;

    /// <summary>
    /// Runs before the page builds its control tree, so the master page and content templates are
    /// set in time for the master's placeholders to pick them up; setting MasterPageFile any later
    /// in the lifecycle is not allowed.
    /// </summary>
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        Title = "";
        MasterPageFile = "~/Knowledgebase/KnowledgebaseOptions/KnowledgebaseOptions.master";
        ResponseEncoding = "utf-8";
        EnableViewState = false;
        EnableEventValidation = false;
        // Called here, after the base setup, so the culture is in place before any content is
        // rendered.
        InitializeCulture();
        // Each CompiledTemplateBuilder creates a container whose rendering is replaced by the
        // given delegate, so the "helpdeskhead" placeholder is filled by the raw markup that
        // RenderHead writes rather than by child controls.
        AddContentTemplate("helpdeskhead", new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(RenderHead)));
        // Same for the body placeholder. Rendering happens after Page_Load, which is why
        // RenderContent can rely on kbcategories and kbsetup already being set.
        AddContentTemplate("helpdeskcontent", new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(RenderContent)));
    }

    /// <summary>
    /// Gatekeeper and data loader; the order matters because both redirects must happen before any
    /// data is read.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Response.Redirect with one argument ends the response, so a disabled knowledgebase never
        // reaches the access check or the loading below.
        if (!Knowledgebase.IsKBEnabled()) Response.Redirect("./");
        // Checked against the session's current user; a user without knowledgebase access is sent
        // to the same relative location as in the disabled case.
        if (!Knowledgebase.UserHasAccessToKb(HelpdeskSessionData.CurentUser))
        {
            Response.Redirect("./");
        }

        // Loaded per request rather than cached in a field, so edits made by the AJAX actions
        // appear on the next reload.
        kbcategories = Knowledgebase.GetKBCategories();
        // Cast from application state without a null check; if "hdsetup" is missing this stays
        // null and RenderContent fails when it reads Rows[0].
        kbsetup = (DataTable)Application["hdsetup"];
    }

    /// <summary>
    /// Writes the head content as one literal: stylesheets, scripts and all client behaviour for
    /// the form and the category table. The prefix is concatenated into the URLs inside the
    /// JavaScript strings.
    /// </summary>
    private void RenderHead(HtmlTextWriter writer, Control container)
    {
        // Path prefix prepended to every asset and action URL, here and in RenderContent, so links
        // resolve from this page's folder depth.
        string prefix = LS.General.PathPrefix();
        // Appended as a query string to most script URLs, so each web version gets distinct URLs;
        // it is HTML-encoded because it lands inside attribute values.
        string version = HttpUtility.HtmlEncode(LS.General.GetWebversion(false));

        // The script wires up the page. Select changes post a JSON value with type=3 and checkbox
        // changes post one with type=2 to the settings action; toggling kbenabled or kbagentonly
        // reloads the page after the post. Up/down arrows first move the template row marked
        // "dummy" back to the end of the table. They then swap a row with its neighbour, including
        // the class attributes, and post the comma-joined ids from each non-dummy row's third cell
        // as the new order. For example, ids 4,7,9 become "7,4,9" after clicking up on the second
        // row.
        writer.Write(@"
    <title>Knowledgebase Options | Configuration</title>
    <link rel=""stylesheet"" media=""screen"" type=""text/css"" href=""" + prefix + @"css/colorpicker/colorpicker.css"" />
    <script type=""text/javascript"" src=""" + prefix + @"js/colorpickerv2.js""></script>
    <script src=""" + prefix + "js/jquery.MultiFile.js.aspx?" + version + @""" type=""text/javascript""></script>
    <link rel=""stylesheet"" type=""text/css"" href=""" + prefix + @"cleditor/jquery.cleditor.css"" />
    <script type=""text/javascript"" src=""" + prefix + "cleditor/jquery.cleditor.min.js.aspx?" + version + @"""></script>
    <script src=""" + prefix + @"js/DragUpload.js"" type=""text/javascript""></script>
    <script src=""" + prefix + "js/globalize.js?" + version + @""" type=""text/javascript""></script>
    <script src=""" + prefix + "js/jquery.jeditable.js?" + version + @""" type=""text/javascript""></script>
    <script src=""" + prefix + "js/ConfigTable.js.aspx?" + version + @""" type=""text/javascript""></script>
    <script src=""" + prefix + "js/jquery.dataTables.Tomextensions.js?" + version + @""" type=""text/javascript""></script>
    <script src=""" + prefix + "js/JSON2.js?" + version + @""" type=""text/javascript""></script>
    <script type=""text/javascript"">
        $(document).ready(function () {
            $.ui.dialog.prototype._focusTabbable = function () { };
            $(""#navigationLeft a#kboptions"").addClass(""active"");

            window.tables = MakeConfigtablesArray(""#editcategories"", ""KnowledgebaseActions.aspx"", undefined, undefined, function () {
                setTimeout(function () {
                    $('#kbmenuli').load('" + prefix + @"Knowledgebase/KnowledgebasePageActions.aspx?action=kbmenuli');
                }, 500);
            });

            $('#editcategories tbody tr:first-child').trigger('click');
            $(window).trigger('resize');

            $(document).on('click', '.kbcolor', function () {
                addColorpicker($(this));
                $(this).click();
            });

            $('.kbcolor').each(function () {
                addColorpicker($(this));
            });

            $('#maxkbarticles, #kbsort').selectpicker({ width: '170px', showIcon: true });
            $('#kbattachmentstop').selectpicker({ showIcon: true });

            $('#kbattachmentstopcontainer').toggle($('#showkbembeddedimages')[0].checked);
        });
        

        $(document).on('click', '#editcategories tbody tr', function () {
            $('#categoryitems').load('" + prefix + @"Knowledgebase/KnowledgebaseOptions/KnowledgebaseActions.aspx?action=getkbcategory&id=' + $(this).find('td:nth-child(3)').html());
            $('#editcategories tbody tr').removeClass('selectedrow');
            $(this).addClass('selectedrow');
            var titleelement = $(this).find('td:nth-child(2)');
            var title = titleelement.children().length > 0 ? titleelement.find('input').val() : titleelement.text();
            $('#categorytitle').text(title);
        });

        $(document).on('click', '.table-action-deletelink', function (e) {
            e.stopPropagation();
        });

        $(window).resize(function () {
            if ($.browser.msie && $.browser.version <= 7) {
                $('#categorydetails').css('width', $(window).width() - 465 + 'px');
            }
        });

        function addColorpicker(element) {
            initiateColorpicker(element, function (colpkr) {
                $.post(""" + prefix + @"Knowledgebase/KnowledgebaseOptions/KnowledgebaseActions.aspx?action=changekbcolor&id="" + element.data('id'), { ""color"": rgb2hex(element.css('backgroundColor')) }, function (data) {
                        data = JSON.parse(data);
                        if(data.Error) {
                            CustomAlert(data.Emsg, 'Error', 'error');
                        }
                        else {
                            $(colpkr).fadeOut(500);
                            return false;
                        }
                    });
            });
        }

        $(document).on('change', '#maxkbarticles, #kbattachmentstop, #kbsort', function () {
            $.post('" + prefix + @"configuration/HelpdeskSetup/HelpdeskSetupActions.aspx?action=editsetting&field=' + $(this).attr('id') + '&type=3', { 'value': '{""' + $(this).attr('id') + '"":""' + $(this).val() + '""}' });
        });
        $(document).on('change', '#kbagentonly, #kbenabled, #showkbembeddedimages', function () {
            var elementid = $(this).attr('id');
            $.post('" + prefix + @"configuration/HelpdeskSetup/HelpdeskSetupActions.aspx?action=editsetting&field=' + $(this).attr('id') + '&type=2', { 'value': '{""' + $(this).attr('id') + '"":""' + ($(this).prop('checked') ? 'on' : '') + '""}' }, function () {
                if (elementid === 'kbagentonly' || elementid === 'kbenabled') window.location.reload();
            });
        });
        
        $(document).on('click', '#editcategories .up', function (e) {
            e.preventDefault();
            if ($('#editcategories tbody tr.dummy').index() != $('#editcategories tbody tr').length - 1) {
                $('#editcategories tbody tr:last-child').after($('#editcategories tbody tr.dummy'));
            }
            var element = $(this).parent().parent();
            if (element.index() != 0) {
                var thisclass = element.attr('class');
                element.attr('class', element.prev().attr('class'));
                element.prev().attr('class', thisclass);
                element.after(element.prev());
                element.effect(""highlight"", 2000);
                element.next().effect(""highlight"", 2000);
                sendCategorySort();
            }
        });

        $(document).on('click', '#editcategories .down', function (e) {
            e.preventDefault();
            if ($('#editcategories tbody tr.dummy').index() != $('#editcategories tbody tr').length - 1) {
                $('#editcategories tbody tr:last-child').after($('#editcategories tbody tr.dummy'));
            }
            var element = $(this).parent().parent();
            if (element.index() != $('#editcategories tbody tr').length - 2) {
                var thisclass = element.attr('class');
                element.attr('class', element.next().attr('class'));
                element.next().attr('class', thisclass);
                element.before(element.next());
                element.effect(""highlight"", 2000);
                element.prev().effect(""highlight"", 2000);
                sendCategorySort();
            }
        });

        function sendCategorySort() {
            var list = '';
            $('#editcategories tbody tr:not(.dummy)').each(function () {
                list += list == '' ? '' : ',';
                list += $(this).find('td:nth-child(3)').html();
            });
            $.post('" + prefix + @"Knowledgebase/KnowledgebaseOptions/KnowledgebaseActions.aspx?action=catsort', { ids: list }, function (data) {
                data = JSON.parse(data);
                if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');
            });
        }
        
        $(document).on('click', '#editarticles .up', function (e) {
            e.preventDefault();
            if ($('#editarticles tbody tr.dummy').index() != $('#editarticles tbody tr').length - 1) {
                $('#editarticles tbody tr:last-child').after($('#editarticles tbody tr.dummy'));
            }
            var element = $(this).parent().parent();
            if (element.index() != 0) {
                var thisclass = element.attr('class');
                element.attr('class', element.prev().attr('class'));
                element.prev().attr('class', thisclass);
                element.after(element.prev());
                element.effect(""highlight"", 2000);
                element.next().effect(""highlight"", 2000);
                sendArticlesSort();
            }
        });

        $(document).on('click', '#editarticles .down', function (e) {
            e.preventDefault();
            if ($('#editarticles tbody tr.dummy').index() != $('#editarticles tbody tr').length - 1) {
                $('#editarticles tbody tr:last-child').after($('#editarticles tbody tr.dummy'));
            }
            var element = $(this).parent().parent();
            if (element.index() != $('#editarticles tbody tr').length - 2) {
                var thisclass = element.attr('class');
                element.attr('class', element.next().attr('class'));
                element.next().attr('class', thisclass);
                element.before(element.next());
                element.effect(""highlight"", 2000);
                element.prev().effect(""highlight"", 2000);
                sendArticlesSort();
            }
        });

        $(document).on('click', '#editcategories thead tr th', function () {
            setTimeout(function () {
                sendCategorySort();
            }, 100);
        });

        function sendArticlesSort() {
            var list = '';
            $('#editarticles tbody tr:not(.dummy)').each(function () {
                list += list == '' ? '' : ',';
                list += $(this).find('td:nth-child(3)').html();
            });
            $.post('" + prefix + @"Knowledgebase/KnowledgebaseOptions/KnowledgebaseActions.aspx?action=artsort' , { ids: list }, function (data) {
                data = JSON.parse(data);
                if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');
            });
        }
        
        $(document).on('click', '.alteritemlanguages, .altertextlanguages', function (e) {
            e.preventDefault();
            var element = $(this);
            StandardDialog('" + prefix + @"configuration/HdConfigActions.aspx?action=' + $(this).attr('class') + '&type=' + $(this).attr('data-type') + '&id=' + $(this).attr('data-id'), 'Alter language data', function (data) {
                var data = JSON.parse(data);
                if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');
                else {
                    if (element.attr('data-type') != 'autoclosemessage') {
                        var first = element.closest('tr').find('> td:first-child');
                        while (first.find('img').length > 0 || first.hasClass('dummy') || first.find('select').length > 0) {
                            first = first.next();
                        }
                        first.html(data.AddedRows[0][0]);
                        if (data.AddedRows[0][1] != '') {
                            first = first.next();
                            while (first.hasClass('dummy')) first = first.next();
                            first.html(data.AddedRows[0][1]);
                        }

                        if (element.attr('data-type') === 'kb' && element.attr('class') === 'altertextlanguages') {
                            element.closest('tr').find('td:nth-child(6)').html(data.AddedRows[0][2].split('|||')[0]);
                            element.closest('tr').find('td:nth-child(7)').html(data.AddedRows[0][2].split('|||')[1]);
                        }
                    }
                }
            });
        });
        
        $(document).on('click', '#editcategories input', function (e) {
            setTimeout(function() {
                $('#kbmenuli').load('" + prefix + @"Knowledgebase/KnowledgebasePageActions.aspx?action=kbmenuli');
            }, 500);
            e.stopPropagation();
        });

        $(document).on('click', '#editarticles th', function () {
            setTimeout(function () { sendArticlesSort(); }, 1000);
        });

        $(document).on('click', '#showkbembeddedimages', function (e) {
            $('#kbattachmentstopcontainer').toggle(this.checked);
        });
    </script>

    <style type=""text/css"">
        
        .fixed {
            position: fixed; 
            z-index: 89;
        }
        
        .selectedrow {
            background-color: HighLight;
            color: HighLightText;
        } 
        #categorytitle {
            height: 25px;
            margin: 0px;       
            white-space: nowrap;
            padding: 0px;
        } 
        .tblscroll 
        {
            margin-top: 25px;
            height: 412px;
            width: 381px;
            overflow-y: scroll;
            overflow-x: hidden;
            float: left;        
            border-top: 1px solid #B6B6B6;
            border-bottom: 1px solid #B6B6B6;
            background-image: url(""../../images/arrowup.png"");
            background-repeat: no-repeat;
        }
        .tblscroll table 
        {
           border: none;       
           overflow: hidden;
           table-layout: fixed;           
        }      
        .tblscroll table th
        {
            border-top: 0px;
        }      
        
        .tblscroll table td
        {        
            overflow: hidden;
            text-overflow: ellipsis;
            white-space: nowrap;   
        }
        
        #categoryitems 
        {
            -moz-border-bottom-colors: none;
            -moz-border-left-colors: none;
            -moz-border-right-colors: none;
            -moz-border-top-colors: none;
            border-bottom-left-radius: 0;
            border-bottom-right-radius: 0;
            border-image: none;
            border-color: #B6B6B6;
            border-style: solid none;
            border-width: 1px medium;
            overflow-y: scroll;
            padding: 6px;
            background: none repeat scroll 0 0 transparent;
            display: block;
        }
        .colorpicker {
            z-index: 10000;
            position: absolute;
            left: 100px;
            top: 100px;
        }
        .kbcolor 
        {
            cursor: pointer;   
        }
        
        .jqte_editor
        {
            height: 300px;
            overflow-y: scroll;   
        }
        .jqte_editor img 
        {
            margin-right: 100%;   
        }
        .jqte_editor p 
        {
            width: 100%;
            float: left;
        }
        
        #kbconfigcontent 
        {
            margin-left: 5px;   
        }

        #kbattachmentstopcontainer {
            display: none;
        }

        #kbteampermissions tr:nth-child(2n) {
            background: none repeat scroll 0 0 #F0F0F0;
        }
    </style>
");
    }

    /// <summary>
    /// Writes the setup form from the first setup row, then the category table from kbcategories.
    /// Checkboxes and selects are pre-set here, and the script later posts changes field by field.
    /// </summary>
    private void RenderContent(HtmlTextWriter writer, Control container)
    {
        // The same prefix as in RenderHead, so image and action URLs match those used by the
        // script.
        string prefix = LS.General.PathPrefix();
        // Throws if the setup table has no rows; all form values below come from this single row.
        DataRow setup = kbsetup.Rows[0];

        // The input ids written here (kbenabled, kbagentonly, showkbembeddedimages,
        // kbattachmentstop, maxkbarticles, kbsort) double as the setting field names that the
        // script posts, so renaming one breaks its save.
        writer.Write(@"
<div id=""kbconfigcontent"">
    <div class=""configbartop"">Knowledgebase Setup</div>

    <div name=""bkform"" id=""kbform"">
        <table>
            <tr>
                <td><input type=""checkbox"" id=""kbenabled"" name=""kbenabled"" ");
        // bool.Parse on the text form accepts only "True"/"False" in any case; a DBNull value
        // turns into an empty string, which makes Parse throw a FormatException and stops
        // rendering.
        if (bool.Parse(setup["kbenabled"].ToString()))
        {
            writer.Write("checked=\"checked\"");
        }
        writer.Write(@"/></td>
                <td><label for=""kbenabled"">Enable knowledgebase usage</label></td>
            </tr>
        </table>
        <div id=""onlyifkbenabled"">
            <table>
                <tr>
                    <td><input type=""checkbox"" id=""kbagentonly"" name=""kbagentonly"" ");
        // Same parse rule as kbenabled; the script reloads the page when this box changes.
        if (bool.Parse(setup["kbagentonly"].ToString()))
        {
            writer.Write("checked=\"checked\"");
        }
        writer.Write(@"/></td>
                    <td><label for=""kbagentonly"">Disable knowledgebase for regular users</label></td>
                </tr>
                <tr>
                    <td><input type=""checkbox"" id=""showkbembeddedimages"" name=""showkbembeddedimages"" ");
        // Besides being saved, this box toggles the visibility of the attachment position table on
        // load and on click, because that table is hidden by default in the page's CSS.
        if (bool.Parse(setup["showkbembeddedimages"].ToString()))
        {
            writer.Write("checked=\"checked\"");
        }
        writer.Write(@"/></td>
                    <td><label for=""showkbembeddedimages"">Show embedded images as attachments</label></td>
                    <td><img align=""absbottom"" class=""infoImageBalloon"" style=""cursor: help;"" src=""" + prefix + @"images/unknown16.png"" width=""16"" height=""16"" rel=""1Other attachments and images not in the article's text will always be shown.""/></td>
                </tr>
            </table>
            <table id=""kbattachmentstopcontainer"">
                <tr>
                    <td>
                        <select id=""kbattachmentstop"" name=""kbattachmentstop"">
                            <option value=""1"" data-content=""<img width='16' height='16' align='absbottom' src='" + prefix + @"images/document-hf-select.png'>&nbsp;Show attachments on top"">Show attachments on top</option>
                            <option value=""0"" ");
        // Unlike the checkboxes, this is a direct unboxing cast, so the column must really hold a
        // bool. Only the "bottom" option can be marked selected; when the value is true no option
        // is marked, and the browser falls back to the first option, "on top".
        if (!(bool)setup["kbattachmentstop"])
        {
            writer.Write("selected=\"selected\"");
        }
        writer.Write(" data-content=\"<img width='16' height='16' align='absbottom' src='" + prefix + @"images/document-hf-select-footer.png'>&nbsp;Show attachments at the bottom"">Show attachments at the bottom</option>
                        </select>
                    </td>
                </tr>
            </table>
            <table>
                <tr>
                    <td><label>Number of articles shown per category:</label></td>
                    <td>
                        <select id=""maxkbarticles"" name=""maxkbarticles"">
                            ");
        // Emits options 0 through 15, sixteen in all, for the per-category article limit shown on
        // the knowledgebase main page.
        for (int count = 0; count < 16; count++)
        {
            // The same count is written as both the option value and its visible text.
            writer.Write("\r\n                               <option value=\"" + HttpUtility.HtmlEncode(count) + "\" ");
            // Compared as strings, so a stored 5 selects the option for 5; a stored value outside
            // 0–15 marks nothing, and the browser then shows 0, the first option.
            if (count.ToString() == setup["maxkbarticles"].ToString())
            {
                writer.Write("selected=\"selected\"");
            }
            writer.Write(">" + HttpUtility.HtmlEncode(count) + "</option>    \r\n                            ");
        }
        // Closes the limit select and opens the sort select; the sort options that follow are
        // written one by one, each with an optional selected mark.
        writer.Write(@"
                        </select>
                    </td>
                    <td><img align=""absbottom"" class=""infoImageBalloon"" style=""cursor: help;"" src=""" + prefix + @"images/unknown16.png"" width=""16"" height=""16"" rel=""1Indicates how many articles are shown on the main page of the knowledgebase tab per category. If there are more articles than here stated then there will be a 'more...' link present.""/></td>
                </tr>
                <tr>
                    <td><label for=""kbsort"">Sort articles on:</label></td>
                    <td>
                        <select id=""kbsort"" name=""kbsort"">
                               <option value=""0"" ");
        // Unboxing cast, so the column must hold an int. Values 0 to 3 map to Default,
        // Alphabetically, Creation date and Last changed date. Any other value marks no option,
        // and the browser shows Default.
        int sort = (int)setup["kbsort"];
        // Each option is written separately so that only the one matching the stored sort code
        // carries the selected attribute.
        if (sort == 0)
        {
            writer.Write("selected=\"selected\"");
        }
        writer.Write(" data-content=\"<img width='16' height='16' align='absbottom' src='" + prefix + @"img/ContextMenu/arrow_down.png'>&nbsp;Default"">Default</option>
                               <option value=""1"" ");
        if (sort == 1)
        {
            writer.Write("selected=\"selected\"");
        }
        writer.Write(" data-content=\"<img width='16' height='16' align='absbottom' src='" + prefix + @"images/sort_incr.png'>&nbsp;Alphabetically"">Alphabetically</option>
                               <option value=""2"" ");
        if (sort == 2)
        {
            writer.Write("selected=\"selected\"");
        }
        writer.Write(" data-content=\"<img width='16' height='16' align='absbottom' src='" + prefix + @"images/clock.png'>&nbsp;Creation date"">Creation date</option>
                               <option value=""3"" ");
        if (sort == 3)
        {
            writer.Write("selected=\"selected\"");
        }
        writer.Write(" data-content=\"<img width='16' height='16' align='absbottom' src='" + prefix + @"images/clock_yellow.png'>&nbsp;Last changed date"">Last changed date</option>
                        </select>
                    </td>
                    <td><img align=""absbottom"" class=""infoImageBalloon"" style=""cursor: help;"" src=""" + prefix + @"images/unknown16.png"" width=""16"" height=""16"" rel=""1The articles can be sorted as follows: <ul><li><b>Default:</b> articles will be shown in the same order as shown on this page. You can alter this by clicking on the green arrows.</li><li><b>Alphabetically:</b> from A to Z.</li><li><b>Creation date:</b> newer articles will be shown on top.</li><li><b>Last changed date:</b> recently altered articles will be shown on top.</li></ul>""/></td>
                </tr>
            </table>
        </div>
    </div>
    <br/>

    <div class=""configbar"">Knowledgebase Categories</div>
    <span style=""color: #3300FF; margin-top: 10px;"">
        <img width=""16"" height=""16"" align=""absbottom"" src=""" + prefix + @"images/warning.gif"">
        Other users will have to login again for their changed access rights to take effect.
    </span>
    <br/>
    <br class=""clear""/>
    <div>
        <a href=""" + prefix + @"Knowledgebase/KnowledgebaseOptions/KnowledgebaseActions.aspx?action=addkbcategory"" title=""add category"" class=""btn AddForm"" rel=""editcategories""><img src=""" + prefix + @"images/plus.png"" width=""10"" height=""10"" style=""padding-top:2px""/>&nbsp;Add category</a>&nbsp; 
    </div>
    <div class=""tblscroll"">
        <table id=""editcategories"" width=""355"" cellspacing=""0"" cellpadding=""0"" class=""configtable editabletable selectable"" style=""border-left: solid 1px #cccccc;"">
            <thead>
                <tr>
                    <th width=""16"" ></th>
                    <th width=""150"" >Title</th>
                    <th width=""0"" class=""dummy""></th>
                    <th width=""30"">Color</th>
                    <th width=""75"">User Access</th>
                    <th width=""34"" style=""color: #eeeeee;"">...........</th>
                    <th width=""16"" ></th>
                    <th width=""16"" ></th>
                </tr>
            </thead>
            <tbody>
                ");
        // One row per dictionary entry, in the order the dictionary enumerates them. Every row's
        // cell order (icon, name, hidden id, colour, access, arrows, language, delete) must match
        // the header and the script's nth-child lookups.
        foreach (KeyValuePair<int, KBCategory> category in kbcategories)
        {
            // Encoded once and reused in three places: the hidden third cell, which the script
            // reads to load category details and build sort lists, the colour input's data-id, and
            // the language link's data-id.
            string categoryId = HttpUtility.HtmlEncode(category.Value.KBCatergoryID);
            // Used for both background and text colour of the small input, so any text in it
            // matches its fill. The colour picker reads the background colour back, converts it to
            // hex, and posts it with this row's data-id.
            string color = HttpUtility.HtmlEncode(category.Value.Color);
            // The name cell is marked required and both name and id cells carry an axis attribute,
            // which the shared config table script uses to map cells to fields; the name is
            // HTML-encoded so category names render as text.
            writer.Write(@"
                    <tr>
                        <td><img src=""" + prefix + @"images/cards.png"" width=""16"" height=""16""/></td>
                        <td class=""required"" axis=""name"">" + HttpUtility.HtmlEncode(category.Value.Name) + @"</td>
                        <td class=""dummy"" axis=""categoryid"">" + categoryId + @"</td>
                        <td class=""lock""><input style=""width: 20px; background-color: " + color + "; color: " + color + @";"" type=""text"" data-id=""" + categoryId + @""" class=""kbcolor""/></td>
                        <td><input type=""checkbox"" title=""useraccess"" name=""useraccess"" ");
            // A checked box means the category grants user access; the warning above the table
            // notes that other users see changed access rights only after logging in again.
            if (category.Value.UserAccess)
            {
                writer.Write("checked=\"checked\"");
            }
            writer.Write(@"/></td>
                        <td class=""lock"">
                            <a href=""#"" class=""down"" style=""float: left;""><img src=""" + prefix + @"img/ContextMenu/arrow_down.png"" width=""16"" height=""16""/></a>
                            <a href=""#"" class=""up"" style=""float: left;""><img src=""" + prefix + @"img/ContextMenu/arrow_up.png"" width=""16"" height=""16""/></a>
                        </td>
                        <td class=""lock""><a href=""#"" class=""alteritemlanguages"" data-type=""kbcategory"" data-id=""" + categoryId + @"""><img alt=""lang"" src=""" + prefix + @"images/translate.png"" width=""16"" height=""16""/></a></td>
                        <td style=""text-align: center;""><a href=""#"" rel=""delCat"" class=""table-action-deletelink""><img src=""" + prefix + @"images/delete16.png"" width=""16"" height=""16""/></a></td>
                    </tr>
                ");
        }
        // Empty template row with class "dummy", always written after the real rows. The arrow
        // handlers keep it last, the down arrow stops at the row before it, and sendCategorySort
        // skips it, so it never moves and never enters a posted order.
        writer.Write(@"
                    <tr class=""dummy"">
                        <td><img src=""" + prefix + @"images/cards.png"" width=""16"" height=""16""/></td>
                        <td class=""required"" axis=""name""></td>
                        <td class=""dummy"" axis=""categoryid""></td>
                        <td class=""lock""></td>
                        <td></td>
                        <td class=""lock"">
                            <a href=""#"" class=""down"" style=""float: left;""><img src=""" + prefix + @"img/ContextMenu/arrow_down.png"" width=""16"" height=""16""/></a>
                            <a href=""#"" class=""up"" style=""float: left;""><img src=""" + prefix + @"img/ContextMenu/arrow_up.png"" width=""16"" height=""16""/></a>
                        </td>
                        <td class=""lock""></td>
                        <td style=""text-align: center;""><a href=""#"" rel=""delCat"" class=""table-action-deletelink""><img src=""" + prefix + @"images/delete16.png"" width=""16"" height=""16""/></a></td>
                    </tr>

            </tbody>
        </table>
    </div>      
        
       
    <div id=""categorydetails"">
            <h3 id=""categorytitle"" style=""font-weight: bold""></h3>
            <div id=""categoryitems""></div>
    </div> 
</div>
");
    }
}
