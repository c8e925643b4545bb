/*
 * Builds the URI of a stored image, with optional width and height.
 */
using System;

namespace RenreLia.Infrastructure.RestApi
{
    public interface IImageUriProvider
    {
        Uri GetUri(Guid imageId, int? width = default(int?), int? height = default(int?));
    }
}
