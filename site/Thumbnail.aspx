<%@ Page Language="C#" AutoEventWireup="true" Inherits="Thumbnail" %>
