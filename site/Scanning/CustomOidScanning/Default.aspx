<%@ Page Title="" Language="C#" MasterPageFile="~/Scanning/Scanning.master" AutoEventWireup="true" Inherits="Scanning_CustomOidScanning_Default" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<asp:Content ID="HeadContentBlock" ContentPlaceHolderID="HeadContent" runat="server">
    <title>Custom OID Scanning | Scanning</title>
</asp:Content>
<asp:Content ID="MainContentBlock" ContentPlaceHolderID="MainContent" runat="server">
    <% if (!License.HasAccessToFeatures())
           Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + (int)LS.Enums.FeatureErrorType.CustomOID);
       else
           Server.Execute(LS.General.PathPrefix() + "Scanning/CustomOidScanning/OidTargets.aspx"); %>
</asp:Content>
