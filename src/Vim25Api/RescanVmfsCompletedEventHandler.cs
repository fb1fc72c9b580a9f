namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void RescanVmfsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
