<%@ Page Language="C#" AutoEventWireup="true" Inherits="Scanning_PerformanceScanning_PerformanceActions" %>
<%@ Import Namespace="LS.Extensions" %>
<% if (Request["action"].ToLower() == "addperformancetarget" || Request["action"].ToLower() == "editperformancetarget"){
        if (!IsPostBack){ %>
    <script type="text/javascript">
        var targetType = <%: (int)PerformanceTarget.TargetGroupType %>;

        $(document).ready(function () {
            var assetSelector = $(".assetSelector[rel='" + targetType + "']");
            swapAssetSelector(assetSelector);
            if ($("#selectedAssetsBox table tr").length > 0) $("#selectedAssetsBox").show();            //hide empty asset table
        });

        $('.targetGroupRbtn').on('change', function () {
            var assetSelectorId = $(this).attr("ref");
            var assetSelector = $("#" + assetSelectorId);
            swapAssetSelector(assetSelector);
        });

        function swapAssetSelector(assetSelector) {
            $(".assetSelector").hide();
            $(".assetSelector input").prop("disabled", true);
            $("select.assetSelector").prop("disabled", true);
            
            assetSelector.prop("disabled", false);
            assetSelector.find("input").prop("disabled", false);
            assetSelector.show(); 
        }

        $("#addAssetsBtn").on('click', function () {
            StandardAppendDialog("<%= LS.General.PathPrefix() %>deployment/ScheduleActions.aspx?action=addassets&selectedAssets&assettype=<%: (int)LS.Enums.AssetType.Windows %>&assettype=<%: (int)LS.Enums.AssetType.Linux %>", "Add Assets", function(parameters) {
                var selectedAssetTbl = $("#selectedAssetsTbl");
                selectedAssetTbl.empty();
                $("#selectedAssets").val($("#tempSelectedAssets").val());
                var selectedAssets = $("#tempSelectedAssets").val() != "" ? JSON.parse($("#tempSelectedAssets").val()) : new Object();
                if(Object.keys(selectedAssets).length != 0){
                    var assetIDs = new Array();
                    $.each(Object.keys(selectedAssets),function () {
                        assetIDs.push(this.toString().replace("asset_", ""));
                        var assetData = selectedAssets[this].split('|||||'); 
                        selectedAssetTbl.append("<tr><td style='display:none'>"+this+"</td><td style='width:16px'><img src='<%= LS.General.PathPrefix() %>images/" + assetData[0] + "' width='16' height'16' alt='' align='absbottom'></td><td class='selected'>"+ assetData[1] +"</td></tr>");
                    });
                    $("#selectedAssetIds").val(assetIDs.join(","));
                    $("#selectedAssetsBox").show();
                }else{
                    $("#selectedAssetIds").val("");
                    $("#selectedAssetsBox").hide();
                }
            });
        });

        $(document).on('change', '#assetGroupRbtn, #reportRbtn, #assetsRbtn, #intervalHours, #intervalMin', function () {
            var isChecked = '';
            if(document.getElementById('assetGroupRbtn').checked) {
                isChecked = 'assetGroupRbtn';
            }else if (document.getElementById('reportRbtn').checked) {
                isChecked = 'reportRbtn';
            }else if (document.getElementById('assetsRbtn').checked) {
                isChecked = 'assetsRbtn';
            }
            var rowCount = $('#selectedAssetsTbl >tbody >tr').length;
            var reportName = reportDrp.value;
            var dynamicGroupName = assetGroupDrp.value;
            performancescantimes($("#intervalHours").val(), $("#intervalMin").val(), rowCount, reportName, dynamicGroupName, isChecked);
        });

        function performancescantimes(intervalHours, intervalMinutes, assetCount, reportName, dynamicGroupName, isChecked) {
            if (intervalHours !== "" && intervalMinutes !== "") {
                $.post("<%= LS.General.PathPrefix() %>Scanning/PerformanceScanning/PerformanceActions.aspx?action=CalculateScanTime&hours=" + intervalHours + "&minutes=" + intervalMinutes + "&assetcount=" + assetCount + "&reportName=" + reportName + "&assetGroup=" + dynamicGroupName + "&isChecked=" + isChecked, function (data) {
                    var scanTime = JSON.parse(data);
                    if (scanTime.ReturnObject !== "") {
                        $("#performanceScanTime").show();
                        $("#performanceScanTime").html("The estimated scan time is longer than the set scanning interval. This could lead to unexpected results." );
                    } else {
                        $("#performanceScanTime").hide();
                    }
                });
            }

        }
    </script>
    <style>
        #selectedAssetsTbl {
            border-spacing: 0;
        }
        #selectedAssetsTbl td {
            padding: 5px;
        }
    </style>
    <form runat="server">
        <input type="hidden" name="id" value="<%= Server.HtmlEncode(Request["TargetId"]) %>"/>
        <div class="infoBlock">
            <table><tr><td><img src="<%= LS.General.PathPrefix() %>images/lightbulb_new.png" alt="info"/></td><td>Performance can only be measured on <b>Windows</b> and <b>Linux</b> assets.<br/>Other asset types in the selected asset group or report will be ignored.</td></tr></table>
        </div>
        <table class="contentTbl">
            <tr>
                <td>Target Name</td>
                <td>
                    <input type="text" style="width: 100%;" name="name" value="<%= Server.HtmlEncode(PerformanceTarget.Name) %>" class="required"/>
                </td>
            </tr>
            <tr>
                <td style="width:50px; white-space: nowrap">Target Group</td>
                <td>
                    <input type="radio" id="assetGroupRbtn" class="targetGroupRbtn" name="targetGroupType" ref="assetGroupDrp" value="1" checked/><label for="assetGroupRbtn" style="margin-right:47px; padding-left: 3px;">Asset Group</label>
                    <input type="radio" id="reportRbtn" class="targetGroupRbtn" name="targetGroupType" ref="reportDrp" value="2" <%if (PerformanceTarget.TargetGroupType == LS.Enums.TargetGroupType.Report) Response.Write("checked");%>/><label for="reportRbtn" style="margin-right:44px; padding-left: 3px;">Report</label>
                    <input type="radio" id="assetsRbtn" class="targetGroupRbtn" name="targetGroupType" ref="assetsbox" value="3" <%if (PerformanceTarget.TargetGroupType == LS.Enums.TargetGroupType.Asset) Response.Write("checked");%>/><label for="assetsRbtn" style="padding-left: 3px;">Selection</label>
                </td>
            </tr>
            <tr>
                <td style="width:50px;"></td>
                <td colspan="3">
                    <select id="assetGroupDrp" name="assetGroup" rel="1" style="width: 300px;height:24px;margin-bottom:5px;display: none;" class="assetSelector stylish">
                        <%foreach (var assetGroup in AssetGroups) { %>      
                            <option value="<%: assetGroup.AssetGroupId %>" <%if (assetGroup.AssetGroupId == PerformanceTarget.AssetGroupId) Response.Write("selected"); %>><%= Server.HtmlEncode(assetGroup.Name) %></option>
                        <% } %> 
                    </select>
                    <select id="reportDrp" name="reportQuery" rel="2" style="width: 300px; display: none; height:24px;margin-bottom:5px;" class="assetSelector stylish">
                        <% foreach(var report in Reports) {%>
                            <option value="<%= Server.HtmlEncode(report.Reportquery) %>" <%if (report.Reportquery == PerformanceTarget.ReportQuery) Response.Write("selected"); %>><%= Server.HtmlEncode(report.ReportTitle) %></option>
                        <% } %>
                    </select>
                    <div class="assetSelector" rel="3" style="display: none;" id="assetsbox">
                        <input type="hidden" name="assets" id="selectedAssetIds" value="<% if (PerformanceTarget.TargetGroupType == LS.Enums.TargetGroupType.Asset) { %><%= Server.HtmlEncode(string.Join(",",PerformanceTarget.Assets.Select(x => x.AssetId)))%>
                                                                                 <% } %>" />
                        <input type="hidden" id="selectedAssets" <% if (PerformanceTarget.TargetGroupType == LS.Enums.TargetGroupType.Asset) {
                                                                           StringBuilder jsonAssets = new StringBuilder();
                                                                           jsonAssets.Append("{");
                                                                           foreach(LS.Models.Asset asset in PerformanceTarget.Assets) {
                                                                               jsonAssets.Append("\"asset_" + asset.AssetId + "\" : \"" + Server.HtmlAttributeEncode(asset.AssetTypeIcon16) + "|||||" + Server.HtmlAttributeEncode(asset.AssetName) + "\", ");
                                                                           }
                                                                           if (PerformanceTarget.Assets.Count > 0) jsonAssets.Length = jsonAssets.Length - 2; //Removes the last ", "  - If there are no results don't remove last two characters
                                                                           jsonAssets.Append("}");
                                                                           Response.Write("value='" + jsonAssets.ToString() + "'");
                                                                       } %> />
                        <a class="btn" id="addAssetsBtn" style="margin-bottom: 5px;"><img class="icon" src="<%= LS.General.PathPrefix() %>images/plus.png"/>Select Assets</a>
                        <div style="max-height: 200px; overflow:auto; border: 1px solid silver; box-shadow: 1px 1px 3px #b8b8b8; width: 298px; display: none;" id="selectedAssetsBox">
                            <table class="oddEvenTable" style="width: 100%" id="selectedAssetsTbl">
                                <% if (PerformanceTarget.TargetGroupType == LS.Enums.TargetGroupType.Asset) {
                                       foreach (var asset in PerformanceTarget.Assets) { %>
                                        <tr <%if (PerformanceTarget.Assets.Any(x => x.AssetId == asset.AssetId)) Response.Write("class=\"selected\""); %>>
                                            <td style="display:none"><%: asset.AssetId %></td>
                                            <td style="width: 16px"><img src="<%= LS.General.PathPrefix() %>images/<%= Server.HtmlEncode(asset.AssetTypeIcon16) %>" width="16" height="16" alt=""/></td>
                                            <td><%= Server.HtmlEncode(asset.AssetName) %></td>
                                        </tr>
                                    <% }
                                   } %>
                            </table>
                        </div>
                    </div>
                </td>
            </tr>
            <tr>
                <td>Metric Types</td>
                <td>
                    <table style="margin-left: -5px;">
                        <tbody>
                            <% var activeFlags = (LS.Enums.PerformanceMetricType)(PerformanceTarget.Metrics == 0 ? 4095 : PerformanceTarget.Metrics);
                               foreach (LS.Enums.PerformanceMetricType value in PerformanceMetrics) { %>
                                <tr>
                                    <td>
                                        <input type="checkbox" id="performanceGroup<%: (int)value %>" name="performanceGroup<%: (int)value %>" <% if (activeFlags.HasFlag(value)) { %>checked="checked"<% } %>/>
                                    </td>
                                    <td>
                                        <label for="performanceGroup<%: (int)value %>">
                                            <table>
                                                <tbody>
                                                    <tr>
                                                        <td>
                                                            <img alt="" src="<%= LS.General.PathPrefix() %>images/<%= Server.HtmlEncode(LS.Enums.PerformanceMetricTypeMethods.GetIcon(value)) %>" width="16" height="16"/>
                                                        </td>
                                                        <td>
                                                            <%= Server.HtmlEncode(value.GetDescription()) %>
                                                        </td>
                                                    </tr>
                                                </tbody>
                                            </table>
                                        </label>
                                    </td>
                                </tr>
                            <% } %>
                        </tbody>
                    </table>
                </td>
            </tr>
            <tr>
                <td>Scan Interval</td>
                <td>
                    <input type="number" name="intervalHours" id="intervalHours" min="0" style="width: 60px;margin-right: 7px" value="<%: PerformanceTarget.Interval / 60 %>"/> Hours
                    <input type="number" name="intervalMin" id="intervalMin" min="0" style="width: 60px;margin: 0 7px" value="<%: PerformanceTarget.Interval % 60 %>"/>Minutes
                </td>
            </tr>
        </table>
        <div style="color: red;" id="performanceScanTime"></div>
    </form>
<% }
} %>
