using RenreLia.Interfaces;
using RenreLia.Model.Invoice;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RenreLia.Services
{
    /// <summary>
    /// Declared in RenreLia.Services, unlike its siblings in RenreLia.Interfaces, so callers
    /// need that namespace.
    /// </summary>
    public interface IInvoiceService : IOfflineService
    {
        Task<List<InvoiceDTO>> GetDbInvoices();
    }
}
