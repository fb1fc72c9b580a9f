using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>
/// The controls of ~/login.aspx (the compiled page builds them; login.cs uses them).
/// </summary>
public partial class login
{
    protected HtmlGenericControl master_xuaCompatibleMeta;
    protected Image userpicbox;
    protected TextBox NameTextBox;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected LS.CustomControls.LsPasswordControl passwordControl;
    protected Button LoginButton;
    protected Button defaultuser;
    protected CustomValidator CustomValidator1;
    protected ValidationSummary ValidationSummary1;
    protected HtmlForm loginform;
}
