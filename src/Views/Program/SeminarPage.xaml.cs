/*
 * Shows the seminar programme as a carousel whose binding context is expected to be a
 * ProgramViewModel once InitializeComponent has run. The constructors set the title and start
 * adding toolbar items. The overloads then narrow the view model to one tag or to a list of
 * tracks. NextClicked and PreviousClicked move the carousel one position within its bounds.
 */
using RenreLia.Resources;
using RenreLia.ViewModel.Programme;
using System;
using System.Collections.Generic;
using CarouselView.FormsPlugin.Abstractions;
using RenreLia.Model.Seminar;
using RenreLia.Model.Tag;
using Xamarin.Forms;
using RenreLia.Model;

namespace RenreLia.Views.Program
{
    public partial class SeminarPage : ContentPage
    {
        public SeminarPage()
        {
            InitializeComponent();

            Title = AppResource.Seminar_Title;
            // This call is not awaited, so the constructor, and any chained overload, continues
            // before the toolbar items exist.
            AddToolbarItems();
        }

        private async void AddToolbarItems()
        {
            // The setting is loaded first, because it decides whether the theatre item is added.
            await (BindingContext as ProgramViewModel).CheckEnableSeminarTheatreSetting();

            // The items are added in this order: track search, then theatre if enabled, then free
            // search.
            ToolbarItem itemSearchByTrack = new ToolbarItem
            {
                Command = (BindingContext as ProgramViewModel).ToggleSearchByTrackCommand,
                Icon = (FileImageSource)"searchByTrack.png",
                Order = ToolbarItemOrder.Secondary,
            };
            this.ToolbarItems.Add(itemSearchByTrack);

            if ((BindingContext as ProgramViewModel).EnableSeminarTheatre)
            {
                ToolbarItem itemSearchByTheatre = new ToolbarItem
                {
                    Command = (BindingContext as ProgramViewModel).ToggleSearchByTheatreCommand,
                    Icon = (FileImageSource)"pin.png",
                    Order = ToolbarItemOrder.Secondary,
                };
                this.ToolbarItems.Add(itemSearchByTheatre);
            }

            ToolbarItem itemSearch = new ToolbarItem
            {
                Command = (BindingContext as ProgramViewModel).ToggleSearchCommand,
                Icon = (FileImageSource)"search.png",
                Order = ToolbarItemOrder.Secondary,
            };
            this.ToolbarItems.Add(itemSearch);
          
        }

        /// <summary>
        /// The chained parameterless constructor runs first, so the cast below relies on the same
        /// binding context. The single tag is wrapped in a one-element list.
        /// </summary>
        public SeminarPage(TagDTO tag) : this()
        {
            (BindingContext as ProgramViewModel).SetTagsToShow(new List<TagDTO>
            {
                tag
            });
        }

        public SeminarPage(List<SeminarTrackDTO> seminarTracks) : this()
        {
            (BindingContext as ProgramViewModel).SetTracksToShow(seminarTracks);
        }

        public void NextClicked(object sender, EventArgs e)
        {
            // With 5 items, positions run from 0 to 4, so position 4 stays where it is.
            if ((SeminarsCarousel.Position) != SeminarsCarousel.ItemsSource?.GetCount() - 1)
            {
                SeminarsCarousel.Position = SeminarsCarousel.Position + 1;
            }
        }

        public void PreviousClicked(object sender, EventArgs e)
        {
            // Position 0 is the first item, so going back stops there.
            if (SeminarsCarousel.Position != 0)
            {
                SeminarsCarousel.Position = SeminarsCarousel.Position - 1;
            }
        }
    }
}
