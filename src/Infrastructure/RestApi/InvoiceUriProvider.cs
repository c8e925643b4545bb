/*
 * Builds an invoice download URI under the documents service URL and appends the client id as a
 * query parameter only when one is configured.
 */
using System;

namespace RenreLia.Infrastructure.RestApi
{
    public class InvoiceUriProvider : IInvoiceUriProvider
    {
        private readonly IConfiguration _configuration;

        public InvoiceUriProvider(IConfiguration configuration)
        {
            _configuration = configuration;
        }

        public Uri GetUri(Guid invoiceId)
        {
            return new Uri($"{_configuration.DocumentsServiceUrl}invoice/get/{invoiceId}{(_configuration.ClientId.HasValue ? $"?clientId={_configuration.ClientId.Value}" : "")}");
        }
    }
}
