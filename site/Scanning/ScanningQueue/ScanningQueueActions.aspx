<%@ Page Language="C#" AutoEventWireup="true" Inherits="Scanning_ScanningQueue_ScanningQueueActions" %>
