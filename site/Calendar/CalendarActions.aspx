<%@ Page Language="C#" AutoEventWireup="true" Inherits="calendar_CalendarActions" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="LS" %>
<% if ((Request["action"] == "scheduleinfo" || Request["action"] == "cloneevent") && !IsPostBack) { %>
    <form id="scheduleinfofrm" runat="server" method="post" class="frmConfigPopup">
        <table>
            <tr>
                <td><label for="title"><%= Tr.Do("Title") %>:</label></td>
                <td colspan="3"><input name="title" id="title" class="required stylish" style="width: 400px;" value="<%: ev.Title %>"/></td>
            </tr>
            <tr>
                <td><label for="eventtype"><%= Tr.Do("Type") %>:</label></td>
                <td colspan="3">
                    <select id="eventtype" name="eventtype">
                        <% foreach (var type in eventtypes.Values) { %>
                        <option value="<%= type.EventTypeID %>" style="color: <%: type.Color %>;"<%= type.EventTypeID == ev.EventTypeID ? " selected=\"selected\"" : "" %>><%: type.GetNameTranslation(LS.User.Current().Lang) %></option>
                        <% } %>
                    </select>
                </td>
            </tr>
            <tr>
                <td><label for="startdate"><%= Tr.Do("Start") %>:</label></td>
                <td><input id="startdate" name="startdate" class="required" value="<%: ev.Start.ToString(LS.User.Current().DateFormat) %>"/></td>
                <td><input id="txtStart" name="txtStart" class="timepicker" value="<%: ev.Start.ToString("HH:mm") %>"/></td>
                <td><label><input type="checkbox" id="alllday" name="alllday"<%= ev.IsAllDay ? " checked=\"checked\"" : "" %>/><%= Tr.Do("All day") %></label></td>
            </tr>
            <tr>
                <td><label for="enddate"><%= Tr.Do("End") %>:</label></td>
                <td><input id="enddate" name="enddate" class="required" value="<%: ev.End.ToString(LS.User.Current().DateFormat) %>"/></td>
                <td colspan="2"><input id="txtEnd" name="txtEnd" class="timepicker" value="<%: ev.End.ToString("HH:mm") %>"/></td>
            </tr>
            <tr>
                <td valign="top"><label for="description"><%= Tr.Do("Description") %>:</label></td>
                <td colspan="3"><textarea id="description" name="description" rows="5" cols="60"><%: ev.Description %></textarea></td>
            </tr>
        </table>
        <%= General.GetCsrfHtml() %>
    </form>
<% } %>
