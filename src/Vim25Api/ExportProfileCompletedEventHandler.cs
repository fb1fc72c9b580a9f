namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void ExportProfileCompletedEventHandler(object sender, ExportProfileCompletedEventArgs e);
}
