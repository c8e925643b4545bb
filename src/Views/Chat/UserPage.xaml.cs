/*
 * Lists users behind a search bar and opens a chat page for the tapped user. A refresh can start
 * from the Windows toolbar item, from the sync handlers or from pull-to-refresh. Each of these
 * goes through RefreshItems, which wraps its work in an ActivityIndicatorScope. The scope shows
 * the indicator when it is created. When it is disposed, it hides the indicator no sooner than two
 * seconds after it appeared.
 */
using System;
using Xamarin.Forms;
using RenreLia.Model;
using System.Threading.Tasks;

namespace RenreLia.Views.Chat
{
	public partial class UserPage 
    {
        public UserPage()
        {
            InitializeComponent();

            Title = "Users";

            // Only Windows and Windows Phone get a toolbar refresh item, and it refreshes with the
            // indicator shown.
            if (Device.OS is TargetPlatform.Windows || Device.OS is TargetPlatform.WinPhone)
            {
                ToolbarItems.Add(new ToolbarItem
                {
                    Icon = new FileImageSource { File = "sync64.png" },
                    Text = "Refresh",
                    Command = new Command(SyncItems)
                });
            }


            // Both a search submit and each text edit filter using the bar's current text.
            searchBar.SearchButtonPressed += (sender, e) => FilterContacts(searchBar.Text);
            searchBar.TextChanged += (sender, e) => FilterContacts(searchBar.Text);
        }

        async void FilterContacts(string filter)
        {
        }

        public async void SyncItems()
        {
            await RefreshItems(true);
        }

        public async void OnSyncItems(object sender, EventArgs e)
        {
            await RefreshItems(true);
        }

        public async void OnRefresh(object sender, EventArgs e)
        {
            var list = (ListView)sender;
            // The exception is held until after the finally block, so EndRefresh stops the list's
            // refresh state before any alert is shown, even when refreshing throws.
            Exception error = null;
            try
            {
                await RefreshItems(false);
            }
            catch (Exception ex)
            {
                error = ex;
            }
            finally
            {
                list.EndRefresh();
            }

            if (error != null)
                await DisplayAlert("Refresh Error", "Couldn't refresh data (" + error.Message + ")", "OK");
        }

        private async Task RefreshItems(bool showActivityIndicator)
        {
            // Pull-to-refresh passes false here, while the sync paths pass true.
            using (new ActivityIndicatorScope(syncIndicator, showActivityIndicator))
            {
            }
        }

        void Users_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Opens a chat with no chat id, passing the tapped user's id.
            Navigation.PushAsync(new MessagesPage(null, (e.Item as UserQuery).UserId));
        }

        class ActivityIndicatorScope : IDisposable
        {
            bool showIndicator;
            ActivityIndicator indicator;
            Task indicatorDelay;

            public ActivityIndicatorScope(ActivityIndicator indicator, bool showIndicator)
            {
                this.indicator = indicator;
                this.showIndicator = showIndicator;

                if (showIndicator)
                {
                    // The delay starts together with the indicator. If the work takes 500 ms, the
                    // indicator hides about 1500 ms later. If the work takes 3 s, it hides right
                    // after disposal.
                    indicatorDelay = Task.Delay(2000);
                    SetIndicatorActivity(true);
                }
                else
                {
                    // A completed task keeps indicatorDelay non-null, and Dispose never reads it
                    // in this case.
                    indicatorDelay = Task.FromResult(0);
                }
            }

            void SetIndicatorActivity(bool isActive)
            {
                indicator.IsVisible = isActive;
                indicator.IsRunning = isActive;
            }

            public void Dispose()
            {
                if (showIndicator)
                {
                    // The continuation runs on the synchronization context captured when Dispose
                    // is called, so the indicator is switched off on that context.
                    indicatorDelay.ContinueWith(t => SetIndicatorActivity(false), TaskScheduler.FromCurrentSynchronizationContext());
                }
            }
        }
    }
}
