<%@ Page Language="C#" AutoEventWireup="true" Inherits="Rescan" %>
