namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void AttachScsiLunCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
