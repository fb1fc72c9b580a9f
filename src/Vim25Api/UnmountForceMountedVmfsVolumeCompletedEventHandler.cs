namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void UnmountForceMountedVmfsVolumeCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
