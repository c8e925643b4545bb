/*
 * Copies the current registration's invoices from the query service into the local repository and
 * serves them from there. DownloadRecords fetches the full list for the session's registration and
 * saves each record. GetDbInvoices reads only the local store, so it returns whatever the last
 * download saved.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RenreLia.Interfaces;
using RenreLia.Infrastructure.DataAccess;
using RenreLia.Infrastructure.RestApi;
using RenreLia.Model.Invoice;

namespace RenreLia.Services
{
    public class InvoiceService : IInvoiceService, IOfflineService
    {
        private readonly IRepository<InvoiceDTO> _invoiceRepository;
        private readonly IRestApiClient _restApiClient;
        private readonly ISessionManager _sessionManager;

        public InvoiceService(IRepository<InvoiceDTO> invoiceRepository, IRestApiClient restApiClient, ISessionManager sessionManager)
        {
            _invoiceRepository = invoiceRepository;
            _restApiClient = restApiClient;
            _sessionManager = sessionManager;
        }

        public async Task<DateTime?> GetLastSyncDate()
        {
            // No sync date is kept here, and DownloadRecords ignores its argument anyway, so every
            // download requests all invoices.
            return null;
        }

        public async Task DownloadRecords(DateTime? lastSyncDate)
        {
            //Get the list of invoices that need to synced with the device
            var records = await _restApiClient.GetAsync<List<InvoiceDTO>>(($"Invoice/GetAll?registrationId={_sessionManager.Registration.RegistrationId}"), ERestServiceType.QueryService);
            // A null response leaves the repository unchanged.
            if (records == null) return;

            foreach (var record in records)
            {
                await _invoiceRepository.SaveOrUpdate(record);
            }
        }

        public async Task<List<InvoiceDTO>> GetDbInvoices()
        {
            return await _invoiceRepository.GetAll();
        }
    }
}
