/*
 * Shows one chat's messages in a list bound to an observable collection and keeps the list
 * scrolled to the newest entry. Incoming data is parsed into a MessageDTO on the main thread and
 * appended to that collection. That append raises the collection's change event, which triggers
 * the scroll. Any select or tap in the list clears the selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using RenreLia.Interfaces;
using RenreLia.Services;
using MvvmHelpers;
using RenreLia.Model.Chat;
using Newtonsoft.Json;

namespace RenreLia.Views.Chat
{
	public partial class MessagesPage
    {
        /// <summary>
        /// The single source of rows for MessagesListView, so any add or remove here shows up in
        /// the list.
        /// </summary>
        private readonly ObservableRangeCollection<MessageDTO> _messages;
        private readonly ISessionManager _sessionManager;

        public RClientCommon Client { get; set; }
        private readonly Guid _userId;

        private readonly int? _chatId;

        public MessagesPage(int? chatId, Guid userId)
        {
            _userId = userId;
            _chatId = chatId;

            _messages = new ObservableRangeCollection<MessageDTO>();
            _sessionManager = new SessionManager();

            InitializeComponent();

            MessagesListView.ItemsSource = _messages;

            SendButton.Clicked += SendButton_Clicked;

            // Fires on every kind of change, including removals and resets. An empty collection
            // has no item to scroll to, so it is skipped.
            _messages.CollectionChanged += (sender, e) =>
            {
                if (_messages.Any())
                {
                    // The last item is read before dispatching, so the scroll goes to the item
                    // that was last when the change fired.
                    var target = _messages[_messages.Count - 1];

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        MessagesListView.ScrollTo(target, ScrollToPosition.End, true);
                    });
                }
            };
        }

        async void ClientOnOnDataReceived(object sender, dynamic data)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // The dynamic payload is turned into its string form and parsed as JSON. Wrapping
                // the one message in a list lets AddRange raise a single change notification,
                // which drives the auto-scroll above.
                MessageDTO message = JsonConvert.DeserializeObject<MessageDTO>(Convert.ToString(data));
                _messages.AddRange(new List<MessageDTO> { message });
            });
        }

        private void SendButton_Clicked(object sender, EventArgs e)
        {

        }

        private void OnCompletion(int rateId)
        {
            Device.BeginInvokeOnMainThread(() =>
            {

            });
        }

        private void OnError(Task task)
        {
            Device.BeginInvokeOnMainThread(() =>
            {

            });
        }


        private void MessagesListView_OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clears the selection right after it is made, so no row stays selected.
            MessagesListView.SelectedItem = null;
        }

        private void MessagesListView_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            // A tap also clears the selection, covering taps on a row that was already selected.
            MessagesListView.SelectedItem = null;
        }
    }
}
