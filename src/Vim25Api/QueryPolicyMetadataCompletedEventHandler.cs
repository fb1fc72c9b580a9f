namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void QueryPolicyMetadataCompletedEventHandler(object sender, QueryPolicyMetadataCompletedEventArgs e);
}
