/*
 * Code-behind for a XAML view whose only work is loading its markup when constructed.
 */
using RenreLia.Infrastructure.ViewModelLocator;
using Xamarin.Forms.Xaml;

namespace RenreLia.Views.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BadgeLoginScannerView
    {
        public BadgeLoginScannerView()
        {
            // Creates the controls declared in the paired XAML, which is compiled at build time.
            InitializeComponent();
        }
    }
}
