// Phone platform stand-in: the main (UI) thread, timers, screen and the platform services Xamarin.Forms asks the phone for.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace RenreLia.PhonePlatform
{
    /// <summary>
    /// The app's one main thread: runs what is posted to it in order, and is the
    /// SynchronizationContext there, so awaits in app code come back to it.
    /// </summary>
    internal sealed class MainThread : SynchronizationContext
    {
        private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        private readonly Thread _thread;
        private int _operations;

        public MainThread()
        {
            _thread = new Thread(() =>
            {
                SetSynchronizationContext(this);
                foreach (var action in _queue.GetConsumingEnumerable())
                {
                    Run(action);
                }
            }) { IsBackground = true, Name = "Phone main thread" };
            _thread.Start();
        }

        public bool IsCurrent => Thread.CurrentThread == _thread;

        /// <summary>
        /// Nothing queued and no async void method (OnStart, an async command, ...) begun here still running.
        /// </summary>
        public bool IsIdle => Volatile.Read(ref _operations) == 0 && _queue.Count == 0;

        public override SynchronizationContext CreateCopy() => this;

        public override void OperationStarted() => Interlocked.Increment(ref _operations);

        public override void OperationCompleted() => Interlocked.Decrement(ref _operations);

        public override void Post(SendOrPostCallback d, object state) => _queue.Add(() => d(state));

        public override void Send(SendOrPostCallback d, object state) => Invoke(() => { d(state); return true; }, Timeout.Infinite);

        /// <summary>
        /// Runs one queued action on the main thread itself (a wait there keeps the app going).
        /// </summary>
        public void PumpOne(int timeoutMs)
        {
            if (_queue.TryTake(out var action, timeoutMs))
            {
                Run(action);
            }
        }

        public T Invoke<T>(Func<T> func, int timeoutMs)
        {
            if (IsCurrent)
            {
                return func();
            }
            var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            _queue.Add(() =>
            {
                try
                {
                    done.SetResult(func());
                }
                catch (Exception e)
                {
                    done.SetException(e);
                }
            });
            if (!((IAsyncResult)done.Task).AsyncWaitHandle.WaitOne(timeoutMs))
            {
                throw new TimeoutException("The phone's main thread is busy.");
            }
            return done.Task.GetAwaiter().GetResult();
        }

        private static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                // An exception no one catches on the main thread would end the app on a phone.
                Phone.Errors.Add(e);
                Console.Error.WriteLine("Unhandled on the phone's main thread: " + e);
            }
        }
    }

    internal sealed class PlatformServices : IPlatformServices
    {
        private static readonly HttpClient Http = new HttpClient();
        private readonly HashSet<Timer> _timers = new HashSet<Timer>();

        public bool IsInvokeRequired => !Phone.Main.IsCurrent;

        public string RuntimePlatform => Device.Android;

        /// <summary>
        /// This is always Light here, whereas Xamarin.Forms on a device reports the theme the user
        /// has chosen.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => Phone.Main.Post(_ => action(), null);

        public Ticker CreateTicker() => new PhoneTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(input))).Replace("-", "").ToLowerInvariant();
            }
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Header: return 96;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Caption: return 12;
                default: return 14;
            }
        }

        /// <summary>
        /// Every name gives Color.Default here; on Android, Xamarin.Forms resolves the name to one
        /// of the platform's colours.
        /// </summary>
        public Color GetNamedColor(string name) => Color.Default;

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => Http.GetStreamAsync(uri, cancellationToken);

        public IIsolatedStorageFile GetUserStoreForApplication() => new LocalStore();

        /// <summary>
        /// Here the link is only recorded in Phone's list of opened links; on Android,
        /// Xamarin.Forms starts an activity to open it.
        /// </summary>
        public void OpenUriAction(Uri uri) => Phone.Record(uri.ToString());

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => Phone.Main.Post(__ =>
            {
                if (callback())
                {
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                }
                else
                {
                    lock (_timers)
                    {
                        _timers.Remove(timer);
                    }
                    timer.Dispose();
                }
            }, null));
            lock (_timers)
            {
                _timers.Add(timer);
            }
            timer.Change(interval, Timeout.InfiniteTimeSpan);
        }

        public void QuitApplication() => Phone.App?.SendSleep();

        /// <summary>
        /// Nothing is drawn, so a native control asks for no room.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(Size.Zero);
    }

    /// <summary>
    /// Animation frames, about 60 a second, on the main thread.
    /// </summary>
    internal sealed class PhoneTicker : Ticker
    {
        private Timer _timer;

        protected override void EnableTimer() => _timer = new Timer(_ => Phone.Main.Post(__ => SendSignals(), null), null, 0, 16);

        protected override void DisableTimer()
        {
            _timer?.Dispose();
            _timer = null;
        }
    }

    internal sealed class PhoneScreen : DeviceInfo
    {
        /// <summary>
        /// Screen sizes and the scaling factor are fixed here, and the orientation stays Portrait;
        /// on a device, Xamarin.Forms reads them from the display.
        /// </summary>
        public PhoneScreen()
        {
            CurrentOrientation = DeviceOrientation.Portrait;
        }

        public override Size PixelScreenSize => new Size(1080, 2340);

        public override Size ScaledScreenSize => new Size(360, 780);

        public override double ScalingFactor => 3;
    }

    /// <summary>
    /// The app's own storage (Forms keeps its image cache there): files under the local data folder.
    /// </summary>
    internal sealed class LocalStore : IIsolatedStorageFile
    {
        private static string Full(string path) => Path.Combine(Phone.LocalFolder, path);

        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));

        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult<Stream>(File.Open(Full(path), mode, access));

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(File.Open(Full(path), mode, access, share));
    }
}
