namespace Vim25Api {
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class QueryPathSelectionPolicyOptionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal QueryPathSelectionPolicyOptionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public HostPathSelectionPolicyOption[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((HostPathSelectionPolicyOption[])(this.results[0]));
            }
        }
    }
}
