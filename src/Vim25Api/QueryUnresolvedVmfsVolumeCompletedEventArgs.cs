namespace Vim25Api {
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class QueryUnresolvedVmfsVolumeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal QueryUnresolvedVmfsVolumeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public HostUnresolvedVmfsVolume[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((HostUnresolvedVmfsVolume[])(this.results[0]));
            }
        }
    }
}
