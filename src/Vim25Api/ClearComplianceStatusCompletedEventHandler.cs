namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void ClearComplianceStatusCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
