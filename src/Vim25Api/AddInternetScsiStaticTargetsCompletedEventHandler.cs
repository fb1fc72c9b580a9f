namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void AddInternetScsiStaticTargetsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
