<%@ Page Title="" Language="C#" MasterPageFile="~/Asset/Azure/Azure.master" AutoEventWireup="true" Inherits="Asset_Azure_Network" %>

<asp:Content ID="Content1" ContentPlaceHolderID="AzureContent" runat="Server">
    <% Server.Execute(LS.General.PathPrefix() + "Asset/Azure/SummarySections/Network.aspx"); %>
</asp:Content>
