namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void ConfigurePowerPolicyCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
