/*
 * Displays a sponsor image that, unless told otherwise, binds to the shared view model held by the
 * locator. Every binding-context change to that view model type runs its init command, and the
 * click handler forwards to the same view model.
 */
using RenreLia.Infrastructure.ViewModelLocator;
using RenreLia.ViewModel.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Infrastructure.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SponsorBanner : Image
    {
        public SponsorBanner() : this(true)
        { }

        public SponsorBanner(bool autowireViewModel)
        {
            InitializeComponent();

            // Passing false leaves the binding context to be set or inherited from outside.
            if (autowireViewModel)
            {
                BindingContext = ViewModelLocator.ViewModelLocator.SponsorBannerViewModel;
            }
        }

        protected override void OnBindingContextChanged()
        {
            var viewModel = BindingContext as SponsorBannerViewModel;
            viewModel?.InitCommand.Execute(null);
        }

        protected void OnSponsorImageClick(object sender, System.EventArgs e)
        {
            var viewModel = BindingContext as SponsorBannerViewModel;
            viewModel?.OnSponsorImageClick();
        }
    }
}
