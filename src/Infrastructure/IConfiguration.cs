/*
 * App configuration contract: the app and client identifiers, the service base URLs, the culture,
 * and a lookup from REST service type to its URL.
 */
using System;
using System.Globalization;
using RenreLia.Infrastructure.RestApi;

namespace RenreLia.Infrastructure
{
    public interface IConfiguration
    {
        Guid RenreLiaId { get; }
        Guid? ClientId { get; }
        string ServiceUrl { get; }
        string HttpsServiceUrl { get; }
        string DocumentsServiceUrl { get; }
        CultureInfo Culture { get; }
        string GetServiceUrl(ERestServiceType serviceType);
    }
}
