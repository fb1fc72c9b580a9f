/*
 * Loads the AWS container for the query-string asset id with every include flag set, plus the
 * cached licence, for the VPC section markup; a missing or non-numeric assetId throws at the
 * parse.
 */
using LS;
using LS.Controllers;
using LS.Controllers.Aws;
using LS.DAL;
using LS.Enums;
using LS.Models.AWS;
using System;
using System.Web.UI;

namespace Assets.AssetSections
{
    public partial class Assets_AssetSections_AwsEc2VPC : Page
    {
        public AwsContainer AwsContainer;
        public License License;

        protected void Page_Load(object sender, EventArgs e)
        {
            var assetId = int.Parse(Request["assetId"]);

            AwsController awsController = new AwsController(new AwsRepository());
            AwsContainer = awsController.GetAwsContainerByAssetId(assetId, true, true, true, true, true, true, true, true, true, true, true);

            License = (License)CacheController.GetFromCache(CacheItem.License);
        }

    }
}
