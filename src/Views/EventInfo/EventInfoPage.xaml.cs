/*
 * Lists event-info items and opens an EventInfoDetailsPage for the item that is tapped or
 * selected. The header label joins a welcome text with the current event's name, which is read
 * from a SessionManager created here. Refreshing goes through the bound EventInfoViewModel, and on
 * UWP a toolbar button is added for it.
 */
using RenreLia.Model.EventInfo;
using RenreLia.ViewModel.EventInfo;
using Unity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using RenreLia.Interfaces;
using RenreLia.Services;
using System.Linq;

namespace RenreLia.Views.EventInfo
{
    public partial class EventInfoPage : ContentPage
    {
        readonly ISessionManager _sessionManager;

        public Label EventNameLabel => eventName;

        public EventInfoPage()
        {
            _sessionManager = new SessionManager();
            InitializeComponent();

            Title = RenreLia.Resources.AppResource.EventInfo_Title;

            if (Device.RuntimePlatform == Device.UWP)
            {
                // The command is read from BindingContext as it stands during construction. If
                // that is not an EventInfoViewModel, the command is null.
                ToolbarItems.Add(new ToolbarItem
                {
                    Icon = new FileImageSource() { File = "sync64.png" },
                    Text = RenreLia.Resources.AppResource.Global_Refresh,
                    Command = (BindingContext as EventInfoViewModel)?.RefreshCommand
                });
            }
            var eventFormattedString = new FormattedString();

            eventFormattedString.Spans.Add(new Span()
            {
                Text = RenreLia.Resources.AppResource.MenuPage_Welcome.ToUpper()
            });

            // A null event name yields an empty bold span, so only the welcome text shows.
            eventFormattedString.Spans.Add(new Span()
            {
                Text = _sessionManager.Event.Name?.ToUpper() ?? "",
                FontAttributes = FontAttributes.Bold
            });

            eventName.FormattedText = eventFormattedString;
        }

        public async void OnRefresh(object sender, EventArgs e)
        {
            // EndRefresh is called only after the view model finishes, which stops the list's
            // pull-to-refresh indicator. A sender that is not a ListView is skipped.
            await (BindingContext as EventInfoViewModel).Refresh();

            (sender as ListView)?.EndRefresh();
        }

        void EventInfo_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            Navigation.PushAsync(new EventInfoDetailsPage(e.Item as EventInfoDTO));
        }

        void OnCollectionViewSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing SelectedItem below raises this handler again with an empty selection; this
            // check makes that second call return.
            if (e.CurrentSelection.FirstOrDefault() == null)
            {
                return;
            }

            var collection = (CollectionView)sender;

            Navigation.PushAsync(new EventInfoDetailsPage((EventInfoDTO)collection.SelectedItem));

            // Resetting the selection lets the same item be chosen again later.
            collection.SelectedItem = null;
        }
    }   
}
