namespace ASP
{
    /// <summary>
    /// ~/deployment/Deployment.master, the section master of the deployment pages (default,
    /// deploymentschedules and packageshares, which pick it by MasterPageFile and MasterType):
    /// nested in ~/main.master like the Software master, with the deployment menu on the left
    /// (installLink, schedulesLink, sharesLink, which the pages mark active) and the page in
    /// #contentSite. Its markup is not in the tree; the precompiled site's object factory in
    /// deployment_packageshareactions_aspx.cs names this class.
    /// </summary>
    public class deployment_deployment_master : System.Web.UI.MasterPage
    {
        private System.Web.UI.ITemplate __Template_HeadContent;
        private System.Web.UI.ITemplate __Template_MainContent;

        public deployment_deployment_master()
        {
            this.AppRelativeVirtualPath = "~/deployment/Deployment.master";
            this.ContentPlaceHolders.Add("headcontent");
            this.ContentPlaceHolders.Add("maincontent");
        }

        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstance(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_HeadContent
        {
            get { return this.__Template_HeadContent; }
            set { this.__Template_HeadContent = value; }
        }

        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstance(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_MainContent
        {
            get { return this.__Template_MainContent; }
            set { this.__Template_MainContent = value; }
        }

        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControlPlaceHolder(string id, System.Web.UI.ITemplate template)
        {
            var placeHolder = new System.Web.UI.WebControls.ContentPlaceHolder();
            placeHolder.ID = id;
            if (this.ContentTemplates != null)
            {
                template = (System.Web.UI.ITemplate)this.ContentTemplates[id] ?? template;
            }
            if (template != null)
            {
                this.InstantiateInContentPlaceHolder(placeHolder, template);
            }
            return placeHolder;
        }

        private void __BuildControlContent1(System.Web.UI.Control __ctrl)
        {
            ((System.Web.UI.IParserAccessor)__ctrl).AddParsedSubObject(this.__BuildControlPlaceHolder("HeadContent", this.__Template_HeadContent));
        }

        private void __BuildControlContent2(System.Web.UI.Control __ctrl)
        {
            ((System.Web.UI.IParserAccessor)__ctrl).AddParsedSubObject(this.__BuildControlPlaceHolder("MainContent", this.__Template_MainContent));
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent2));
        }

        private void __RenderContent2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            string prefix = LS.General.PathPrefix();
            __w.Write("\r\n      <div id=\"navigationLeft\">\r\n        <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" id=\"configtable\">\r\n");
            __w.Write("            <tr>\r\n                <td class=\"configcategory\" style=\"border-bottom:1px solid #b6b6b6;\">Deployment</td>\r\n            </tr>\r\n");
            __w.Write("            <tr>\r\n                <td>\r\n                    <table border=\"0\" cellpadding=\"2\" cellspacing=\"0\" width=\"100%\">\r\n");
            WriteLink(__w, "installLink", prefix + "deployment/", "Install Packages", LS.Enums.Permission.ModPackagesDeploy);
            WriteLink(__w, "schedulesLink", prefix + "deployment/deploymentSchedules.aspx", "Schedules", LS.Enums.Permission.Deployment);
            WriteLink(__w, "sharesLink", prefix + "deployment/packageshares.aspx", "Package Shares", LS.Enums.Permission.ModPackagesDeploy);
            __w.Write("                    </table>\r\n                </td>\r\n            </tr>\r\n");
            __w.Write("            <tr style=\"height: 62px;\">\r\n                <td></td>\r\n            </tr>\r\n        </table>\r\n      </div>\r\n\r\n      <div id=\"contentSite\">\r\n");
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n         <div class=\"clear\"></div>\r\n      </div>\r\n");
        }

        private static void WriteLink(System.Web.UI.HtmlTextWriter __w, string id, string url, string text, LS.Enums.Permission permission)
        {
            if (!LS.User.Current().IsInRole(permission))
            {
                return;
            }
            __w.Write("                        <tr>\r\n                            <td class=\"stippel\"><a id=\"" + id + "\" href=\"" + System.Web.HttpUtility.HtmlAttributeEncode(url) + "\">" +
                System.Web.HttpUtility.HtmlEncode(text) + "</a></td>\r\n                        </tr>\r\n");
        }

        private void __BuildControlTree(deployment_deployment_master __ctrl)
        {
            __ctrl.MasterPageFile = "~/main.master";
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
    }
}
