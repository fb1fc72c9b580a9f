using System.Collections.Generic;
using LS.DAL;
using LS.Models;
using LS.Models.Exchange;

namespace LS.Controllers.Exchange
{
    /// <summary>
    /// The Exchange mailboxes of the inventory.
    /// </summary>
    public class ExchangeController
    {
        private readonly ExchangeRepository _repository;

        public ExchangeController(ExchangeRepository repository)
        {
            _repository = repository;
        }

        public List<ExchangeMailbox> GetFullestMailboxes(int top, string domain)
        {
            return ModelLoader.Load<ExchangeMailbox>(_repository.GetFullestMailboxes(top, domain));
        }
    }
}
