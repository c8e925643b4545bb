/*
 * Lists scanned registrations and lets the user start another scan. The list is built in the
 * constructor from literal entries that carry only a photo id and a job title. Scanning creates a
 * ScannerProvider and runs it against this page's navigation.
 */
using RenreLia.Infrastructure.CustomPages;
using RenreLia.Infrastructure.Scanner;
using RenreLia.Model.Scanner;
using ZXing.Net.Mobile.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using System.Collections.Generic;

namespace RenreLia.Views.Gamification
{
    public partial class ScannerPage : ContentPage
    {
        ZXingScannerPageCustom _scanPage;

        public ScannerPage()
        {
            InitializeComponent();
            Title = "Gamification";

            // There are seven entries but only three distinct photo ids; several entries share one
            // id and differ only in job title.
            List<ScannerRegistration> scannedPeople = new List<ScannerRegistration>()
            {
                 new ScannerRegistration
                    {
                        PhotoId = new Guid("A5893FFF-E638-4E37-AC59-2B1E6D201D89"),

                        JobTitle = "Security Lead"
                    },
                    new ScannerRegistration
                    {
                        PhotoId = new Guid("58ACD7C3-8516-44C1-8455-600EEDE5180F"),

                        JobTitle = "Chief Technology Officer"
                    },
                    new ScannerRegistration
                    {
                        PhotoId = new Guid("B9D6C0EC-5E7B-461D-BFB2-7501A9950D8F"),

                        JobTitle = "Technical Director"
                    },
                    new ScannerRegistration
                    {
                        PhotoId = new Guid("A5893FFF-E638-4E37-AC59-2B1E6D201D89"),

                        JobTitle = "Developer"
                    },
                    new ScannerRegistration
                    {
                         PhotoId = new Guid("B9D6C0EC-5E7B-461D-BFB2-7501A9950D8F"),

                        JobTitle = "Chairman"
                    },
                    new ScannerRegistration
                    {
                        PhotoId = new Guid("58ACD7C3-8516-44C1-8455-600EEDE5180F"),

                        JobTitle = "Senior Analyst"
                    },
                    new ScannerRegistration
                    {
                        PhotoId = new Guid("B9D6C0EC-5E7B-461D-BFB2-7501A9950D8F"),

                        JobTitle = "Vice President"
                    }

            };

            // The list is assigned once. Since it is a plain List, items added to it later would
            // not show up in the view.
            scanLeads.ItemsSource = scannedPeople;
        }

        void OnScanClicked(object sender, System.EventArgs e)
        {
            // Each click builds a new provider, the same as the scan button on GamificationPage.
            IScannerProvider scanner = new ScannerProvider();

            scanner.Run(Navigation);
        }
    }
}
