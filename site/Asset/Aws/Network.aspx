<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_Aws_Network" %>
<%@ Import Namespace="System.Data" %>
<% if (Networks.Rows.Count > 0)
   { %>
<tr>
    <td valign="top">
        <table width="100%" border="0" cellpadding="2" cellspacing="0">
            <thead>
                <tr class="sml">
                    <td valign="middle" class="tblcellleft">&nbsp;</td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">IP Address</td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">MAC Address</td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">Connection</td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">Last Seen</td>
                    <td valign="middle" class="tblcell" width="100%">&nbsp;</td>

                </tr>
            </thead>
            <% if (!Licence.HasAccessToFeatures())
               { %>
        </table>
        <table width="100%" border="0" cellpadding="2" cellspacing="0">
            <tr>
                <td>
                    <% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + 19); %>
                </td>
            </tr>
        </table>
        <table width="100%" border="0" cellpadding="2" cellspacing="0">
            <% }
               else
               {
                   int counter = 1;
                   int rowIndex = 0;
                   foreach (DataRow row in Networks.Rows)
                   {
                       bool isDuplicate = rowIndex > 0
                           && row["LastSeen"].ToString() != ""
                           && row["IfDescription"].ToString() == Networks.Rows[rowIndex - 1]["IfDescription"].ToString()
                           && row["ipaddress"].ToString() == Networks.Rows[rowIndex - 1]["ipaddress"].ToString();
                       rowIndex++;
                       if (!isDuplicate)
                       { %>
            <tr <% if (counter % 2 == 0)
                   { %>class="ne"
                <% } %>>
                <td width="20" align="center" class="stippel">
                    <img src="<%= LS.General.PathPrefix() %>images/hardware.gif" alt="" width="16" height="16" /></td>
                <td class="lef" style="white-space: nowrap"><%: row["ipaddress"] %></td>
                <td class="lef" style="white-space: nowrap"><%: row["Mac"] %></td>
                <td class="lef" style="white-space: nowrap">
                    <% if (row["switchassetid"].ToString() != "")
                       { %>
                    <img src="<%= LS.General.PathPrefix() %>images/switch16.png" width="16" height="16" align="absbottom" />
                    <a class="popup" rel="<%: row["switchassetid"] %>" href="<%= LS.General.PathPrefix() %>asset.aspx?assetid=<%: row["switchassetid"] %>"><%: row["switchassetname"] %></a>
                    <img src="<%= LS.General.PathPrefix() %>images/ethernet-connected.png" height="12" align="textbottom" />

                    <% if (string.IsNullOrEmpty(row["IfDescription"].ToString()) && !string.IsNullOrEmpty(row["Portname"].ToString()))
                       { %>port <%: row["Portname"] %>
                    <% }
                       else
                       { %><%: row["ifIndex"] %> | <%: row["IfDescription"] %> <% if (!string.IsNullOrEmpty(row["ifName"].ToString()))
                          { %>(<%: row["ifName"] %><% if (!string.IsNullOrEmpty(row["ifAlias"].ToString()))
                          { %> - <%: row["ifAlias"] %><% } %>)<% }
                       }
                       } %>
                </td>
                <td class="lef" style="white-space: nowrap;">
                    <% if (row["LastSeen"].ToString() != "")
                       { %>
                    <span><%= ((DateTime)row["LastSeen"]).ToString(LS.User.Current().DateTimeFormat) %></span>
                    <% } %>
                </td>
                <td class="lef" style="white-space: nowrap">&nbsp;</td>
            </tr>
            <%         counter++;
                       }
                   }
               } %>
        </table>
    </td>
</tr>
<% }
   else
   { %>          <tr>
                <td>
                    <br />
                    &nbsp;No information found<br />
                    <br />
                </td>
            </tr>
<% } %>
