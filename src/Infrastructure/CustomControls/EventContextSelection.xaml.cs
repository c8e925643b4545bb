/*
 * On iOS, parses the device model identifier and gives the event selector extra vertical padding
 * for some models.
 */
using System.Globalization;
using RenreLia.Infrastructure.ViewModelLocator;
using RenreLia.ViewModel.EventContextSelection;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Infrastructure.CustomControls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class EventContextSelection : ContentView
	{
		private const double EPSILON = 0.001;
		public EventContextSelection ()
		{
			InitializeComponent();

			if (DeviceInfo.Platform == DevicePlatform.iOS)
			{
				float deviceVersion;
				// "iPhone12,1" becomes 12.1; if parsing fails, deviceVersion is 0, so no padding
				// is applied.
				float.TryParse(DeviceInfo.Model
					.Replace("iPhone", "").Replace(",", "."), NumberStyles.Float, CultureInfo.InvariantCulture, out deviceVersion);

				// A parsed float doesn't exactly equal the double 10.3, hence the EPSILON match.
				if (deviceVersion > 11
					|| System.Math.Abs(deviceVersion - 10.3) < EPSILON
					|| System.Math.Abs(deviceVersion - 10.6) < EPSILON)
					eventSelector.Padding = new Thickness(0, 10, 0, 25);
			}
		}

	}
}
