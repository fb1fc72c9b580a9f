<%@ Page Language="C#" AutoEventWireup="true" Inherits="configuration_HelpdeskLook_HelpdeskLookActions" %>
