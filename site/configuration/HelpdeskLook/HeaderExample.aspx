<%@ Page Language="C#" AutoEventWireup="true" Inherits="configuration_HelpdeskLook_HeaderExample" %>
<% if (hdheader != null && hdheader.Rows.Count > 0) {
       var look = hdheader.Rows[0];
       bool singleBackground = bool.Parse(look["singlebg"].ToString()); %>
<div class="grtop" style="height: 71px; font-family: <%: look["font"] %>; color: <%: look["colortext"] %>; background-color: <%: singleBackground ? look["colorbg"] : look["colorgradient1"] %>;<% if (!singleBackground) { %> background-image: linear-gradient(to bottom, <%: look["colorgradient1"] %>, <%: look["colorgradient2"] %>);<% } %>">
    <% if (hdlogo != "") { %><img src="<%: LS.General.PathPrefix() + "helpdesk/logo/" + hdlogo %>" alt="" /><% } %>
    <% if (bool.Parse(look["showname"].ToString())) { %><span id="hdtitle"><%: look["name"] %></span><% } %>
</div>
<% } %>
