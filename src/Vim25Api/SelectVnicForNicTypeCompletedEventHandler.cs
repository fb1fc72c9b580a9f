namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void SelectVnicForNicTypeCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
