using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace RenreLia.Views.Meetup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MeetingDetailsPage : ContentPage
    {
    }
}
