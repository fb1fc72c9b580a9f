<%@ Page Language="C#" AutoEventWireup="true" Inherits="ReportInsert" %>
