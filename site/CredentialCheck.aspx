<%@ Page Language="C#" AutoEventWireup="true" Inherits="CredentialCheck" %>
