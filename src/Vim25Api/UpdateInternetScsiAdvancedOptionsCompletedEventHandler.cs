namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void UpdateInternetScsiAdvancedOptionsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
