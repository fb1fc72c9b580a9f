namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void RetrieveDiskPartitionInfoCompletedEventHandler(object sender, RetrieveDiskPartitionInfoCompletedEventArgs e);
}
