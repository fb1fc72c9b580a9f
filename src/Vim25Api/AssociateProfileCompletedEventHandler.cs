namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void AssociateProfileCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
