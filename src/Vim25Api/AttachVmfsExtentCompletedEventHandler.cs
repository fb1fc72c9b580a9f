namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void AttachVmfsExtentCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
