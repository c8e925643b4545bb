/*
 * Gamification menu page. The leaderboard button pushes a ScannerPage, and the scan button runs a
 * new ScannerProvider against this page's navigation.
 */
using RenreLia.Infrastructure.CustomPages;
using RenreLia.Infrastructure.Scanner;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Views.Gamification
{
    public partial class GamificationPage : ContentPage
    {
        public GamificationPage()
        {
            InitializeComponent();

            Title = "Gamification";
        }

        void OnLeaderBoardClicked(object sender, System.EventArgs e)
        {
            Navigation.PushAsync(new ScannerPage());
        }

        void OnScanClicked(object sender, System.EventArgs e)
        {
            // A fresh provider is created on every click, so no scanner state carries over between
            // clicks.
            IScannerProvider scanner = new ScannerProvider();

            scanner.Run(Navigation);
        }
    }
}
