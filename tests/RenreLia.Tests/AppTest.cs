using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using Microsoft.AspNetCore.Builder;
using RenreLia.Infrastructure.DataAccess;
using RenreLia.PhonePlatform;
using RenreLia.Resources;
using RenreLia.ViewModel.ChangeEvent;
using RenreLia.ViewModel.EventContextSelection;
using RenreLia.ViewModel.Exhibitor;
using RenreLia.ViewModel.Login;
using RenreLia.Views.ChangeEvent;
using RenreLia.Views.Exhibitor;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RenreLia.Tests
{
    /// <summary>
    /// Each test gets a fresh stubs/Server (event.json as shipped) on a free loopback port and the
    /// phone stand-in with an empty session; it then drives the app as a user would.
    /// </summary>
    public abstract class AppTest : IDisposable
    {
        /// <summary>The registration of Alice Smith, who logs in by default.</summary>
        protected const string SmithId = "a0000000-0000-0000-0000-000000000001";

        private WebApplication _server;

        static AppTest()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "renrelia-tests-" + Environment.ProcessId));
        }

        protected AppTest()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            ServiceUrl = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/";
            listener.Stop();
            Environment.SetEnvironmentVariable("RENRELIA_SERVICE_URL", ServiceUrl);
            _server = RenreLia.Server.Program.Create(Array.Empty<string>());
            _server.StartAsync().Wait();

            Phone.Start();
            Phone.Invoke(() => Phone.App?.Properties.Clear());
            Phone.Alerts.Clear();
            Phone.Errors.Clear();
            Xamarin.Essentials.Launcher.OpenedUris.Clear();
            Xamarin.Essentials.Browser.OpenedUris.Clear();
        }

        protected string ServiceUrl { get; }

        protected static MasterPage Master => Phone.Invoke(() => (MasterPage)Phone.App.MainPage);

        protected static T ViewModel<T>() where T : class => Phone.Invoke(() => Phone.VisiblePage?.BindingContext as T);

        /// <summary>Starts the app and waits until its start and first page are through.</summary>
        protected static App StartApp(bool isPushNotificationRedirect = false)
        {
            var app = Phone.StartApp(isPushNotificationRedirect);
            Phone.WaitFor(() => Phone.IsIdle, 30000);
            return app;
        }

        /// <summary>Types surname and code on the login page and logs in.</summary>
        protected static void TypeAndLogin(string surname, string code)
        {
            Phone.WaitFor(() => Phone.VisiblePage is Views.Login.LoginRegistrationPage);
            var login = ViewModel<LoginRegistrationViewModel>();
            Phone.Invoke(() =>
            {
                login.Username.Value = surname;
                login.Password.Value = code;
                login.LoginCommand.Execute(null);
            });
            Phone.WaitFor(() => Phone.IsIdle, 30000);
        }

        /// <summary>A first start, logged in as the registration, on the home page.</summary>
        protected static void LogIn(string surname = "Smith", string code = "SMITH1")
        {
            StartApp();
            TypeAndLogin(surname, code);
            Phone.WaitFor(() => Phone.VisiblePage is HomePage && Phone.IsIdle, 30000);
        }

        /// <summary>Picks the side menu's entry with this title and waits for its page.</summary>
        protected static Page OpenMenu(string title)
        {
            Phone.Invoke(() => Master.MenuPage.ListView.SelectedItem = Master.MenuPage.MenuViewModel.MasterPageItems.First(i => i.Title == title));
            Phone.WaitFor(() => Phone.IsIdle, 30000);
            return Phone.VisiblePage;
        }

        /// <summary>The element and every element under it, parents before their children.</summary>
        protected static IEnumerable<Element> Descendants(Element element) =>
            new[] { element }.Concat(element.LogicalChildren.SelectMany(Descendants));

        /// <summary>The first element under this one (itself included) of the type that matches.</summary>
        protected static T Find<T>(Element element, Func<T, bool> match = null) where T : Element =>
            Descendants(element).OfType<T>().FirstOrDefault(found => match == null || match(found));

        /// <summary>The names in the exhibitor list on screen.</summary>
        protected static List<string> ExhibitorNames() =>
            Phone.Invoke(() => ViewModel<ExhibitorViewModel>().Exhibitors.SelectMany(g => g).Select(e => e.Name).ToList());

        /// <summary>Opens the exhibitor list from the menu and taps the named exhibitor.</summary>
        protected static ExhibitorDetailsViewModel OpenExhibitorDetails(string name)
        {
            OpenMenu(AppResource.Home_ExhibitorsList);
            var groups = ViewModel<ExhibitorViewModel>().Exhibitors.ToList();
            var group = groups.FindIndex(g => g.Any(e => e.Name == name));
            Phone.Invoke(() => Find<ListView>(Phone.VisiblePage).NotifyRowTapped(group, groups[group].ToList().FindIndex(e => e.Name == name), null));
            Phone.WaitFor(() => Phone.VisiblePage is ExhibitorDetailsPage && Phone.IsIdle);
            return ViewModel<ExhibitorDetailsViewModel>();
        }

        /// <summary>Taps the event bar, checks the current group is ticked, and taps the named group (null: all events).</summary>
        protected static void ChooseDataGroup(EventContextSelectionViewModel barModel, string name)
        {
            Phone.Invoke(() => barModel.ChangeEventContextCommand.Execute(null));
            Phone.WaitFor(() => Phone.VisiblePage is ChangeEventPage && Phone.IsIdle);
            var change = ViewModel<ChangeEventViewModel>();
            Assert.Equal(new[] { "Robotics Expo", "Food Fair" }, change.VenueDataGroups.Select(g => g.VenueDataGroup.Name));
            Assert.Equal(name != null, change.IsAnyEventSelected);
            Assert.Same(barModel, Infrastructure.ViewModelLocator.ViewModelLocator.EventContextSelectionViewModel);
            if (name == null)
            {
                Phone.Invoke(() => change.SelectAllShowCommand.Execute(null));
            }
            else
            {
                Phone.Invoke(() => Find<ListView>(Phone.VisiblePage)
                    .NotifyRowTapped(change.VenueDataGroups.FindIndex(g => g.VenueDataGroup.Name == name), null));
            }
            Phone.WaitFor(() => Phone.VisiblePage is ExhibitorPage && Phone.IsIdle);
        }

        /// <summary>
        /// Leaves the local store behind the platform, as an earlier download would: the rows that
        /// match are removed and the others dated a month before the platform's changes.
        /// </summary>
        protected static void Outdate<T>(Func<T, bool> removed) where T : new()
        {
            foreach (var row in ConnectionManager.Connection.Table<T>().ToListAsync().Result)
            {
                if (removed(row))
                {
                    ConnectionManager.Connection.DeleteAsync(row).Wait();
                    continue;
                }
                typeof(T).GetProperty("LastModifiedDate").SetValue(row, new DateTime(2026, 11, 1));
                ConnectionManager.Connection.UpdateAsync(row).Wait();
            }
        }

        /// <summary>Runs the action while the platform cannot be reached, then starts it again as shipped.</summary>
        protected void WithServerDown(Action action)
        {
            _server.StopAsync().Wait();
            _server.DisposeAsync().AsTask().Wait();
            try
            {
                action();
            }
            finally
            {
                _server = RenreLia.Server.Program.Create(Array.Empty<string>());
                _server.StartAsync().Wait();
            }
        }

        /// <summary>Sends a call to the server as Smith, checks it succeeded, and returns the answer.</summary>
        protected string Send(HttpMethod method, string path, string json)
        {
            var request = new HttpRequestMessage(method, ServiceUrl + path);
            request.Headers.Add("RegistrationId", SmithId);
            if (json != null)
                request.Content = new StringContent(json, Encoding.UTF8, "application/json");
            var response = new HttpClient().SendAsync(request).Result;
            Assert.True(response.IsSuccessStatusCode);
            return response.Content.ReadAsStringAsync().Result;
        }

        public void Dispose()
        {
            Phone.WaitFor(() => Phone.IsIdle, 30000);
            _server.StopAsync().Wait();
            _server.DisposeAsync().AsTask().Wait();
            Assert.Empty(Phone.Errors);
        }
    }
}
