// Phone platform stand-in: starts the app, shows its pages, answers its dialogs, and plays the camera and push platform.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenreLia.Infrastructure.Helpers;
using RenreLia.Interfaces;
using RenreLia.Model.PhoneContacts;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Unity;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using ZXing.Net.Mobile.Forms;

namespace RenreLia.PhonePlatform
{
    /// <summary>
    /// A dialog the app showed (Kind: Alert, ActionSheet or Prompt) and the answer it got.
    /// </summary>
    public class PhoneAlert
    {
        public string Kind { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }
        public IReadOnlyList<string> Buttons { get; set; }
        public object Answer { get; set; }
    }

    public static class Phone
    {
        private static readonly object Subscriber = new object();
        private static readonly Queue<object> Replies = new Queue<object>();
        private static List<Page> _shown = new List<Page>();
        private static List<Page> _watched = new List<Page>();
        private static bool _refreshing;
        private static bool _dirty;
        internal static int PushRegistrationCount;

        internal static MainThread Main { get; private set; }

        /// <summary>The app running on the phone.</summary>
        public static Application App { get; private set; }

        /// <summary>Dialogs shown so far, oldest first.</summary>
        public static List<PhoneAlert> Alerts { get; } = new List<PhoneAlert>();

        /// <summary>Exceptions nothing caught on the main thread.</summary>
        public static List<Exception> Errors { get; } = new List<Exception>();

        /// <summary>Contacts saved to the address book.</summary>
        public static List<Contact> Contacts { get; } = new List<Contact>();

        public static int PushRegistrations => PushRegistrationCount;

        /// <summary>Links opened: Device.OpenUri and Launcher in order, then Browser.</summary>
        public static IReadOnlyList<string> OpenedUris
        {
            get
            {
                lock (Xamarin.Essentials.Launcher.OpenedUris)
                {
                    return Xamarin.Essentials.Launcher.OpenedUris.Concat(Xamarin.Essentials.Browser.OpenedUris.Select(u => u.ToString())).ToList();
                }
            }
        }

        /// <summary>The app's local data folder.</summary>
        public static string LocalFolder
        {
            get
            {
                var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "RenreLia");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        /// <summary>The pages on screen from the top modal (else MainPage) down to the page shown.</summary>
        public static IReadOnlyList<Page> PagePath => Invoke(() => PathFrom(Root).ToList());

        /// <summary>The page on screen under any popup (inside the master-detail page: the detail's).</summary>
        public static Page VisiblePage => PagePath.LastOrDefault();

        public static PopupPage TopPopup => PopupNavigation.Instance.PopupStack.LastOrDefault();

        /// <summary>
        /// True when the app has nothing left to do on its main thread: no queued work and no async
        /// void method (OnStart, an async command or OnAppearing started on the main thread) still
        /// running. WaitFor(() => Phone.IsIdle) waits for the app to finish starting or acting.
        /// </summary>
        public static bool IsIdle => Invoke(() => Main.IsIdle);

        /// <summary>E.g. "NavigationPage > LoginRegistrationPage", and " + popup X" over it.</summary>
        public static string Describe() => string.Join(" > ", PagePath.Select(p => p.GetType().Name)) + (TopPopup == null ? "" : " + popup " + TopPopup.GetType().Name);

        public static void Start()
        {
            lock (Subscriber)
            {
                if (Main != null)
                {
                    return;
                }
                Main = new MainThread();
                Device.PlatformServices = new PlatformServices();
                Device.Info = new PhoneScreen();
                Device.SetIdiom(TargetIdiom.Phone);
                DependencyService.RegisterSingleton<ISystemResourcesProvider>(new SystemResources());
                DependencyService.RegisterSingleton<IDeserializer>(new PropertiesFile());
                DependencyService.RegisterSingleton<IFileHelper>(new FileHelper());
                DependencyService.RegisterSingleton<IPhoneContactsService>(new PhoneContactsService());
                DependencyService.RegisterSingleton<IPushNotificationProvider>(new PushNotificationProvider());

                MessagingCenter.Subscribe<Page, AlertArguments>(Subscriber, Page.AlertSignalName, (page, a) =>
                    Answer("Alert", a.Title, a.Message, new[] { a.Accept, a.Cancel }, a.Accept != null, reply => a.SetResult(reply is string s ? s == a.Accept : (bool)reply)));
                MessagingCenter.Subscribe<Page, ActionSheetArguments>(Subscriber, Page.ActionSheetSignalName, (page, a) =>
                {
                    var buttons = (a.Buttons ?? Enumerable.Empty<string>()).Concat(new[] { a.Destruction, a.Cancel }).Where(b => b != null).ToList();
                    Answer("ActionSheet", a.Title, null, buttons, buttons.FirstOrDefault(), reply => a.SetResult((string)reply));
                });
                MessagingCenter.Subscribe<Page, PromptArguments>(Subscriber, Page.PromptSignalName, (page, a) =>
                    Answer("Prompt", a.Title, a.Message, new[] { a.Accept, a.Cancel }, a.InitialValue ?? "", reply => a.SetResult((string)reply)));

                // The popup renderer makes a popup live, so what it asked for before being shown runs now.
                PopupNavigation.Instance.Pushed += (s, e) => e.Page.IsPlatformEnabled = true;
            }
        }

        /// <summary>
        /// Starts the app as the phone does when its icon (or, with isPushNotificationRedirect, a
        /// notification) is tapped, and shows its first page.
        /// </summary>
        public static RenreLia.App StartApp(bool isPushNotificationRedirect = false) => (RenreLia.App)Launch(() => new RenreLia.App(isPushNotificationRedirect));

        public static Application Launch(Func<Application> create)
        {
            Start();
            var launched = Invoke(() =>
            {
                if (App != null)
                {
                    // The app on screen closes first: its pages go, its session is kept.
                    App.PropertyChanged -= OnAppChanged;
                    App.ModalPushed -= OnModalChanged;
                    App.ModalPopped -= OnModalChanged;
                    foreach (var page in Enumerable.Reverse(_shown))
                    {
                        page.SendDisappearing();
                    }
                    _shown.Clear();
                    SaveSession();
                    foreach (var popup in PopupNavigation.Instance.PopupStack)
                    {
                        PopupNavigation.Instance.RemovePageAsync(popup);
                    }
                }
                var app = create();
                Application.Current = app;
                App = app;
                app.PropertyChanged += OnAppChanged;
                app.ModalPushed += OnModalChanged;
                app.ModalPopped += OnModalChanged;
                app.SendStart();
                return app;
            });
            // The first frame comes once the app has started (its tables exist).
            WaitFor(() => Main.IsIdle, 60000);
            Invoke(Refresh);
            return launched;
        }

        /// <summary>Writes Application.Properties to the phone's storage now.</summary>
        public static void SaveSession() => Invoke(() => App?.SavePropertiesAsync());

        /// <summary>Runs the action on the phone's main thread and waits for it.</summary>
        public static void Invoke(Action action) => Invoke(() => { action(); return true; });

        public static T Invoke<T>(Func<T> func) => Main.Invoke(func, 60000);

        /// <summary>
        /// Checks the condition on the main thread until it holds (an exception counts as not yet);
        /// throws TimeoutException after timeoutMs.
        /// </summary>
        public static void WaitFor(Func<bool> condition, int timeoutMs = 15000)
        {
            var clock = Stopwatch.StartNew();
            Exception last = null;
            while (true)
            {
                try
                {
                    if (Main.Invoke(condition, Math.Max(100, timeoutMs - (int)clock.ElapsedMilliseconds)))
                    {
                        return;
                    }
                    last = null;
                }
                catch (Exception e)
                {
                    last = e;
                }
                if (clock.ElapsedMilliseconds >= timeoutMs)
                {
                    string shows;
                    try
                    {
                        shows = Main.Invoke(Describe, 1000);
                    }
                    catch (TimeoutException)
                    {
                        shows = "nothing: its main thread is stuck";
                    }
                    throw new TimeoutException("The phone did not get there in " + timeoutMs + " ms; it shows " + shows + ".", last);
                }
                if (Main.IsCurrent)
                {
                    Main.PumpOne(20);
                }
                else
                {
                    Thread.Sleep(20);
                }
            }
        }

        /// <summary>
        /// The answer for the next dialog: bool or button text for an alert, button text for an
        /// action sheet, text (null: cancelled) for a prompt.
        /// </summary>
        public static void QueueReply(object answer)
        {
            lock (Replies)
            {
                Replies.Enqueue(answer);
            }
        }

        /// <summary>A push message arrives: the app stores it as its notification service does.</summary>
        public static Task ReceivePush(string message) => Invoke(() => RenreLia.App.Container.Resolve<IPushNotificationService>().SavePushNotification(message));

        /// <summary>The user taps a push notification while the app runs.</summary>
        public static Task OpenPush(string clickAction, string link) => Invoke(() => RenreLia.App.Container.Resolve<IPushNotificationService>().HandlePushNotificationOpened(clickAction, link));

        /// <summary>
        /// Holds a QR code with the text before the camera view on screen; false when no camera view
        /// is scanning there.
        /// </summary>
        public static bool ShowCode(string text) => Invoke(() =>
        {
            var scanner = Descendants(TopPopup).Concat(Descendants(VisiblePage)).OfType<ZXingScannerView>().FirstOrDefault();
            return scanner != null && scanner.Show(text);
        });

        internal static void Record(string uri)
        {
            lock (Xamarin.Essentials.Launcher.OpenedUris)
            {
                Xamarin.Essentials.Launcher.OpenedUris.Add(uri);
            }
        }

        private static Page Root
        {
            get
            {
                var modals = App?.NavigationProxy.ModalStack;
                return modals != null && modals.Count > 0 ? modals[modals.Count - 1] : App?.MainPage;
            }
        }

        private static IEnumerable<Page> PathFrom(Page page)
        {
            for (; page != null; page = page is FlyoutPage flyout ? flyout.Detail : (page as IPageContainer<Page>)?.CurrentPage)
            {
                yield return page;
            }
        }

        /// <summary>The pages on screen: the path down, and a master-detail page's menu (always laid out, as on Android).</summary>
        private static IEnumerable<Page> OnScreen(Page page)
        {
            if (page == null)
            {
                return Enumerable.Empty<Page>();
            }
            var inside = page is FlyoutPage flyout ? OnScreen(flyout.Flyout).Concat(OnScreen(flyout.Detail)) : OnScreen((page as IPageContainer<Page>)?.CurrentPage);
            return new[] { page }.Concat(inside);
        }

        private static IEnumerable<Element> Descendants(Element element) =>
            element == null ? Enumerable.Empty<Element>() : new[] { element }.Concat(element.LogicalChildren.SelectMany(Descendants));

        private static void Answer(string kind, string title, string message, IEnumerable<string> buttons, object byDefault, Action<object> setResult)
        {
            object reply;
            lock (Replies)
            {
                reply = Replies.Count > 0 ? Replies.Dequeue() : byDefault;
            }
            lock (Alerts)
            {
                Alerts.Add(new PhoneAlert { Kind = kind, Title = title, Message = message, Buttons = buttons.Where(b => b != null).ToList(), Answer = reply });
            }
            // The user taps once the dialog is up.
            Main.Post(_ => setResult(reply), null);
        }

        private static void OnAppChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Application.MainPage))
            {
                Refresh();
            }
        }

        private static void OnModalChanged(object sender, EventArgs e) => Refresh();

        private static void OnPageChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentPage" || e.PropertyName == "Detail" || e.PropertyName == "Flyout" || e.PropertyName == "Master")
            {
                // After the page has finished changing, as a renderer draws it.
                Main.Post(_ => Refresh(), null);
            }
        }

        /// <summary>
        /// What a renderer does when the screen changes: the pages no longer on screen get
        /// Disappearing (innermost first), then the new ones Appearing (outermost first). Then the
        /// session is saved.
        /// </summary>
        private static void Refresh()
        {
            if (!Main.IsCurrent)
            {
                Main.Post(_ => Refresh(), null);
                return;
            }
            if (_refreshing)
            {
                _dirty = true;
                return;
            }
            _refreshing = true;
            try
            {
                do
                {
                    _dirty = false;
                    var now = OnScreen(Root).ToList();
                    _watched.ForEach(p => p.PropertyChanged -= OnPageChanged);
                    _watched = now;
                    _watched.ForEach(p => p.PropertyChanged += OnPageChanged);
                    foreach (var page in _shown.Except(now).Reverse().ToList())
                    {
                        _shown.Remove(page);
                        page.SendDisappearing();
                    }
                    foreach (var page in now.Where(p => !_shown.Contains(p)))
                    {
                        if (_dirty)
                        {
                            break;
                        }
                        _shown.Add(page);
                        page.IsPlatformEnabled = true;
                        page.SendAppearing();
                    }
                }
                while (_dirty);
            }
            finally
            {
                _refreshing = false;
            }
            App?.SavePropertiesAsync();
        }
    }
}
