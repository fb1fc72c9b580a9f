/*
 * Loads the asset's AWS container, using the assetId request value, and reads the current license
 * from cache for the page to use.
 */
using System;
using System.Web;
using System.Web.UI;
using LS.Controllers.Aws;
using LS.DAL;
using LS.Models.AWS;

public partial class Asset_Aws_Subnets : Page
{
    public AwsContainer AwsContainer;
    public LS.License License;
    /// <summary>
    /// Page_Load does not assign this flag, so it keeps its default value of false here.
    /// </summary>
    public bool hasAwsSubnetIpv6CidrBlocks;

    protected void Page_Load(object sender, EventArgs e)
    {
        var assetId = Int32.Parse(Request["assetId"]);

        var awsController = new AwsController(new AwsRepository());
        AwsContainer = awsController.GetAwsContainerByAssetId(assetId, true, true, true, true, true, true, true, true, true, true, true);
        License = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.CurrentLicense);
    }
}
