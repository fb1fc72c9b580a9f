<%@ Page Language="C#" AutoEventWireup="true" Inherits="Configuration_UserPages_UserpagesActions" %><%= output %>
