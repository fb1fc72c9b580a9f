<%@Page EnableEventValidation="false" Debug="true" Language="C#" AutoEventWireup="true" Inherits="Firstrun_IpRanges" %>
<%@Import Namespace="LS" %>

<div id="firstrunInterfaces" class="firstrunTopic" style="display: none;">
    <h3>Which IP ranges would you like to scan?</h3>
    <div>
        <table style="margin-left: 30px;">
            <tr>
                <td>
                    <input type="checkbox" id="cbAssetRadarEnabled" name="cbAssetRadarEnabled" class="cbAssetRadarEnabled" <%=NetworkInterfaces.Count > 0 ? "checked=\"checked\"" : "" %>/> 
                </td>
                <td>
                    <label for="cbAssetRadarEnabled" style="cursor: pointer;">Enable Asset Radar (recommended)</label>
                    <img class="infoType popup" style="cursor: help;" src="<%=General.PathPrefix() %>images/unknown16.png" width="16" height="16" align="absmiddle" title src="/images/unknown16.png" rel="i||The Asset Radar captures network traffic on all of your scanning server's network interfaces. Assets found within this traffic are added to Ralvorix." />
                </td>
            </tr>
            <tr>
                <td>
                    <input type="checkbox" id="cbScanIP" name="cbScanIP" class="cbScanIP" <%=NetworkInterfaces.Count > 0 ? "checked=\"checked\"" : "" %>/> 
                </td>
                <td>
                    <label for="cbScanIP" style="cursor: pointer;">Enable IP range scanning (recommended)</label>
                    <img class="infoType popup" style="cursor: help;" src="<%=General.PathPrefix() %>images/unknown16.png" width="16" height="16" align="absmiddle" title src="/images/unknown16.png" rel="i||IP range scanning scans the IP ranges you've selected below. Assets found within these ranges are added to Ralvorix." />
                </td>
            </tr>
        </table>

        <ul id="interfacesTiles" class="firstrunTiles">
            <% foreach (LS.Models.InitialNetworkInterface networkInterface in NetworkInterfaces)
               { %>
                <li class="selected">
                    <div class="interfaceImage">
                        <img alt="" src="<%=General.PathPrefix() %>images/server32.png" width="32" height="32"/>
                    </div>
                    <div title="<%=Server.HtmlEncode(networkInterface.Name) %>" class="interfaceName">
                        <center><%=Server.HtmlEncode(networkInterface.Name) %></center>
                    </div>
                    <table>
                            <tr>
                                <td colspan="2">
                                    <table>
                                        <tr>
                                            <td><label>Start:</label></td>
                                            <td>
                                                <input type="text" id="txtIPStart<%=HttpUtility.HtmlEncode(networkInterface.InterfaceId) %>" name="txtIPStart<%=HttpUtility.HtmlEncode(networkInterface.InterfaceId) %>" value="<%=Server.HtmlEncode(networkInterface.IpStart) %>" class="stylish startipwizard"/>
                                            </td>
                                        </tr>
                                        <tr>
                                            <td><label>End:</label></td>
                                            <td>
                                                <input type="text" id="txtIPEnd<%=HttpUtility.HtmlEncode(networkInterface.InterfaceId) %>" name="txtIPEnd<%=HttpUtility.HtmlEncode(networkInterface.InterfaceId) %>" value="<%=Server.HtmlEncode(networkInterface.IpEnd) %>" class="stylish endipwizard"/>
                                            </td>
                                        </tr>
                                    </table>
                                </td> 
                            </tr>
                    </table>
                    <input type="checkbox" id="firstrunInterface<%=HttpUtility.HtmlEncode(networkInterface.InterfaceId) %>" name="firstrunInterface<%=HttpUtility.HtmlEncode(networkInterface.InterfaceId) %>" class="firstrunInterfaceBox check-box-input"/>
                    <label for="firstrunInterface<%=HttpUtility.HtmlEncode(networkInterface.InterfaceId) %>" class="check-box"></label> 
                </li>
            <% } %>
        </ul>
    </div>
</div>
