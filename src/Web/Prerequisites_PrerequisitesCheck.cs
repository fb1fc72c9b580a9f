/*
 * On every load, the page hands its view model field by reference to PrerequisitesActions.Load.
 */
using LS.CF;
using LS.Models.ViewModels;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Prerequisites_PrerequisitesCheck : System.Web.UI.Page
{
    public PrerequisitesCheckViewModel ViewModel;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Passing by ref lets Load assign the field, which is null until then.
        PrerequisitesActions.Load(ref ViewModel);
    }
}
