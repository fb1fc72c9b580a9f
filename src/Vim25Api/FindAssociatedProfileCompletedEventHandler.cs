namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void FindAssociatedProfileCompletedEventHandler(object sender, FindAssociatedProfileCompletedEventArgs e);
}
