<%@ Page Language="C#" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.Controllers" %>
<%@ Import Namespace="LS.DAL" %>
<%@ Import Namespace="LS.WS.Exclude" %><%
    // The helpdesk agent licences of the licence page: the add and edit dialogs (a licence key) and the delete link. A key is
    // checked as licenseActions.aspx checks one; the agent licences are read from a verified licence, so a key the check
    // refuses adds nothing and its refusal is the answer, and there is no stored agent licence to edit or delete.
    LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ManageAssets);
    string action = Request["action"];
    if (action == "deletekey")
    {
        Response.Write(new JsReturnObject { Error = true, Emsg = Tr.Do("This license does not exist.") }.GetJson());
        return;
    }
    if (Request.HttpMethod == "POST")
    {
        General.ValidateCsrf();
        var licenseController = new LicenseController(new ConfigRepository(), new AssetRepository());
        Response.Write(licenseController.IsValidLicense(licenseController.CreateLicenseWithKey(Request.Form["agentlicensekey"])).GetJson());
        return;
    }
    if (action == "addagentlicense" || action == "editagentlicense")
    { %>
<form id="agentlicensefrm" method="post" class="frmConfigPopup">
    <table>
        <tr><td><label for="agentlicensekey">License key:</label></td></tr>
        <tr><td><textarea id="agentlicensekey" name="agentlicensekey" class="required" rows="10" cols="60"></textarea></td></tr>
    </table>
    <input type="hidden" name="id" value="<%: Request["id"] %>" />
    <%= General.GetCsrfHtml() %>
</form>
<%  } %>
