<%@ Page Title="" Language="C#" MasterPageFile="~/Asset/Azure/Azure.master" AutoEventWireup="true" Inherits="Asset_Azure_Disks" %>
<asp:Content ID="Content1" ContentPlaceHolderID="AzureContent" runat="Server">
    <% Server.Execute(LS.General.PathPrefix() + "Asset/Azure/SummarySections/Disks.aspx"); %>
</asp:Content>
