using System;
using System.Collections.Generic;
using System.Web;
using LS.Controllers.Aws;
using LS.DAL;
using LS.Models.AWS;

/// <summary>
/// Base of the AWS overview widget (~/Widgets/AwsOverview.aspx): the scanned VPCs by region as a
/// tree of availability zones, subnets and instances with their security groups, volumes,
/// elastic GPUs and network interfaces. The settings arrive as the widget form's fields (Data):
/// a checkbox counts as ticked when its name is present.
/// </summary>
public class WidgetBasePage : LS.BaseControl, System.Web.SessionState.IReadOnlySessionState
{
    public bool ShowAvailabilityZones;
    public bool ShowSubnets;
    public bool ShowInstances;
    public bool ShowSecurityGroups;
    public bool ShowVolumes;
    public bool ShowElasticGpus;
    public bool ShowNetworkInterfaces;
    public bool DefaultExpanded;
    public string Height = "auto";
    public List<AwsContainer> AwsContainers = new List<AwsContainer>();
    public List<AwsRegion> AwsRegions = new List<AwsRegion>();

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.Widgets.WidgetSettings.KeepFormData(this);
        string formData = Request.QueryString["Data"];
        if (formData != null)
        {
            foreach (string item in formData.Split('&'))
            {
                string[] pair = item.Split('=');
                string value = pair.Length > 1 ? HttpUtility.UrlDecode(pair[1]) : "";
                switch (pair[0])
                {
                    case "showavailabilityzones":
                        ShowAvailabilityZones = true;
                        break;
                    case "showsubnets":
                        ShowSubnets = true;
                        break;
                    case "showinstances":
                        ShowInstances = true;
                        break;
                    case "showsecuritygroups":
                        ShowSecurityGroups = true;
                        break;
                    case "showvolumes":
                        ShowVolumes = true;
                        break;
                    case "showelasticgpus":
                        ShowElasticGpus = true;
                        break;
                    case "shownetworkinterfaces":
                        ShowNetworkInterfaces = true;
                        break;
                    case "defaultexpanded":
                        DefaultExpanded = string.Equals(value, "on", StringComparison.OrdinalIgnoreCase);
                        break;
                    case "awsheight":
                        Height = string.IsNullOrEmpty(value) ? "auto" : value;
                        break;
                    case "tabcontrolid":
                        TabControlID = value;
                        break;
                }
            }
        }

        var awsController = new AwsController(new AwsRepository());
        AwsRegions = awsController.GetAwsRegions();
        AwsContainers = awsController.GetAwsContainers();
    }
}
