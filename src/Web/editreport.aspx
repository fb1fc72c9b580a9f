<%@ Page Language="C#" AutoEventWireup="true" CodeFile="editreport.aspx.cs" Inherits="editreport" ResponseEncoding="utf-8" %>
