/*
 * Shows one meeting: the page keeps the meeting given to its constructor and passes it to each
 * MeetingDetailsViewModel set as its binding context.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenreLia.Model.Meetup;
using RenreLia.ViewModel.Meetup;

namespace RenreLia.Views.Meetup {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MeetingDetailsPage : ContentPage {
        private readonly MeetingDTO _meeting;
        public MeetingDetailsPage(MeetingDTO meeting)
		{
		    _meeting = meeting;
			InitializeComponent();
		}

        protected override void OnBindingContextChanged()
        {
            MeetingDetailsViewModel vm = BindingContext as MeetingDetailsViewModel;
            // A null binding context or one of any other type is left untouched.
            if (vm != null) {
                vm.Meeting = _meeting;
            }

            base.OnBindingContextChanged();
        }
    }
}
