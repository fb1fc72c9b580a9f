public partial class Asset_SummarySections_AzureResourceGroup : System.Web.UI.Page
{
}
