namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void QueryComplianceStatusCompletedEventHandler(object sender, QueryComplianceStatusCompletedEventArgs e);
}
