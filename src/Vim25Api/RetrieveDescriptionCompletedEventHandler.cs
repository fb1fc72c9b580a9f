namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void RetrieveDescriptionCompletedEventHandler(object sender, RetrieveDescriptionCompletedEventArgs e);
}
