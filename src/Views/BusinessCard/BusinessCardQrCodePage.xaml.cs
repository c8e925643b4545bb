/*
 * Code-behind for a XAML page that only builds its compiled layout and adds no behaviour of its
 * own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Views.BusinessCard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BusinessCardQrCodePage : ContentPage
    {
        public BusinessCardQrCodePage()
        {
            InitializeComponent();
        }
    }
}
