<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_WindowsCluster_ConfigDataTableView" Title="" %><% if (!Licence.HasAccessToFeatures())
   { %>
    <table width="100%" border="0" cellpadding="0" cellspacing="0">
        <tr>
            <td>
                <% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + 35); %>
            </td>
        </tr>
    </table>
<% return;
   } %>
    <tr>
        <style>
            #filter iframe {
                width: 100%;
                height: 600px;
                border: none;
            }
        </style>
        <td id="filter">

            <iframe name="clusterlogs" id="clusterlogs"
                src="<%= LS.General.PathPrefix() %><%= reportUrl %>">Your browser doesn't support iframes.
            </iframe>
        </td>
    </tr>
