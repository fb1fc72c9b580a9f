namespace __ASP {
    
    
    /// <summary>
    ///FastObjectFactory 類別，它會建立傳入給他的物件 (applicationobject) 類型
    ///</summary>
    internal class FastObjectFactory_app_web_34wr0k2a {
        
        /// <summary>
        /// Private constructor: this type only holds static factory methods.
        /// </summary>
        private FastObjectFactory_app_web_34wr0k2a() {
        }
        
        /// <summary>
        ///類別 ASP.software_authorization_default_aspx 的 unique Factory 方法
        ///</summary>
        private static object Create_ASP_software_authorization_default_aspx() {
            // Each call returns a new page instance, so no page state is shared between requests.
            return new global::ASP.software_authorization_default_aspx();
        }
        
        /// <summary>
        ///類別 ASP.software_authorization_activexactions_aspx 的 unique Factory 方法
        ///</summary>
        private static object Create_ASP_software_authorization_activexactions_aspx() {
            return new global::ASP.software_authorization_activexactions_aspx();
        }
        
        /// <summary>
        ///類別 ASP.software_authorization_authoractions_aspx 的 unique Factory 方法
        ///</summary>
        private static object Create_ASP_software_authorization_authoractions_aspx() {
            return new global::ASP.software_authorization_authoractions_aspx();
        }
    }
}
