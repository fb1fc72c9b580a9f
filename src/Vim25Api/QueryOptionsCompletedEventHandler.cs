namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void QueryOptionsCompletedEventHandler(object sender, QueryOptionsCompletedEventArgs e);
}
