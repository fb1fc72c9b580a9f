<%@ Page Language="C#" AutoEventWireup="true" Inherits="configuration_ServerOptions_ServerOptionsActions" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" EnableSessionState="ReadOnly" %>
<% if (!IsPostBack && Action == "addautoupdatefetcher")
    {%>
<style type="text/css">
    #DialogLoader {
        overflow-x: hidden;
    }

    .ui-dialog .customDialogButton {
        color: #ffffff;
        background: #0571A6;
        border: solid 1px #045A8B;
        color: #FFFFFF;
        border-radius: 3px 3px 3px 3px;
        font-size: 12px;
        line-height: 1.35;
        font-weight: 700;
    }

    .ui-dialog .ui-dialog-buttonset {
        float: left;
        width: 500px;
    }

        .ui-dialog .ui-dialog-buttonset #dialogCancel {
            margin-left: 15px;
        }

        .ui-dialog .ui-dialog-buttonset #dialogOK {
            float: right;
        }
</style>

<form id="FetcherForm" class="frmConfigPopup" runat="server">
    <table>
        <tr>
            <td>Which server would you like to use as your update fetcher?
                    <br />
                <br />
            </td>
        </tr>
        <tr>
            <td>This server will retrieve the updates online and place them in your local<br />
                database, where other scan servers can also retrieve them.
                    <br />
                <br />
            </td>
        </tr>
        <tr>
            <td>
                <select name="Fetcher" id="Fetcher" style="width: 250px;" class="required">
                    <% foreach (var fetcher in Fetchers) { %>
                    <option value="<%=Server.HtmlEncode(fetcher.ServerName) %>" <% if(fetcher.IsAutoUpdateFetcher) { %>
                        selected <% } %>><%=Server.HtmlEncode(fetcher.ServerName) %>
                    </option>
                    <% } %>
                </select>
            </td>
        </tr>
        <tr>
            <td></td>
        </tr>
    </table>
</form>
<% }
    if (!IsPostBack && Action == "autoupdateinstallupdates")
    {%>
    <style type="text/css">
        #DialogLoader {
            overflow-x: hidden;
        }

        .ui-dialog .customDialogButton {
            color: #ffffff;
            background: #0571A6;
            border: solid 1px #045A8B;
            color: #FFFFFF;
            border-radius: 3px 3px 3px 3px;
            font-size: 12px;
            line-height: 1.35;
            font-weight: 700;
        }

        .ui-dialog .ui-dialog-buttonset {
            float: left;
            width: 500px;
        }

        .ui-dialog .ui-dialog-buttonset #dialogCancel {
            margin-left: 15px;
        }

        .ui-dialog .ui-dialog-buttonset #dialogOK {
            float: right;
        }
    </style>

    <form id="manualUpdateForm" class="frmConfigPopup" runat="server">
        <table>
            <tr>
                <td>Are you sure you want to install Ralvorix version <%=Server.HtmlEncode(Version) %> on scan server <%=Server.HtmlEncode(CurrentServerName) %> right now?
                    <br />
                    <br />
                </td>
            </tr>
            <% if(ScanServerCount > 1) { %>
                <tr>
                    <td>
                        <table>
                            <tr>
                                <td>
                                    <input type="checkbox" id="chkManuallyUpdateAllServers" name="chkManuallyUpdateAllServers"/>
                                </td>
                                <td>
                                    <label for="chkManuallyUpdateAllServers">Install available updates on all <%=ScanServerCount %> scan servers.</label>
                                </td>
                            </tr>
                        </table>
                        <br />
                    </td>
                </tr>
            <% } %>
        </table>
    </form>
<% }
    if (!IsPostBack && Action == "autoupdatemaintenanceperiod")
    {%>
<style type="text/css">
    #DialogLoader {
        overflow-x: hidden;
    }

    .ui-dialog .customDialogButton {
        color: #ffffff;
        background: #0571A6;
        border: solid 1px #045A8B;
        color: #FFFFFF;
        border-radius: 3px 3px 3px 3px;
        font-size: 12px;
        line-height: 1.35;
        font-weight: 700;
    }

    .ui-dialog .ui-dialog-buttonset {
        float: left;
        width: 590px;
    }

        .ui-dialog .ui-dialog-buttonset #dialogCancel {
            margin-left: 15px;
        }

        .ui-dialog .ui-dialog-buttonset #dialogOK {
            float: right;
        }

    .licenseWarning {
        width: 570px;
    }
</style>

<script type="text/javascript">
    $(document).ready(function () {
        parsePeriodDateChange();
    });

    $(document).off('click', '#maintenancePeriodFrm .time');
    $(document).on('click', '#maintenancePeriodFrm .time', function () {
        if (!$(this).hasClass('hasDatepicker')) {
            $(this).LSTimePicker();
            $(this).trigger('focus');
        }
    });
    
    $(document).off('change keyup', '#maintenancePeriodFrm .time');
    $(document).on('change keyup', '#maintenancePeriodFrm .time', function () {
        parsePeriodDateChange();
    });

    function parsePeriodDateChange() {
        var startTimeVal = $('#txtMaintenancePeriodeStart').val().split(':');
        var endTimeVal = $('#txtMaintenancePeriodeEnd').val().split(':');

        var startTime = startTimeVal.length === 1 ? 0 : parseInt(startTimeVal[0]) * 60 + parseInt(startTimeVal[1]);
        var endTime = endTimeVal.length === 1 ? 0 : parseInt(endTimeVal[0]) * 60 + parseInt(endTimeVal[1]);

        var timeDiff = (endTime === startTime) ? 0 : (endTime > startTime ? (endTime - startTime) : (24 * 60 - startTime + endTime));

        if ($('#txtMaintenancePeriodeStart').val().length !== 5 || $('#txtMaintenancePeriodeEnd').val().length !== 5 ||  startTimeVal.length === 1 || endTimeVal.length === 1 || timeDiff < 60) {
            $('#lblMaintenanceTotalTimeError').show();
            $('#DialogLoader').parent().find('.ui-dialog-buttonset').children('#dialogOK').addClass("ui-state-disabled").prop("disabled", true);
            $('#lblMaintenanceTotalTime').hide();
        }
        else {
            var hours = Math.floor(timeDiff / 60);
            var minutes = timeDiff % 60;
            $('#lblMaintenanceTotalTimeError').hide();
            $('#DialogLoader').parent().find('.ui-dialog-buttonset').children('#dialogOK').removeClass("ui-state-disabled").prop("disabled", false);
            $('#lblMaintenanceTotalTime').html('The maintenance period takes ' + hours + (hours === 1 ? ' hour ' : ' hours ') + minutes + " minutes").show();
        }
    }
</script>

<form id="maintenancePeriodFrm" class="frmConfigPopup" runat="server">
    <%
        Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + (int)LS.Enums.Feature.AutoUpdate);
    %><br />
    
    <table>
        <tr>
            <td>The maintenance period will take place from</td>
            <td>
                <input type="text" id="txtMaintenancePeriodeStart" name="txtMaintenancePeriodeStart" class="time" style="width: 60px;" value="<%: PeriodStart %>"/>
            </td>
            <td>to</td>
            <td>
                <input type="text" id="txtMaintenancePeriodeEnd" name="txtMaintenancePeriodeEnd" class="time" style="width: 60px;" value="<%: PeriodEnd %>"/>
            </td>
            <td>every day.</td>
        </tr>
    </table>
    <br />
    <label id="lblMaintenanceTotalTimeError" class="verror">Please select a period of at least one hour.</label>
    <label id="lblMaintenanceTotalTime" style="color: #808080;"></label>
    <br />
    <% if(ScanServerCount > 1) { %>
        <br />
        <table style="margin-left: -5px;">
            <tr>
                <td>
                    <input type="checkbox" id="chkAllServers" name="chkAllServers"/>
                </td>
                <td>
                    <label id="lblScanServerCount" for="chkAllServers">Apply the same maintenance period to all <%: ScanServerCount %> scan servers.</label>
                </td>
            </tr>
        </table>
        <br />
    <% } %></form>
<% }%>
