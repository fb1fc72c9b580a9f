<%@ Page Language="C#" AutoEventWireup="true" Inherits="Scanning_ScanningMethods_ScanningTargets" %>
