<%@ Page Language="C#" AutoEventWireup="true" Inherits="InfoBlock" %>
<% if (InfoBlockObject != null) { %>
<div id="<%: ElementId %>"<% if (!Display) { %> style="display: none;"<% } %>>
    <div class="infoBlock">
        <table><tr>
            <td><img src="<%= LS.General.PathPrefix() %>images/lightbulb_new.png" alt="info" /></td>
            <td><strong><%: InfoBlockObject.Title %></strong><br /><%: InfoBlockObject.Text %></td>
            <td><a href="#" class="closeinfoblock" data-infoblockid="<%: InfoBlockObject.InfoBlockId %>">Close</a></td>
        </tr></table>
    </div>
</div>
<% } %>
