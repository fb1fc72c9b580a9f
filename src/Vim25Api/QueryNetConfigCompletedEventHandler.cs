namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void QueryNetConfigCompletedEventHandler(object sender, QueryNetConfigCompletedEventArgs e);
}
