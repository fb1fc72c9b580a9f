namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void ResolveMultipleUnresolvedVmfsVolumesCompletedEventHandler(object sender, ResolveMultipleUnresolvedVmfsVolumesCompletedEventArgs e);
}
