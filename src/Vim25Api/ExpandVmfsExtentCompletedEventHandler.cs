namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void ExpandVmfsExtentCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
