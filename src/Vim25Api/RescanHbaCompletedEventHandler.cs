namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void RescanHbaCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
