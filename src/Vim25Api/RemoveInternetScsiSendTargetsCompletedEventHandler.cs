namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void RemoveInternetScsiSendTargetsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
