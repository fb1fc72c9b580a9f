namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void UninstallServiceCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
