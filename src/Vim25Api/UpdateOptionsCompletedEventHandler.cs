namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void UpdateOptionsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
