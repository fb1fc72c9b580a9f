<%@ Page Language="C#" AutoEventWireup="true" CodeFile="TranslationsActions.aspx.cs" Inherits="configuration_Translations_TranslationsActions" %>
