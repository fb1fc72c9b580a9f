<%@ Page Language="C#" AutoEventWireup="true" Inherits="UserActions" %>
