namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void UpdateInternetScsiDiscoveryPropertiesCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
