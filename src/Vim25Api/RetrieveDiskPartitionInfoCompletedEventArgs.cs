namespace Vim25Api {
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class RetrieveDiskPartitionInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal RetrieveDiskPartitionInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public HostDiskPartitionInfo[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((HostDiskPartitionInfo[])(this.results[0]));
            }
        }
    }
}
