namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void UpdateInternetScsiAliasCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
