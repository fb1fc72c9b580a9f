/*
 * Prepares one AWS configuration summary section for its markup. From the query string it chooses
 * the URL of the section page to embed, an icon and a display title, and for security groups and
 * subnets a showAll flag. When "long" is "1", it only builds a row-view URL and leaves the other
 * fields unset.
 */
using System;
using System.Linq;
using System.Web.UI;
using LS;
using LS.Controllers;
using LS.Controllers.Aws;
using LS.DAL;
using LS.Models.AWS;

public partial class Asset_Aws_AwsConfig : Page
{
    public License Licence;
    public string sectionPath;
    public string sectionName;
    public string imagePath;
    /// <summary>
    /// True only when the licence grants feature access and the section has extra data to show; it
    /// stays false for every section other than securitygroups and subnets.
    /// </summary>
    public bool showAll;

    AwsController awsController;

    protected void Page_Load(object sender, System.EventArgs e)
    {
        if (Request["long"] != "1")
        {
            Licence = (License)CacheController.GetFromCache(LS.Enums.CacheItem.License);

            // Drops the first three characters of subdet, so "awsTags" gives "Tags"; a missing
            // subdet, or one shorter than three characters, throws here.
            sectionName = Request["subdet"].Substring(3);
            // Only these three sections have their own pages. Every other section uses the generic
            // table view, which gets the untrimmed subdet.
            if (Strings.LCase(sectionName) == "network" || Strings.LCase(sectionName) == "securitygroups" || Strings.LCase(sectionName) == "subnets")
            {
                sectionPath = General.PathPrefix() + "Asset/Aws/SummarySections/" + sectionName + ".aspx?assetid=" + Request["assetid"];
            }
            else
            {
                sectionPath = General.PathPrefix() + "Asset/Aws/SummarySections/ConfigDataTableView.aspx?assetid=" + Request["assetid"] + "&subdet=" + Request["subdet"];
            }

            // This is parsed for every section, so a missing or non-numeric assetId throws even
            // when the section never uses it.
            int assetId = int.Parse(Request["assetId"]);
            switch (Strings.LCase(sectionName))
            {
                case "tags":
                    imagePath = General.GetImagePath("aws_tags16.png");
                    break;

                case "network":
                    imagePath = General.GetImagePath("network.png");
                    break;

                case "interfaces":
                    imagePath = General.GetImagePath("awsinterfaces.gif");
                    break;

                case "volumes":
                    imagePath = General.GetImagePath("awsvolumes.png");
                    break;

                case "securitygroups":
                    imagePath = General.GetImagePath("awsSecurities.png");
                    awsController = new AwsController(new AwsRepository());
                    int awsInstanceId = awsController.GetAwsInstanceByAwsAssetId(assetId).AwsInstanceId;
                    var instanceSecurityGroups = awsController.GetAwsInstanceSecurityGroupsByAwsInstanceId(awsInstanceId);
                    // Sums permission counts over every group of every instance security group.
                    // For example, counts of 2 and 0 give 2, so showAll is true if the licence
                    // allows.
                    showAll = Licence.HasAccessToFeatures() && instanceSecurityGroups.Select(x => x.AwsSecurityGroups.Select(y => y.AwsSecurityGroupPermissions.Count).Sum()).Sum() > 0;
                    break;

                case "instances":
                    imagePath = General.GetImagePath("aws_instances16.png");
                    break;

                case "vpcsecuritygroups":
                    imagePath = General.GetImagePath("awssecurities.png");
                    // Trims three more characters before the title is built, so
                    // "VpcSecurityGroups" becomes "SecurityGroups".
                    sectionName = sectionName.Substring(3);
                    break;

                case "subnets":
                    imagePath = General.GetImagePath("awssubnets.gif");
                    awsController = new AwsController(new AwsRepository());
                    var awsContainer = awsController.GetAwsContainerByAssetId(assetId, true, true, true, true, true, true, true, true, true, true, true);
                    // True when any subnet in the container has at least one IPv6 CIDR block.
                    showAll = Licence.HasAccessToFeatures() && awsContainer.AwsSubnets.Select(x => x.AwsSubnetIpv6CidrBlocks.Count).Sum() > 0;
                    break;
            }

            // Sections not matched above still get a title here, but imagePath stays null.
            sectionName = Strings.CamelCaseSplit(Strings.CamelCase(sectionName));
        }
        else
        {
            sectionPath = General.PathPrefix() + "Asset/Aws/SummarySections/ConfigDataTableRowView.aspx?assetid=" + Request["assetid"] + "&subdet=" + Request["subdet"];
        }
    }
}
