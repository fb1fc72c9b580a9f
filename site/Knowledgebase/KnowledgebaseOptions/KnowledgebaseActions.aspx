<%@ Page Language="C#" Inherits="Knowledgebase_Knowledgebase_KnowledgebaseActions" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.Controllers.Helpdesk" %>
<% if (Request["action"] == "getkbcategory" && Request["id"] != "" && !IsPostBack)
   { %>
    <script type="text/javascript">

        $(document).ready(function () {
            window.tables["editarticles"] = MakeConfigtablesArray("#editarticles", "KnowledgebaseActions.aspx", {
                "aoColumnDefs": [
                        {
                            "fnRender": function (data) {
                                return '<a href="#" class="down" style="float: left;"><img src="<%= LS.General.PathPrefix() %>img/ContextMenu/arrow_down.png" width="16" height="16"/></a><a href="#" class="up" style="float: left;"><img src="<%= LS.General.PathPrefix() %>img/ContextMenu/arrow_up.png" width="16" height="16"/></a>';
                            }, "aTargets": [7]
                        },
                        {
                            "fnRender": function (data) {
                                return '<a href="#" title="edit" class="editarticle" rel="' + data.aData[2] + '"><img alt="" src="<%= LS.General.PathPrefix() %>images/edit.png"/></a>';
                            }, "aTargets": [8]
                        },
                        {
                            "fnRender": function (data) {
                                return '<a href="#" class="altertextlanguages" data-type="kb" data-id="' + data.aData[2] + '"><img alt="lang" src="<%= LS.General.PathPrefix() %>images/translate.png"/></a>';
                            }, "aTargets": [9]
                        }
                    ]
            }, undefined, function() {
                setTimeout(function () {
                    $('#kbmenuli').load('<%= LS.General.PathPrefix() %>Knowledgebase/KnowledgebasePageActions.aspx?action=kbmenuli');
                }, 500);
            })["editarticles"];

            $('#selectallteams').css('left', $('#kbteampermissions thead th:first-child').next().width() + 112 + 'px');
            $('#selectalleditpermissions').css('left', $('#kbteampermissions thead th:first-child').next().width() + 310 + 'px');

            if ($('.teameditaccess:checked').length == $('.teameditaccess').length) {
                $('#selectalleditpermissions').html('<img src="<%= LS.General.PathPrefix() %>images/red_cross.png" align="absbottom" width="16" height="16">&nbspUnselect all');
                $('#selectalleditpermissions').attr('data-selected', '1');
            }
            if ($('.teams:checked').length == $('.teams').length) {
                $('#selectallteams').html('<img src="<%= LS.General.PathPrefix() %>images/red_cross.png" align="absbottom" width="16" height="16">&nbspUnselect all');
                $('#selectallteams').attr('data-selected', '1');
            }
        });

        $(document).off('click', '.editarticle');
        $(document).on('click', '.editarticle', function (e) {
            e.preventDefault();
            var child = $(this);
            var element = $(this).parent().parent();
            StandardDialog('<%= LS.General.PathPrefix() %>Knowledgebase/KnowledgebaseOptions/KnowledgebaseActions.aspx?action=editkbarticle&id=' + element.find('td[axis="kbid"]').html(), '<%= Tr.Do("Edit knowledgebase article", LS.Tr.TranslationEncoding.Javascript) %>', function (data) {
                var dat = JSON.parse(data);
                if (dat.Error == false) {
                    if (child.attr('rel') != dat.AddedRows[0][2]) {
                        $('#editcategories tbody tr.selectedrow').trigger('click');
                    }
                    else {
                        element.find('td:nth-child(2)').html(dat.AddedRows[0][0]);
                        element.find('td:nth-child(6)').html(dat.AddedRows[0][2]);
                        element.find('td:nth-child(7)').html(dat.AddedRows[0][3]);
                        element.effect("highlight", 2000);
                    }
                }
                else {
                    CustomAlert(dat.Emsg, "Error", "error");
                    return false;
                }
            }, undefined, undefined, undefined, {
                openCallback: function () {
                    $("#DialogLoader").scroll(function () {
                        if ($('#dropeditorkbtext').length != 0) {
                            var bar = $('#dropeditorkbtext .cleditorToolbar');
                            var header = $(this).parent().find(".ui-dialog-titlebar");
                            var editor = $("#dropzonekbtext");
                            var editorBottom = editor.offset().top + editor.outerHeight() - $(window).scrollTop();
                            var headerBottom = header.offset().top + header.outerHeight() - $(window).scrollTop();
                            var barTop = editor.offset().top - bar.outerHeight() - $(window).scrollTop();           //kan hier bar niet nemen omdat die verplaatst -> neem plaats waar hij zou moeten staan
                            var barBottom = bar.offset().top + bar.outerHeight() - $(window).scrollTop();
                            var buttonPaneTop = $(this).parent().find(".ui-dialog-buttonpane").offset().top - $(window).scrollTop();
                            var leftPos = editor.offset().left + 1;
                            var width = editor.outerWidth();

                            if (headerBottom < 0 && barBottom <= editorBottom && (barTop <= headerBottom || barTop <= 0) && 0 < buttonPaneTop) {
                                bar.addClass('fixed');
                                bar.css("top", 0);
                                bar.css("left", leftPos);
                                bar.css("width", width);
                            } else if (barTop <= headerBottom && barBottom <= editorBottom && headerBottom < buttonPaneTop) {
                                bar.addClass('fixed');
                                bar.css("top", headerBottom);
                                bar.css("left", leftPos);
                                bar.css("width", width);
                            } else if (barBottom >= editorBottom && editorBottom > 0 && (editorBottom - bar.outerHeight()) < buttonPaneTop) {
                                bar.addClass('fixed');
                                bar.css("top", editorBottom - bar.outerHeight());
                                bar.css("left", leftPos);
                                bar.css("width", width);
                            }
                            else {
                                bar.removeClass('fixed');
                                bar.css("top", '');
                                bar.css("left", '');
                                bar.css("width", '');
                            }

                        }
                    });
                }
            });
        });

        $(document).off('click', '.teams');
        $(document).on('click', '.teams', function (e) {
            if ($(this).prop('checked')) $(this).parent().parent().find('.teameditaccess').prop('disabled', false);
            else {
                $(this).parent().parent().find('.teameditaccess').prop('checked', false);
                $(this).parent().parent().find('.teameditaccess').prop('disabled', true);
            }
            saveKBTeamPermissions();
        });
        
        $(document).off('click', '.teameditaccess');
        $(document).on('click', '.teameditaccess', function (e) {
            saveKBTeamPermissions();
        });
        
        function saveKBTeamPermissions()     {
            var permissions = new Object();
            $('#kbteampermissions tbody tr').each(function () {
                permissions[$(this).attr('data-id')] = ($(this).find('.teams').prop('checked') ? '1' : '0') + ($(this).find('.teameditaccess').prop('checked') ? '1' : '0');
            });
            $.post('<%= LS.General.PathPrefix() %>Knowledgebase/KnowledgebaseOptions/KnowledgebaseActions.aspx?action=kbteampermissions', { id: '<%= HttpUtility.JavaScriptStringEncode(Request["id"]) %>', teams: JSON.stringify(permissions) }, function (data) {
                data = JSON.parse(data);
                if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');
                else {
                    $('#kbmenuli').load('<%= LS.General.PathPrefix() %>Knowledgebase/KnowledgebasePageActions.aspx?action=kbmenuli');
                }
            });
        }
        $(document).off('click', '#selectallteams');
        $(document).on('click', '#selectallteams', function (e) {
            e.preventDefault();
            if ($(this).attr('data-selected') == '0') {
                $('.teams').prop('checked', true);
                $(this).html('<img src="<%= LS.General.PathPrefix() %>images/red_cross.png" align="absbottom" width="16" height="16">&nbspUnselect all');
                $(this).attr('data-selected', '1');
            }
            else {
                $('.teameditaccess').prop('checked', false);
                $('.teameditaccess').prop('disabled', true);
                $('.teams').prop('checked', false);
                $(this).html('<img src="<%= LS.General.PathPrefix() %>images/tick.png" align="absbottom" width="16" height="16">&nbspSelect all');
                $(this).attr('data-selected', '0');
                $('#selectalleditpermissions').html('<img src="<%= LS.General.PathPrefix() %>images/tick.png" align="absbottom" width="16" height="16">&nbspSelect all');
                $('#selectalleditpermissions').attr('data-selected', '0');
            }
            saveKBTeamPermissions();
        });

        $(document).off('click', '#selectalleditpermissions');
        $(document).on('click', '#selectalleditpermissions', function (e) {
            e.preventDefault();
            if ($(this).attr('data-selected') == '0') {
                $('.teams').prop('checked', true);
                $('.teameditaccess').prop('disabled', false);
                $('.teameditaccess').prop('checked', true);
                $(this).html('<img src="<%= LS.General.PathPrefix() %>images/red_cross.png" align="absbottom" width="16" height="16">&nbspUnselect all');
                $(this).attr('data-selected', '1');
                $('#selectallteams').html('<img src="<%= LS.General.PathPrefix() %>images/red_cross.png" align="absbottom" width="16" height="16">&nbspUnselect all');
                $('#selectallteams').attr('data-selected', '1');
            }
            else {
                $('.teameditaccess').prop('checked', false);
                $(this).html('<img src="<%= LS.General.PathPrefix() %>images/tick.png" align="absbottom" width="16" height="16">&nbspSelect all');
                $(this).attr('data-selected', '0');
            }
            saveKBTeamPermissions();
        });
    </script>
    <style type="text/css">
        .ui-dialog .ui-dialog-content {
            overflow: hidden;
        }
      
    </style>
    
    <%
        var teamAccess = KBCategoryController.GetClonedCachedKbCategories()[int.Parse(Request["id"])].TeamAccess;
        var teams = TeamController.GetClonedCachedTeams();
    %>
    <div style="margin: 10px;">
        <table class="configtable" id="kbteampermissions" style="float: left;">
            <thead>
                <tr>
                    <th>&nbsp;</th>
                    <th>Team</th>
                    <th>Access To articles (Overridden by user access)</th>
                    <th>Add/Edit Permission</th>
                </tr>
            </thead>
            <tbody>
                <% foreach (var team in teams)
                   { %>
                    <tr data-id="<%= team.Value.TeamID %>">
                        <td><img src="<%= LS.General.PathPrefix() %>images/group.png" align="absbottom" width="16" height="16"></td>
                        <td><span style="color: <%= Server.HtmlEncode(team.Value.Color) %>"><%= Server.HtmlEncode(team.Value.Name) %></span></td>
                        <td><input class="teams" type="checkbox" <% if (teamAccess.ContainsKey(team.Value.TeamID)) { %>checked="checked"<% } %>/></td>
                        <td><input class="teameditaccess" type="checkbox" <% if (teamAccess.ContainsKey(team.Value.TeamID)) { if (teamAccess[team.Value.TeamID]) { %>checked="checked"<% } } else { %>disabled="disabled"<% } %>/></td>
                    </tr>
                <% } %>
            </tbody>
        </table>
        <br class="clear"/>
        <div style="position: relative; float: left;">
            <a data-selected="0" id="selectallteams" class="btn" href="#" style="position: absolute; top: 10px; left: 100px;"><img src="<%= LS.General.PathPrefix() %>images/tick.png" align="absbottom" width="16" height="16">&nbspSelect all</a>
            <a data-selected="0" id="selectalleditpermissions" class="btn" href="#" style="position: absolute; top: 10px; left: 200px;"><img src="<%= LS.General.PathPrefix() %>images/tick.png" align="absbottom" width="16" height="16">&nbsp;Select all</a>           
        </div>
    </div>
    <br class="clear"/>

    <a style="margin-left: 10px; margin-top: 10px;" href="<%= LS.General.PathPrefix() %>Knowledgebase/KnowledgebaseOptions/KnowledgebaseActions.aspx?action=addkbarticle&id=<%= int.Parse(Request["id"]) %>" title="<%= Tr.Do("Add article", LS.Tr.TranslationEncoding.Html).UCaseFirst() %>" class="AddForm btn" rel="editarticles"><img width="10" height="10" src="<%= LS.General.PathPrefix() %>images/plus.png" style="padding-top:2px"/>&nbsp;Add article</a>
    <br class="clear" />
    <br/>
    <table id="editarticles" class="configtable" width="500" style="margin-left: 10px;">
        <thead>
            <tr>
                <th width="16" style="width: 16px;"></th>
                <th><%= "Title".UCaseFirst() %></th>
                <th class="dummy"></th>
                <th><%= "Created By".UCaseFirst() %></th>
                <th><%= "Created".UCaseFirst() %></th>
                <th><%= "Last changed by".UCaseFirst() %></th>
                <th><%= "Last changed".UCaseFirst() %></th>
                <th width="34" style="color: #eeeeee;">...........</th>
                <th width="16"></th>
                <th width="16"></th>
                <th width="16"></th>
            </tr>
        </thead>
        <tbody>
            <%
                var articles = KBArticleController.GetClonedCachedArticles().AsEnumerable()
                    .Where(row => row.Value.Category.KBCatergoryID == int.Parse(Request["id"]))
                    .ToDictionary(row => row.Key, row => row.Value);
                foreach (var article in articles)
                { %>          
            <tr>
                <td><img src="<%= LS.General.PathPrefix() %>images/file.gif" width="16" height="16"/></td>
                <td axis="name" class="lock"><%= Server.HtmlEncode(article.Value.Name) %></td>
                <td axis="kbid" class="dummy"><%= HttpUtility.HtmlEncode(article.Value.KBArticleID) %></td>
                <td class="lock">
                    <% var clientCreated = ClientController.GetCachedClient(article.Value.CreatedBy); %><%= clientCreated != null ? Server.HtmlEncode(clientCreated.Name) : "Unknown".UCaseFirst() %>
                </td>
                <td class="lock"><%= article.Value.Added.ToString(LS.User.Current().DateTimeFormat) %></td>
                <%
                    var alteredByName = ClientController.GetCachedClient(article.Value.AlteredBy) != null ? ClientController.GetCachedClient(article.Value.AlteredBy).Name : "Unknown".UCaseFirst();
                    var isAltered = article.Value.Added.CompareTo(article.Value.Altered) != 0 && article.Value.Altered != Utils.FixDbNull<DateTime>(null);
                %>
                <td class="lock"><%= Server.HtmlEncode(isAltered ? alteredByName : "") %></td>
                <td class="lock"><%= Server.HtmlEncode(isAltered ? article.Value.Altered.ToString(LS.User.Current().DateTimeFormat) : "") %></td>
                <td class="lock">
                    <a href="#" class="down" style="float: left;"><img src="<%= LS.General.PathPrefix() %>img/ContextMenu/arrow_down.png" width="16" height="16"/></a>
                    <a href="#" class="up" style="float: left;"><img src="<%= LS.General.PathPrefix() %>img/ContextMenu/arrow_up.png" width="16" height="16"/></a>
                </td>
                <td><a href="#" class="editarticle" rel="<%= HttpUtility.HtmlEncode(article.Value.KBArticleID) %>" title="edit"><img alt="" src="<%= LS.General.PathPrefix() %>images/edit.png" width="16" height="16"/></a></td>
                <td class="lock"><a href="#" class="altertextlanguages" data-type="kb" data-id="<%= HttpUtility.HtmlEncode(article.Value.KBArticleID) %>"><img alt="lang" src="<%= LS.General.PathPrefix() %>images/translate.png" width="16" height="16"/></a></td>
                <td style="text-align: center;"><a href="#" rel="delkbarticle" class="table-action-deletelink"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16"/></a></td>
            </tr>
                <% } %>
            <tr class="dummy">
                <td style="width: 16px;"><img src="<%= LS.General.PathPrefix() %>images/file.gif" width="16" height="16"/></td>
                <td axis="name" class="lock"></td>
                <td axis="kbid" class="dummy"></td>
                <td class="lock"></td>
                <td class="lock"></td>
                <td class="lock"></td>
                <td class="lock"></td>
                <td class="lock"></td>
                <td class="lock"></td>
                <td class="lock"></td>
                <td style="text-align: center;"><a href="#" rel="delkbarticle" class="table-action-deletelink"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16"/></a></td>
            </tr>

        </tbody>
    </table>
  <% }
   else if (Request["action"] == "addkbcategory" && !IsPostBack)
   { %>
<script type="text/javascript">
    $(document).ready(function () {
        $('#colorSelect').each(function () {
            var element = $(this);
            element.ColorPicker({
                color: rgb2hex(element.css('backgroundColor')),
                onShow: function (colpkr) {
                    $(colpkr).fadeIn(500);
                    return false;
                },
                onHide: function (colpkr) {
                    $(colpkr).fadeOut(500);
                    return false;
                },
                onChange: function (hsb, hex, rgb) {
                    element.css('backgroundColor', '#' + hex);
                    element.css('color', '#' + hex);
                    $('#color').val('#' + hex);
                }
            });
        });
    });
</script>
    <form id="Form1" runat="server" method="post" class="frmConfigPopup" enctype="multipart/form-data">
        <table width="100%">
                <tr>
                    <td><label for="title"><%= Tr.Do("Title", LS.Tr.TranslationEncoding.Html) %>:</label></td>
                    <td><input name="title" id="title" class="required stylish"/></td>
                </tr>
                <tr>
                    <td>Color:</td>
                    <td><input type="text" id="colorSelect" style="background-color: #000000; color: #000000; width: 50px; cursor: pointer;"/></td>
                </tr>
        </table>
        <input type="hidden" id="color" name="color" value="#000000"/>
    </form>
<% }
   else if (Request["action"] == "addkbarticle" && !IsPostBack)
   { %>
    <style type="text/css">
        #addkbfrm label 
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
        #addkbfrm .MultiFile-label {
            float: left;
            margin-top: 10px;
        }
        @media screen and (-webkit-min-device-pixel-ratio:0)
        { 
            #addkbfrm .MultiFile-label {
                margin-top: 20px; 
            }
        }
        .MultiFile-label a
        {
            margin-top: 4px;
        }
        .MultiFile-label span {
            padding: 4px 5px 5px 4px;
        }

        .fixed {
            position: fixed;
            
            left:66px;
            width: 919px; 
            z-index: 89;
        }
        #kbfiles.hiddeinputs input {
            display: none;
        }
    </style>
    <script type="text/javascript">
        $(document).ready(function () {
            var editorHeight = parseInt($(window).height()) - 230;
            if (editorHeight > 500) editorHeight = 500;
            createCLeditor('kbtext', 'kbfiles_wrap_list', 'inlineattachments', 890, editorHeight, true);
            window.inlineattachmentteller = 0;
            $('#kbfiles').MultiFile();

            if (!($.browser.msie && $.browser.version <= 11)) $(".infoIcon").tooltip();

            $('#dropzonekbtext').css('z-index', '1');
        });

        $(window).scroll(function () {
            var sticky = $('#dropeditortext .cleditorToolbar');
            var scroll = $(window).scrollTop();
            if ($("#dropzonetdescription").offset() != undefined && scroll >= $("#dropzonetdescription").offset().top - 105) sticky.addClass('fixed');
            else sticky.removeClass('fixed');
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
    <form id="addkbfrm" runat="server" method="post" class="frmConfigPopup" enctype="multipart/form-data">
        <table>
                <tr>
                    <td><label for="title"><%= Tr.Do("Title", LS.Tr.TranslationEncoding.Html) %>:</label></td>
                    <td><input name="title" id="title" class="required stylish" style="width: 892px;"/></td>
                </tr>
                <tr>
                    <td valign="top"><label for="text"><%= Tr.Do("Text", LS.Tr.TranslationEncoding.Html) %>:</label></td>
                    <td><textarea id="kbtext" name="kbtext" cols="110" rows="10"></textarea></td>
                </tr>
                <tr>
                    <td valign="top"><label for="kbfiles"><%= Tr.Do("Files", LS.Tr.TranslationEncoding.Html) %>:</label></td>
                    <td>
                            <a id="ButtonBrowseOverlap" title="<%= Tr.Do("Drag & drop documents on the text area above to add multiple attachments at once", LS.Tr.TranslationEncoding.Html) %>." class="btn infoIcon" style="margin-left: 0px; z-index: 2; min-width: 105px;"><img alt="" src="<%= LS.General.PathPrefix()%>images/icon-paperclip.png" align="absbottom" width="16" height="16"/>&nbsp;<%= Tr.Do("Add attachment", LS.Tr.TranslationEncoding.Html) %></a>
                            <input type="file" class="multi" name="kbfiles" id="kbfiles" style="margin-left:5px; width:123px; "/>
                    </td>
                </tr>
        </table>
        <%= LS.General.GetCsrfHtml() %>
        <input type="hidden" id="catid" name="catid" value="<%= Server.HtmlEncode(Request["id"]) %>"/>
        <input type="hidden" id="inlineattachments" name="inlineattachments" value="0"/>
    </form>
<% }
   else if (Request["action"] == "editkbarticle" && !IsPostBack)
   { %>
    <style type="text/css">
        #kbeditfrm label 
        {
            *float: none;
        } 
        .cleditorPopup 
        {
            z-index: 101;   
        }
        #kbeditfrm .MultiFile-title 
        { 
            float: left;
            height: 16px;  
        }
        #kbeditfrm .MultiFile-remove, #kbeditfrm .ExistingFile a
        {
            color: #0084B4;
            float: left;
            margin-top: 8px;
        }
        #kbeditfrm .MultiFile-remove:hover, #kbeditfrm .ExistingFile a:hover
        {
            color: #FF6600;
        }
        #kbfiles_wrap_list 
        {
            margin-top: 5px;
        }
        #kbeditfrm .MultiFile-label {
            float: left;
            margin-top: 10px;
        }
        @media screen and (-webkit-min-device-pixel-ratio:0)
        { 
            #kbeditfrm .MultiFile-label {
                margin-top: 30px; 
            }
        }
        #kbeditfrm .MultiFile-label a
        {
            margin-top: 4px;
        }
        #kbeditfrm .MultiFile-label span {
            padding: 4px 5px 5px 4px;
        }
        
        #DialogLoader 
        {
            overflow-y: auto;
        }
        #kbfiles.hiddeinputs input {
            display: none;
        }
    </style>
    <script type="text/javascript">
        $(document).ready(function () {

            var areatext = $('<div/>', { html: $('#kbtext').text() });
            $('#currentfiles li').each(function () {
                if (areatext.html().indexOf('src="cid:<%= Server.HtmlEncode(Request["id"]) %>_' + $(this).find('span').html()) == -1) $('#alreadyUploaded').append($(this).find('div'));
            });

            $('#kbtext').text(areatext.html());

            createCLeditor('kbtext', 'kbfiles_wrap_list', 'inlineattachments', 890, parseInt($(window).height()) - 420, true);
            window.inlineattachmentteller = 0;
            
            $('#kbfiles').MultiFile();

            if (!($.browser.msie && $.browser.version <= 11)) $(".infoIcon").tooltip();

            $('#dropzonekbtext').css('z-index', '1');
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
    <form id="kbeditfrm" runat="server" method="post" class="frmConfigPopup" enctype="multipart/form-data">
        <table>
            <tbody>
            <%
                var art = KBArticleController.GetCachedArticle(int.Parse(Request["id"])); 
                var kbCatList = KBCategoryController.GetClonedCachedKbCategories();
            %>
                <tr>
                    <td><label><%= Tr.Do("Title", LS.Tr.TranslationEncoding.Html).UCaseFirst() %>:</label></td>
                    <td><input name="name" id="name" class="required" value="<%= Server.HtmlEncode(art.Name) %>" style="width: 892px;"/></td>
                </tr>
                <%
                    var clientAdded = ClientController.GetCachedClient(art.CreatedBy);
                    if(clientAdded != null)
                    {
                %>
                    <tr>
                        <td><label><%= Tr.Do("Created", LS.Tr.TranslationEncoding.Html).UCaseFirst() %>:</label></td>
                        <td>
                        
                            <%= clientAdded.Name == "" ? "" : clientAdded.Name %>&nbsp;(<%= art.Added.ToString(LS.User.Current().DateTimeFormat) %>)
                        </td>
                    </tr>
                <% 
                    }
                    if (art.Added.CompareTo(art.Altered) != 0 && art.Altered != Utils.FixDbNull<DateTime>(null))
                {
                    var clientChanged = ClientController.GetCachedClient(art.AlteredBy);
                    if(clientChanged != null)
                    {
                %>
                        <tr>
                            <td><label><%= Tr.Do("Last changed", LS.Tr.TranslationEncoding.Html).UCaseFirst() %>:</label></td>
                            <td>
                                <%= clientChanged.Name == "" ? "" : clientChanged.Name %>&nbsp;(<%= art.Altered.ToString(LS.User.Current().DateTimeFormat) %>)
                            </td>
                        </tr>  
                    <%
                    }
                        }
                    %>
                <tr>
                    <td valign="top"><label for="text"><%= Tr.Do("Text", LS.Tr.TranslationEncoding.Html).UCaseFirst() %>:</label></td>
                    <td><textarea id="kbtext" name="kbtext" cols="110" rows="10"><%= Server.HtmlEncode(art.GetMessageTranslation(LS.Controllers.TranslationController.GetDefaultLanguage().Id)) %></textarea></td>
                </tr>
                <tr id="kbcattr">
                    <td><label for="category"><%= Tr.Do("Category", LS.Tr.TranslationEncoding.Html).UCaseFirst() %>:</label></td>
                    <td>
                        <select id="category" name="category">
                            <% foreach (var cat in kbCatList)
                            { %>
                                <option value="<%= HttpUtility.HtmlEncode(cat.Value.KBCatergoryID) %>" <%= cat.Value.KBCatergoryID == art.Category.KBCatergoryID ? "selected=\"selected\"" : "" %>><%= Server.HtmlEncode(cat.Value.Name) %></option>
                            <% } %>
                        </select>
                    </td>
                </tr>
                <tr>
                    <td valign="top"><label for="kbfiles" style="width: 55px;"><%= Tr.Do("Files", LS.Tr.TranslationEncoding.Html) %>:</label></td>
                    <td>
                        <a id="ButtonBrowseOverlap" title="<%= Tr.Do("Drag & drop documents on the text area above to add multiple attachments at once", LS.Tr.TranslationEncoding.Html) %>." class="btn infoIcon" style="margin-left: 0px; z-index: 2; min-width: 105px;"><img alt="" src="<%= LS.General.PathPrefix()%>images/icon-paperclip.png" align="absbottom" width="16" height="16"/>&nbsp;<%= Tr.Do("Add attachment", LS.Tr.TranslationEncoding.Html) %></a>
                        <input type="file" class="multi" name="kbfiles" id="kbfiles" style="margin-left:5px; width:123px; "/>
                    </td>
                </tr>
            </tbody>
        </table>
        <table style="margin-top: 5px;">
            <tbody>
                <tr>
                    <td valign="top"><label style="margin-top: 5px;"><%= Tr.Do("Previously uploaded", LS.Tr.TranslationEncoding.Html) %>:</label></td>
                    <td>&nbsp;</td>
                </tr>
                <tr>
                    <td valign="top" id="alreadyUploaded">&nbsp;</td>
                    <td>&nbsp;</td>
                </tr>
            </tbody>
        </table>
        <%= LS.General.GetCsrfHtml() %>
        <br class="clear"/>
        <br class="clear"/>

        <%
            var dt = DB.ExecuteDataset(@"SELECT htblknowledgebaseattachments.filename, htblknowledgebaseattachments.contentid, htblfiles.uid
                FROM htblknowledgebaseattachments 
                INNER JOIN htblfiles ON htblknowledgebaseattachments.fileid = htblfiles.fileid
                WHERE htblknowledgebaseattachments.kbid = @kbid", DB.NewDBParameter("@kbid", int.Parse(Request["id"])));

            dt.Columns.Add("show", typeof(string));
            foreach (DataRow row in dt.Rows)
            {
                if (row["contentid"].ToString() == "") continue;

                if (art.Message.Contains(row["contentid"].ToString()))
                {
                    row["show"] = "0";
                    continue;
                }

                foreach (var translation in art.MessageTranslations.Values)
                {
                    if (translation.Contains(row["contentid"].ToString()))
                    {
                        row["show"] = "0";
                        break;
                    }
                }
            }

            if (dt.AsEnumerable().Where(x => x["show"].ToString() != "0").ToList().Count > 0)
            { %>
            <ul id="currentfiles" style="display: none;">
                <% foreach (DataRow row in dt.Rows)
                    {
                        if (row["show"].ToString() == "0") continue;%>
                    <li>
                        <div class="MultiFile-label ExistingFile" data-contentid="<%= HttpUtility.HtmlEncode(row["contentid"]) %>">
                            <a href="#">x</a>
                            <span class="MultiFile-title" title="File selected: <%= HttpUtility.HtmlEncode(row["filename"]) %>">&nbsp;<img width="16" height="16" align="absbottom" src="<%= LS.General.PathPrefix()%>images/<%= LS.General.GetIcon( row["filename"].ToString()) %>" alt=""/><b><%= HttpUtility.HtmlEncode(row["filename"]) %></b></span>
                        </div>
                    </li>  
                <% } %>
            </ul>
        <% } %>

        <input type="hidden" id="catid" name="catid" value="<%= Server.HtmlEncode(Request["id"]) %>"/>
        <input type="hidden" id="filestodelete" name="filestodelete" value=""/>
        <input type="hidden" id="inlineattachments" name="inlineattachments" value="0"/>
    </form>
<% } %>
