<%@ Page Language="c#" AutoEventWireup="false" Inherits="Knowledgebase_KnowledgebasePageActions" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
<%@ Import namespace="System.Data"%>
<%@ Import namespace="LS"%>
<%@ Import namespace="System.Linq"%>
<%@ Import namespace="LS.Enums"%>
<%@ Import namespace="LS.Models"%>
<%@ Import namespace="LS.Models.Helpdesk"%>
<%@ Import namespace="LS.Controllers"%>
<%@ Import namespace="LS.Controllers.Helpdesk"%>
<%
    Response.BufferOutput = true;
    Response.CacheControl = "no-cache";
    Response.Expires = -1;
%>
<%if (Request["action"] == "addknowledge" && !IsPostBack){%>
    <style type="text/css">
        #addkbfrm table label 
        {
         *float: none;  
        } 
        .cleditorPopup 
        {
            z-index: 101;   
        }
        #addkbfrm .MultiFile-title 
        {
            float: left;
            height: 16px;
        }
        #addkbfrm .MultiFile-remove 
        {
            color: #0084B4;
            float: left;
            margin-top: 6px;
        }
        #addkbfrm .MultiFile-remove:hover
        {
            color: #FF6600;
        }
        #kbfiles_wrap_list 
        {
            margin-top: 5px;
        }
        .MultiFile-label {
            float: left;
            margin-top: 10px; 
        }
       
        .MultiFile-label a
        {
            margin-top: 4px;
        }
        @media screen and (-webkit-min-device-pixel-ratio:0)
        { 
            #addkbfrm .MultiFile-label {
                margin-top: 30px; 
            }
        }
        .MultiFile-label span {
            padding: 4px 5px 5px 4px;
        }
      
        .ui-dialog-titlebar
        {
            z-index: 90
        }
        #kbfiles.hiddeinputs input {
            display: none;
        }
    </style>
    <script type="text/javascript">
        $(document).ready(function () {
            var editorHeight = parseInt($(window).height()) - 230;
            if (editorHeight > 500) editorHeight = 500;
            if ($("#text").length != 0) createCLeditor('text', 'kbfiles_wrap_list', 'inlineattachments', 890, editorHeight);
            $('#kbfiles').MultiFile();

            if (!($.browser.msie && $.browser.version <= 11)) $(".infoIcon").tooltip();

            $('#dropzonetext').css('z-index', '1');
        });

        if (!($.browser.msie && $.browser.version <= 11)) {
            $(document).off('click', '#ButtonBrowseOverlap');
            $(document).on('click', '#ButtonBrowseOverlap', function (e) {
                e.preventDefault();
                $(this).parent().find('.MultiFile-wrap input').each(function () {
                    if ($(this).attr('id').indexOf('templateattachment') == -1 && $(this).attr('id').indexOf('inlineattachment') == -1 && $(this).attr('style') == undefined || $(this).attr('style').indexOf('-3000px') == -1) $(this).trigger('click');
                });
            });
            $('#kbfiles').addClass('hiddeinputs');
        } else {
            $('#ButtonBrowseOverlap').remove();
        }
    </script>
    <form runat="server" ID="addkbfrm" method="post" class="frmConfigPopup" enctype="multipart/form-data" style="max-width: 1000px;">
        <table id="addarticletbl">
            <tr>
                <td><label for="category"><%=Tr.Do("Category")%>:</label></td>
                <td>
                    <select id="category" name="category">
                        <%lock(CacheController.GetFromCache(CacheItem.Permissions)){%>
                            <%foreach (KBCategory kb in KBCategoryController.GetClonedCachedKbCategories().Values) { %>
                                <%if (((Dictionary<int,bool>)Session["kbcategories"]).ContainsKey(kb.KBCatergoryID) && ((Dictionary<int,bool>)Session["kbcategories"])[kb.KBCatergoryID]) {%>
                                    <option <%if (Request["catid"] != null) {if (Request["catid"] == kb.KBCatergoryID.ToString()) {%>selected="selected"<%}}%> value="<%=HttpUtility.HtmlEncode(kb.KBCatergoryID)%>"><%:kb.GetNameTranslation()%></option>
                                <%}%>
                            <%}%>
                        <%} %>                        
                    </select>
                </td>
            </tr>
            <tr>
                <td><label for="title"><%=Tr.Do("Title")%>:</label></td>
                <td><input name="title" id="title" type="text" class="required" style="width: 892px;"/></td>
            </tr>
            <tr>
                <td valign="top"><label for="text"><%=Tr.Do("Text")%>:</label></td>
                <td><textarea id="text" name="text" cols="110" rows="10"></textarea></td>
            </tr>
            <tr>
                <td valign="top"><label for="kbfiles" style="padding-top: 6px; "><%=Tr.Do("Files")%>:</label></td>
                    <td><a id="ButtonBrowseOverlap" title="<%=Tr.Do("Drag & drop documents on the text area above to add multiple attachments at once") %>." class="btn infoIcon" style="margin-left: 0px; z-index: 2;"><img alt="" src="<%=General.PathPrefix()%>images/icon-paperclip.png" align="absbottom" width="16" height="16"/>&nbsp;<%=Tr.Do("Add attachment")%></a>
                    <input type="file" name="kbfiles" id="kbfiles" style="width: 120px; "/>
                </td>
            </tr>
        </table>
        <%=General.GetCsrfHtml()%>
        <input type="hidden" id="inlineattachments" name="inlineattachments" value="0"/>
    </form>
<%}else if (Request["action"] == "editkbarticle" && !IsPostBack){%>
    <style type="text/css">
        #addkbfrm2 table label 
        {
            *float: none;   
        }
        #addkbfrm2 .MultiFile-title 
        {
            float: left;
            height: 16px;
        }
        #addkbfrm2 .MultiFile-remove 
        {
            color: #0084B4;
            float: left;
            margin-top: 8px;
        }
        .cleditorPopup 
        {
            z-index: 101;   
        }
        .MultiFile-title 
        {
            float: left;  
        }
        #addkbfrm2 .MultiFile-remove, #addkbfrm2 .ExistingFile a
        {
            color: #0084B4;
        }
        #addkbfrm2 .MultiFile-remove:hover, #addkbfrm2 .ExistingFile a:hover
        {
            color: #FF6600;
        }
        #kbfiles_wrap_list 
        {
            margin-top: 5px;
        }
        .MultiFile-label {
            float: left;
            margin-top: 10px; 
        }
        .MultiFile-label a
        {
            margin-top: 4px;
        }
        @media screen and (-webkit-min-device-pixel-ratio:0)
        { 
            #addkbfrm2 .MultiFile-label {
                margin-top: 30px; 
            }
        }

        .MultiFile-label span {
            padding: 4px 5px 5px 4px;
        }
        #kbfiles.hiddeinputs input {
            display: none;
        }
    </style>
    <script type="text/javascript">
        $(document).ready(function () {

            var areatext = $('<div/>', { html: $('#text').text() });
            $('#currentfiles li').each(function () {
                if (areatext.html().indexOf('src="cid:<%=HttpUtility.HtmlEncode(Request["kbid"])%>_' + $(this).find('span').html()) == -1) $('#alreadyUploaded').append($(this).find('div'));
            });

            $('#text').text(areatext.html());

            if ($("#text").length != 0) createCLeditor('text', 'kbfiles_wrap_list', 'inlineattachments', 890, parseInt($(window).height()) - 420);

            $('#kbfiles').MultiFile();

            if (!($.browser.msie && $.browser.version <= 11)) $(".infoIcon").tooltip();

            $('#dropzonetext').css('z-index', '1');
        });

        $(document).on('click', '.ExistingFile a', function (e) {
            e.preventDefault();
            $('#filestodelete').val($('#filestodelete').val() + '|||' + $(this).parent().attr('data-contentid'));
            $(this).parent().remove();
        });

        if (!($.browser.msie && $.browser.version <= 11)) {
            $(document).off('click', '#ButtonBrowseOverlap');
            $(document).on('click', '#ButtonBrowseOverlap', function (e) {
                e.preventDefault();
                $(this).parent().find('.MultiFile-wrap input').each(function () {
                    if ($(this).attr('id').indexOf('templateattachment') == -1 && $(this).attr('id').indexOf('inlineattachment') == -1 && $(this).attr('style') == undefined || $(this).attr('style').indexOf('-3000px') == -1) $(this).trigger('click');
                });
            });
            $('#kbfiles').addClass('hiddeinputs');
        } else {
            $('#ButtonBrowseOverlap').remove();
        }
    </script>
    <form runat="server" ID="addkbfrm2" method="post" class="frmConfigPopup" enctype="multipart/form-data">
        <table id="addarticletbl">
            <%KBArticle article = KBArticleController.GetCachedArticle(int.Parse(Request["kbid"]));%>
                <tr>
                    <td><label><%=Tr.Do("Language").UCaseFirst()%>:</label></td>
                    <td><%=((Dictionary<int,LanguageModel>)CacheController.GetFromCache(CacheItem.Languages))[(int)LS.User.Current().Lang].Name%></td>
                </tr>
                <tr>
                    <td><label for="title"><%=Tr.Do("Title")%>:</label></td>
                    <td><input name="name" id="name" type="text" class="required" value="<%:article.GetNameTranslation()%>" style="width: 892px;"/></td>
                </tr>
                <% Client createdBy = LS.Controllers.Helpdesk.ClientController.GetCachedClient(article.CreatedBy); %>
                <%if (createdBy != null) {%>
                    <tr>
                        <td><label><%=Tr.Do("Created")%>:</label></td>
                        <td>
                            <%=HttpUtility.HtmlEncode(createdBy.Name == "" ? "" : createdBy.Name)%>&nbsp;(<%=article.Added.ToString(LS.User.Current().DateTimeFormat)%>)
                        </td>
                    </tr>
                <%} %>
                <%
                    if (article.Added.CompareTo(article.Altered) != 0 && article.Altered != Utils.FixDbNull<DateTime>(null))
                    {%>
                        <%Client alteredBy = LS.Controllers.Helpdesk.ClientController.GetCachedClient(article.AlteredBy);%>
                        <%if (alteredBy != null) {%>
                            <tr>
                                <td><label><%=Tr.Do("Last changed").UCaseFirst()%>:</label></td>
                                <td>
                                    <%=HttpUtility.HtmlEncode(alteredBy.Name == "" ? "" : alteredBy.Name)%>&nbsp;(<%=article.Altered.ToString(LS.User.Current().DateTimeFormat)%>)
                                </td>
                            </tr>  
                        <%}%>
                <%}%>
                <tr>
                    <td valign="top"><label for="text"><%=Tr.Do("Text")%>:</label></td>
                    <td><textarea id="text" name="text" cols="110" rows="10"><%=HttpUtility.HtmlEncode(article.GetMessageTranslation())%></textarea></td>
                </tr>
                <tr>
                    <td><label for="category"><%=Tr.Do("Category")%>:</label></td>
                    <td>
                        <select id="category" name="category">
                            <%lock(CacheController.GetFromCache(CacheItem.Permissions)){%>
                                <%foreach (KBCategory kb in KBCategoryController.GetClonedCachedKbCategories().Values) { %>
                                    <%if (((Dictionary<int,bool>)Session["kbcategories"]).ContainsKey(kb.KBCatergoryID) && ((Dictionary<int,bool>)Session["kbcategories"])[kb.KBCatergoryID]) {%>
                                        <option value="<%:kb.KBCatergoryID%>" <%if (kb.KBCatergoryID == article.Category.KBCatergoryID){%>selected="selected"<%}%>><%:kb.GetNameTranslation()%></option>
                                    <%}%>
                                <%}%>
                            <%} %>
                        </select>
                    </td>
                </tr>
                <tr>
                    <td valign="top"><label for="kbfiles"><%=Tr.Do("Files")%>:</label></td>
                        <td><a id="ButtonBrowseOverlap" title="<%=Tr.Do("Drag & drop documents on the text area above to add multiple attachments at once")%>." class="btn infoIcon" style="margin-left: 0px; z-index: 2;"><img alt="" src="<%=General.PathPrefix()%>images/icon-paperclip.png" align="absbottom" width="16" height="16"/>&nbsp;<%=Tr.Do("Add attachment")%></a>
                        <input type="file" class="multi" name="kbfiles" id="kbfiles" style="margin-left:5px; width:123px;"/>
                    </td>
                </tr>
            </table>
        <table style="margin-top: 5px;">
            <tbody>
                <tr>
                    <td valign="top"><label ><%=Tr.Do("Previously uploaded")%>:</label></td>
                    <td>&nbsp;</td>
                </tr>
                <tr>
                    <td valign="top"  id="alreadyUploaded">&nbsp;</td>
                    <td>&nbsp;</td>
                </tr>
            </tbody>
        </table>
        <%=General.GetCsrfHtml()%>

        <%
            DataTable files = DB.ExecuteDataset("SELECT htblknowledgebaseattachments.filename, htblknowledgebaseattachments.contentid, htblfiles.uid FROM htblknowledgebaseattachments INNER JOIN htblfiles ON htblknowledgebaseattachments.fileid = htblfiles.fileid WHERE htblknowledgebaseattachments.kbid = @kbid", DB.NewDBParameter("@kbid", int.Parse(Request["kbid"])));
            files.Columns.Add("show", typeof(string));
            foreach (DataRow dr in files.Rows) 
            {
                if (dr["contentid"].ToString() != "")
                {
                    if (article.Message.Contains(dr["contentid"].ToString()))
                    {
                        dr["show"] = "0";
                    }
                    else 
                    {
                        foreach (string messageTranslation in article.MessageTranslations.Values) 
                        {
                            if (messageTranslation.Contains(dr["contentid"].ToString()))
                            {
                                dr["show"] = "0";
                                break;
                            }
                        }
                    }                
                }
            }            
            if (files.AsEnumerable().Where(x => x["show"].ToString() != "0").ToList().Count > 0) 
            {            
        %>
            <ul id="currentfiles" style="display: none;">
                <%
                    foreach (DataRow dr in files.Rows) 
                    {
                        if (dr["show"].ToString() != "0") {                            
                %>
                    <li>
                        <div class="MultiFile-label ExistingFile" data-contentid="<%=HttpUtility.HtmlEncode(dr["contentid"])%>">
                            <a href="#">x</a>
                            <span class="MultiFile-title" title="File selected: <%= HttpUtility.HtmlEncode(dr["filename"])%>">&nbsp;<img width="16" height="16" src="<%=General.PathPrefix()%>images/<%=General.GetIcon(dr["filename"].ToString())%>" alt=""/><b><%=HttpUtility.HtmlEncode(dr["filename"])%></b></span>
                        </div>
                    </li>  
                <%  }
                    }
                %>
            </ul>
        <%
            }
         %>
        <input type="hidden" id="catid" name="catid" value="<%=HttpUtility.HtmlEncode(Request["kbid"])%>"/>
        <input type="hidden" id="filestodelete" name="filestodelete" value=""/>
        <input type="hidden" id="inlineattachments" name="inlineattachments" value="0"/>
    </form>
<%}else if (!IsPostBack && Request["action"] == "editkblang"){%>
    <script type="text/javascript">
        $(document).ready(function () {
            $('.difflangtables textarea').each(function () {
                var areatext = $('<div/>', { html: $(this).text() });
                areatext.find('img').each(function () {
                    if ($(this).attr('src') != undefined && $(this).attr('src').length >= 4 &&  $(this).attr('src').substring(0, 4) == 'cid:') $(this).attr('src', 'kbfiles/' + $(this).attr('src').substring(4));
                });
                $(this).text(areatext.html());
            });
            <%foreach (KeyValuePair<int, LanguageModel> language in ((Dictionary<int, LanguageModel>)CacheController.GetFromCache(CacheItem.Languages)).Where(x => x.Value.Enabled)){
                if (language.Key != 1){%>
                    $('#item<%=language.Key%> tr').each(function() {
                        var index = $(this).index();
                        if ($(this).find('input').length != 0) {
                            if ($(this).find('input').val() == '') {
                                $(this).find('input').val($('#item1 tr:nth-child(' + (index + 1) + ') input').val());
                            }
                        }
                        else if ($(this).find('textarea').length != 0) {
                            if ($(this).find('textarea').html() == '') {
                                $(this).find('textarea').text($('#item1 tr:nth-child(' + (index + 1) + ') textarea').text());
                            }
                        }
                    });
                <%}%>
            <%}%>
            SetEditor(1);
        });

        function SetEditor(nr) {
            $('#altertextlanguagesfrm .difflangtables').hide();
            if ($('#altertextlanguagesfrm .cleditorMain').length != 0) {
                var editor = $('#altertextlanguagesfrm .cleditorMain').find('textarea.text').cleditor()[0];
                editor.$area.insertBefore(editor.$main);
                editor.$area.removeData("cleditor");
                editor.$main.remove();
            }
            var editorHeight = parseInt($(window).height()) - 280;
            if (editorHeight > 500) editorHeight = 500;
            $('#altertextlanguagesfrm #lang' + nr + 'x').cleditor(cleditorOptions(890, editorHeight));
            $('#altertextlanguagesfrm .cleditorMain').css('position', 'relative').append('<div id="dropzone" style="position: absolute; left: 0px; top: 25px; width: 875px; height: ' + (editorHeight - 5) + 'px; z-index: 3;"></div>');
            $('#altertextlanguagesfrm .cleditorMain iframe').css({ 'z-index': '2', 'position': 'absolute' });
            $('#altertextlanguagesfrm .cleditorMain').attr('id', 'dropeditor');
            $(document).off('click', '#altertextlanguagesfrm #dropzone');
            $(document).on('click', '#altertextlanguagesfrm #dropzone', function (e) {
                $('#lang' + nr + 'x').cleditor()[0].focus();
                $(this).css('z-index', '1');
            });
            $('#altertextlanguagesfrm #lang' + nr + 'x').cleditor()[0].blurred(function () { $('#altertextlanguagesfrm #dropzone').css('z-index', '3'); });
            DragUpload('dropeditor', function (e, file) {
                if (file.type.indexOf('image') > -1) {
                    $('#altertextlanguagesfrm #lang' + nr + 'x').cleditor()[0].execCommand('inserthtml', '<span><img style="max-width: 950px;" src="' + this.result + '" alt="' + file.name + '"/></span>');
                    $('#altertextlanguagesfrm #lang' + nr + 'x').cleditor()[0].updateFrame();
                    $('#altertextlanguagesfrm #lang' + nr + 'x').cleditor()[0].focus();
                }
            });
            $('#altertextlanguagesfrm #dropeditor textarea').css({ 'position': 'absolute', 'z-index': '2' });
            $('#altertextlanguagesfrm #dropeditor').resizable({ handles: 's', resize: function () { $('#altertextlanguagesfrm #dropeditor iframe, #altertextlanguagesfrm #dropeditor #dropzone, #altertextlanguagesfrm #dropeditor textarea').css('height', $('#altertextlanguagesfrm #dropeditor').height() - 27 + 'px'); } });

            $('#item' + nr).show();
        }

        $(document).off('change', '#languages');
        $(document).on('change', '#languages', function () {
            SetEditor($(this).val());
        });
    </script>

    <form runat="server" ID="altertextlanguagesfrm" method="post" enctype="multipart/form-data" class="frmConfigPopup">
        <%KBArticle article2 = KBArticleController.GetCachedArticle(int.Parse(Request["id"]));%> 
        <table style="margin-bottom: 7px; border-bottom: solid 2px #ccc;">
            <tr>
                <td><label><%=Tr.Do("Language")%>:</label></td>
                <td>
                     <select id="languages">
                        <%foreach (KeyValuePair<int, LanguageModel> language in ((Dictionary<int, LanguageModel>)CacheController.GetFromCache(CacheItem.Languages)).Where(x => x.Value.Enabled)){%>
                            <option value="<%: language.Key %>"><%: language.Value.Name %></option>
                        <%}%>
                    </select>
                </td>
            </tr>
        </table>
        <%
            EnumerableRowCollection<DataRow> r = DB.ExecuteDataset("SELECT 1 AS [language], name, message FROM htblknowledgebase WHERE kbid = @p1 UNION ALL SELECT [language], name, message FROM htblknowledgebaseLang WHERE kbid = @p1 ORDER BY [language] ASC", DB.NewDBParameter("@p1", Request["id"])).AsEnumerable();
            r.ToDictionary(row => row.Field<int> (0), row => new[] { row.Field<string> (1), row.Field<string> (2)});
        %>   
        <%foreach (KeyValuePair<int, LanguageModel> language in ((Dictionary<int, LanguageModel>)CacheController.GetFromCache(CacheItem.Languages)).Where(x => x.Value.Enabled)) {
                    
                %>
            <table cellpadding="1" cellspacing="1" id="item<%=language.Key%>" style="display: none;" class="difflangtables">
                <tr>
                    <td valign="top"><label for="lang<%: language.Key %>"><%=Tr.Do("Title")%>:</label></td>
                    <td>
                        <input style="width: 892px;" type="text" id="Text<%: language.Key %>" name="lang<%: language.Key %>" value="<%: article2.GetNameTranslation((Language)language.Key) %>"/>
                    </td>
                </tr>
                <tr>
                    <td valign="top"><label><%=Tr.Do("Text")%>:</label></td>
                    <td>
                        <textarea rows="10" cols="170" style="resize: none;" class="text" id="lang<%: language.Key %>x" name="lang<%: language.Key %>x"><%: article2.GetMessageTranslation((Language)language.Key) %></textarea>
                    </td>
                </tr>
            </table>
        <%}%>
        <input type="hidden" id="id" name="id" value="<%=HttpUtility.HtmlEncode(Request["id"])%>"/>
        <input type="hidden" id="Hidden2" name="type" value="<%=HttpUtility.HtmlEncode(Request["type"])%>"/>
    </form> 
<%}else if (Request["action"] == "addknowledgebytick" && !IsPostBack){%>
    <style type="text/css">
        #addkbtickfrm table label 
        {
            *float: none;   
        }
        .cleditorPopup 
        {
            z-index: 101;
        }
        #addkbtickfrm .MultiFile-remove, #addkbfrm2 .ExistingFile a
        {
            color: #0084B4;
        }
        #addkbtickfrm .MultiFile-remove:hover, #addkbfrm2 .ExistingFile a:hover
        {
            color: #FF6600;
        }
        #kbfiles_wrap_list 
        {
            margin-top: 5px;
        }
        .MultiFile-label {
            float: left;
            margin-top: 10px;
        }
        .MultiFile-label a
        {
            margin-top: 4px;
        }
        
        @media screen and (-webkit-min-device-pixel-ratio:0)
        { 
           #addkbtickfrm .MultiFile-label {
                margin-top: 30px; 
            }
        }
        .MultiFile-label span {
            padding: 4px 5px 5px 4px;
        }
        #kbfiles.hiddeinputs input {
            display: none;
        }
    </style>
    <script type="text/javascript">
        $(document).ready(function () {
            var editorHeight = parseInt($(window).height()) - 300;
            if (editorHeight > 420) editorHeight = 420;
            if ($("#text").length != 0) createCLeditor('text', 'kbfiles_wrap_list', 'inlineattachments', 890, editorHeight);

            $('#kbfiles').MultiFile();

            $('#currentfiles li').each(function () {
                $('#alreadyUploaded').append($(this).find('div'));
            });
            if (!($.browser.msie && $.browser.version <= 11)) $(".infoIcon").tooltip();

            $('#dropzonetext').css('z-index', '1');
        });
        if (!($.browser.msie && $.browser.version <= 11)) {
            $(document).off('click', '#ButtonBrowseOverlap');
            $(document).on('click', '#ButtonBrowseOverlap', function (e) {
                e.preventDefault();
                $('#kbfiles_list').prev().trigger('click');
            });
            $('#kbfiles').addClass('hiddeinputs');
        } else {
            $('#ButtonBrowseOverlap').remove();
        }

        $(document).on('click', '.ExistingFile a', function (e) {
            e.preventDefault();
            $('#filestodelete').val($('#filestodelete').val() + '|||' + $(this).parent().attr('data-name'));
            $(this).parent().remove();
        });
    </script>
    <form runat="server" ID="addkbtickfrm" method="post" class="frmConfigPopup" enctype="multipart/form-data">
        <table id="addarticletbl">
            <%
                DataTable notes = DB.ExecuteDataset("SELECT htblnotes.noteid, htblnotes.note, htblticket.subject FROM htblnotes INNER JOIN htblticket ON htblticket.ticketid = htblnotes.ticketid WHERE htblnotes.ticketid = @p1 ORDER BY htblnotes.date ASC", DB.NewDBParameter("@p1", Request["tick"]));
                string text = "";
                List<string> fileids = new List<string>();
                foreach (DataRow row in notes.Rows) {
                    if (text != "") text += "<br class=\"clear\"/><br/>";

                    string pretext = row["note"].ToString();
                    string ntext = "";
                    string uid = "";
                    int counter = 0;
                    int index;
                    while ((index = pretext.Substring(counter, pretext.Length - counter).IndexOf("src=\"cid:")) > -1) {
                        index = index + counter;
                        int index2 = pretext.Substring(index + 9).IndexOf('"') + index + 9;
                        string noteid = "";
                        try {
                            string contentid = pretext.Substring(index + 9, index2 - index - 9);
                            DataTable fileinfo = DB.ExecuteDataset("select htblfiles.uid, htblfiles.fileid, htblattachements.noteid from htblfiles inner join htblattachements on htblattachements.fileid = htblfiles.fileid where htblattachements.contentid = @p1 AND htblattachements.noteid = @p2", DB.NewDBParameter("@p1", contentid), DB.NewDBParameter("@p2", row["noteid"]));
                            uid = fileinfo.Rows[0]["uid"].ToString();
                            noteid = fileinfo.Rows[0]["noteid"].ToString();
                            fileids.Add(fileinfo.Rows[0]["fileid"].ToString());
                        }
                        catch { }
                        string newtext = General.PathPrefix() + "helpdesk/HelpdeskActions.aspx?action=getattachement&fileuid=" + uid + "&nid=" + noteid;
                        ntext = ntext + pretext.Substring(counter, index + 5 - counter) + newtext + "\"";
                        counter = index2 + 1;
                    }
                    ntext += pretext.Substring(counter, pretext.Length - counter);
                    text += ntext;
                }

                DataTable attachements = DB.ExecuteDataset("SELECT htblnotes.ticketid, htblfiles.fileid, htblfiles.uid, htblattachements.filename, htblfiles.bithash, htblattachements.noteid FROM  htblnotes INNER JOIN htblattachements ON htblnotes.noteid = htblattachements.noteid INNER JOIN htblfiles ON htblattachements.fileid = htblfiles.fileid WHERE     (htblnotes.ticketid = @tid)", DB.NewDBParameter("@tid", Request["tick"]));

                string filestodelete = "";
                foreach (string fileid in fileids) {
                    filestodelete = filestodelete + "|||" + fileid;
                }
            %>
            <tr>
                    <td><label for="title"><%=Tr.Do("Title")%>:</label></td>
                    <td><input name="title" id="title" class="required" type="text" value="<%:notes.Rows[0]["subject"]%>" style="width: 892px;"/></td>
                </tr>
                <tr>
                    <td valign="top"><label for="text"><%=Tr.Do("Text")%>:</label></td>
                    <td><textarea id="text" name="text" cols="110" rows="10"><%:text%></textarea></td>
                </tr>
                <tr>
                    <td><label for="category"><%=Tr.Do("Category")%>:</label></td>
                    <td>
                        <select id="category" name="category">
                            <%lock(CacheController.GetFromCache(CacheItem.Permissions)){%>
                                <%foreach (KBCategory kb in KBCategoryController.GetClonedCachedKbCategories().Values) { %>
                                    <%if (((Dictionary<int,bool>)Session["kbcategories"]).ContainsKey(kb.KBCatergoryID) && ((Dictionary<int,bool>)Session["kbcategories"])[kb.KBCatergoryID]) {%>
                                        <option value="<%=HttpUtility.HtmlEncode(kb.KBCatergoryID)%>"><%=HttpUtility.HtmlEncode(kb.Name)%></option>
                                    <%}%>
                                <%}%>
                            <%} %>
                        </select>
                    </td>
                </tr>
                <tr>
                    <td valign="top"><label for="kbfiles"><%=Tr.Do("Files")%>:</label></td>
                    <td>
                            <a id="ButtonBrowseOverlap" title="<%=Tr.Do("Drag & drop documents on the text area above to add multiple attachments at once")%>." class="btn infoIcon" style="margin-left: 0px; z-index: 2;"><img alt="" src="<%=General.PathPrefix()%>images/icon-paperclip.png" align="absbottom" width="16" height="16"/>&nbsp;<%=Tr.Do("Add attachment")%></a>
                            <input type="file" class="multi" name="kbfiles" id="kbfiles" style="width: 120px;"/>
                    </td>
                </tr>
        </table>
        <table style="margin-top: 5px;">
            <tbody>
            <tr>
                <td valign="top" style="padding-top: 5px;"><label><%=Tr.Do("Ticket attachments")%>:</label></td>
                <td>&nbsp;</td>
            </tr>
            <tr>
                <td valign="top" id="alreadyUploaded">&nbsp;</td>
                <td>&nbsp;</td>
            </tr>
            </tbody>
        </table>

        <ul id="currentfiles" style="display: none;">
            <% 
                foreach (DataRow row in attachements.Rows) 
                {
                    if (fileids.IndexOf(row["fileid"].ToString()) == -1) {
            %>    
                    <li><div class="MultiFile-label ExistingFile" data-name="<%: row["fileid"] %>">
                        <a href="#">x</a>
                        <span class="MultiFile-title" title="File selected: <%: row["filename"] %>">
                            <img src="<%=General.PathPrefix()%>images/<%=General.GetIcon(row["filename"].ToString())%>" alt="" width="16" height="16" align="absbottom">
                            <b><%: row["filename"] %></b>
                        </span>
                    </div></li>  
                <%}
                }%>
        </ul>

        <input type="hidden" id="inlineattachments" name="inlineattachments" value="0"/>
        <input type="hidden" id="filestodelete" name="filestodelete" value="<%: filestodelete%>"/>
    </form>
<%}else if (Request["action"] == "kbmenuli" && !IsPostBack) {
        DataRow hdsetup = ((DataTable)Application["hdsetup"]).Rows[0];
        bool showLink = (bool)hdsetup["kbenabled"] && !((bool)hdsetup["kbagentonly"] && !LS.User.Current().IsAgent()) ? true : false;
        %>

<script type="text/javascript">
    $(document).ready(function() {
        <%if (!showLink && !LS.User.Current().IsInRole(Permission.AllowAccessKnowledgebaseAdmin)){%>
            $('#kbmenuli').hide();
        <%}else{%>
            $('#kbmenuli').show();
        <%}%>
});
</script>
   
    <a href="<%=General.PathPrefix()%>Knowledgebase/<%=(showLink ? "" : "KnowledgebaseOptions/")%>"><span class="wspan"><img src="<%=General.PathPrefix()%>images/wh-kb.png" width="12" height="12" border="0" style="margin-right:4px;vertical-align: middle;"/><%=Tr.Do("Knowledgebase")%></span></a>
    
<%if ((showLink && ((Dictionary<int, bool>)Session["kbcategories"]).Count > 0) || LS.User.Current().IsInRole(Permission.AllowAccessKnowledgebaseAdmin)) { %>
    <div class="menubox" style="display:none;">
         
    <table border="0" cellspacing="0" cellpadding="0" style="background-color:#fff">
        <tr>
        <td valign="top">    
        <%if (showLink && ((Dictionary<int, bool>)Session["kbcategories"]).Count > 0) { %>
        <div class="menutopbox" style="border-top:1px solid #CCCCCC;"><%=Tr.Do("Knowledgebase Search")%></div>
        <div style="padding:4px;">
            <table width="100%" border="0" cellpadding="2" cellspacing="0">
                <tr>
                    <td style="position: relative;">
                        <input type="text" id="kbsearchinmenu" style="width: 150px; padding-right: 30px;" class="stylish"/>
                        <a id="kbsearchinmenubtn" style="float: right; margin-right: 7px; position: absolute; left: 132px; top: 4px; cursor: pointer;"><img width="16" height="16" align="absbottom" src="<%=General.PathPrefix()%>images/searchicon.png" alt=""></a>
                        <label id="kbsearchinmenuerr" style="display: none; padding: 3px 5px; color: #ff0000; position: absolute; top: 25px; left: 145px; background-color: #ffffff; border: solid 1px #cccccc; border-radius: 3px; box-shadow: 1px 1px 1px #aaa;"><%=Tr.Do("Too short")%>!</label>
                        <div id="kbsearchpreviewinmenu" style="display: none;"></div>
                    </td>
                </tr>
            </table>
        </div>
        <%} %>
        <%if (showLink){%>    
            <%if (LS.User.Current().IsInRole(Permission.AllowAccessKnowledgebaseAdmin) || ((Dictionary<int, bool>)Session["kbcategories"]).Count > 0 || LS.User.Current().IsAgent() && ((Dictionary<int, bool>)Session["kbcategories"]).Count > 0 && ((Dictionary<int, bool>)Session["kbcategories"]).ContainsValue(true)) { %>
            <div class="menutopbox" style="border-top:1px solid #CCCCCC;"><%=Tr.Do("Knowledgebase")%></div>
                <div style="padding:4px;">
                <table width="100%" border="0" cellpadding="2" cellspacing="0">
            <%if ((showLink && ((Dictionary<int, bool>)Session["kbcategories"]).Count > 0) || LS.User.Current().IsInRole(Permission.AllowAccessKnowledgebaseAdmin)){ %> 
                <tr>
                <td width="16"><img src="<%=General.PathPrefix()%>images/cards-stack.png" width="16" height="16" alt=""/></td>
                <td class="stippel"><a href="<%=General.PathPrefix()%>Knowledgebase/Default.aspx"><%=Tr.Do("Knowledgebase")%></a></td>
                </tr>
            <%}%>
            <%if (LS.User.Current().IsInRole(Permission.AllowAccessKnowledgebaseAdmin) || LS.User.Current().IsAgent() && showLink != false && ((Dictionary<int, bool>)Session["kbcategories"]).Count > 0 && ((Dictionary<int, bool>)Session["kbcategories"]).ContainsValue(true) && LS.User.Current().IsInRole(Permission.AllowCreateArticle)){ %>
                <tr>
                <td><img src="<%=General.PathPrefix()%>images/card--plus.png" align="absbottom" width="16" height="16" alt=""/></td>
                <td class="stippel"><a href="<%=General.PathPrefix()%>Knowledgebase/Default.aspx?new=1"><%=Tr.Do("New Article")%></a></td>
                </tr>
            <%}%>
                </table>
            </div>   
        <%} %>
        <%}%>
        <%if (LS.User.Current().IsInRole(Permission.AllowAccessKnowledgebaseAdmin)) { %>
            <div class="menutopbox" style="border-top:1px solid #CCCCCC;"><%=Tr.Do("Knowledgebase Configuration")%></div>
            <div style="padding:4px;">
                <table width="100%" border="0" cellpadding="2" cellspacing="0">
                    <tr>
                        <td width="16"><img width="16" height="16" src="<%=General.PathPrefix()%>images/cards--pencil.png"/></td>
                        <td class="stippel"><a href="<%=General.PathPrefix()%>Knowledgebase/KnowledgebaseOptions" id="hdkb"><%=Tr.Do("Knowledgebase Options")%></a></td>
                                                                                                                                       </tr>
                                                                                                                                 <tr>
                                                                                                                                 <td width="16"><img src="<%=General.PathPrefix()%>images/card-import.png" width="16" height="16" align="absbottom" /></td>
                        <td class="stippel"><a href="<%=General.PathPrefix()%>Knowledgebase/KnowledgebaseOptions/ImportKnowledgebase.aspx" id="kbimport"><%=Tr.Do("Import Articles")%></a></td>
                                                                                                                                                                    </tr>
                                                                                                                                                              </table>
                                                                                                                                                              </div>
                                                                                                                                                              <%} %>
                
        </td>
        <%if (showLink && ((Dictionary<int, bool>)Session["kbcategories"]).Count > 0) { %>
        <td valign="top" class="stipleft"><div class="menutopbox" style="border-top:1px solid #CCCCCC;"><%=Tr.Do("Article Categories")%></div>
            <div style="padding:4px;">
            <table width="100%" border="0" cellpadding="2" cellspacing="0" id="kbmenutbl">
                <%lock(CacheController.GetFromCache(CacheItem.Permissions)){%>
                    <%foreach (KBCategory kb in KBCategoryController.GetClonedCachedKbCategories().Values) {%>
                        <%if (kb.UserAccess || LS.User.Current().IsAgent() && ((Dictionary<int, bool>)Session["kbcategories"]).ContainsKey(kb.KBCatergoryID)) {%>
                                <tr>
                                    <td>
                                        <div style="position: relative;">
                                            <span class="kbmenudot" style="background-color: <%=HttpUtility.HtmlEncode(kb.Color)%>; color:  <%=HttpUtility.HtmlEncode(kb.Color)%>;"></span>
                                        </div>
                                    </td>
                                    <td class="stippel">
                                        <a href="<%=General.PathPrefix()%>Knowledgebase/Default.aspx?catid=<%=kb.KBCatergoryID%>">
                                            <span style="margin-left: 10px;"><%:kb.GetNameTranslation()%></span>
                                        </a>
                                        &nbsp;<span class="lgr">(<%=HttpUtility.HtmlEncode(kb.ArticleCount)%>)</span>&nbsp;
                                    </td>
                                </tr> 
                            <%}%>
                        <%}%>
                    <%} %> 
            </table>
            </div></td>
            <%}%>
        </tr>
    </table>
    </div>
<%}%>  
<%}%>
