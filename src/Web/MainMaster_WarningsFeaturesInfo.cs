/*
 * Page code-behind that hands its load step to a shared loader, which writes the page's public
 * fields by reference so the markup can read licence usage and feature data.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI;
using LS;
using LS.Models;

public partial class MainMaster_WarningsFeaturesInfo : System.Web.UI.Page, IRequiresSessionState
{
    /// <summary>
    /// Hides the base Profile with a typed view; the cast throws if the context profile is another
    /// type.
    /// </summary>
    new protected DefaultProfile Profile { get { return (DefaultProfile)Context.Profile; } }
    new protected ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)Context.ApplicationInstance; } }

    public License Licence;
    public bool Above95Percent;
    public int PercentageInUse;
    /// <summary>
    /// Starts empty, so it is non-null before loading, though the loader may replace it.
    /// </summary>
    public List<NewFeature> NewFeatures = new List<NewFeature>();
    public bool ShowNewFeatures;
    public List<string[]> GatedFeatures;
    public string FeatureWarningQuerystring;
    public bool NewFeaturesShown;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Every field goes by ref, so the loader can assign or replace each one.
        LS.WS.WarningsFeaturesInfo.Load(sender, e, ref Licence, ref Above95Percent, ref PercentageInUse, ref NewFeatures, ref ShowNewFeatures, ref GatedFeatures, ref FeatureWarningQuerystring, ref NewFeaturesShown);
    }
}
