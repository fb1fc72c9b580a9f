using System.Collections.Generic;

namespace PrineMex.Domain.Exchange
{
    /// <summary>
    /// Entity mapped by ExchangeLicenseMap.
    /// </summary>
    public class ExchangeLicense
    {
        public int Id { get; set; }

        public int ServerId { get; set; }

        public string ProductName { get; set; }

        public string UnitLabel { get; set; }

        public string LicenseName { get; set; }

        public virtual ICollection<ExchangeUser> Users { get; set; } = new List<ExchangeUser>();
    }
}
