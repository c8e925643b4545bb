/*
 * Content view whose layout is declared in XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Views.ContentCollect
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContentCollectScannerView : ContentView
    {
        public ContentCollectScannerView()
        {
            // Builds the XAML children; x:Name fields stay null until this runs.
            InitializeComponent();
        }
    }
}
