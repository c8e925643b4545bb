/*
 * Holds one home tile's grid place, its icons and label, and a command that builds the target page
 * by reflection and pushes it. Only Label and LittleIcon raise change notifications, so changing
 * any other property after binding does not update the view.
 */
using System;
using System.Windows.Input;
using MvvmHelpers;
using RenreLia.Interfaces;
using Xamarin.Forms;

namespace RenreLia.ViewModel.HomePage
{
    /// <summary>
    /// One home page tile: its grid place, icon and label, and the page it opens.
    /// </summary>
    public class HomePageMenuItemViewModel : ObservableObject
    {
        private string _label;
        private ImageSource _littleIcon;

        public HomePageMenuItemViewModel(INavigationManager navigationManager)
        {
            // The page is built at tap time from PageToOpen and Params. A null type, or no
            // constructor matching Params, throws inside the async command.
            Command = new Command(async () => await navigationManager.Navigation.PushAsync((Page)Activator.CreateInstance(PageToOpen, Params)));
        }

        public int Row { get; set; }
        public int Column { get; set; }
        /// <summary>
        /// Defaults to 1, so a tile fills one grid cell unless it is set wider.
        /// </summary>
        public int Colspan { get; set; } = 1;
        public Type PageToOpen { get; set; }
        public object[] Params { get; set; }
        public ImageSource Icon { get; set; }
        public ICommand Command { get; }

        public string Label
        {
            get { return _label; }
            set { SetProperty(ref _label, value); }
        }

        public ImageSource LittleIcon
        {
            get { return _littleIcon; }
            set { SetProperty(ref _littleIcon, value); }
        }
    }
}
