<%@ Page Language="C#" AutoEventWireup="false" Inherits="inclicense_aspx" %>
