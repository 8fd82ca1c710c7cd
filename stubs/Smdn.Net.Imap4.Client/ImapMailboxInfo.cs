// Stand-in for the Smdn.Net.Imap4.Client library, which no package registry serves: the mailbox members
// kmaild's MailService calls, doing the IMAP work through the MailKit package.
using System.Collections.Generic;
using MailKit;

namespace Smdn.Net.Imap4.Client
{
    public class ImapMailboxInfo
    {
        internal readonly IMailFolder Folder;

        internal ImapMailboxInfo(IMailFolder folder)
        {
            Folder = folder;
        }
    }

    public sealed class ImapOpenedMailboxInfo : ImapMailboxInfo
    {
        internal ImapOpenedMailboxInfo(IMailFolder folder) : base(folder)
        {
        }

        /// <summary>the messages matching the criteria, with the given attributes fetched</summary>
        public IEnumerable<ImapMessageInfo> GetMessages(ImapSearchCriteria searchCriteria, ImapMessageFetchAttributeOptions options)
        {
            var items = MessageSummaryItems.UniqueId;
            if ((options & ImapMessageFetchAttributeOptions.StaticAttributes) != 0)
                items |= MessageSummaryItems.Envelope | MessageSummaryItems.InternalDate
                    | MessageSummaryItems.Size | MessageSummaryItems.BodyStructure;
            var uids = Folder.Search(searchCriteria.Query);
            var messages = new List<ImapMessageInfo>();
            foreach (IMessageSummary summary in Folder.Fetch(uids, items))
                messages.Add(new ImapMessageInfo(Folder, summary));
            return messages;
        }
    }

    [System.Flags]
    public enum ImapMessageFetchAttributeOptions
    {
        /// <summary>envelope, internal date, size and body structure: what never changes on a message</summary>
        StaticAttributes = 1,
    }
}
