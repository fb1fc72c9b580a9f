<%@ Page Language="C#" AutoEventWireup="true" Inherits="helpdesk_RefreshCache" %>
