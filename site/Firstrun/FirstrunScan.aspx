<%@ Page ResponseEncoding="utf-8" Debug="true" Language="C#" EnableViewState="false" EnableEventValidation="false" AutoEventWireup="true" Inherits="scanstatus" %>

<%@ Import Namespace="LS" %>
<%
    Response.CacheControl = "no-cache"; // HTTP 1.1
    Response.AddHeader("Pragma", "no-cache"); // HTTP 1.0
    Response.Expires = -1; // Prevents caching at the proxy server
%>

<% if (!(Request["action"] == "getdata"))
   { %>
    <div class="firstrunTopic" id="firstrunScan" style="display: none;">
        <h3>Scanning your network!</h3>
        <div id="firstrunScanText">
            <p>
                Ralvorix is now gathering data from your network!
                <br/>
                Feel free to browse the web console while scans are taking place.
            </p>
        </div>
        <div id="scanserverinfo">
            <table id="scanserver" style="display: none;">
                <tbody>
                    <tr>
                        <td>
                            <img src="<%=General.PathPrefix() %>images/indicator.gif" width="16" height="16" align="absbottom"/>
                        </td>
                        <td>
                            <span>Looking for scanserver...</span>
                        </td>
                    </tr>
                </tbody>
            </table>

            <br class="clear"/>
                
            <table id="scanResults">
                <tbody>
                    <tr>
                        <td>
                            <table id="scanstats">
                                <tbody>
                                    <tr>
                                        <td colspan="3" style="border-bottom: solid 1px #ccc;">
                                            <label>
                                                <strong>Scan statistics</strong>
                                            </label>
                                        </td>
                                    </tr>
                                    <tr>
                                        <td><img src="<%=General.PathPrefix() %>images/Completed-Scans.png" width="16" height="16" align="absbottom"/>&nbsp;</td>
                                        <td>Completed scans:</td>
                                        <td id="scancompl"></td>
                                    </tr>
                                    <tr>
                                        <td><img src="<%=General.PathPrefix() %>images/indicator.gif" width="16" height="16" align="absbottom"/>&nbsp;</td>
                                        <td>Processing scans:</td>
                                        <td id="scanproc"></td>
                                    </tr>
                                    <tr>
                                        <td><img src="<%=General.PathPrefix() %>images/In-Queue.png" width="16" height="16" align="absbottom" style="margin-left: 1px;"/>&nbsp;</td>
                                        <td>In queue:</td>
                                        <td id="scanque"></td>
                                    </tr>
                                    <tr>
                                        <td><img src="<%=General.PathPrefix() %>images/Discovered-Assets.png" width="16" height="16" align="absbottom"/>&nbsp;</td>
                                        <td>Discovered assets:</td>
                                        <td id="discoveredAssets"></td>
                                    </tr>
                                </tbody>
                            </table>
                        </td>
                        <td>
                            <table id="scanqueue">
                                <tr>
                                    <td colspan="2" style="border-bottom: solid 1px #ccc;">
                                        <label>
                                            <strong>Scanning queue</strong>
                                        </label>
                                    </td>
                                </tr>
                                <tr>
                                    <td>
                                        <table id="lastscans">
                                            <tbody></tbody>
                                        </table>
                                    </td>
                                </tr>
                            </table>
                        </td>
                    </tr>
                </tbody>
            </table>
                
            <br class="clear"/>

            <div id="firstrunClosingMessage">
                <p>
                    This wizard will automatically close in <span id="closingFirstrun">30</span> seconds.
                </p>
            </div>
        </div>
    </div>
<% } %>
