using LS;

public partial class UserExchange : System.Web.UI.Page
{
}
