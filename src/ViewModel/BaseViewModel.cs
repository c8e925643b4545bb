/*
 * Base class for view models that load their data through InitCommand and reload it when the
 * session's current venue data group changes. Subclasses override InitViewModel and
 * AfterInitViewModel, and both run through Executor. Executor can wrap the work in a loading
 * indicator, updates settings after a page's first load while online, and then raises a change for
 * IsDisconnected.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using RenreLia.Interfaces;
using RenreLia.Resources;
using MvvmHelpers;
using Plugin.Connectivity;
using Xamarin.Forms;

namespace RenreLia.ViewModel
{
    public abstract class BaseViewModel : ObservableObject
    {
        private readonly IConfigurationService _configurationService;
        private int? _currentDataGroupId;
        private bool _isPage;

        public ICommand InitCommand { get; set; }
        protected bool IsInitialized { get; set; }

        public bool IsDisconnected
        {
            get { return !CrossConnectivity.Current.IsConnected; }
        }


        protected BaseViewModel(IConfigurationService configurationService, ISessionManager sessionManager,
            bool showIndicator = true, bool isPage = true)
        {
            _configurationService = configurationService;
            _isPage = isPage;
            InitCommand = new Command(async () =>
            {
                // Loads on the first run, then again only when the group id differs: a stored 3
                // against a current 5 reloads, but null against null does not.
                if (IsInitialized == false || sessionManager.CurrentVenueDataGroup?.Id != _currentDataGroupId)
                {
                    _currentDataGroupId = sessionManager.CurrentVenueDataGroup?.Id;
                    await Executor(InitViewModel, showIndicator);
                    IsInitialized = true;
                    await Executor(AfterInitViewModel, false);
                }
            });
        }

        protected virtual async Task Executor(Func<Task> action, bool showIndicator = true)
        {
            if (showIndicator)
            {
                using (var ai = new CustomActivityIndicator(AppResource.Global_Loading))
                {
                    await ai.Show();
                    await action();
                }
            }
            else await action();
            // Inside InitCommand, IsInitialized is still false only while the first InitViewModel
            // runs, so settings update there and not after AfterInitViewModel or a reload.
            if (!IsDisconnected && !IsInitialized && _isPage) await _configurationService.UpdateSettings();

            OnPropertyChanged("IsDisconnected");
        }

        public virtual async Task OnRefreshRequest()
        {
            await Task.FromResult(0);
        }

        protected virtual async Task InitViewModel()
        {
            await Task.FromResult(0);
        }

        protected virtual async Task AfterInitViewModel()
        {
            await Task.FromResult(0);
        }
    }
}
