// Designer half of configuration_HelpdeskEmail_HelpdeskEmailActions: the server controls of its markup, which the compiled page builds
// (markup and designer file are not in the tree).
public partial class configuration_HelpdeskEmail_HelpdeskEmailActions {
    
    protected global::System.Web.UI.HtmlControls.HtmlForm Form2;
    
    protected global::System.Web.UI.WebControls.TextBox SMTPport;
    
    protected global::System.Web.UI.WebControls.TextBox SMTPserver;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm addemailaccountfrm;
    
    protected global::System.Web.UI.WebControls.TextBox address;
    
    protected global::System.Web.UI.WebControls.TextBox archivefolder;
    
    protected global::System.Web.UI.WebControls.CheckBox authentication;
    
    protected global::System.Web.UI.WebControls.CheckBox authentication2;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm autoclosefrm;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm autoclosetypesfrm;
    
    protected global::System.Web.UI.WebControls.TextBox displayname;
    
    protected global::System.Web.UI.WebControls.TextBox ignoredfolder;
    
    protected global::System.Web.UI.WebControls.TextBox inboxfolders;
    
    protected global::System.Web.UI.WebControls.TextBox mailserver;
    
    protected global::System.Web.UI.WebControls.TextBox password;
    
    protected global::System.Web.UI.WebControls.TextBox password2;
    
    protected global::System.Web.UI.WebControls.TextBox serverport;
    
    protected global::System.Web.UI.WebControls.TextBox username;
    
    protected global::System.Web.UI.WebControls.TextBox username2;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm addtemplatefrm;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm frmchangetemplatetext;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm frmchangetemptt;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm frmAddRule;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm editrulefrm;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox SMTPauthentication;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputPassword SMTPpassword;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputText SMTPusername;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableRow actiontr;
    
    protected global::System.Web.UI.HtmlControls.HtmlSelect actiontypedummy;
    
    protected global::System.Web.UI.WebControls.Repeater aliasesrpt;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden aliasteller;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden allPriorities;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden allTypes;
    
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl caseInsensitive;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden colour;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton deleteafter;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputText email;
    
    protected global::System.Web.UI.HtmlControls.HtmlSelect emailaccount;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden emailaccountname;
    
    protected global::System.Web.UI.WebControls.Label emailaccounttext;
    
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl emailactcreateaddress;
    
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl emailactcreatealert;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputText emailfrom;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputText emailsremaining;
    
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl errorconfig;
    
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl errormsg;
    
    // The compiled page writes the automatic closing dialog as text and builds no such control; the code-behind puts its
    // failed read's message here (alterautoclosetypes), which the dialog does not show.
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl ex1 = new global::System.Web.UI.HtmlControls.HtmlGenericControl();
    
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl extraconfig;
    
    protected global::System.Web.UI.WebControls.TextBox frommailbox;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hackid;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdnEmailAccountId;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox incomingAllMail;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox incomingBccMail;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox incomingCcMail;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox incomingUnknown;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox incomingmail;
    
    protected global::System.Web.UI.WebControls.Label lblFilename;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden lgaid;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputText mailbox;
    
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl noMoreTypeNewIncomingTicketSelectable;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton nodelete;
    
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl noincomingmailsettings;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox nooutgoingmail;
    
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl nooutgoingmailsettings;
    
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl notypes;
    
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl notypesincorrect;
    
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl outgoingconfigornot;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox outgoingemail;
    
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl outgoingemailsettings;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden outgoingid;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden priorityname;
    
    protected global::System.Web.UI.HtmlControls.HtmlSelect protocol;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputText qmail;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden readrules;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputText replyto;
    
    protected global::System.Web.UI.HtmlControls.HtmlSelect reqalias;
    
    protected global::System.Web.UI.HtmlControls.HtmlSelect reqstate;
    
    protected global::System.Web.UI.WebControls.Repeater rptAgents;
    
    protected global::System.Web.UI.WebControls.Repeater rptConditions;
    
    protected global::System.Web.UI.WebControls.Repeater rptCreateTeams;
    
    protected global::System.Web.UI.WebControls.Repeater rptExtraConditions;
    
    protected global::System.Web.UI.WebControls.Repeater rptTeams;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden ruleranks;
    
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl ruletexts;
    
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl runactionspan;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputText seconds;
    
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl securityMsg;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableRow securityRow3;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden shownPriorities;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden shownStates;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden shownTypes;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden shownstates;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden showntypes;
    
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl specificnewticketstatesli;
    
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl specificnewtickettypesli;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox ssl;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox ssl2;
    
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl standardtemplates;
    
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl state;
    
    protected global::System.Web.UI.WebControls.TextBox subject;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden teams;
    
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl templatemultieditconfig;
    
    protected global::System.Web.UI.WebControls.TextBox templatetext;
    
    protected global::System.Web.UI.HtmlControls.HtmlSelect ticketTypes;
    
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl ttype;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputText updateurl;
}
