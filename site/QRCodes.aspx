<%@ Page Language="C#" AutoEventWireup="true" Inherits="QRCodes" EnableViewState="false" EnableEventValidation="false" %>
