using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.DAL;
using LS.Models;
using LS.Models.Exchange;

namespace LS.Controllers.Exchange
{
    /// <summary>
    /// The Exchange mailboxes and users of the inventory.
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

        /// <summary>
        /// The Exchange user with the given e-mail address or account name (of the given domain),
        /// with its server, licences, mailboxes and groups; null when there is none.
        /// </summary>
        public ExchangeUser GetUser(string domain, string username, string email)
        {
            ExchangeUser user = ModelLoader.Load<ExchangeUser>(_repository.GetUser(username, email)).FirstOrDefault();
            if (user == null)
            {
                return null;
            }
            user.Domain = domain;
            user.Server = ModelLoader.Load<ExchangeServer>(_repository.GetServer(user.ServerId)).FirstOrDefault();
            user.Licenses = ModelLoader.Load<ExchangeLicense>(_repository.GetUserLicenses(user.UserId));
            user.Mailboxes = ModelLoader.Load<ExchangeMailbox>(_repository.GetMailboxes(user.ServerId, string.IsNullOrEmpty(user.WindowsEmailAddress) ? email : user.WindowsEmailAddress));
            foreach (ExchangeMailbox mailbox in user.Mailboxes)
            {
                mailbox.Addresses = _repository.GetMailboxAddresses(mailbox.Id).Rows.Cast<DataRow>().Select(r => r["address"].ToString()).ToList();
            }
            user.Groups = ModelLoader.Load<ExchangeGroup>(_repository.GetUserGroups(user.UserId));
            return user;
        }
    }
}
