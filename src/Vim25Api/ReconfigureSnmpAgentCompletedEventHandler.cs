namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void ReconfigureSnmpAgentCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
