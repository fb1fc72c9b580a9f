namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void FormatVmfsCompletedEventHandler(object sender, FormatVmfsCompletedEventArgs e);
}
