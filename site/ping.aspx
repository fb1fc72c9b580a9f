<%@ Page Language="C#" AutoEventWireup="true" Inherits="ping" %>
