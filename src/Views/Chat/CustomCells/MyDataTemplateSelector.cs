using Xamarin.Forms;
using RenreLia.Interfaces;
using RenreLia.Services;

namespace RenreLia.Views.Chat.CustomCells
{
    public class MyDataTemplateSelector : DataTemplateSelector
    {
        private readonly ISessionManager _sessionManager;

        readonly DataTemplate incomingDataTemplate;
        readonly DataTemplate outgoingDataTemplate;

        public MyDataTemplateSelector()
        {
            _sessionManager = new SessionManager();

            // Retain instances!
            this.incomingDataTemplate = new DataTemplate(typeof(IncomingViewCell));
            this.outgoingDataTemplate = new DataTemplate(typeof(OutgoingViewCell));
        }

        /// <summary>
        /// Items that are not a MessageDTO get no template. The user's own messages get the outgoing
        /// template, the others the incoming one.
        /// </summary>
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            var messageDto = item as Model.Chat.MessageDTO;

            if (messageDto == null) return null;

            return messageDto.FromUserId == _sessionManager.Registration?.RegistrationId ? outgoingDataTemplate : incomingDataTemplate;
        }
    }
}
