<%@ Page Language="C#" AutoEventWireup="true" CodeFile="PerformanceActions.aspx.cs" Inherits="Scanning_PerformanceScanning_PerformanceActions" %>
