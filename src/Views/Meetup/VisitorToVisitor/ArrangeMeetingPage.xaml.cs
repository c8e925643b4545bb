/*
 * Page for arranging a meeting with another attendee. The attendee given to the constructor is
 * kept in a field and copied into the view model whenever the binding context becomes an
 * ArrangeMeetingViewModel.
 */
using RenreLia.Model.Attendees;
using RenreLia.ViewModel.Meetup.VisitorToVisitor;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Views.Meetup.VisitorToVisitor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ArrangeMeetingPage : ContentPage
    {
        private readonly AttendeeDTO _attendee;

        public ArrangeMeetingPage(AttendeeDTO attendee)
        {
            // Set before InitializeComponent, which assigns the BindingContext.
            _attendee = attendee;
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            // A null context, or one of any other type, is left untouched.
            if (BindingContext is ArrangeMeetingViewModel vm)
            {
                vm.Attendee = _attendee;
            }
            base.OnBindingContextChanged();
        }
    }
}
