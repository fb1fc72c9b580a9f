namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void RescanAllHbaCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
