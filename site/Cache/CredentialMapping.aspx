<%@ Page Title="" Language="C#" MasterPageFile="~/Cache/Cache.master" AutoEventWireup="true" Inherits="Cache_CredentialMapping" %>

<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" Runat="Server">
    <%  
        string id = Request["id"];
        Dictionary<string, CredentialMapping> credentialMappings = CredentialMappingsController.GetClonedCachedCredentialMappings();
        if (id == null) 
        {
            foreach (CredentialMapping m in credentialMappings.Values) 
            {
                Response.Write(HttpUtility.HtmlEncode(m).Replace("\n", "</br>"));
                Response.Write("__________________________________");
                Response.Write("</br></br>");
            }
        } else {
            if (credentialMappings.ContainsKey(id)) {
                Response.Write(HttpUtility.HtmlEncode(credentialMappings[id]).Replace("\n", "</br>"));
            } else {
                Response.Write("Item not found");
            }
        }   
    %>
</asp:Content>
