<%@ Page Title="" Language="C#" MasterPageFile="~/main.master" AutoEventWireup="true" Inherits="AssetsImport" ResponseEncoding="utf-8" EnableEventValidation="false" %>
<asp:Content ID="HeadContentBlock" ContentPlaceHolderID="HeadContent" runat="server">
    <title>Import assets | Assets</title>
</asp:Content>
<asp:Content ID="MainContentBlock" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Import assets</h2>
    <p>A CSV file of at most 10000 lines: the first line names the asset form's fields (assetname, domain, assettype, ipaddress, macaddress, state, manufacturer, model, serial, customfield1, ...; assettype and state by number or name), each further line is an asset.</p>
    <input type="file" id="FileImportAssets" runat="server" />
    <asp:TextBox ID="TextbrowseOverlap" runat="server" ReadOnly="true" />
    <input type="submit" class="btn" value="Upload" />
    <input type="submit" class="btn" name="import" value="Import" />
    <div id="assetImportResults" runat="server"></div>
</asp:Content>
