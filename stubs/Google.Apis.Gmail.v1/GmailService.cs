// Stand-in for the Gmail API client (Google.Apis.Gmail.v1), which no package registry serves.
// Gmail is a sign-in service that can't be reached here: every send is refused.
using System;
using Google.Apis.Services;

namespace Google.Apis.Gmail.v1.Data
{
    public class Message
    {
        public string Raw { get; set; }
    }
}

namespace Google.Apis.Gmail.v1
{
    public class GmailService
    {
        public static class Scope
        {
            public const string GmailSend = "https://www.googleapis.com/auth/gmail.send";
        }

        public GmailService(BaseClientService.Initializer initializer)
        {
            Users = new UsersResource();
        }

        public UsersResource Users { get; }

        public class UsersResource
        {
            public MessagesResource Messages { get; } = new MessagesResource();
        }

        public class MessagesResource
        {
            public SendRequest Send(Data.Message body, string userId) => new SendRequest();
        }

        public class SendRequest
        {
            public Data.Message Execute() =>
                throw new InvalidOperationException("Gmail stand-in: no account can sign in here, the message is not sent.");
        }
    }
}
