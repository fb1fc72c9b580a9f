namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void SetMultipathLunPolicyCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
