/*
 * Loads invoices from the local database. When online, it syncs them through the offline sync
 * manager and reloads. A pull to refresh syncs when online, always reloads and then clears the
 * refreshing flag. Each load replaces the Invoices collection instead of editing it. Download
 * opens the invoice's URI with the platform's default handler.
 */
using RenreLia.Infrastructure.RestApi;
using RenreLia.Interfaces;
using RenreLia.Model.Invoice;
using RenreLia.Services;
using Plugin.Connectivity;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace RenreLia.ViewModel.Profile
{
    /// <summary>
    /// The attendee's invoices from the local store, refreshed from the server; Download opens one.
    /// </summary>
    public class InvoiceViewModel : BaseViewModel
    {
        private readonly IInvoiceService _invoiceService;
        private readonly IOfflineSyncManager _offlineSyncManager;
        private readonly IInvoiceUriProvider _invoiceUriProvider;
        private bool _isRefreshing;

        public ObservableCollection<InvoiceDTO> Invoices { get; set; }
        public ICommand RefreshCommand { get; }
        public ICommand DownloadInvoiceCommand { get; }

        public InvoiceViewModel(IInvoiceService invoiceService, IOfflineSyncManager offlineSyncManager, IInvoiceUriProvider invoiceUriProvider,
            IConfigurationService configurationService, ISessionManager sessionManager) : base(configurationService, sessionManager, true, true)
        {
            _invoiceService = invoiceService;
            _offlineSyncManager = offlineSyncManager;
            _invoiceUriProvider = invoiceUriProvider;
            Invoices = new ObservableCollection<InvoiceDTO>();
            RefreshCommand = new Command(async () => await ExecuteRefreshCommand());
            // The command parameter is the tapped invoice.
            DownloadInvoiceCommand = new Command<InvoiceDTO>(DownloadInvoice);
        }

        /// <summary>
        /// Reads only the local database; the network sync runs in AfterInitViewModel.
        /// </summary>
        protected override async Task InitViewModel()
        {
            await LoadInvoices();
        }

        protected override async Task AfterInitViewModel()
        {
            // When offline, the sync is skipped and the list keeps what was already loaded.
            if (CrossConnectivity.Current.IsConnected)
            {
                await _offlineSyncManager.SyncEntities(_invoiceService);
                // Reloads after the sync so the list shows what the sync downloaded.
                await LoadInvoices();
            }
        }

        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set
            {
                _isRefreshing = value;
                OnPropertyChanged("IsRefreshing");
            }
        }

        private async Task LoadInvoices()
        {
            var invoices = await _invoiceService.GetDbInvoices();
            // A new collection is assigned and announced by name, because the Invoices setter
            // raises no change itself.
            Invoices = new ObservableCollection<InvoiceDTO>(invoices);
            OnPropertyChanged("Invoices");
        }

        private async Task ExecuteRefreshCommand()
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                await _offlineSyncManager.SyncEntities(_invoiceService);
            }

            // Reloads even when offline, so the list always matches the local database after a
            // refresh.
            await LoadInvoices();
            // Clearing IsRefreshing ends the refresh state that the view binds to, whether or not
            // a sync ran.
            IsRefreshing = false;
        }

        private void DownloadInvoice(InvoiceDTO invoice)
        {
            // A null command parameter is ignored.
            if (invoice != null)
            {
                Device.OpenUri(_invoiceUriProvider.GetUri(invoice.Id));
            }
        }
    }
}
