/*
 * Loads the security groups of the AWS instance behind the query-string asset id, along with the
 * cached licence, for the markup. The instance is looked up first because groups are fetched by
 * instance id, not by asset id.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using LS;
using LS.Controllers;
using LS.Controllers.Aws;
using LS.DAL;
using LS.Models.AWS;

public partial class Asset_Aws_SecurityGroups : Page
{
    public List<AwsInstanceSecurityGroup> InstanceSecurityGroups;
    public License Licence;
    public bool hasAwsSecurityGroupPermissions;

    protected void Page_Load(object sender, System.EventArgs e)
    {
        var awsController = new AwsController(new AwsRepository());
        var assetId = int.Parse(Request["assetId"]);
        var awsInstance = awsController.GetAwsInstanceByAwsAssetId(assetId);
        int awsinstanceId = awsInstance.AwsInstanceId;
        InstanceSecurityGroups = awsController.GetAwsInstanceSecurityGroupsByAwsInstanceId(awsinstanceId);
        Licence = (License) CacheController.GetFromCache(LS.Enums.CacheItem.License);
        // True when at least one permission exists across all groups; an instance with no groups
        // sums to 0 and gives false.
        hasAwsSecurityGroupPermissions = InstanceSecurityGroups.Select(x => x.AwsSecurityGroups.Select(y => y.AwsSecurityGroupPermissions.Count).Sum()).Sum() > 0;
    }

}
