<%@ Page Language="C#" AutoEventWireup="true" Inherits="Widgets_scanstatus" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
