namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void DestroyProfileCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
