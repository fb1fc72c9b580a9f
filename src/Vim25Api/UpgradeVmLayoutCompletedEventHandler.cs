namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void UpgradeVmLayoutCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
