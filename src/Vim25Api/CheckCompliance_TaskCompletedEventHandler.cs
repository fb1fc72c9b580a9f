namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void CheckCompliance_TaskCompletedEventHandler(object sender, CheckCompliance_TaskCompletedEventArgs e);
}
