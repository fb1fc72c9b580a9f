namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void CreateProfileCompletedEventHandler(object sender, CreateProfileCompletedEventArgs e);
}
