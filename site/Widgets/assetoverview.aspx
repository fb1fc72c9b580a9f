<%@ Page Language="C#" AutoEventWireup="true" Inherits="Widgets_AssetOverview" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
