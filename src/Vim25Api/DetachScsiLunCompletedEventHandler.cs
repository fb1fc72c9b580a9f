namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void DetachScsiLunCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
