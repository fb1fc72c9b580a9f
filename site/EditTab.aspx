<%@ Page Language="C#" AutoEventWireup="true" Inherits="EditTab" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %><% if (!IsPostBack) { %>

<script>
    var tabName = document.getElementById('txtTabs');
    tabName.onkeyup = function () {
        if (tabName.value.length >= 255) {
            $("#errorMsg").show();
        } else {
            $("#errorMsg").hide();
        };
    };
</script>
    <form id="form1" runat="server" target="frmwidget" action="post">
    <div>
  
      <asp:Label runat="server" Text="Tab name:"></asp:Label>
        <input type="text" id="txtTabs" runat="server" CssClass="txtTabs required" maxlength="255" required="required" /><br />
        <span id="errorMsg" style="color: tomato; display: none;">Maximum length reached.</span>
      <asp:HiddenField ID="txtTabID" runat="server" />   
      <br />
      <br/>
      <a href="#" class="btn" id="btnDeleteTab" onclick="DeleteTab(this);return false;"><img src="<%= LS.General.PathPrefix() %>images/delete.png" /> Delete this tab</a>
      <br /> <br />
      <asp:Panel ID="globalConfig" runat="server" Visible="false"><label><asp:CheckBox ID="isGlobal" runat="server" /> Shared Tab (Visible for all users)</label></asp:Panel>
    </div>
    </form>

    <% } %>
