<%@ Page Language="C#" AutoEventWireup="true" Inherits="Compilecheck" %>
