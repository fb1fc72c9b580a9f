<%@ Page Language="C#" AutoEventWireup="true" Inherits="helpdesk_HelpdeskActions2" EnableViewState="false" EnableEventValidation="false" %>
