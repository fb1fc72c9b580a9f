<%@ Page Language="C#" AutoEventWireup="true" Inherits="Firstrun_Default" EnableViewState="False" EnableEventValidation="false" %>
<%@ OutputCache Location="None" Duration="1" VaryByParam="none" %>

<!DOCTYPE html>

<html xmlns="http://www.w3.org/1999/xhtml">
    <head>
        <meta http-equiv="X-UA-Compatible" content="IE=edge,chrome=1">
        <title>Ralvorix First Run Wizard</title>
        <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
        <link rel="shortcut icon" href="<%= LS.General.PathPrefix() %>favicon.ico" type="image/x-icon" />    
        <link rel="stylesheet" type="text/css" href="<%= LS.General.PathPrefix() %>css/style.aspx?<%:LS.General.GetWebversion() %>" />
        <link rel="stylesheet" type="text/css" href="<%= LS.General.PathPrefix() %>css/ralvorix/jquery-ui-1.10.1.custom.css" />
        <link rel="stylesheet" type="text/css" href="<%= LS.General.PathPrefix() %>css/bootstrap-select.css?<%:LS.General.GetWebversion() %>" />
        <link rel="stylesheet" type="text/css" href="<%= LS.General.PathPrefix() %>css/Firstrun.css?<%:LS.General.GetWebversion() %>" />
        <link rel="stylesheet" type="text/css" href="<%= LS.General.PathPrefix() %>css/Tickbox.css?<%:LS.General.GetWebversion() %>" />
        <script src="<%= LS.General.PathPrefix() %>js/jquery-1.9.1.min.js" type="text/javascript"></script>
        <script src="<%= LS.General.PathPrefix() %>js/jquery-ui-1.10.1.custom.min.js" type="text/javascript"></script>
        <script src="<%= LS.General.PathPrefix() %>js/jquery.browser.min.js" type="text/javascript"></script>
        <script type="text/javascript" src="<%= LS.General.PathPrefix() %>js/ralvorix.js.aspx?<%:LS.General.GetWebversion() %>"></script>
        <script src="<%= LS.General.PathPrefix() %>js/jquery.validate_1-11-1.js.aspx?<%:LS.General.GetWebversion() %>" type="text/javascript" language="javascript"></script>
        <script src="<%= LS.General.PathPrefix() %>js/Validate-additional-methods-v6.js?<%:LS.General.GetWebversion() %>" type="text/javascript"></script>
        <script src="<%= LS.General.PathPrefix() %>js/bootstrap-select.js.aspx?<%:LS.General.GetWebversion() %>" type="text/javascript"></script>
        <script src="<%= LS.General.PathPrefix() %>js/Firstrun.js.aspx?<%:LS.General.GetWebversion() %>" type="text/javascript"></script>
    </head>
    <body>
        <div id="firstrunOverlay" style="display: none;">
            <div id="firstrunModel">
                <form runat="server" id="firstrunfrm">
                    <% Server.Execute(LS.General.PathPrefix() + "Firstrun/Welcome.aspx");
                       Server.Execute(LS.General.PathPrefix() + "Firstrun/IpRanges.aspx");
                       Server.Execute(LS.General.PathPrefix() + "Firstrun/Credentials.aspx");
                       Server.Execute(LS.General.PathPrefix() + "Firstrun/LicenseKey.aspx");
                       Server.Execute(LS.General.PathPrefix() + "Firstrun/FirstrunScan.aspx");
                    %>
                    <div id="firstrunValidation"></div>
                    <div id="infoBalloon" style="display: none;">
                        <div style="width: 16px; height: 16px; position: fixed"></div>
                        <p style="padding: 0px 10px; *padding: 10px; font-family: Helvetica; float: left;"></p>
                    </div>
                </form>
                <div class="firstrunButtons" style="float: left;">
                    <table>
                        <tr>
                            <td>
                                <div>
                                    <a href="#" class="btn" id="previousBtn" style="display: none;" onmousedown="return false">Previous</a>
                                </div>
                            </td>
                        </tr>
                    </table>
                </div>
                <div id="firstrunNavigation">
                    <div id="firstrunPages">
                        <ol>
                            <%  int itemWith = 540 / (IsLicenseFilledIn ? 5 : 6);%>
                            <li class="is-active" data-step="1" data-menuItem="1" style="width: <%:itemWith%>px">
                                <span>
                                    Welcome
                                </span>
                            </li>
                            <li data-step="2" data-menuItem="2" style="width: <%:itemWith%>px">
                                <span>
                                    IP ranges
                                </span>
                            </li>
                            <li data-step="3" data-menuItem="3" style="width: <%:itemWith%>px">
                                <span>
                                    Asset types
                                </span>
                            </li>
                            <li data-step="4" data-menuItem="4" style="width: <%:itemWith%>px">
                                <span>
                                Credentials
                                </span>
                            </li>
                            <% if (!IsLicenseFilledIn) { %>
                                <li data-step="5" data-menuItem="5" style="width: <%:itemWith%>px">
                                    <span>
                                        License key
                                    </span>
                                </li>
                            <% } %>
                            <li data-step="<%: (IsLicenseFilledIn ? 5: 6)%>" class="progress__last" data-menuItem="<%: (IsLicenseFilledIn ? 5: 6)%>" style="width: <%:itemWith%>px">
                                <span>
                                    Finish
                                </span>
                            </li>
                        </ol>
                    </div>
                    <div class="firstrunButtons" style="float: right;">
                        <table>
                            <tr>
                                <td>
                                    <div>
                                        <a href="#" class="btn" id="nextBtn" onmousedown="return false">Next</a>
                                    </div>
                                </td>
                            </tr>
                        </table>
                    </div>
                </div>
            </div>
        </div>
        <% Server.Execute(LS.General.PathPrefix() + "EmailCapture.aspx"); %>
        <div id="load">
            <div id="arrow"></div>
            <div id="ac"></div>
        </div>
    </body>
</html>
