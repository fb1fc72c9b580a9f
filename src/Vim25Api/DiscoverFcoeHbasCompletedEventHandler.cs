namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void DiscoverFcoeHbasCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
