namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void UpdateInternetScsiNameCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
