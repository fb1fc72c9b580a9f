namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void DissociateProfileCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
