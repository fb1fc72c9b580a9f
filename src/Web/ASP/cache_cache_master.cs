/*
 * Master page for the Cache section: it builds a control tree with one content placeholder, then
 * renders a styled horizontal menu of links to the Cache pages, followed by the placeholder's
 * content. FrameworkInitialize calls __BuildControlTree, which gets the placeholder from
 * __BuildControlContentPlaceHolder1, adds it as the only child, and sets __Render__control1 as the
 * render delegate. The placeholder is filled from the content page's template keyed
 * "ContentPlaceHolder1" when one exists, and with a whitespace literal otherwise. Each link's href
 * is LS.General.PathPrefix() joined directly to a "Cache/..." page path.
 */
namespace ASP
{
    public class cache_cache_master : global::Cache_Cache
    {

        /// <summary>
        /// Holds the content template for the placeholder; it is set through the property or
        /// overwritten from ContentTemplates while the placeholder is built.
        /// </summary>
        private System.Web.UI.ITemplate __Template_ContentPlaceHolder1;

        /// <summary>
        /// Static, so it is shared by all instances: the first constructed instance sets it to true
        /// and later ones see it already set.
        /// </summary>
        private static bool __initialized;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public cache_cache_master()
        {
            this.AppRelativeVirtualPath = "~/Cache/Cache.master";
            if (!__initialized)
            {
                __initialized = true;
            }
            // Registers the placeholder name so that a content page can supply a template for it.
            this.ContentPlaceHolders.Add("contentplaceholder1");
        }

        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        public virtual System.Web.UI.ITemplate Template_ContentPlaceHolder1
        {
            get
            {
                return __Template_ContentPlaceHolder1;
            }
            set
            {
                __Template_ContentPlaceHolder1 = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControlContentPlaceHolder1()
        {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            // Stores the placeholder in the protected field declared on Cache_Cache, so code in
            // the base class can reach it.
            ContentPlaceHolder1 = @__ctrl;
            @__ctrl.ID = "ContentPlaceHolder1";
            // ContentTemplates is null when no content page supplies templates; an absent key
            // yields null, which leads to the fallback branch below.
            if ((this.ContentTemplates != null))
            {
                __Template_ContentPlaceHolder1 = (System.Web.UI.ITemplate)this.ContentTemplates["ContentPlaceHolder1"];
            }
            if ((__Template_ContentPlaceHolder1 != null))
            {
                this.InstantiateInContentPlaceHolder(@__ctrl, __Template_ContentPlaceHolder1);
            }
            else
            {
                // Without a template, the placeholder gets only a whitespace literal as its
                // default content.
                System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
                @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        \r\n"));
            }
            return @__ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(cache_cache_master __ctrl)
        {
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl1 = this.__BuildControlContentPlaceHolder1();

            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            @__parser.AddParsedSubObject(__ctrl1);
            // With a render delegate set, the children are not rendered on their own; they appear
            // only where __Render__control1 calls RenderControl.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }

        /// <summary>
        /// Writes the menu style and links first, then the placeholder, so page content always
        /// follows the menu.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            __w.Write("\r\n\r\n<style>\r\nul#menu li {\r\n    display:inline;\r\n    padding: 5px\r\n}\r\n\r\nul#menu {\r\n" +
                    "    padding-left: 0;\r\n}\r\n</style>\r\n\r\n<ul id=\"menu\">\r\n    <li><a href=\"");
            // The prefix is called again before every href and placed directly in front of the
            // page path, with nothing added between them.
            __w.Write(LS.General.PathPrefix());
            __w.Write("Cache/Agent.aspx\">Agents</a></li>\r\n    <li><a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Cache/Client.aspx\">Clients</a></li>\r\n    <li><a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Cache/CustomField.aspx\">Custom Fields</a></li>\r\n    <li><a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Cache/Event.aspx\">Events</a></li>\r\n    <li><a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Cache/EventType.aspx\">Event Types</a></li>\r\n    <li><a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Cache/HDReport.aspx\">HD Reports</a></li>\r\n    <li><a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Cache/KBArticle.aspx\">KBArticles</a></li>\r\n    <li><a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Cache/KBCategory.aspx\">KBCategories</a></li>\r\n    <li><a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Cache/News.aspx\">News</a></li>\r\n    <li><a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Cache/Priority.aspx\">Priorities</a></li>\r\n    <li><a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Cache/Shortcut.aspx\">Shortcuts</a></li>\r\n    <li><a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Cache/Source.aspx\">Sources</a></li>\r\n    <li><a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Cache/State.aspx\">States</a></li>\r\n    <li><a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Cache/Team.aspx\">Teams</a></li>\r\n    <li><a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Cache/TicketType.aspx\">TicketTypes</a></li>\r\n    <li><a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Cache/CredentialMapping.aspx\">Credential Mappings</a></li>\r\n    <li><a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Cache/EmailTemplate.aspx\">Email Templates</a></li>\r\n    <li><a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Cache/AutoClosingRule.aspx\">Automatic Closing Rules</a></li>\r\n</ul>\r\n\r\n");
            // Controls[0] is the placeholder, because __BuildControlTree adds it as the only
            // child; adding a child before it would change what renders here.
            parameterContainer.Controls[0].RenderControl(__w);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize()
        {
            // The base initialization runs first, then the tree is built, so the placeholder and
            // render delegate exist before the page lifecycle goes on.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
    }
}
