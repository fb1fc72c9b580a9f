<%@ Page Language="C#" AutoEventWireup="true" Inherits="LS.NoViewStatePage" EnableViewState="false" ValidateRequest="false" %><%= LS.WS.EditReport.Action() %>
