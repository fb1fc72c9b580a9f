namespace PrineMex.Roundtrip
{
    /// <summary>
    /// The outcome of one processed cloud message, sent back by <see cref="IRoundtripJobExecutor"/>.
    /// </summary>
    public class RoundtripEntity
    {
        public RoundtripEntity(string entityName, string cloudId, string onPremId, string message, int action, bool isSucces)
        {
            EntityName = entityName;
            CloudId = cloudId;
            OnPremId = onPremId;
            Message = message;
            Action = action;
            IsSucces = isSucces;
        }

        public string EntityName { get; }
        public string CloudId { get; }
        public string OnPremId { get; }
        public string Message { get; }
        public int Action { get; }
        public bool IsSucces { get; }
    }
}
