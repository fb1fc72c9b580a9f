namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void DeselectVnicCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
