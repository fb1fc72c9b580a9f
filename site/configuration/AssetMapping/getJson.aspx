<%@ Page Language="C#" AutoEventWireup="true" Inherits="Configuration_AssetMapping_AssetMappingActions" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" %>
