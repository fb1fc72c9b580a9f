/*
 * Gives the EchoAssets page a public EchoViewModel, created with each page instance.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Scanning_Echo_EchoAssets : System.Web.UI.Page
{
    public LS.Models.ViewModels.EchoViewModel ViewModel = new LS.Models.ViewModels.EchoViewModel();

}
