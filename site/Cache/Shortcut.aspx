<%@ Page Language="C#" MasterPageFile="Cache.master" AutoEventWireup="true" Inherits="Cache_Shortcut" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="ContentPlaceHolder1" Runat="Server">
    <% 
        int id = Int32.Parse(Request["id"] ?? "0");
        Dictionary<int, HDShortcut> shortcuts = HDShortcutController.GetClonedCachedShortcuts();
        if (id == 0) {
            foreach (HDShortcut shortcut in shortcuts.Values) {
                Response.Write(HttpUtility.HtmlEncode(shortcut).Replace("\n", "</br>"));
                Response.Write("__________________________________");
                Response.Write("</br></br>");
            }
        } else {
            if (shortcuts.ContainsKey(id)) {
                Response.Write(HttpUtility.HtmlEncode(shortcuts[id]).Replace("\n", "</br>"));
            } else {
                Response.Write("Item not found");
            }
        }   
    %>
</asp:Content>
