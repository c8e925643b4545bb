/*
 * A Xamarin.Forms view that shows a titled list of filter options under an image, applies the
 * option the user taps to a parent view model, and then pops the current page. The constructor
 * binds the inner list, label and image to this view's own bindable properties. Callers set
 * ItemsSource, Title and ImageSource on the view itself, and BindingContext stays free for
 * choosing the tap behaviour. The type of BindingContext decides which kind of ParentViewModel is
 * updated and how. If BindingContext and ParentViewModel do not pair up, nothing is changed, but
 * the page is still popped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RenreLia.Model.Exhibitor;
using RenreLia.Model.Seminar;
using RenreLia.ViewModel;
using RenreLia.ViewModel.Exhibitor;
using RenreLia.ViewModel.Programme;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Infrastructure.CustomPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SingleSelectFilterPage : ContentView
    {
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(string), typeof(SingleSelectFilterPage), null, BindingMode.TwoWay);

        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SingleSelectFilterPage), null, BindingMode.TwoWay);
        
        public static readonly BindableProperty ParentViewModelProperty =
            BindableProperty.Create(nameof(ParentViewModel), typeof(BaseViewModel), typeof(SingleSelectFilterPage), null, BindingMode.TwoWay);

        public static readonly BindableProperty ImageSourceProperty =
            BindableProperty.Create(nameof(ImageSource), typeof(ImageSource), typeof(SingleSelectFilterPage), null, BindingMode.TwoWay);

        public ImageSource ImageSource
        {
            get => (ImageSource) GetValue(ImageSourceProperty);
            set => SetValue(ImageSourceProperty, value);
        }

        public SingleSelectFilterPage()
        {
            InitializeComponent();

            // Each binding uses source: this, so these controls follow this view's properties and
            // not whatever BindingContext the view is given.
            FilterListView.SetBinding(ItemsView<Cell>.ItemsSourceProperty,
                new Binding(nameof(ItemsSource), source: this));
            TitleLabel.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));
            Image.SetBinding(Image.SourceProperty, new Binding(nameof(ImageSource), source: this));
        }

        public IEnumerable ItemsSource
        {
            get => (IEnumerable) GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public string Title
        {
            get => (string) GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public BaseViewModel ParentViewModel
        {
            get => (BaseViewModel) GetValue(ParentViewModelProperty);
            set => SetValue(ParentViewModelProperty, value);
        }

        /// <summary>
        /// Fires when a row is tapped. If the tapped item is null, nothing happens and the page is
        /// not popped.
        /// </summary>
        private async void Handle_ItemTapped(object sender, ItemTappedEventArgs itemTapped)
        {
            if (itemTapped.Item != null)
            {
                switch (BindingContext)
                {
                    // Choosing a track clears the theatre, and choosing a theatre clears the
                    // tracks, so only one of the two filters is set at a time.
                    case SearchByTrackViewModel _:
                        if (ParentViewModel is ProgramViewModel trackParent)
                        {
                            // The single tapped track is wrapped in a one-element list because
                            // SeminarTracks holds a list.
                            trackParent.SeminarTracks = 
                                new List<SeminarTrackDTO> {(SeminarTrackDTO) itemTapped.Item};
                            trackParent.SeminarTheatre = null;
                        }
                        break;
                    case SearchByTheatreViewModel _:
                        if (ParentViewModel is ProgramViewModel theatreParent)
                        {
                            theatreParent.SeminarTheatre = 
                                (SeminarTheatreDTO) itemTapped.Item;
                            theatreParent.SeminarTracks = null;
                        }
                        break;
                    case FilterByProductsViewModel _:
                        if (ParentViewModel is ExhibitorViewModel exhibitorParent)
                        {
                            var product = (ExhibitorProductDTO) itemTapped.Item;
                            // An AnswerId of 0 clears the selection by storing null; any other
                            // value, such as 5, is stored as the selection.
                            exhibitorParent.ExhibitorSelection = product.AnswerId == 0 ? (int?) null : product.AnswerId;
                            // The search text is passed only while search is visible, otherwise
                            // null. The reload is awaited before the page is popped.
                            await exhibitorParent.LoadAndFilter(exhibitorParent.SearchVisible ? exhibitorParent.SearchText : null);
                        }
                        break;
                }

                // The sender is cast to ListView to clear its selected row after navigating back.
                await Navigation.PopAsync();
                ((ListView) sender).SelectedItem = null;
            }
        }

        /// <summary>
        /// Closes the filter without changing any selection on the parent view model.
        /// </summary>
        private async void HideFilter_OnTapped(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }
    }
}
