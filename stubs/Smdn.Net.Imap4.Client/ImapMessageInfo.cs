// Stand-in for the Smdn.Net.Imap4.Client library, which no package registry serves: the message,
// envelope and search members kmaild's MailService calls, doing the IMAP work through the MailKit package.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using MailKit;
using MailKit.Search;
using MimeKit;

namespace Smdn.Net.Imap4.Client
{
    public class ImapMessageInfo
    {
        readonly IMailFolder folder;
        readonly IMessageSummary summary;

        internal ImapMessageInfo(IMailFolder folder, IMessageSummary summary)
        {
            this.folder = folder;
            this.summary = summary;
        }

        public string EnvelopeSubject {
            get { return summary.Envelope.Subject; }
        }

        public DateTimeOffset? EnvelopeDate {
            get { return summary.Envelope.Date; }
        }

        public ImapEnvelope Envelope {
            get { return new ImapEnvelope(summary.Envelope); }
        }

        /// <summary>the whole message as sent, line by line</summary>
        public string[] ReadAllLines()
        {
            var lines = new List<string>();
            using (Stream stream = folder.GetStream(summary.UniqueId, string.Empty))
            using (var reader = new StreamReader(stream, Encoding.UTF8)) {
                string line;
                while ((line = reader.ReadLine()) != null)
                    lines.Add(line);
            }
            return lines.ToArray();
        }

        public void MoveTo(ImapMailboxInfo destinationMailbox)
        {
            folder.MoveTo(summary.UniqueId, destinationMailbox.Folder);
        }
    }
}

namespace Smdn.Net.Imap4
{
    public sealed class ImapSearchCriteria
    {
        public static readonly ImapSearchCriteria Unseen = new ImapSearchCriteria(SearchQuery.NotSeen);

        internal readonly SearchQuery Query;

        ImapSearchCriteria(SearchQuery query)
        {
            Query = query;
        }
    }

    public sealed class ImapEnvelope
    {
        public readonly ImapAddress[] From;

        internal ImapEnvelope(MailKit.Envelope envelope)
        {
            From = envelope.From.Mailboxes.Select(n => new ImapAddress(n)).ToArray();
        }
    }

    public sealed class ImapAddress
    {
        public readonly string Mailbox;
        public readonly string Host;

        internal ImapAddress(MailboxAddress address)
        {
            Mailbox = address.LocalPart;
            Host = address.Domain;
        }
    }
}
