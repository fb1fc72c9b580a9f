namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void RestartServiceCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
