namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void UpdateInternetScsiIPPropertiesCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
