/*
 * Fills a DataTable with an AWS instance, its AMI or its host for the asset in the query string,
 * and sets an icon and a title for the markup. The AMI and host lookups first load the instance to
 * read its ids, then drop the id column from the result.
 */
using System;
using LS;
using LS.Controllers.Aws;
using System.Data;
using System.Web.UI;

public partial class Asset_Aws_ConfigDataTableRowView : Page
{
    public DataTable dataTable;
    public string title;
    public string imagePath;

    AwsController awsController = new AwsController(new LS.DAL.AwsRepository());

    protected void Page_Load(object sender, System.EventArgs e)
    {
        // A subdet not matched below leaves the table empty and imagePath null.
        title = Request["subdet"];
        dataTable = new DataTable();

        switch (Strings.LCase(title))
        {
            case "awsinstance":
            case "awsinstanceinformation":
                FillObjectWithInstance();
                break;
            case "awsami":
                FillObjectWithAmi();
                break;
            case "awshost":
                FillObjectWithHost();
                break;
        }

        // Drops the first three characters for display, so "awsAmi" shows "Ami". This throws if
        // subdet is missing or shorter than three characters.
        title = title.Substring(3);
    }

    private void FillObjectWithInstance()
    {
        dataTable = awsController.GetAwsInstanceByAssetId(Convert.ToInt32(Request["assetid"]));
        imagePath = LS.General.GetImagePath("aws_instance16.png");
        if (Strings.LCase(title).Equals("awsinstanceinformation"))
        {
            title = "awsInstance";
        }
    }

    private void FillObjectWithAmi()
    {
        dataTable = awsController.GetAwsAmiByAwsAmiId(GetAwsInstance().AwsAmiId);
        // DataColumnCollection.Remove throws if the column is absent, so the returned table must
        // contain AWSAmiId.
        dataTable.Columns.Remove("AWSAmiId");
        imagePath = LS.General.GetImagePath("aws_ami16.png");
    }

    private void FillObjectWithHost()
    {
        dataTable = awsController.GetAwsHostByAwsHostId(GetAwsInstance().AwsHostId);
        dataTable.Columns.Remove("AWSHostId");
        imagePath = LS.General.GetImagePath("host1_16.png");
    }

    LS.Models.AWS.AwsInstance GetAwsInstance()
    {
        return awsController.GetAwsInstanceAndExtrasByAwsAssetId(Convert.ToInt32(Request["assetid"]), true, false, false, false, false, false, false, false, true);
    }
}
