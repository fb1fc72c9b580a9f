<%@ Page Title="" Language="C#" MasterPageFile="~/Cache/Cache.master" AutoEventWireup="true" CodeFile="Default.aspx.cs" Inherits="Cache_Default" %>

<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" Runat="Server">
</asp:Content>
