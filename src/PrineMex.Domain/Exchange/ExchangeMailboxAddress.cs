namespace PrineMex.Domain.Exchange
{
    /// <summary>
    /// Entity mapped by ExchangeMailboxAddressMap.
    /// </summary>
    public class ExchangeMailboxAddress
    {
        public int Id { get; set; }

        public int MailboxId { get; set; }

        public string Address { get; set; }
    }
}
