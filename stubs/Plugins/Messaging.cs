// Stands in for Plugin.Messaging: e-mails and phone calls are recorded in CrossMessaging, not sent.
using System.Collections.Generic;

namespace Plugin.Messaging
{
    public static class CrossMessaging
    {
        public static MessagingImplementation Current { get; } = new MessagingImplementation();

        public static List<EmailMessage> SentEmails { get; } = new List<EmailMessage>();

        public static List<string> DialledNumbers { get; } = new List<string>();
    }

    public class MessagingImplementation
    {
        public EmailTask EmailMessenger { get; } = new EmailTask();

        public PhoneCallTask PhoneDialer { get; } = new PhoneCallTask();
    }

    public class EmailTask
    {
        /// <summary>
        /// Fixed true, where the plugin reports whether the device can send mail.
        /// </summary>
        public bool CanSendEmail => true;

        public void SendEmail(EmailMessage message) => CrossMessaging.SentEmails.Add(message);
    }

    public class PhoneCallTask
    {
        /// <summary>
        /// Fixed true, where the plugin asks the device.
        /// </summary>
        public bool CanMakePhoneCall => true;

        public void MakePhoneCall(string number) => CrossMessaging.DialledNumbers.Add(number);
    }

    public class EmailMessage
    {
        public List<string> To { get; } = new List<string>();
    }

    public class EmailMessageBuilder
    {
        private readonly EmailMessage _message = new EmailMessage();

        public EmailMessageBuilder To(string to)
        {
            _message.To.Add(to);
            return this;
        }

        public EmailMessage Build() => _message;
    }
}
