<%@ Page Title="" Language="C#" AutoEventWireup="false" MasterPageFile="~/Report/Reports.master" Inherits="reporttest" EnableSessionState="ReadOnly"%>
<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" Runat="Server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" Runat="Server">
    <script type="text/javascript">
        $(document).ready(function () {
            $('#ieoderr').css('padding-top', parseInt((parseInt($(window).height()) - 400) / 2) + 'px');
        })
    </script>
    <div style="margin: 0; padding: 0; width: 100%; height: 100%; display: table;" id="ieoderr">
        <div style="display: table-cell; text-align: center; vertical-align: middle;">
            <table style="display: inline-block;">
                <tr>
                    <td align="center">
                        <img alt="" src="<%=LS.General.PathPrefix()%>images/Unsupported_Browser_Icon.png"/>
                    </td>
                </tr>
                <tr>
                    <td align="center">
                        <h1>Your browser is not supported.</h1>
                    </td>
                </tr>
                <tr>
                    <td align="center" style="color: #999999;">
                        <span>We created our report builder with the latest technology standards to ensure a fast and safe user experience.</span><br />
                        <span>Unfortunately, the version of Internet Explorer you're using does not support these technologies.</span><br/>
                        <span>If you update to the most recent version of Internet Explorer, Firefox or Chrome, you'll be back to building awesome reports in no time!</span>
                    </td>
                </tr>
            </table>
        </div>
    </div>
</asp:Content>
