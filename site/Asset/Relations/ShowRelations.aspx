<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_Relations_ShowRelations" %><% if (CombinedRelations.Rows.Count > 0) { %>
    <br />
    <% int rowIndex = 0; %>
    <table class="relationstable" width="100%" border="0" cellpadding="0" cellspacing="0">
        <tr>
            <td width="50%" valign="middle" class="compmenu" style="border-bottom:1px solid #CCCCCC;border-top:1px solid #CCCCCC;">
                <strong>
                    <img src="<%= LS.General.PathPrefix() %>images/relationalmapping.png" alt="" width="16" height="16" hspace="1" align="absbottom" />
                </strong> 
                <strong>Relations</strong>
            </td>
        </tr>
    </table>
    <table id="userRelationsTable" border="0" cellpadding="2" cellspacing="0" style="width: 100%; margin-bottom: 15px;">
        <tr id="relationsHeader" class="sml">
            <td valign="middle" class="tblcell" style="white-space: nowrap;">Start Date</td>
            <td valign="middle" class="tblcell" style="white-space: nowrap;">End Date</td>
            <td width="16" valign="middle" class="tblcell">&nbsp;</td>
            <td valign="middle" class="tblcell" style="white-space: nowrap;">Type</td>
            <td width="16" valign="middle" class="tblcell">&nbsp;</td>
            <td valign="middle" class="tblcell" style="white-space: nowrap;">Asset / User / OU / AD group</td>
            <td valign="middle" class="tblcell" style="white-space: nowrap;">Comments</td>
            <td valign="middle" class="tblcell" style="width: 100%">&nbsp;</td>
        </tr>
        <% string fullName;
           foreach (System.Data.DataRow row in CombinedRelations.Rows) { %>
            <tr class="<% if (rowIndex % 2 == 0) { %>ne <% } %><% if (row["greyed"].ToString() == "1") { %>greyRelation<% } %>">
                <td align="left" class="lef" style="white-space: nowrap; padding-right: 30px;">
                    <% try { %><%: ((System.DateTime)row["startDate"]).ToString(LS.User.Current().DateFormat) %><% } catch { } %>
                </td>
                <td align="left" class="lef" style="white-space: nowrap; padding-right: 30px;">
                    <% try { %><%: ((System.DateTime)row["EndDate"]).ToString(LS.User.Current().DateFormat) %><% } catch { } %>
                </td>
                <td width="20" height="16" align="center" class="stippel">
                    <img width="16" height="16" valign="top" style="margin-top: 2px" src="<%= LS.General.PathPrefix() %>images/<%: row["iconType"] %>" />
                </td>
                <td align="left" class="lef" style="white-space: nowrap; padding-right: 30px;">
                    <%: row["Type"] %>
                </td>
                <% if (row["isuser"].ToString() == "1") {
                       if (!string.IsNullOrEmpty(row["Ou"].ToString())) { %>
                        <td width="20" align="center" class="stippel" style="border-left: 1px dotted #E1E1E1;">
                            <img width="16" height="16" valign="top" style="margin-top: 2px" src="<%= LS.General.PathPrefix() %>images/ou.gif" />
                        </td>
                        <td class="lef" style="white-space: nowrap; padding-right: 30px;">
                            <a href="<%= LS.General.PathPrefix() %>Report/report.aspx?det=web50findusersbyOU&title=<%= HttpUtility.UrlEncode(row["Ou"].ToString()) %>&@OU=<%= HttpUtility.UrlEncode(row["Ou"].ToString()) %>" title="<%: row["Ou"].ToString() %>"><%: row["Ou"].ToString() %></a>
                        </td>
                    <% } else if (!string.IsNullOrEmpty(row["AdObjectId"].ToString())) { %>
                        <td width="20" align="center" class="stippel" style="border-left: 1px dotted #E1E1E1;">
                            <img width="16" height="16" valign="top" style="margin-top: 2px" src="<%= LS.General.PathPrefix() %>images/user2.png" />
                        </td>
                        <td class="lef" style="white-space: nowrap; padding-right: 30px;">
                            <a href="<%= LS.General.PathPrefix() %>Report/report.aspx?det=web50usersbyadgroup&title=<%= HttpUtility.UrlEncode(row["AdGroupName"].ToString()) %>&@id=<%: row["AdObjectId"] %>" title="<%: row["AdGroupName"] %>"><%: row["AdGroupName"] %></a>
                        </td>
                    <% } else if (row["IsLocalUser"].ToString() == "1") { %>
                        <td width="20" align="center" class="stippel" style="border-left: 1px dotted #E1E1E1;">
                            <img width="16" height="16" valign="top" style="margin-top: 2px" src="<%= LS.General.PathPrefix() %>images/user.png" />
                        </td>
                        <td class="lef" style="white-space: nowrap;">
                            <div class="relationSelectionLink">
                                <% fullName = row["udom"] + "\\" + row["uname"]; %>
                                <a style="color: #0084B4;" class="popup" rel="u||<%= HttpUtility.UrlEncode(row["udom"].ToString()) %>||<%= HttpUtility.UrlEncode(row["uname"].ToString()) %>" href="<%= LS.General.PathPrefix() %>user.aspx?username=<%: row["uname"].ToString() %>&amp;userdomain=<%: row["udom"].ToString() %>"><%: fullName.Length > 22 ? fullName.Substring(0, 20) + "..." : fullName %></a>
                            </div>
                        </td>
                    <% } else { %>
                        <td width="20" align="center" class="stippel" style="border-left: 1px dotted #E1E1E1;">
                            <img width="16" height="16" valign="top" style="margin-top: 2px" src="<%= LS.General.PathPrefix() %>images/users.png" />
                        </td>
                        <td class="lef" style="white-space: nowrap; padding-right: 30px;">
                            <% if (row["udom"].ToString() != ".." || row["uname"].ToString() != "Unauthenticated") { %>
                                <a style="color: #0084B4;" class="popup" rel="u||<%: HttpUtility.UrlEncode(row["udom"].ToString()) %>||<%: HttpUtility.UrlEncode(row["uname"].ToString()) %>" href="<%= LS.General.PathPrefix() %>user.aspx?username=<%: row["uname"] %>&amp;userdomain=<%: row["udom"] %>">
                                <%: row["assetname"] %></a>
                            <% } else { %>
                                <span>Built-in Admin</span>
                            <% } %>
                        </td>
                    <% }
                   } else { %>
                    <td width="20" align="center" class="stippel" style="border-left: 1px dotted #E1E1E1;">
                        <img width="16" height="16" valign="top" style="margin-top: 2px" src="<%= LS.General.PathPrefix() %>images/<%= row["icon"] %>" />
                    </td>
                    <td class="lef">
                        <a class="popup" style="padding-right: 30px;" rel="<%: row["otherassetid"] %>" href="<%= LS.General.PathPrefix() %>asset.aspx?assetid=<%: row["otherassetid"] %>">
                            <%: row["assetname"] %>
                        </a>
                    </td>
                <% } %>
                <td class="lef" style="width: 100%;">
                    <%: row["Comments"] %>
                </td>
                <td style="width: 100%;">&nbsp;</td>
            </tr>
            <% rowIndex++;
           } %>
    </table>
<% } %>
