namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void CheckProfileCompliance_TaskCompletedEventHandler(object sender, CheckProfileCompliance_TaskCompletedEventArgs e);
}
