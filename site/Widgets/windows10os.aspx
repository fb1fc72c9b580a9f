<%@ Page Language="C#" AutoEventWireup="true" Inherits="widgets_windows10os" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
