namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void SelectVnicCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
