namespace Vim25Api {
    
    
    /// <remarks/>
    public delegate void SendTestNotificationCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
