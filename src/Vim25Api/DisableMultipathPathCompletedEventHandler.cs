namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void DisableMultipathPathCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
