<%@ Page Language="C#" AutoEventWireup="true" Inherits="configuration_MainPage_NewsActions" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" %>
<% if (Action == "addnews") { %>
<form id="frmNews" class="frmConfigPopup" autocomplete="off">
    <label style="width: 90px;">Type:</label>
    <%= configuration_MainPage_Default.TypeSelect(1).Replace("title=\"type\"", "name=\"type\"") %>
    <br class="clear" />
    <label style="width: 90px;">Enabled:</label>
    <input type="checkbox" name="enabled" checked="checked" />
    <br class="clear" />
    <label style="width: 90px;">Text:</label>
    <textarea name="text" class="required stylish" rows="5" style="width: 300px;"></textarea>
    <br class="clear" />
</form>
<% } %>
