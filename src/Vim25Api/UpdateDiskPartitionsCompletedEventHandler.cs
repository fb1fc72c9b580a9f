namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void UpdateDiskPartitionsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
