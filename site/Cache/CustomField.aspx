<%@ Page Language="C#" MasterPageFile="Cache.master" AutoEventWireup="true" Inherits="Cache_CustomField" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="ContentPlaceHolder1" Runat="Server">
    <% 
        int id = Int32.Parse(Request["id"] ?? "0");
        Dictionary<int, HDCustomField> customFields = HDCustomFieldController.GetClonedCachedCustomFields();
        if (id == 0) {
            foreach (HDCustomField customField in customFields.Values) {
                Response.Write(HttpUtility.HtmlEncode(customField).Replace("\n", "</br>"));
                Response.Write("__________________________________");
                Response.Write("</br></br>");
            }
        } else {
            if (customFields.ContainsKey(id)) {
                Response.Write(HttpUtility.HtmlEncode(customFields[id]).Replace("\n", "</br>"));
            } else {
                Response.Write("Item not found");
            }
        }   
    %>
</asp:Content>
