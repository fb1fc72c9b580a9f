/*
 * Holds a private parameterless constructor and one private static method per page class. Each
 * method returns a new page instance through that class's parameterless constructor, which
 * performs the one-time dependency setup on first use.
 */
using System.Web;
using System.Web.Caching;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;


namespace __ASP {
    internal class FastObjectFactory_app_web_cfhf3mrp {
        
        private FastObjectFactory_app_web_cfhf3mrp() {
        }
        
        private static object Create_ASP_configuration_tickettransfer_tickettransfer_aspx() {
            return new ASP.configuration_tickettransfer_tickettransfer_aspx();
        }
        
        private static object Create_ASP_configuration_tickettransfer_tickettransferactions_aspx() {
            return new ASP.configuration_tickettransfer_tickettransferactions_aspx();
        }
    }
}
