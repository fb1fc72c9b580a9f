// Designer half of helpdesk_HelpdeskActions: the server controls of its markup, which the compiled page builds
// (markup and designer file are not in the tree). frmchangetemplatetext is declared by the compiled page
// itself (ASP.helpdesk_helpdeskactions_aspx): this class has a method of that name.
public partial class helpdesk_HelpdeskActions {
    
    protected global::System.Web.UI.HtmlControls.HtmlForm frmAssignTicket;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm frmchangetypes;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm frmchangepriorities;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm frmrenamefilter;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm addassetfrm;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm edittickfrm;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm selectknowledgefrm;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm editnotefrm;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm frmedittickclient;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm editnotehistoryfrm;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm changeslafrm;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm customslafrm;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm customfieldselect;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm duplicateticketfrm;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm addfromoutsidefrm;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm addassetnewticketfrm;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm selectclientfrm;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm removeccclientfrm;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm frmSelectSubscriber;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm submitemailfrm;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm selecttemplatefrm;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm changefooterfrm;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm frmAddSubscription;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm frmAddCustomFollowup;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm addtemplatefrm;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm addclientfrm;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm frmChangeteams;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm frmEditDescription;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm editsubjecthistoryfrm;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm settimeworkedfrm;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm selectcustomfieldsfrm;
}
