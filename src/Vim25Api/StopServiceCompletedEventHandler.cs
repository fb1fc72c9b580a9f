namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void StopServiceCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
