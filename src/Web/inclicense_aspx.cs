/*
 * Writes a fixed HTML notice that a feature is not in the current license edition, unless the
 * edition number equals the request value req. Automatic event wiring is off and page settings are
 * made in FrameworkInitialize, so the output comes only from the Render override.
 */
using System.Web;
using System.Web.UI;

using LS;
using LS.Controllers;
using LS.Enums;
using LS.Extensions;

public class inclicense_aspx : Page {
    #region Properties

    /// <summary>
    /// When this is false, handlers such as Page_Load are not auto-wired, and only the overrides
    /// here run.
    /// </summary>
    protected override bool SupportAutoEvents { get { return false; } }

    #endregion

    #region Protected methods

    protected override void FrameworkInitialize() {
        base.FrameworkInitialize();
        ResponseEncoding = "utf-8";
        EnableViewState = false;
        EnableEventValidation = false;
        InitializeCulture();
        // ValidateInput makes the request collections be checked for dangerous input when they are
        // read, and req below is read from them.
        Request.ValidateInput();
    }

    protected override void Render(HtmlTextWriter writer) {
        License license = (License)CacheController.GetFromCache(CacheItem.License);
        // For example, an edition with integer value 2 and req=2 renders nothing, while req=3
        // renders the notice. req must parse as an int, or int.Parse throws.
        if ((int)license.Edition == int.Parse(Request["req"])) {
            return;
        }

        string prefix = General.PathPrefix();
        // The description text is HTML-encoded because it is written straight into the markup.
        string edition = HttpUtility.HtmlEncode(license.Edition.GetDescription<LicenseType>());

        writer.Write(@"
    <div id=""inclicensediv"" style=""width:480px; background:#ffffd5; padding:7px; color:#262626; line-height:20px; border-radius: 3px; margin-bottom: 10px; margin-left: 10px; border: solid 1px #f2f2ab;"">
        <table width=""100%"" border=""0"" cellspacing=""8"" cellpadding=""2"">
            <tr>
                <td>
                    <table border=""0"" cellspacing=""0"" cellpadding=""0"">
                        <tr>
                            <td width=""34"" valign=""top""><img src=""");
        writer.Write(prefix);
        writer.Write(@"images/premiumbig_noshadow.png"" width=""32"" height=""32"" style=""margin-right: 15px;""/></td>
                            <td valign=""middle"">
                                <strong>
                                    This feature is NOT available in the ");
        writer.Write(edition);
        writer.Write(@" version of Ralvorix.
                                    <br/>
                                    <img src=""");
        writer.Write(prefix);
        writer.Write(@"images/hand.png"" align=""absbottom"" />&nbsp;<a href=""http://www.ralvorix.com/purchase.aspx"" target=""_blank"">Learn more</a>
                                </strong>
                            </td>
                        </tr>
                    </table>
                </td>
            </tr>
        </table>
    </div>
    <br/>
");
    }
    #endregion
}
