namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void ComputeDiskPartitionInfoCompletedEventHandler(object sender, ComputeDiskPartitionInfoCompletedEventArgs e);
}
