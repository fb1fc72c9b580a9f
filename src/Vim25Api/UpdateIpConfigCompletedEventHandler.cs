namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void UpdateIpConfigCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
