#pragma warning disable 1591

namespace __ASP {
    
    
    /// <summary>
    ///FastObjectFactory_app_web_wy4ramxb class.
    ///
    ///Used by System.Web.Compilation.ObjectFactoryCodeDirectoryCompiler
    ///When precompiling a site with the aspnet_compiler tool,
    ///this class is generated to replace Reflection calls with "new SomeType()"
    ///in the generated PrecompiledApp.dll.
    ///
    ///This was needed because the aspnet_compiler tool loads the generated
    ///assembly only using reflection-only load, which prevents the code
    ///from being executed.
    ///
    ///This class will be renamed to ASP.FastObjectFactory_app_web_wy4ramxb and included in the
    ///generated PrecompiledApp.dll assembly.
    ///
    ///</summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    internal class FastObjectFactory_app_web_wy4ramxb {
        
        /// <summary>
        /// Private constructor: the class only holds static factory methods and is never
        /// instantiated.
        /// </summary>
        private FastObjectFactory_app_web_wy4ramxb() {
        }
        
        /// <summary>
        /// Used internally to create instances of types using simple constructors.
        /// This is faster that using reflection to create object instances.
        /// </summary>
        private static object Create_ASP_user_tabs_subpages_relations_aspx() {
            // Each factory method calls a page constructor directly. Renaming or removing one of
            // these page types breaks compilation of this class until the matching method is
            // changed.
            return new global::ASP.user_tabs_subpages_relations_aspx();
        }
        
        /// <summary>
        /// Used internally to create instances of types using simple constructors.
        /// This is faster that using reflection to create object instances.
        /// </summary>
        private static object Create_ASP_user_tabs_subpages_lastchromeos_aspx() {
            return new global::ASP.user_tabs_subpages_lastchromeos_aspx();
        }
        
        /// <summary>
        /// Used internally to create instances of types using simple constructors.
        /// This is faster that using reflection to create object instances.
        /// </summary>
        private static object Create_ASP_user_tabs_subpages_underlings_aspx() {
            return new global::ASP.user_tabs_subpages_underlings_aspx();
        }
    }
}
#pragma warning restore 1591
