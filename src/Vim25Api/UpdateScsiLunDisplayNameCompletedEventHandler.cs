namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void UpdateScsiLunDisplayNameCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
