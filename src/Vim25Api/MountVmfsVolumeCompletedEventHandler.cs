namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void MountVmfsVolumeCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
