namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void MarkForRemovalCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
