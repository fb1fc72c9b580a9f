#pragma warning disable 1591

public partial class configuration_HelpdeskUsers_HelpdeskUsersActions : LS.NoViewStatePage, global::System.Web.SessionState.IRequiresSessionState {
    
    /// <summary>
    /// frmaddteam 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm frmaddteam;
    
    /// <summary>
    /// addclientfrm 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm addclientfrm;
    
    /// <summary>
    /// selectuserfrm 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm selectuserfrm;
    
    /// <summary>
    /// frmchangeteams 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm frmchangeteams;
    
    /// <summary>
    /// frmaddpermission 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm frmaddpermission;
    
    /// <summary>
    /// frmchangepermission 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm frmchangepermission;
    
    /// <summary>
    /// frmchangetypes 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm frmchangetypes;
    
    /// <summary>
    /// copyfromagentfrm 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm copyfromagentfrm;
    
    /// <summary>
    /// transferfromagentfrm 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm transferfromagentfrm;
    
    /// <summary>
    /// frmeditclientdata 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm frmeditclientdata;
    
    /// <summary>
    /// FileText 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.FileUpload FileText;
    
    /// <summary>
    /// btnOK2 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button btnOK2;
    
    /// <summary>
    /// frmUploadImg 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm frmUploadImg;
    
    /// <summary>
    /// Form3 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm Form3;
    
    /// <summary>
    /// oldwebrolesfrm 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm oldwebrolesfrm;
    
    /// <summary>
    /// changemembersfrm 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm changemembersfrm;
    
    /// <summary>
    /// Profile 属性。
    /// </summary>
    /// <remarks>
    /// 自动生成的属性。
    /// </remarks>
    protected global::System.Web.Profile.DefaultProfile Profile {
        // Every request gets the profile from the current HttpContext, so the value always belongs
        // to the user of that request and is never held on the page.
        get {
            // This is a direct cast, not "as". If the profile object is not a DefaultProfile, it
            // throws InvalidCastException instead of returning null.
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    /// ApplicationInstance 属性。
    /// </summary>
    /// <remarks>
    /// 自动生成的属性。
    /// </remarks>
    protected global::ASP.global_asax ApplicationInstance {
        // This hides the base ApplicationInstance with a typed version, so code on the page can
        // reach members of the Global.asax class without casting.
        get {
            // This is a direct cast to the compiled Global.asax type. Any other HttpApplication
            // type here throws InvalidCastException when the property is read.
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
}
