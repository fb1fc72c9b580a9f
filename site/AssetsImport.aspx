<%@ Page Title="" Language="C#" MasterPageFile="~/main.master" AutoEventWireup="true" Inherits="AssetsImport" ResponseEncoding="utf-8" EnableEventValidation="false" %>
<asp:Content ID="HeadContentBlock" ContentPlaceHolderID="HeadContent" runat="server">
    <title>Import assets | Assets</title>
</asp:Content>
<asp:Content ID="MainContentBlock" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Import assets</h2>
    <p>A CSV file of at most 10000 lines.</p>
    <input type="file" id="FileImportAssets" runat="server" />
    <asp:TextBox ID="TextbrowseOverlap" runat="server" ReadOnly="true" />
    <input type="submit" class="btn" value="Upload" />
    <div id="assetImportResults" runat="server"></div>
</asp:Content>
