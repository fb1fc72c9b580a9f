namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void EnableMultipathPathCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
