namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void ComputeDiskPartitionInfoForResizeCompletedEventHandler(object sender, ComputeDiskPartitionInfoForResizeCompletedEventArgs e);
}
