<%@ Page Language="C#" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.Controllers" %>
<%@ Import Namespace="LS.DAL" %>
<%@ Import Namespace="LS.WS.Exclude" %><%
    // The licence page's "License Key" dialog: its form, and on post the key checked as licenseActions.aspx checks it; a key
    // the check refuses is not stored, and its refusal is the answer.
    LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ManageAssets);
    if (Request.HttpMethod == "POST")
    {
        General.ValidateCsrf();
        var licenseController = new LicenseController(new ConfigRepository(), new AssetRepository());
        License license = licenseController.CreateLicenseWithKey(Request.Form["licensekey"]);
        JsReturnObject result = licenseController.IsValidLicense(license);
        if (!result.Error)
        {
            licenseController.AddLicense(license);
        }
        Response.Write(result.GetJson());
        return;
    } %>
<form id="licensekeyfrm" method="post" class="frmConfigPopup">
    <table>
        <tr><td><label for="licensekey">License key:</label></td></tr>
        <tr><td><textarea id="licensekey" name="licensekey" class="required" rows="10" cols="60"><%: ((License)CacheController.GetFromCache(LS.Enums.CacheItem.License)).Key %></textarea></td></tr>
    </table>
    <%= General.GetCsrfHtml() %>
</form>
