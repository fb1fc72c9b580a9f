namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void RefreshStorageSystemCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
