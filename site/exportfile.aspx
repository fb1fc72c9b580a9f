<%@ Page Language="C#" AutoEventWireup="false" EnableEventValidation="false"
    EnableViewState="false" ResponseEncoding="UTF-8" %><%
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.WebConsoleAccess);
        LS.General.ExportFile(Request["type"]);
%>
