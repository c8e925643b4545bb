/*
 * Fixed settings read through IConfiguration; the base address is read from the environment once
 * per instance, and the culture is fixed at en-GB.
 */
using System;
using System.Globalization;
using RenreLia.Infrastructure.RestApi;

namespace RenreLia.Infrastructure
{
    /// <summary>
    /// Every service address derives from RENRELIA_SERVICE_URL (default http://localhost:5080/).
    /// </summary>
    public class Configuration : IConfiguration
    {
        private readonly string BaseUrl = Environment.GetEnvironmentVariable("RENRELIA_SERVICE_URL") ?? "http://localhost:5080/";

        public Guid RenreLiaId { get; } = new Guid("7d3c1f4e-5b2a-4c8e-9f61-2a0b8e4d6c17");
        public Guid? ClientId => null;
        public string ServiceUrl => BaseUrl;
        public string HttpsServiceUrl => BaseUrl;
        public string DocumentsServiceUrl => BaseUrl;
        public CultureInfo Culture { get; } = new CultureInfo("en-GB");

        /// <summary>
        /// Every service type, like every URL property above, maps to the same base address;
        /// ClientId is always null.
        /// </summary>
        public string GetServiceUrl(ERestServiceType serviceType) => BaseUrl;
    }
}
