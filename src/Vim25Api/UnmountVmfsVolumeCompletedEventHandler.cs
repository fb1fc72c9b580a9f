namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void UnmountVmfsVolumeCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
