<%@ Page Language="C#" AutoEventWireup="true" Inherits="Knowledgebase_Knowledgebase_Default" %>
