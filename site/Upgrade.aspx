<%@ Page Language="C#" AutoEventWireup="true" Inherits="Upgrade" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %><%@ Import Namespace="System.Collections.Generic" %><%@ Import Namespace="Newtonsoft.Json" %><%
if (Request["action"] == "upgrade")
{
%>

  <style>
    
  .paddingTable td, .paddingTable th
  {
      padding-left: 5px;
  }
  </style>
<strong><img src="<%= LS.General.PathPrefix() %>images/refresh.png" width="16" height="16" align="absbottom" /> A new Ralvorix version is available, which can be </strong> <a style="color:#0033FF;text-decoration:underline;" href="https://content.vendor.example/UpdateAuto">downloaded here</a>.<br />
Updating your installation is free of charge.
<br />

<table class="paddingTable">
    <thead>
        <tr>
            <th></th>
            <th></th>
            <th>Your version</th>
            <th>Latest version</th>
        </tr>
    </thead>
    <tbody>       
        <tr>
            <td><strong>Website:&nbsp;</strong></td>
            <td><img src="<%= LS.General.PathPrefix() %>images/<% if (int.Parse(Request["nw"].Replace(".", "").Replace(",", "")) > int.Parse(Request["w"].Replace(".", "").Replace(",", ""))) { Response.Write("n"); } %>ok.png"/></td>
            <td><%: Request["w"] %></td>
            <td><%: Request["nw"] %></td>
        </tr>
    </tbody>
</table>
<br />
<table class="paddingTable">
    <thead>
        <tr>
            <th></th>
            <th></th>
            <th style="white-space: nowrap">Server Name</th>
            <th style="white-space: nowrap">Your version</th>
            <th style="white-space: nowrap">Latest version</th>
        </tr>
    </thead>
    <tbody>
        <%
    string serverJson = Request["s"];
    List<Dictionary<string, string>> servers = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(serverJson);
        %>
        <tr>
            <td><strong>Service:&nbsp;</strong></td>
            <td><img src="<%= LS.General.PathPrefix() %>images/<% if (LS.General.CompareVersions(Request["ns"], servers[0]["Version"]) > 0) { Response.Write("n"); } %>ok.png"/></td>
            <td><%: servers[0]["ServerName"] %></td>
            <td><%: servers[0]["Version"] %></td>
            <td><%: Request["ns"] %></td>
        </tr>
        <% for (int i = 1; i < servers.Count; i++)
           { %>
                <tr>
                    <td></td>
                    <td><img src="<%= LS.General.PathPrefix() %>images/<% if (LS.General.CompareVersions(Request["ns"], servers[i]["Version"]) > 0) { Response.Write("n"); } %>ok.png"/></td>
                    <td><%: servers[i]["ServerName"] %></td>
                    <td><%: servers[i]["Version"] %></td>
                    <td><%: Request["ns"] %></td>
                </tr>
        <% } %>
    </tbody>
</table>

<br />

Instructions on how to update can be found <a style="color:#0033FF;text-decoration:underline;" href="https://www.vendor.example/knowledgebase/updating-your-installation/">in this knowledgebase article</a>.
<br />
A comprehensive list of all features, changes and fixes can be found in <a style="color:#0033FF;text-decoration:underline;" href="http://www.vendor.example/changelog.aspx">our changelog</a>.

<% } %>
