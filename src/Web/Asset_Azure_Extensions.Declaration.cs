public partial class Asset_Azure_Extensions : System.Web.UI.Page
{
}
