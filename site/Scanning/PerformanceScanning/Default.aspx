<%@ Page Language="C#" MasterPageFile="~/Scanning/Scanning.master" AutoEventWireup="true" Inherits="Scanning_PerformanceScanning" %>
<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" runat="Server">
    <title>Performance Scanning</title>
    <script src="<%= LS.General.PathPrefix() %>js/sorttable.js?<%: LS.General.GetWebversion(false) %>" type="text/javascript"></script>
    <style type="text/css">
        .disabledbutton {
            pointer-events: none;
            opacity: 0.4;
        }
        #tblPerformanceTargets td {
            vertical-align: top;
        }
        .targetLastScansTable tbody tr:nth-child(2n) {
            background-color: #f0f0f0;
        }
        .lastscans {
            height: 13px;
            font-size: 11px;
            padding: 2px 4px;
            width: 100px;
        }
        .lastScansList {
            position: relative;
        }
        .lastScansList > table {
            margin-top: 5px;
        }
        .sorttable_sorted, .sorttable_sorted_reverse {
            color: inherit !important;
        }
    </style>
    <script type="text/javascript">
        var server = "<%: ScanServer %>";
        $(document).ready(function () {

            //set menu act
            $("#navigationLeft a#PerformanceScanning").addClass("active");

            <% if (!License.HasAccessToFeatures()) { %>
            $("#performanceTargetConfigurationPanel").addClass("disabledbutton");
            <% } %>

            //Set active server
            $(".selectedServertab").removeClass("selectedServertab");
            $("#Tab_" + server).addClass("selectedServertab");


            window.tables = MakeConfigtablesArray('#tblPerformanceTargets', 'PerformanceActions.aspx', '', '', function (table, action, data, addedRow) {
                if (action === "insert") {
                    var newId = data[1];
                    $(addedRow).attr("data-id", newId);
                }
            });
        });

        $(document).on("click", ".editTarget", function (event) {
            event.preventDefault();
            var targetId = $(this).parents("tr").first().data("id");
            StandardDialog("<%= LS.General.PathPrefix() %>Scanning/PerformanceScanning/PerformanceActions.aspx?action=EditPerformanceTarget&targetId="+targetId ,"Edit Performance Target", function (data) {
                var json = $.parseJSON(data);
                if (json.Error) {
                    $(".ui-dialog-buttonpane .verror").remove();
                    $(".ui-dialog-buttonpane")
                        .prepend(
                            "<div style='float: left;' class='verror'>  <span class='rred'>Error while saving:<br /> " +
                            json.Emsg +
                            "</span><br></div>");

                    return false;
                } else {
                    var row = $("#tblPerformanceTargets tr[data-id='" + json.ReturnObject.Id + "']");
                    row.find(".nameCell").text(json.ReturnObject.Name);
                    row.find(".targetGroupTypeCell").text(json.ReturnObject.TargetGroupTypeText);
                    row.find(".targetGroupCell").text(json.ReturnObject.TargetGroupText);
                    row.find(".intervalCell").text(json.ReturnObject.IntervalText);
                    row.find(".metricGroupsCell").text(json.ReturnObject.MetricsText);

                    return true;
                }
            });
        });

        $(document).on('click', '.lastscans', function (e) {
            e.preventDefault();
            var lastScansButton = $(this);
            var lastScanCntainer = $(this).next();
            if (lastScansButton.attr('data-shown') != '1') {
                var targetId = $(this).attr('data-id');
                lastScanCntainer.show().load('<%= LS.General.PathPrefix() %>Scanning/PerformanceScanning/PerformanceLastScans.aspx?id=' + targetId, function () {
                    setTimeout(function () {
                        try {
                            sorttable.makeSortable($('#targetLastScansTable' + targetId)[0]);
                            setTimeout(function () {
                                $('#targetLastScansTable' + targetId + ' thead tr th:first-child').trigger('click');
                            }, 10);
                        } catch(e) {}
                    }, 1);
                });
                lastScansButton.html('<img src="<%= LS.General.PathPrefix() %>images/collapse.gif" width="9" height="9" style="padding-top: 2px;" />&nbsp;Hide last scans');
                lastScansButton.attr('data-shown', '1');
            }
            else {
                lastScanCntainer.hide();
                lastScansButton.html('<img src="<%= LS.General.PathPrefix() %>images/expand.gif" width="9" height="9" style="padding-top: 2px;" />&nbsp;Show last scans');
                lastScansButton.attr('data-shown', '0');
            }
        });

        $(document).on('click', '#showAllLastScans', function (e) {
            e.preventDefault();
            if ($(this).attr('data-shown') === '0') {
                $('.lastscans[data-shown="0"]').trigger('click');
                $(this).html('<img src="<%= LS.General.PathPrefix() %>images/collapse.gif" width="9" height="9" style="padding-top: 2px;" />&nbsp;Hide all last scans');
                $(this).attr('data-shown', '1');
            }
            else {
                $('.lastscans[data-shown="1"]').trigger('click');
                $(this).html('<img src="<%= LS.General.PathPrefix() %>images/expand.gif" width="9" height="9" style="padding-top: 2px;" />&nbsp;Show all last scans');
                $(this).attr('data-shown', '0');
            }
        });
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="Server">
    <div>
        <div class="configbartop">
            Performance Scanning Targets
            <a href="https://www.ralvorix.com/knowledgebase/performanceCounters/" class="onlinehelp" target="_blank">
            <img src="<%= LS.General.PathPrefix() %>images/linkext.png" width="15" height="10" style="padding-right: 2px;" />Online Help</a>
        </div>

        <% if (!License.HasAccessToFeatures()) { %>
            <div style="margin-bottom: 10px;">
                <% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + 24); %>
            </div>
            <div style="margin-bottom: 10px;">
                <% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + 36); %>
            </div>
        <% } %>
        <div id="performanceTargetConfigurationPanel">
            <a href="<%= LS.General.PathPrefix() %>Scanning/PerformanceScanning/PerformanceActions.aspx?action=AddPerformanceTarget" title="Add Performance Target" class="btn AddForm" rel="tblPerformanceTargets" id="addPerformanceTargetBtn">
                <img src="<%= LS.General.PathPrefix() %>images/plus.png" width="10" height="10" style="padding-top: 2px;" />&nbsp;Add performance target
            </a>
            &nbsp;
            <a href="#" title="Show all last scans" class="btn" id="showAllLastScans" data-shown="0">
                <img src="<%= LS.General.PathPrefix() %>images/expand.gif" width="9" height="9" style="padding-top: 2px;" />&nbsp;Show all last scans
            </a>
            <table id="tblPerformanceTargets" width="290" cellspacing="0" cellpadding="0" class="configtable" style="float: none; margin-top: 10px;">
                <thead>
                    <tr>
                        <th width="16"></th>
                        <th class="dummy"></th>
                        <th>Enabled</th>
                        <th>Target Name</th>
                        <th>Target Type</th>
                        <th>Target Group</th>
                        <th>Metric Types</th>
                        <th>Scan Interval</th>
                        <th>Last Scans</th>
                        <th></th>
                        <th></th>
                    </tr>
                </thead>
                <tbody>
                    <tr class="dummy">
                        <td class="lock">
                            <img src="<%= LS.General.PathPrefix() %>images/performance.png" width="16"/>
                        </td>
                        <td class="dummy" axis="TargetId"></td>
                        <td class="enbledCell"></td>
                        <td class="nameCell lock" ></td>
                        <td class="targetGroupTypeCell lock"></td>
                        <td class="targetGroupCell lock"></td>
                        <td class="metricGroupsCell lock"></td>
                        <td class="intervalCell lock"></td>
                        <td class="lock"></td>
                        <td>
                            <a title="Edit Performance Target" class="editTarget" style="cursor: pointer"><img alt="edit" src="<%= LS.General.PathPrefix() %>/images/edit.png" width="16" height="16"></a>
                        </td>
                        <td style="text-align: center;" class="lock">
                            <a class="table-action-deletelink" rel="DeletePerformanceTarget" href="#">
                                <img src="<%= LS.General.PathPrefix() %>images/delete16.png"/>
                            </a>
                        </td>
                    </tr>
                    <% foreach (LS.Models.PerformanceCounters.PerformanceTarget target in PerformanceTargets) { %>
                        <tr data-id="<%: target.Id %>" class="groupRow">
                            <td class="lock">
                                <img src="<%= LS.General.PathPrefix() %>images/performance.png" width="16"/>
                            </td>
                            <td class="dummy" axis="TargetId"><%: target.Id %></td>
                            <td class="enbledCell" style="border-bottom: 1px solid #e1e1e1"><input type="checkbox" title="enabled" <% if (target.Enabled) { %>checked<% } %>/></td>
                            <td class="nameCell lock" axis="name" style="border-bottom: 1px solid #e1e1e1"><%: target.Name %></td>
                            <td class="targetGroupTypeCell lock" style="border-bottom: 1px solid #e1e1e1"><%: target.TargetGroupTypeText %></td>
                            <td class="targetGroupCell lock" style="border-bottom: 1px solid #e1e1e1"><%: target.TargetGroupText %></td>
                            <td class="metricGroupsCell lock" style="border-bottom: 1px solid #e1e1e1"><%: target.MetricsText %></td>
                            <td class="intervalCell lock" style="border-bottom: 1px solid #e1e1e1"><%: target.IntervalText %></td> 
                            <td class="lock">
                                <a href="#" data-id="<%: target.Id %>" class="lastscans btn" data-shown="0">
                                    <img src="<%= LS.General.PathPrefix() %>images/expand.gif" style="padding-top:2px;" width="9" height="9">&nbsp;Show last scans
                                </a>
                                <div class="lastScansList" style="display: none;"></div>
                            </td>
                            <td style="border-bottom: 1px solid #e1e1e1">
                                <a title="Edit Performance Target" class="editTarget" style="cursor: pointer"><img alt="edit" src="<%= LS.General.PathPrefix() %>images/edit.png" width="16" height="16"></a>
                            </td>
                            <td style="text-align: center;border-bottom: 1px solid #e1e1e1" class="lock">
                                <a class="table-action-deletelink" rel="DeletePerformanceTarget" href="#">
                                    <img src="<%= LS.General.PathPrefix() %>images/delete16.png" />
                                </a>
                            </td>
                        </tr>
                    <% } %>
                </tbody>
            </table>
        </div>
    </div>
</asp:Content>
