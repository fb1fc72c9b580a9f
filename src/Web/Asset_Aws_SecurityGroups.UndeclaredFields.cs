/*
 * Loads the security groups of each instance in the asset's AWS container and reads the current
 * license from cache. It then sets a flag saying whether any of those groups has permissions.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using LS.Controllers.Aws;
using LS.DAL;
using LS.Models.AWS;


public partial class Asset_Aws_SecurityGroups : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        var assetId = Int32.Parse(Request["assetId"]);
        var awsController = new AwsController(new AwsRepository());
        var awsContainer = awsController.GetAwsContainerByAssetId(assetId, true, true, true, true, true, true, true, true, true, true, true);
        InstanceSecurityGroups = awsController.GetAwsInstanceSecurityGroupsByAwsContainerId(awsContainer.AwsContainerId);

        Licence = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.CurrentLicense);

        // Flattens the groups of every instance into one sequence. For example, groups with 0 and
        // 2 permissions give a count of 1, so the flag is true.
        hasAwsSecurityGroupPermissions = InstanceSecurityGroups.SelectMany(x => x.AwsSecurityGroups).Count(x => x.AwsSecurityGroupPermissions.Count > 0) > 0;
    }
}
