/*
 * Holds one private static method per stylesheet page class; each method builds a new instance of
 * that class and returns it typed as object. The private constructor keeps outside code from
 * creating instances of this class itself.
 */
namespace __ASP {
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    internal class FastObjectFactory_app_web_cqv0y4hr
    {
        private FastObjectFactory_app_web_cqv0y4hr() {
        }
        
        /// <summary>
        /// Each factory method returns a new object on every call; nothing is cached or shared
        /// between calls.
        /// </summary>
        private static object Create_ASP_css_helpdesk_master_css_aspx() {
            return new ASP.css_helpdesk_master_css_aspx();
        }
        
        private static object Create_ASP_css_main_master_css_aspx() {
            return new ASP.css_main_master_css_aspx();
        }
        
        private static object Create_ASP_css_ticket_css_aspx() {
            return new ASP.css_ticket_css_aspx();
        }
        
        private static object Create_ASP_css_style_aspx() {
            return new ASP.css_style_aspx();
        }
        
        private static object Create_ASP_css_newticket_css_aspx() {
            return new ASP.css_newticket_css_aspx();
        }
        
        private static object Create_ASP_css_client_master_css_aspx() {
            return new ASP.css_client_master_css_aspx();
        }
        
        private static object Create_ASP_css_knowledgebase_css_aspx() {
            return new ASP.css_knowledgebase_css_aspx();
        }
    }
}
