/*
 * Looks up and stores log message texts by a SHA-1 hash of their lowercased, trimmed text, cut to
 * 3900 characters. Messages that differ only in case or surrounding whitespace, or that share
 * their first 3900 characters, therefore map to one stored entry. Lookups go to the repository,
 * and GetOrCreateNtLogMessage does its lookup and insert within one context.
 */
using System;
using EntityFramework.Toolkit;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using PrineMex.IBL;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities.Hashing;
using PrineMex.Utilities.Strings;

namespace PrineMex.BL
{
    public class NtlogMessageManager : INtlogMessageManager
    {
        private readonly INtlogMessageRepository _ntlogMessageRespository;
        private readonly IDbContextFactory _dbContextFactory;

        public NtlogMessageManager(INtlogMessageRepository ntlogMessageRepository, IDbContextFactory dbContextFactory)
        {
            _ntlogMessageRespository = ntlogMessageRepository ?? throw new ArgumentNullException(nameof(ntlogMessageRepository));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
        }

        public NtlogMessage GetNtlogMessageByMessage(string eventMessage)
        {
            var hashedMessage = GetHashedMessage(MyStrings.LCase(eventMessage));

            // Passes a null context, so the repository decides which context to use. The text is
            // hashed from MyStrings.LCase of the message.
            return GetMessageByHash(hashedMessage, null);
        }

        /// <summary>
        /// Uses a single ContextManager, so the lookup and any insert share one context.
        /// SaveChanges runs whether or not a row was added.
        /// </summary>
        public NtlogMessage GetOrCreateNtLogMessage(string eventMessage)
        {
            using (var contextManager = new ContextManager(_dbContextFactory))
            {
                var hashedMessage = GetHashedMessage(MyStrings.LCase(eventMessage));

                var ntlogMessage = GetMessageByHash(hashedMessage, contextManager.Context);

                if (ntlogMessage == null)
                {
                    ntlogMessage = new NtlogMessage
                    {
                        Hash = hashedMessage,
                        Message = eventMessage
                    };
                    AddAndSave(ntlogMessage, contextManager.Context);
                }
                contextManager.SaveChanges();

                return ntlogMessage;
            }
        }

        private NtlogMessage GetMessageByHash(string hashedMessage, IDbContext context)
        {
            return _ntlogMessageRespository.GetMessageByHash(hashedMessage, context);
        }

        public void AddAndSave(NtlogMessage ntlogMessage, IDbContext context)
        {
            _ntlogMessageRespository.AddAndSave(ntlogMessage, context);
        }

        /// <summary>
        /// Expects text that is already lowercased. Trimming happens here, before truncation, so
        /// leading spaces do not use up the 3900-character limit.
        /// </summary>
        private static string GetHashedMessage(string eventMessage)
        {
            var hasher = new Sha1Hasher();
            var message = eventMessage.Trim();
            if (message.Length > 3900)
            {
                message = message.Substring(0, 3900);
            }
            return hasher.GetSHA1(message);
        }
    }
}
