namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void RefreshServicesCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
