namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void DeselectVnicForNicTypeCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
