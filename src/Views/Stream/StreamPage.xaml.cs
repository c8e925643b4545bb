/*
 * Lists tags. Tapping a tag marks it as selected and opens a SeminarPage built from that tag.
 */
using RenreLia.Model.Seminar;
using RenreLia.Model.Tag;
using RenreLia.ViewModel.Program;
using RenreLia.Views.Program;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Views.Stream
{
    public partial class StreamPage : ContentPage
    {
        public StreamPage()
        {
            InitializeComponent();
        }

        private async void ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item != null)
            {
                TagDTO item = (TagDTO)e.Item;

                if (item != null)
                {
                    // The flag is set before SeminarPage is created, so the new page receives the
                    // tag already marked as selected.
                    item.Selected = true;
                    await Navigation.PushAsync(new SeminarPage(item));
                }
            }
        }
    }
}
