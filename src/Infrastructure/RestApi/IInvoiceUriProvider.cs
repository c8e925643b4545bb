/*
 * Builds the URI from which an invoice is opened by its id.
 */
using System;

namespace RenreLia.Infrastructure.RestApi
{
    public interface IInvoiceUriProvider
    {
        Uri GetUri(Guid invoiceId);
    }
}
