<%@ Page Language="C#" AutoEventWireup="true" Inherits="Scanning_CustomScanning_CustomScanningActions" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<form id="Form1" runat="server">
    <%= LS.General.GetCsrfHtml() %>
    <p>
        File: <asp:TextBox ID="txtfilename" runat="server" />
        <asp:CheckBox ID="fEnabled" runat="server" Checked="true" Text="Enabled" />
        <button type="submit" class="btn" name="action" value="addfile">Add file</button>
    </p>
    <p>
        <asp:DropDownList ID="Rrootkey" runat="server">
            <asp:ListItem>HKEY_LOCAL_MACHINE</asp:ListItem>
            <asp:ListItem>HKEY_CURRENT_USER</asp:ListItem>
            <asp:ListItem>HKEY_USERS</asp:ListItem>
            <asp:ListItem>HKEY_CLASSES_ROOT</asp:ListItem>
            <asp:ListItem>HKEY_CURRENT_CONFIG</asp:ListItem>
        </asp:DropDownList>
        Path: <asp:TextBox ID="txtRegpath" runat="server" />
        Value: <asp:TextBox ID="txtRegvalue" runat="server" />
        <asp:CheckBox ID="REnabled" runat="server" Checked="true" Text="Enabled" />
        <button type="submit" class="btn" name="action" value="addregistry">Add registry value</button>
    </p>
</form>
