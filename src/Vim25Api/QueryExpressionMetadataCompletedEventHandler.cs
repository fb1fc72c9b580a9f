namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void QueryExpressionMetadataCompletedEventHandler(object sender, QueryExpressionMetadataCompletedEventArgs e);
}
