/*
 * Handles taps in a topic list: if online, it opens the chosen topic's page, otherwise it shows a
 * no-connection popup.
 */
using System.Linq;
using RenreLia.Model.Community;
using RenreLia.Resources;
using RenreLia.Views.Popups;

using Plugin.Connectivity;
using Rg.Plugins.Popup.Services;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Views.Community
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunityPage : ContentPage
    {
        public CommunityPage()
        {
            InitializeComponent();
        }

        private void OnCollectionViewSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the selection afterwards raises this event again with nothing selected;
            // this check ends that second pass.
            if (e.CurrentSelection.FirstOrDefault() == null) return;
            if (!CrossConnectivity.Current.IsConnected)
            {
                PopupNavigation.PushAsync(new NoWifiPopup());
                return;
            }
            CollectionView collectionView = (CollectionView)sender;
            // The cast requires the list's items to be TopicDTO objects.
            Navigation.PushAsync(new TopicPage((TopicDTO)collectionView.SelectedItem));
        
        ((CollectionView)sender).SelectedItem = null;
        }
    }
}
