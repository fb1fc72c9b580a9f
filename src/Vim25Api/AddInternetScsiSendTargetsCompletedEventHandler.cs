namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void AddInternetScsiSendTargetsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
