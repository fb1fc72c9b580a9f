<%@ Page Title="" Language="C#" MasterPageFile="~/Configuration/Config.master" Inherits="configuration_ITAssetDataPlatform_Default" %>
<asp:Content ContentPlaceHolderID="HeadContent" runat="Server">
    <title><%: LS.Utility.Constants.CloudPlatform %> | Configuration</title>
    <script type="text/javascript">
        var globalSites = "";
        var refreshSyncDataTimeout;
        var targetspage = 0;
        $(document).ready(function () {
            $("#navigationLeft a#inventoryHost").addClass("active");
            setInterval(pollRefreshTokenPopup, 15000);

            <% if (CloudConfig != null) { %>
                refreshSyncDataTimeout = setTimeout(function () { refreshSyncData(); }, 15000);
            <% } %>
        });

        function pollRefreshTokenPopup() {
            $.get("<%= LS.General.PathPrefix() %>configuration/ITAssetDataPlatform/ITAssetDataPlatformActions.aspx?action=showrefreshtokenpopup",
                function (data) {
                    data = JSON.parse(data);
                    var showtoken = data.ReturnValues.ShowToken;
                    var cloudStatus = data.ReturnValues.CloudConfigStatus;
                    var feedbackMessage = data.ReturnValues.CloudConfigFeedback;

                    if (showtoken === true && (cloudStatus === 5 || cloudStatus === 8)) {
                        CustomAlert(feedbackMessage, 'Retry Denied', 'error', undefined, function (data) {
                            $.get(
                                "<%= LS.General.PathPrefix() %>configuration/ITAssetDataPlatform/ITAssetDataPlatformActions.aspx?action=disablerefreshtokenpopup");
                        });
                    } else if (showtoken === true && (cloudStatus !== 5 || cloudStatus !== 8)) {
                        CustomAlert("The retry attempt was successful. The installation is now connected again.", 'Retry Success', 'info', undefined, function (data) {
                            $.get(
                                "<%= LS.General.PathPrefix() %>configuration/ITAssetDataPlatform/ITAssetDataPlatformActions.aspx?action=disablerefreshtokenpopup");
                        });
                    }
                });
        }

        function isNullOrWhitespace(input) {

            if (typeof input === 'undefined' || input == null) return true;

            return input.replace(/\s/g, '').length < 1;
        }

        $(document).on('click', '#refreshTokenButton', function (e) {
            e.preventDefault();
            //button is disabled when RefreshLicenseToken flag is True on cloudConfig. 
            //Once the service has processed the new token, it will be reset to false and the button will be available again.
            //LAN-5208
            if ($(this).attr('disabled') !== 'disabled') {
                $(this).attr('disabled', 'disabled');
                $.get('<%= LS.General.PathPrefix() %>configuration/ITAssetDataPlatform/ITAssetDataPlatformActions.aspx?action=refreshLicenseToken');
            }
        });

        $(document).on('click', '.prevtargetpage', function (e) {
            e.preventDefault();
            if ($(this).attr('disabled') != 'disabled') {
                $('.prevtargetpage').attr('disabled', 'disabled');
                $('.nexttargettpage').attr('disabled', 'disabled');
                targetspage--;
                $('#scanningserversdiv').load('<%= LS.General.PathPrefix() %>configuration/ITAssetDataPlatform/Scanservers.aspx?page=' + targetspage);
            }
        });

        $(document).on('click', '.nexttargettpage', function (e) {
            e.preventDefault();
            if ($(this).attr('disabled') != 'disabled') {
                $('.prevtargetpage').attr('disabled', 'disabled');
                $('.nexttargettpage').attr('disabled', 'disabled');
                targetspage++;
                $('#scanningserversdiv').load('<%= LS.General.PathPrefix() %>configuration/ITAssetDataPlatform/Scanservers.aspx?page=' + targetspage);
            }
        });

        function refreshSyncData() {
            $('#syncdiv').load('<%= LS.General.PathPrefix() %>configuration/ITAssetDataPlatform/Sync.aspx', function () {
                $('#scanningserversdiv').load('<%= LS.General.PathPrefix() %>configuration/ITAssetDataPlatform/Scanservers.aspx?page=' + targetspage, function () {
                    $('#databasediv').load('<%= LS.General.PathPrefix() %>configuration/ITAssetDataPlatform/Database.aspx', function () {
                        if ($('#synctable').length === 0) {
                            $('#syncInfoText').show();
                            $('#basicSyncInfo').hide();
                            $('#hybridSyncConfigBar').hide();
                            $('.hybridInfo').hide();
                            $('#changesyncserver').hide();
                            $('#unlinktoplatform').hide();
                            $('#linktoplatform').show();
                        }
                        else {
                            $('#currentSiteName').html($('#syncdiv #syncdivSiteName').html());
                            $('#currentSyncServer').text($('#syncdiv #syncdivServerName').text());
                            $('#currentStatus').text($('#syncdiv #syncdivStatus').text());
                            $('#currentStatus').css('color', $('#syncdiv #syncdivStatus').css('color'));

                            $('.hybridInfo').show();
                            $('#syncInfoText').hide();
                            $('#basicSyncInfo').show();
                            $('#hybridSyncConfigBar').show();
                            if ($('#tblscanservers tbody tr').length > 1) {
                                $('#changesyncserver').show().removeAttr('disabled');
                            }
                            $('#unlinktoplatform').show().removeAttr('disabled');
                            $('#linktoplatform').hide();

                            if ($('#synctable #syncdivStatus').text() === 'Unlinking...') {
                                $('#changesyncserver').attr('disabled', 'disabled');
                                $('#unlinktoplatform').attr('disabled', 'disabled');
                            }

                            refreshSyncDataTimeout = setTimeout(function () { refreshSyncData(); }, 15000);
                        }
                    });
                });
            });
        }

        $(document).on('click', '#changesyncserver', function (e) {
            e.preventDefault();
            StandardDialog('<%= LS.General.PathPrefix() %>configuration/ITAssetDataPlatform/ITAssetDataPlatformActions.aspx?action=checkprerequisites&changeserver=1', 'Choose Sync Server', function (data) {
                data = JSON.parse(data);
                if (data.Error) {
                    CustomAlert(data.Emsg, 'Error', 'error');
                    return false;
                } else {
                    $.post('<%= LS.General.PathPrefix() %>configuration/ITAssetDataPlatform/ITAssetDataPlatformActions.aspx',
                        {
                            action: 'changeconfigserver',
                            serverName: data.ReturnValue
                        }, function () {
                            clearTimeout(refreshSyncDataTimeout);
                            refreshSyncDataTimeout = setTimeout(function () { refreshSyncData(); }, 100);
                        });
                }
            }, 'Next');
        });

        $(document).on('click', '#unlinktoplatform', function (e) {
            e.preventDefault();
            StandardDialog('<%= LS.General.PathPrefix() %>configuration/ITAssetDataPlatform/ITAssetDataPlatformActions.aspx?action=confirmunlinkinstallation', '<%: LS.Utility.Constants.CloudPlatform %> unlink', function (data) {
                data = JSON.parse(data);
                if (data.Error) {
                    CustomAlert(data.Emsg, 'Error', 'error');
                    return false;
                } else {
                    $('#changesyncserver').attr('disabled', 'disabled');
                    $('#unlinktoplatform').attr('disabled', 'disabled');
                    clearTimeout(refreshSyncDataTimeout);
                    refreshSyncDataTimeout = setTimeout(function () { refreshSyncData(); }, 100);
                }
            });
        });

        $(document).on('click', '#linktoplatform', function (e) {
            e.preventDefault();
            StandardDialog('<%= LS.General.PathPrefix() %>configuration/ITAssetDataPlatform/ITAssetDataPlatformActions.aspx?action=checkprerequisites', 'Choose Sync Server', function (data) {
                data = JSON.parse(data);
                if (data.Error) {
                    CustomAlert(data.Emsg, 'Error', 'error');
                    return false;
                } else {
                    StandardAppendDialog('<%= LS.General.PathPrefix() %>configuration/ITAssetDataPlatform/ITAssetDataPlatformActions.aspx?action=addcloudconfiguration&servername=' + data.ReturnValue, '<%: LS.Utility.Constants.CloudPlatform %> account details', function (data2) {
                        data2 = JSON.parse(data2);
                        if (data2.Error) {
                            CustomAlert(data2.Emsg, 'Error', 'error');
                            return false;
                        } else {
                            clearTimeout(refreshSyncDataTimeout);
                            refreshSyncDataTimeout = setTimeout(function () { refreshSyncData(); }, 100);
                        }
                    });
                }
            }, 'Next');
        });
    </script>
    <style> 
        #addCloudConfigFrm input,
        #addCloudConfigFrm select,
        #addCloudConfigFrmPart1 input,
        #addCloudConfigFrmPart1 select {
            width: 250px;
        }

        .lowopacity 
        {
            opacity: 0.5;
        }

        .notshown {
            visibility: hidden;
        }

        .scanserversshown {
            font-weight: bold;
            float: left;
            min-width: 110px;
        }
    </style>
</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="Server">
    <div class="configbartop"><%: LS.Utility.Constants.CloudPlatform %> <a href="https://www.vendor.example/knowledgebase/it-asset-data-platform/" class="onlinehelp" target="_blank"><img src="<%= LS.General.PathPrefix() %>images/linkext.png" width="15" height="10" style="padding-right:2px;"/>Online Help</a></div>
        <div class="panelBody">
            <div <% if (CloudConfig != null) { %>style="display: none;"<% } %> id="syncInfoText">
                <table>
                    <tr>
                        <td>
                            From this page, you can link your Ralvorix installation with the <%: LS.Utility.Constants.CloudPlatform %>. To learn about the powerful features and capabilities of the <%: LS.Utility.Constants.CloudPlatform %>, please visit <a href='https://www.vendor.example/knowledgebase/it-asset-data-platform/' target='_blank'>this knowledge base article.</a> 
                        </td>
                    </tr>
                </table>
            </div>
            <div <% if (CloudConfig == null) { %>style="display: none;"<% } %> id="basicSyncInfo">
                <table>
                    <tr>
                        <td colspan="2"><h3>Hybrid sync</h3></td>
                    </tr>
                    <tr>
                        <td><b>Site name:</b></td>
                        <td id="currentSiteName">
                            <% if (CloudConfig != null) { %>
                                <a href="https://app.vendor.example/<%= System.Web.HttpUtility.UrlEncode(CloudConfig.ClientName) %>" target="_blank"><%: CloudConfig.ClientName %></a>
                            <% } %>
                        </td>
                    </tr>
                    <tr>
                        <td><b>Sync server:</b></td>
                        <td id="currentSyncServer"><%: CloudConfig == null ? "" : CloudConfig.ScanningServerName %></td>
                    </tr>
                    <tr>
                        <td><b>Status:</b></td>
                        <td id="currentStatus" style="color: <%: CloudConfig == null ? "inherit" : CloudConfig.GetSyncColor() %>;"><%: CloudConfig == null ? string.Empty : CloudConfig.StatusText %></td>
                    </tr>
                </table>
            </div>
            <br class="clear"/>
            <div>
                <table>
                    <tr>
                        <td>
                            <a href="#" class="btn" id="changesyncserver" <% if (HasNoConfigOrHasSingleScanServer) { %>style="display: none;"<% } %><% if (IsInitialPush || IsDeleting) { %>disabled="disabled"<% } %>><img src="<%= LS.General.PathPrefix() %>images/server.png" alt="" width="16" height="16" align="absbottom">&nbsp;Change Sync Server</a>
                        </td>
                        <td>
                            <a href="#" class="btn" id="unlinktoplatform" <% if (CloudConfig == null) { %>style="display: none;"<% } %><% if (IsDeleting) { %>disabled="disabled"<% } %>><img src="<%= LS.General.PathPrefix() %>images/chain-unchain.png" alt="" width="16" height="16" align="absbottom">&nbsp;Unlink from <%: LS.Utility.Constants.CloudPlatform %></a>
                        </td>
                        <td>
                            <a href="#" class="btn" id="linktoplatform" <% if (CloudConfig != null) { %>style="display: none;"<% } %>><img src="<%= LS.General.PathPrefix() %>images/link.png" alt="" width="16" height="16" align="absbottom">&nbsp;Link with <%: LS.Utility.Constants.CloudPlatform %></a>
                        </td>
                    </tr>
                </table>
            </div>
        </div>
        <br class="clear"/>


    <div class="configbar" id="hybridSyncConfigBar" <% if (CloudConfig == null) { %>style="display: none;"<% } %>>
        Hybrid Sync Status
    </div>
    <div id="syncdiv" class="hybridInfo">
        <% if (CloudConfig != null) { Server.Execute(LS.General.PathPrefix() + "configuration/ITAssetDataPlatform/Sync.aspx"); } %>
    </div>
    <br class="clear"/>
    <br class="clear"/>
    <br />
    
    <div class="hybridInfo">
        <div style="float: left; margin-top: 5px;">
            <a class="prevtargetpage notshown prevbtn" href="#" style="float: left; font-weight: bold; margin-right: 7px; margin-top: 7px; *margin-top: 0px;">
                <img width="12" height="12" align="middle" src="<%= LS.General.PathPrefix() %>css/images/back_enabled.png" style="margin-left: -1px; margin-right: 5px;"/>
                    Previous
            </a>
            <p class="scanserversshown"></p>
            <a class="nexttargettpage nextbtn notshown" style="float: left; font-weight: bold; margin-left: 7px; margin-top: 7px; *margin-top: 0px;" href="#">
                Next
                <img width="12" height="12" align="middle" src="<%= LS.General.PathPrefix() %>css/images/forward_enabled.png" style="margin-right: -1px; margin-left: 5px;"/>
            </a>
        </div>
        <br class="clear"/>
        <div id="scanningserversdiv">
            <% if (CloudConfig != null) { Server.Execute(LS.General.PathPrefix() + "configuration/ITAssetDataPlatform/Scanservers.aspx"); } %>
        </div>
    </div>
    <br class="clear"/>
    <br class="clear"/>
    <br />

    <div id="databasediv" class="hybridInfo">
        <% if (CloudConfig != null) { Server.Execute(LS.General.PathPrefix() + "configuration/ITAssetDataPlatform/Database.aspx"); } %>
    </div>

    <br />
</asp:Content>
