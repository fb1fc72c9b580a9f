<%@ Page Title="" Language="C#" MasterPageFile="~/Cache/Cache.master" AutoEventWireup="true" Inherits="Cache_EmailTemplate" %>

<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" Runat="Server">
    <%  
        int id = Int32.Parse(Request["id"] ?? "0");
        Dictionary<int, EmailTemplate> emailTemplates = EmailTemplateController.GetClonedCachedEmailTemplates();
        if (id == 0) {
            foreach (EmailTemplate emailTemplate in emailTemplates.Values) {
                Response.Write(HttpUtility.HtmlEncode(emailTemplate).Replace("\n", "</br>"));
                Response.Write("__________________________________");
                Response.Write("</br></br>");
            }
        } else {
            if (emailTemplates.ContainsKey(id)) {
                Response.Write(HttpUtility.HtmlEncode(emailTemplates[id]).Replace("\n", "</br>"));
            } else {
                Response.Write("Item not found");
            }
        }   
    %>
</asp:Content>
