<%@ Page Language="C#" AutoEventWireup="true" Inherits="configuration_Notifications_NotificationActions" %>
