namespace ASP {
    
    
    // The parts of the compiled HelpdeskActions page that are not in the tree: its control tree,
    // the render methods two of its forms name, and the field of the template text form.
    public partial class helpdesk_helpdeskactions_aspx {
        
        // Declared here, not in the code-behind: the code-behind has a method of this name that
        // writes the form's body.
        protected new global::System.Web.UI.HtmlControls.HtmlForm frmchangetemplatetext;
        
        private void __Renderfrmchangetemplatetext(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write(base.frmchangetemplatetext());
        }
        
        private void __Renderfrmchangetypes(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            this.Renderfrmchangetypes(__w, parameterContainer);
        }
        
        protected override void Renderaddassetfrm(System.Web.UI.HtmlTextWriter writer, System.Web.UI.Control parameterContainer) {
            this.__Renderaddassetfrm(writer, parameterContainer);
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(helpdesk_helpdeskactions_aspx __ctrl) {
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // The forms are the page's only children: __Render__control1 renders the one of the
            // requested action by its index (0 assigntickets ... 32 edittemplate).
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            @__parser.AddParsedSubObject(this.__BuildControlfrmAssignTicket());
            @__parser.AddParsedSubObject(this.__BuildControlfrmchangetypes());
            @__parser.AddParsedSubObject(this.BuildControlfrmchangepriorities());
            @__parser.AddParsedSubObject(this.BuildControlfrmrenamefilter());
            @__parser.AddParsedSubObject(this.BuildControladdassetfrm());
            @__parser.AddParsedSubObject(this.__BuildControledittickfrm());
            @__parser.AddParsedSubObject(this.__BuildControlselectknowledgefrm());
            @__parser.AddParsedSubObject(this.__BuildControleditnotefrm());
            @__parser.AddParsedSubObject(this.__BuildControlfrmedittickclient());
            @__parser.AddParsedSubObject(this.__BuildControleditnotehistoryfrm());
            @__parser.AddParsedSubObject(this.__BuildControlchangeslafrm());
            @__parser.AddParsedSubObject(this.__BuildControlcustomslafrm());
            @__parser.AddParsedSubObject(this.__BuildControlcustomfieldselect());
            @__parser.AddParsedSubObject(this.__BuildControlduplicateticketfrm());
            @__parser.AddParsedSubObject(this.__BuildControladdfromoutsidefrm());
            @__parser.AddParsedSubObject(this.__BuildControladdassetnewticketfrm());
            @__parser.AddParsedSubObject(this.__BuildControlselectclientfrm());
            @__parser.AddParsedSubObject(this.__BuildControlremoveccclientfrm());
            @__parser.AddParsedSubObject(this.__BuildControlfrmSelectSubscriber());
            @__parser.AddParsedSubObject(this.__BuildControlsubmitemailfrm());
            @__parser.AddParsedSubObject(this.__BuildControl__control2());
            @__parser.AddParsedSubObject(this.__BuildControlselecttemplatefrm());
            @__parser.AddParsedSubObject(this.__BuildControlchangefooterfrm());
            @__parser.AddParsedSubObject(this.__BuildControlfrmAddSubscription());
            @__parser.AddParsedSubObject(this.__BuildControlfrmAddCustomFollowup());
            @__parser.AddParsedSubObject(this.__BuildControladdtemplatefrm());
            @__parser.AddParsedSubObject(this.__BuildControladdclientfrm());
            @__parser.AddParsedSubObject(this.__BuildControlfrmChangeteams());
            @__parser.AddParsedSubObject(this.__BuildControlfrmEditDescription());
            @__parser.AddParsedSubObject(this.__BuildControleditsubjecthistoryfrm());
            @__parser.AddParsedSubObject(this.__BuildControlsettimeworkedfrm());
            @__parser.AddParsedSubObject(this.__BuildControlselectcustomfieldsfrm());
            @__parser.AddParsedSubObject(this.__BuildControlfrmchangetemplatetext());
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
    }
}
