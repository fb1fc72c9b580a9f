<%@ Page Language="C#" AutoEventWireup="true" Inherits="widgets_eventsummary" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
