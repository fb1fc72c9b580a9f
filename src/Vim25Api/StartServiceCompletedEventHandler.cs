namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void StartServiceCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
