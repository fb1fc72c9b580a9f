namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void UpdatePassthruConfigCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
