namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void UpdateServicePolicyCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
