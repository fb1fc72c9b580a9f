<%@ Page Language="C#" EnableViewState="false" EnableEventValidation="false" %><%
    // The configuration start page by its old name (the user pages' actions send a request without an action here): the
    // configuration folder's page, the licence page.
    Response.Redirect(LS.General.PathPrefix() + "configuration/");
%>
