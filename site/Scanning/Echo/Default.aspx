<%@ Page Title="" Language="C#" MasterPageFile="~/Scanning/Scanning.master" AutoEventWireup="true" Inherits="Scanning_Echo_Default" %>
<asp:Content ContentPlaceHolderID="HeadContent" runat="server">
    <title>LsAgent Scanning</title>
    <link rel="stylesheet" href="<%=LS.General.PathPrefix() %>css/echo.css?<%: General.GetWebversion() %>">
    <script type="text/javascript" src="<%=LS.General.PathPrefix() %>js/sorttable.js?<%: General.GetWebversion() %>"></script>
    <style type="text/css">
        .sorting_asc {
            background: url("<%=LS.General.PathPrefix() %>images/sort_desc.png") no-repeat scroll right center transparent !important;
        }
        .sorting_desc {
            background: url("<%=LS.General.PathPrefix() %>images/sort_asc.png") no-repeat scroll right center transparent !important;
        }
        .disabledbutton {
            pointer-events: none;
            opacity: 0.4;
        }
       
    </style>
    <script type="text/javascript">

        var originGroupId;
        var numberOfSelectedAssets;
        var tabsecho;

        function makeUrlsSortable() {
            var urlList = $('#groupurls');
            urlList.sortable({
                connectWith: '#groupurls',
                cursor: 'move',
                tolerance: 'pointer',
                placeholder: 'ui-state-highlight',
                forcePlaceholderSize: true,
                opacity: 0.8,
                containment: '#groupurls',
                axis: "y",
                forcePlaceholderSize: true,
                start: function (e, ui) {
                    ui.helper.height('15');
                    ui.placeholder.height('15');
                },
                stop: function (event, ui) {
                    var teller = 1;
                    $('#groupurls li').each(function () {
                        $(this).find('.delgroupurl').remove();
                        if (teller != 1) {
                            $(this).append('<a href="#" class="delgroupurl"><img alt="" width="10" height="10" src="<%=LS.General.PathPrefix() %>images/delete.png" style="vertical-align: middle; margin-top: -1px;"/></a>');
                        }
                        teller++;
                    });

                    var groupId = $('#groupurls').parents(".echoGroupPanel").data("groupid");
                    var sortings = getUrlSortOrder(urlList);
                    $.post('<%=LS.General.PathPrefix() %>Scanning/Echo/EchoActions.aspx?action=ChangeUrlOrder', { 'sortings': JSON.stringify(sortings), 'groupId': groupId });
                }
            });
        }

        function getSelectedAssets() {
            var assetIds = [];
            $('.linkedAssets .row-selector:checked').each(function () {
                var rowAssetId = $(this).closest('tr').data('assetid');
                assetIds.push(rowAssetId);
            });

            return assetIds;
        }

        function getUrlSortOrder(urlList) {
            var sortings = {};
            urlList.find("li").each(function () {
                var urlId = $(this).data("id");
                var sorting = $(this).index() + 1;
                sortings[urlId] = sorting;
            });
            return sortings;
        }

        function setGroupInfo(element) {
            $('#Tblechogroups tbody tr').removeClass('selectedrow');
            element.addClass('selectedrow');
            var id = element.find('td[axis="groupid"]').html();

            $("#echogroupinfo > ul li:nth-child(1) a").prop("href", "EchoActions.aspx?action=GroupAssets&id=" + id);
            $("#echogroupinfo > ul li:nth-child(2) a").prop("href", "EchoActions.aspx?action=GroupInfo&id=" + id);
            
            if (window.selectedtabecho === -1) window.selectedtabecho = 0;

            tabsecho.tabs("option", "active", 0);
            tabsecho.tabs("load", 0);
            tabsecho.tabs("refresh");

            var title = element.find("td[axis='name']").text();
            if (element.find("td[axis='name']").find("form").length === 1) title = element.find("td[axis='name']").find("input").val();
            $('#echogroupinfo > .ui-tabs-panel').css('height', parseInt($(window).height()) - 182 + 'px');
            $("#echoGroupName").text(title).attr('title', title);
        }
        
        function makeGroupTable() {
            window.tables = new Array();
            window.tables = MakeConfigtablesArray('.configtable', 'EchoActions.aspx', '', '', function (data, data2, data3) {
                if (data === 'Tblechogroups') {
                    var groupRow = $('#Tblechogroups tbody tr td[axis="groupid"]').filter(function () { return $(this).text() === data3[2] }).closest('tr');
                    groupRow.trigger('click');
                    groupRow.attr("data-groupid", data3[2]);
                    groupRow.addClass("groupRow");
                }
                if ($('#Tblechogroups tbody tr:not(.dummy)').length === 0) $('#echogroupinfo').html('');
            });
            $('#Tblechogroups tbody tr:first-child td:first-child').trigger('click');
            $('#echoGroupsConfigurationPanel .tblscroll').css('height', parseInt($(window).height()) - 170 + 'px');
        }

        $(document).ready(function () {
            <% if (!License.HasAccessToFeatures()) { %>
                $("#echoGroupsConfigurationPanel").addClass("disabledbutton");
            <% } %>



            $("#navigationLeft a#echogroups").addClass('active');
            $('#echogroupinfo #Li1 a').attr('href', $('#echogroupinfo #Li1 a').attr('href') + '&id=' + $('#Tblechogroups tbody tr:first-child td:nth-child(3)').html());
            $('#echogroupinfo #Li2 a').attr('href', $('#echogroupinfo #Li2 a').attr('href') + '&id=' + $('#Tblechogroups tbody tr:first-child td:nth-child(3)').html());
            $("#echoGroupName").html($('#Tblechogroups tbody tr:first-child td[axis="name"]').html()).attr('title', $('#Tblechogroups tbody tr:first-child td[axis="name"]').html());

            $(window).resize(function() {
                $('#echoGroupsConfigurationPanel .tblscroll').css('height', parseInt($(window).height()) - 170 + 'px');
                $('#echogroupinfo > .ui-tabs-panel').css('height', parseInt($(window).height()) - 182 + 'px');
            });

            makeGroupTable();
            $('#Tblechogroups tbody tr:first-child').addClass('selectedrow');

            //TABS
            tabsecho = $("#echogroupinfo").tabs({
                ajaxOptions: {
                    error: function (xhr, status, index, anchor) {
                    }
                },
                selected: window.selectedtabecho,
                cache: false,
                spinner: "loading details...",
                select: function (event, ui) {
                    window.selectedtabecho = ui.index;
                },
                load: function(event, ui) {
                    $(".ui-tabs-hide").empty();
                    $('#echogroupinfo > .ui-tabs-panel').css('height', parseInt($(window).height()) - 182 + 'px');
                    if ($('#ui-tabs-1').css('display') != 'none' && $('#echoassetsshown').val() != undefined && $('#echoassetsshown').val() != '')
                        $('#ui-id-1').html('Assets <span style="color: #777;">(' + $('#echoassetsshown').val() + ')</span>');
                    else $('#ui-id-2').html('Configuration');
                }
            });

            $(document).off('click', '.delgroupurl');
            $(document).on('click', '.delgroupurl', function (e) {
                e.preventDefault();
                var groupId = $(this).parents(".echoGroupPanel").data("groupid");
                var element = $(this).closest('li');
                var urlId = element.data("id");
                element.remove();
                $.post('<%=LS.General.PathPrefix() %>Scanning/Echo/EchoActions.aspx?action=DeleteGroupUrl&echoUrlID=' + urlId + '&groupid=' + groupId);
            });

            $(document).off('click', '#groupurladd');
            $(document).on('click', '#groupurladd', function (e) {
                e.preventDefault();
                var groupId = $(this).parents(".echoGroupPanel").data("groupid");
                StandardDialog('<%=LS.General.PathPrefix() %>Scanning/Echo/EchoActions.aspx?action=AddGroupUrls&groupId=' + groupId, 'Select Scanservers', function (data) {
                    data = JSON.parse(data);
                    if (data.Error) {
                        CustomAlert(data.Emsg, 'Error', 'error');
                        return false;
                    } else {
                        for (var i = 0; i < data.AddedRows.length; i++) {
                            var item = '<li data-id="' + data.AddedRows[i][0] + '" class="draggable" style="padding: 2px 0;">' +
                                '<img alt="drag" src="<%=LS.General.PathPrefix() %>images/drag.png" style="vertical-align: middle" width="12" height="12" />&nbsp;' +
                                '<span class="addgroupurl" title="' + data.AddedRows[i][1] + '" style="vertical-align: middle">' + data.AddedRows[i][0] + '</span>&nbsp;' +
                                '<a href="#" class="delgroupurl"><img alt="" src="<%=LS.General.PathPrefix() %>images/delete.png" width="10" height="10" style="vertical-align: middle; margin-top: -1px;"/></a>' +
                                '</li>';
                            $('#groupurls').append(item);
                        }
                        makeUrlsSortable();
                    }
                });
            });
        
            $(document).on('click', '#Tblechogroups tbody tr', function () {
                setGroupInfo($(this));
            });

            $(document).on('keypress', '#Tblechogroups tbody tr input', function (e) {
                if (e.which === 13) setTimeout(function () { $('#Tblechogroups tbody tr.selectedrow').trigger('click'); }, 1000);
            });


            $(document).on('change', '.enableGroup', function (e) {
                var groupId = $(this).parents(".echoGroupPanel").data("groupid");
                var enabled = $(this).is(":checked");
                $.post('<%=LS.General.PathPrefix() %>Scanning/Echo/EchoActions.aspx?action=EnableGroup&groupId=' + groupId + '&enabled=' + enabled);
            });

            $(document).on('change', '.echoSchedule', function (e) {
                var groupId = $(this).parents(".echoGroupPanel").data("groupid");
                var scheduleId = $(this).val();
                $.post('<%=LS.General.PathPrefix() %>Scanning/Echo/EchoActions.aspx?action=ChangeGroupSchedule&groupId=' + groupId + '&scheduleId=' + scheduleId);
            });

            $(document).off('click', '.changeStatus');
            $(document).on('click', '.changeStatus', function (e) {
                e.preventDefault();
                var status = $(this).attr('rel');
                var assetIdsString = getSelectedAssets().join(",");
                if (assetIdsString) {
                    //make call to 'EnableAsset'
                    $.ajax({
                        url: '<%=LS.General.PathPrefix() %>Scanning/Echo/EchoActions.aspx?action=EnableAssets&rel=' + status,
                        type: 'POST',
                        data: {
                            echoAssetIds: assetIdsString
                        },
                        success: function(data) {
                            refetchEchoAssets();
                        }
                    });
                } else {
                    CustomAlert("No assets were selected.");
                }
            });

            $(document).on('click', '.DeleteGroup', function (e) {
                e.preventDefault();
                var element = $(this);
                StandardDialog('<%=LS.General.PathPrefix() %>Scanning/Echo/EchoActions.aspx?action=DeleteGroup&groupid=' + element.closest('tr').find('td[axis="groupid"]').html(), 'Delete LsAgent group', function (data) {
                    var r = $.parseJSON(data);
                    if (r.Error) {
                        $(".ui-dialog-buttonpane .verror").remove();
                        $(".ui-dialog-buttonpane").prepend("<div style='float: left;' class='verror'>  <span class='rred'>Error while saving:<br /> " + r.Emsg + "</span><br></div>");
                        return false;
                    }
                    else {
                        var oTable = $('#Tblechogroups').dataTable();
                        oTable.fnDeleteRow(element.closest('tr').get(0));

                        //update assetcount
                        var otherelement = $('#Tblechogroups tbody tr td[axis="groupid"]').filter(function () { return $(this).text() === r.ReturnValues["groupid"] }).parents("tr");

                        if (otherelement.length != 0) {
                            otherelement.find(".echogrpassetscount").text(r.ReturnValues["assets"]);
                            otherelement.trigger('click');
                        } else {
                            $('#Tblechogroups tr:first-child').trigger('click');
                        }
                    }
                });
            });

            $(document).off('click', '.moveAssets');
            $(document).on('click', '.moveAssets', function (e) {
                e.preventDefault();
                
                var assetIds = getSelectedAssets();
                var assetIdsString = assetIds.join(",");
                numberOfSelectedAssets = assetIds.length;
                originGroupId = $(this).parents('.echoGroupPanel').data('groupid');
                var originGroupRow = $('#Tblechogroups tr[data-groupid=' + originGroupId + ']');

                if (assetIdsString) {
                    //make call to 'MoveAssets'
                    StandardDialog($(this).attr('href') + "&groupId=" + originGroupId, "Move asset(s) to group", function (data) {
                        var d = $.parseJSON(data);

                        if (d.Error == false) {
                            var targetGroupId = $('#targetGroupId option:selected').val();
                            var targetGroupRow = $("#Tblechogroups tr[data-groupid='" + targetGroupId + "']");
                            $(targetGroupRow).find('.echogrpassetscount').html(
                                parseInt($(targetGroupRow).find('.echogrpassetscount').html()) + numberOfSelectedAssets);
                            originGroupRow.find('.echogrpassetscount').html(
                                parseInt(originGroupRow.find('.echogrpassetscount').html()) - numberOfSelectedAssets);

                            $('.linkedAssets').attr('data-page', '1');
                            refetchEchoAssets();
                        }
                        else {
                            CustomAlert(d.Emsg, "Error", "error");
                            return false;
                        }
                    }, 'Ok', assetIdsString);
                } else {
                    CustomAlert("No assets were selected.");
                }
            });

            $(document).off('click', '.deleteAsset');
            $(document).on('click', '.deleteAsset', function (e) {
                e.preventDefault();

                var assetIds = getSelectedAssets();
                var assetIdsString = assetIds.join(",");
                numberOfSelectedAssets = assetIds.length;
                var groupid = $(this).parents('.echoGroupPanel').data('groupid');
                if (assetIdsString) {
                    CustomConfirmdialog('Are you sure you want to remove these assets? This will uninstall the client on these machines.',
                        function (data) {
                            if (data) {
                                //make call to 'DeleteAssets'
                                $.ajax({
                                    url:
                                        '<%=LS.General.PathPrefix() %>Scanning/Echo/EchoActions.aspx?action=DeleteAssets',
                                    type: 'POST',
                                    data: {
                                        echoAssetIds: assetIdsString
                                    },
                                    success: function (data) {
                                        $('.linkedAssets').attr('data-page', '1');;
                                        refetchEchoAssets();
                                    }
                                });
                            } else return false;
                        });
                } else {
                    CustomAlert("No assets were selected.");
                }
            });

            $(document).on('click', '#checkAll', function() {
                $(".linkedAssets").find("input[type='checkbox']").prop("checked", $(this).is(":checked"));
            });

            $(document).on('click', '.linkedAssets th', function () {
                var table = $(this).closest('table');
                var sort = parseInt($(this).index());
                if (sort > 0 && sort < 7) {
                    var order = 'ASC';
                    if (sort === parseInt(table.attr('data-sort'))) {
                        if (table.attr('data-order') === 'ASC') order = 'DESC';
                    }
                    $('.linkedAssets').attr('data-sort', sort);
                    $('.linkedAssets').attr('data-order', order);
                    refetchEchoAssets();
                }
            });

            $(document).on('change', '#selectechoassetspage', function() {
                $('.linkedAssets').attr('data-page', $(this).val());
                refetchEchoAssets();
            });

            $(document).on('click', '.deleteechoasset', function(e) {
                e.preventDefault();
                var aid = $(this).closest('tr').data('assetid');

                CustomConfirmdialog('Are you sure you want to remove this asset? This will uninstall the client on this machine.', function (data) {
                    if (data) {
                        $.ajax({
                            url: '<%=LS.General.PathPrefix() %>Scanning/Echo/EchoActions.aspx?action=DeleteAssets',
                            type: 'POST',
                            data: {
                                echoAssetIds: aid
                            },
                            success: function (data) {
                                $('.linkedAssets').attr('data-page', '1');
                                refetchEchoAssets();
                            }
                        });
                    } else return false;
                });
            });
        });

        function ShowLoading() {
            $("#loadingDialog").show();
            $("#loadingDialog2").show();
        }
        function HideLoading() {
            $("#loadingDialog").hide();
            $("#loadingDialog2").hide();
        }

        function refetchEchoAssets() {
            ShowLoading();
            $('#echogroupinfo #ui-tabs-1 .echoGroupPanel').load('<%=LS.General.PathPrefix() %>Scanning/Echo/EchoAssets.aspx?groupid=' + $('.echoGroupPanel').attr('data-groupid') + '&sort=' + $('.linkedAssets').attr('data-sort') + '&order=' + $('.linkedAssets').attr('data-order') + '&page=' + $('.linkedAssets').attr('data-page'), function () {
                $('#Tblechogroups .selectedrow .echogrpassetscount').html($('.linkedAssets').attr('data-total'));
                if ($('#ui-tabs-1').css('display') != 'none' && $('#echoassetsshown').val() != undefined && $('#echoassetsshown').val() != '')
                    $('#ui-id-1').html('Assets <span style="color: #777;">(' + $('#echoassetsshown').val() + ')</span>');
                else $('#ui-id-2').html('Configuration');
                HideLoading();
            });
        }
    </script>
</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <div id='loadingDialog' class='ui-widget-overlay' style='position:fixed;text-align: center; width: 100%; height: 100%; z-index: 1001; display: none;'></div>
    <div id='loadingDialog2' style='padding: 5px;border: 1px solid black; background-color: white;color: black; font-size: 20px;position:fixed;top:50%;left:40%; z-index: 1009; display: none;'><img style='float:left;margin-right:5px;' src='<%=LS.General.PathPrefix() %>images/loading.gif' width="24" height="24"/><div style='float:left;'>Processing ...</div></div>
    <div style="padding-left: 10px;">
        <div class="configbartop">
            LsAgent Groups Configuration
            <a href="https://help.example/knowledgebase/lsagent/" class="onlinehelp" target="_blank">
            <img src="<%=LS.General.PathPrefix() %>images/linkext.png" width="15" height="10" style="padding-right: 2px;" />Online Help</a>
        </div>

        <% if (!License.HasAccessToFeatures()) { %>
            <div style="margin-bottom: 10px;">
                <% Server.Execute(General.PathPrefix() + "FeatureError.aspx?feature="+ (int) Feature.LsAgent); %>
            </div>
        <% } %>

        <div id="echoGroupsConfigurationPanel" class="echoGroupsPanel">
            <div style="position: absolute;margin: 0 0 0 10px;">
                <a href="<%=LS.General.PathPrefix() %>Scanning/Echo/EchoActions.aspx?action=AddGroup" title="Add LsAgent group" class="btn AddForm" rel="Tblechogroups" id="echogroupsadd" style="margin-left: 10px;">
                    <img src="<%=LS.General.PathPrefix() %>images/plus.png" width="10" height="10" style="padding-top: 2px;" />&nbsp;Add LsAgent Group
                </a>
            </div>
            <div class="content">
                <div class="tblscroll" style="display: inline-block; vertical-align: top;">
                    <table id="Tblechogroups" width="290" cellspacing="0" cellpadding="0" class="configtable" style="float: none; border-left: solid 1px lightgray;">
                        <thead>
                            <tr>
                                <th width="16"></th>
                                <th width="163">Group Name</th>
                                <th class="dummy"></th>
                                <th width="50">Assets</th>
                                <th width="16"></th>
                            </tr>
                        </thead>
                        <tbody>
                            <% foreach (LS.Models.LsAgent.LsAgentGroup o in @ViewModel.EchoAssetGroups)
                                { %>
                            <tr <% if (o.Default) { %>class="defaultEchoGroupRow" <% } %> data-groupid="<%: o.LsAgentGroupID %>" class="groupRow">
                                <td>
                                    <img src="<%=LS.General.PathPrefix() %>images/star.png" title="Default group" <% if(!o.Default) { %>style="display: none;" <% } %> class="defaultGroupIcon"/>
                                    <img src="<%=LS.General.PathPrefix() %>images/lsagent16.png" <% if(o.Default) { %>style="display: none;" <% } %> class="groupIcon"/>
                                </td>
                                <td class="groupName" axis="name"><%: o.Name %></td>
                                <td class="dummy" axis="groupid"><%: o.LsAgentGroupID %></td>
                                <td class="lock echogrpassetscount"><%: o.NumberOfAssets %></td>
                                <td style="text-align: center;" class="lock">
                                    <a href="#" class="DeleteGroup" <% if(o.Default) { %>style="display: none;" <% } %>>
                                        <img src="<%=LS.General.PathPrefix() %>images/delete16.png" title="Delete group" /></a>
                                </td>
                            </tr>
                            <% } %>
                            <tr class="dummy">
                                <td>
                                    <img src="<%=LS.General.PathPrefix() %>images/star.png" title="Default group" style="display: none;" class="defaultGroupIcon"/>
                                    <img src="<%=LS.General.PathPrefix() %>images/lsagent16.png" class="groupIcon"/>
                                </td>
                                <td class=" groupName" axis="name"></td>
                                <td class="dummy" axis="groupid"></td>
                                <td class="lock echogrpassetscount">0</td>
                                <td style="text-align: center;" class="lock"><a href="#" class="DeleteGroup">
                                    <img src="<%=LS.General.PathPrefix() %>images/delete16.png" /></a>
                                </td>
                            </tr>

                        </tbody>
                    </table>
                </div>
        
                <div id="echogroupinfo" class="ui-tabs" style="width: 810px; background: none;">
                    <h3 id="echoGroupName">&nbsp;</h3>
                    <ul>
                        <li id="Li1"><a href="<%=LS.General.PathPrefix() %>Scanning/Echo/EchoActions.aspx?action=GroupAssets">Assets</a></li>
                        <li id="Li2"><a href="<%=LS.General.PathPrefix() %>Scanning/Echo/EchoActions.aspx?action=GroupInfo">Configuration</a></li>
                    </ul>
                </div>
            </div>
        </div>
    </div>
</asp:Content>
