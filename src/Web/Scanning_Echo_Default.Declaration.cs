public partial class Scanning_Echo_Default : System.Web.UI.Page
{
}
