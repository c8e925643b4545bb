using RenreLia.Model.Exhibitor;
using RenreLia.ViewModel.Meetup.VisitorToExhibitor;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Views.Meetup.VisitorToExhibitor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ArrangeMeetingPage : ContentPage
    {
        private readonly ExhibitorDTO _exhibitor;

        public ArrangeMeetingPage(ExhibitorDTO exhibitor)
        {
            // Set before InitializeComponent, which assigns the BindingContext.
            _exhibitor = exhibitor;
            InitializeComponent();
        }

        /// <summary>
        /// The exhibitor's free time slots are loaded once the view model knows the exhibitor.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            if (BindingContext is ArrangeMeetingViewModel vm)
            {
                vm.Exhibitor = _exhibitor;
                vm.LoadTimeSlots();
            }
            base.OnBindingContextChanged();
        }
    }
}
