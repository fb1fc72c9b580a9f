namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void RemoveInternetScsiStaticTargetsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
