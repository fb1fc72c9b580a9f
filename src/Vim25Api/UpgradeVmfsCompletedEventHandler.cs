namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void UpgradeVmfsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
