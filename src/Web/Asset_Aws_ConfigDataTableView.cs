/*
 * Builds one DataTable of AWS data for an asset, chosen by the "subdet" request value, along with
 * hints for displaying it. Page_Load reads the current license from cache, runs one Fill method,
 * then shortens the title. Each Fill method replaces dataTable, sets an icon path and may add a
 * column name to a hint list. The instance and security group variants look up the asset's
 * container first, while the others look up its AWS instance. PrepareUrls must run after dataTable
 * is filled, because it reads the rows and may drop a column.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using LS;
using LS.Controllers.Aws;
using LS.DAL;

public partial class Asset_Aws_ConfigDataTableView : System.Web.UI.Page
{
    /// <summary>
    /// Page_Load resets this to an empty table, and it stays empty when "subdet" matches no case.
    /// </summary>
    public DataTable dataTable;
    public string imagePath;
    public string title;
    public LS.License Licence;

    /// <summary>
    /// Holds column names that the Fill methods mark for special display. Only one Fill runs per
    /// request, and each Fill adds at most one name.
    /// </summary>
    public List<String> memoryColumns = new List<string>();
    public List<String> hoverColumns = new List<string>();
    public List<String> urlColumns = new List<string>();
    /// <summary>
    /// Holds one value per row of dataTable, in row order, filled by PrepareUrls.
    /// </summary>
    public List<String> urlDetails = new List<string>();

    LS.Controllers.Aws.AwsController awsController = new LS.Controllers.Aws.AwsController(new LS.DAL.AwsRepository());


    protected void Page_Load(object sender, EventArgs e)
    {

        Licence = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.CurrentLicense);


        title = Request["subdet"];
        dataTable = new DataTable();


        // All the case labels are lower case, and any other value runs no Fill method.
        switch (LS.Strings.LCase(title))
        {
            case "awstags":
                FillObjectWithTags();
                break;
            case "awsvolumes":
                FillObjectWithVolumes();
                break;
            case "awsinterfaces":
                FillObjectWithInterfaces();
                break;
            case "awsinstances":
                FillObjectWithInstances();
                break;
            case "awsvpcsecuritygroups":
                FillObjectWithVPCSecurityGroups();
                break;
        }

        // Drops the first three characters, so "awsVolumes" becomes "Volumes". The switch above
        // already used the full value.
        title = title.Substring(3);
    }

    private void FillObjectWithTags()
    {
        dataTable = awsController.GetAwsTagsByAwsInstanceId(GetAwsInstanceId());
        imagePath = LS.General.GetImagePath("aws_tags16.png");
        hoverColumns.Add("value");
    }

    private void FillObjectWithVolumes()
    {
        dataTable = awsController.GetAwsVolumesByAwsInstanceId(GetAwsInstanceId());
        imagePath = LS.General.GetImagePath("diskpartition.png");
        memoryColumns.Add("size");
    }

    private void FillObjectWithInterfaces()
    {
        dataTable = awsController.GetAwsNetworkInterfacesByAwsInstanceId(GetAwsInstanceId());
        imagePath = LS.General.GetImagePath("network.png");
        hoverColumns.Add("privatedns");
    }

    private void FillObjectWithInstances()
    {
        int assetId = Int32.Parse(Request["assetId"]);

        LS.Models.AWS.AwsContainer awsContainer = awsController.GetAwsContainerByAssetId(assetId, true, true, true, true, true, true, true, true, true, true, true);

        dataTable = awsController.GetAwsInstancesByAwsContainerId(awsContainer.AwsContainerId);
        // Only the caption changes; the column is still named "AMIGroupID".
        dataTable.Columns["AMIGroupID"].Caption = "AMI Group ID";
        imagePath = LS.General.GetImagePath("aws_instance16.png");
        PrepareUrls("name", "AssetId");
    }

    private void FillObjectWithVPCSecurityGroups()
    {
        int assetId = Int32.Parse(Request["assetId"]);

        var awsContainer = awsController.GetAwsContainerByAssetId(assetId, true, true, true, true, true, true, true, true, true, true, true);

        dataTable = awsController.GetAwsSecurityGroupByAwsContainerId(awsContainer.AwsContainerId);
        imagePath = LS.General.GetImagePath("Security.png");
        hoverColumns.Add("name");
    }

    private int GetAwsInstanceId()
    {
        int assetId = int.Parse(Request["assetId"]);

        return awsController.GetAwsInstanceByAwsAssetId(assetId).AwsInstanceId;
    }

    /// <summary>
    /// For rows with AssetId 5, 7 and 9, urlDetails gets "5", "7" and "9", and urlColumns gets the
    /// column name. The values are read before the column is removed, because a removed column can
    /// no longer be indexed.
    /// </summary>
    private void PrepareUrls(string urlColumn, string urlDetail, bool hideUrlDetail = true)
    {
        urlColumns.Add(urlColumn);
        foreach (DataRow dr in dataTable.Rows)
        {
            urlDetails.Add(dr[urlDetail].ToString());
        }

        //Verberg het AssetId kolom
        if (hideUrlDetail)
        {
            dataTable.Columns.Remove(urlDetail);
        }
    }

}
