<%@ Page Language="C#" AutoEventWireup="true" Inherits="widgets_osoverview" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
