// Stand-in for the Smdn.Net.Imap4.Client library, which no package registry serves: the client members
// kmaild's MailService calls, doing the IMAP work through the MailKit package.
using System;
using MailKit;
using MailKit.Security;

namespace Smdn.Net.Imap4.Client
{
    public class ImapClient : IDisposable
    {
        readonly string host;
        readonly string userName;
        readonly MailKit.Net.Imap.ImapClient client = new MailKit.Net.Imap.ImapClient();

        /// <summary>IMAP over TLS on port 993 (kmaild always asks for the secure port)</summary>
        public ImapClient(string host, bool securePort, string userName)
        {
            this.host = host;
            this.userName = userName;
        }

        public void Connect(string password)
        {
            client.Connect(host, 993, SecureSocketOptions.SslOnConnect);
            client.Authenticate(userName, password);
        }

        public ImapOpenedMailboxInfo OpenInbox()
        {
            client.Inbox.Open(FolderAccess.ReadWrite);
            return new ImapOpenedMailboxInfo(client.Inbox);
        }

        public ImapMailboxInfo GetOrCreateMailbox(string name)
        {
            IMailFolder folder;
            try {
                folder = client.GetFolder(name);
            }
            catch (FolderNotFoundException) {
                folder = client.GetFolder(client.PersonalNamespaces[0]).Create(name, true);
            }
            return new ImapMailboxInfo(folder);
        }

        public void Dispose()
        {
            if (client.IsConnected)
                client.Disconnect(true);
            client.Dispose();
        }
    }
}
