/*
 * Builds image download URIs under the configured HTTPS service URL and adds either size
 * parameters or the client id to the query.
 */
using System;

namespace RenreLia.Infrastructure.RestApi
{
    public class ImageUriProvider : IImageUriProvider
    {
        private readonly IConfiguration _configuration;

        public ImageUriProvider(IConfiguration configuration)
        {
            _configuration = configuration;
        }

        public Uri GetUri(Guid imageId, int? width = default(int?), int? height = default(int?))
        {
            //returns image of specific width and height
            if (height.HasValue && width.HasValue)
            {
                // A sized request never carries the client id, even when one is configured.
                return new Uri($"{_configuration.HttpsServiceUrl}image/get/{imageId}?width={width}&height={height}");
            }
            // This branch runs when either size is missing, so width 200 with a null height still
            // gives the plain image URL. HttpsServiceUrl is joined with no separator, so it needs
            // its own trailing slash.
            return new Uri($"{_configuration.HttpsServiceUrl}image/get/{imageId}{(_configuration.ClientId.HasValue ? $"?clientId={_configuration.ClientId.Value}" : "")}");
        }
    }
}
