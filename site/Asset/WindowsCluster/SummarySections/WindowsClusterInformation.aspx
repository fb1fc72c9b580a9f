<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_WindowsCluster_WindowsClusterInformation" Title="" %><% if (!Licence.HasAccessToFeatures())
   { %>
    <table width="100%" border="0" cellpadding="0" cellspacing="0">
        <tr>
            <td>
                <% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + 35); %>
            </td>
        </tr>
    </table>
<% return;
   } %><% if (windowsCluster != null)
   { %>
    <tr>
        <td>
            <table border="0" cellpadding="2" cellspacing="0">
                <thead>
                    <tr align="left">
                        <td></td>
                        <td align="right" valign="top"><strong>Name:</strong></td>
                        <td align="left" class="stippel"><%: windowsCluster.Name %></td>
                        <td align="center" valign="top" bgcolor="#FFFFFF" class="stipleft">
                    </tr>
                    <tr>
                        <td></td>
                        <td align="right" valign="top"><strong>FQDN:</strong></td>
                        <td align="left" class="stippel"><%: windowsCluster.Fqdn %></td>
                        <td align="center" valign="top" bgcolor="#FFFFFF" class="stipleft">
                    </tr>
                    <% if (!string.IsNullOrEmpty(windowsCluster.IpAddress))
                       { %>
                    <tr>
                        <td></td>
                        <td align="right" valign="top" align><strong>IP address:</strong></td>
                        <td align="left" class="stippel"><%: windowsCluster.IpAddress %></td>
                        <td align="center" valign="top" bgcolor="#FFFFFF" class="stipleft"></td>
                    </tr>
                    <% } %>
                </thead>
            </table>
            <br />
        </td>
    </tr>
    <% } %><% if (dataTable != null && dataTable.Rows.Count > 0)
   { %>
    <tr>
        <td valign="top">
            <table width="100%" border="0" cellpadding="2" cellspacing="0">
                <thead>
                    <tr class="sml">
                        <td valign="middle" class="tblcell"></td>
                        <% foreach (System.Data.DataColumn column in dataTable.Columns)
                           { %>
                        <td valign="middle" class="tblcell" style="white-space: nowrap"><%: LS.Strings.UCaseFirst(LS.Strings.LCase(LS.Strings.CamelCaseSplit(column.Caption))) %></td>
                        <% } %>

                        <td valign="middle" class="tblcell" width="100%">&nbsp;</td>
                    </tr>
                </thead>
                <tbody>
                <% int rowCount = 1;
                   int urlIndex = 0;
                   object value;
                   foreach (System.Data.DataRow row in dataTable.Rows)
                   { %>
                <tr <% if (rowCount % 2 == 0)
                       { %>class="ne"
                    <% } %>>
                    <td width="16" valign="top" class="stippel">
                        <img src="<%: imagePath %>" width="16" height="16" />
                        <% int columnCount = 0; %>
                    </td>
                    <% foreach (System.Data.DataColumn column in dataTable.Columns)
                       {
                           columnCount++;
                           value = row[column.ColumnName];
                           if (urlColumns.Contains(LS.Strings.LCase(column.Caption)))
                           { %>

                    <td class="lef" style="white-space: nowrap">
                        <% if (!string.IsNullOrEmpty(urlDetails[urlIndex].ToString()))
                           { %>
                            <a class="popup" rel="<%: urlDetails[urlIndex] %>" href="<%= LS.General.PathPrefix() %>asset.aspx?AssetID=<%: urlDetails[urlIndex] %>">
                                <%: HttpUtility.HtmlEncode(value.ToString()) %>
                            </a>
                        <% }
                           else
                           { %><%: HttpUtility.HtmlEncode(value.ToString()) %>
                        <% } %>
                    </td>

                    <% urlIndex++;
                           }
                           else
                           { %>
                    <td valign="top" <% if (columnCount != 1)
                                        { %>class="cll"
                        align="left" <% }
                                        else
                                        { %>class="lef"
                        <% } %>style="max-width: 200px;white-space: nowrap">
                        <% switch (column.DataType.Name)
                           {
                               case "DateTime": %><%: HttpUtility.HtmlEncode(((DateTime)value).ToString(LS.User.Current().DateTimeFormat)) %>
                        <% break;
                               case "Boolean": %><%: string.IsNullOrEmpty(value.ToString()) ? "no" : ((bool)value ? "yes" : "no") %>
                        <% break;
                               case "Int32": %><%: HttpUtility.HtmlEncode(value.ToString()) %>
                        <% break;
                               default: %><%: HttpUtility.HtmlEncode(value.ToString()) %>
                        <% break;
                           } %>
                    </td>
                    <% }
                       } %>
                    <td class="lef" style="white-space: nowrap">&nbsp;</td>
                </tr>
                <% rowCount++;
                   } %>
                </tbody>
            </table>
        </td>
    </tr>
    <% return;
   } %>
    <tr>
        <td>
            <br />
            &nbsp;No information found<br />
            <br />
        </td>
    </tr>
