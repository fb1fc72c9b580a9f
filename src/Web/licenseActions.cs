/*
 * Answers license actions chosen by the lower-cased action request value, writing JSON to the
 * response. Each request builds a license controller and a scan server info controller from new
 * repository instances. The actions that take a license key validate CSRF first. The two read-only
 * checks do not.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using LS;
using LS.Controllers;
using LS.DAL;
using LS.WS;
using LS.WS.Exclude;

public partial class licenseActions : System.Web.UI.Page
{
    // Page load event.
    protected void Page_Load(object sender, EventArgs e)
    {
        HttpContext context = HttpContext.Current;

        // Lower-casing makes the match case-insensitive. A missing action value is null, so
        // calling ToLowerInvariant throws a NullReferenceException.
        string action = context.Request["action"].ToLowerInvariant();
        string licenseKey;
        License license;
        LicenseController licenseController = new LicenseController(new ConfigRepository(), new AssetRepository());
        ScanserverInfoController scanserverInfoController = new ScanserverInfoController(new ScanServerRepository(), new CurrentScanRepository(), new AssetRepository());
        JsReturnObject ro;
        bool isLicenseFilledIn;
        bool is64BitVersion;

        // An action that matches no case leaves the response empty.
        switch (action)
        {
            case "isvalidlicense":
                {
                    General.ValidateCsrf();
                    licenseKey = context.Request["license"];
                    license = licenseController.CreateLicenseWithKey(licenseKey);
                    ro = licenseController.IsValidLicense(license);
                    // Only a valid license gets its activation URL as the return value. Otherwise
                    // the result object is written with its error unchanged.
                    if (!ro.Error)
                    {
                        ro.ReturnValue = licenseController.GetActivationUrl(license);
                    }
                    Response.Write(ro.GetJson());
                }
                break;
            case "islicensefilledin":
                {
                    isLicenseFilledIn = licenseController.IsLicenseFilledIn();
                    Response.Write(JSONHelper.ToJSON(isLicenseFilledIn));
                }
                break;
            case "savelicense":
                {
                    General.ValidateCsrf();
                    licenseKey = context.Request["license"];
                    license = licenseController.CreateLicenseWithKey(licenseKey);
                    // Nothing is written back, so the caller receives an empty body.
                    licenseController.AddLicense(license);
                }
                break;
            case "is64bitversion":
                {
                    // Reports whether the scan server is 64-bit, as a JSON boolean.
                    is64BitVersion = scanserverInfoController.GetScanserverInfo().Scanserver.Is64bit;
                    Response.Write(JSONHelper.ToJSON(is64BitVersion));
                }
                break;
        }
    }
}
