/*
 * Uploads an image by POSTing the ImageDTO to the "Image" endpoint through the injected
 * IRestApiClient.
 */
using RenreLia.Infrastructure.RestApi;
using RenreLia.Interfaces;
using RenreLia.Model.ContactBlock;
using RenreLia.Model.Images;
using RenreLia.Model.Registrations;
using System.Threading.Tasks;

namespace RenreLia.Services
{
    public class ImageService : IImageService
    {
        private readonly IRestApiClient _restApiClient;

        public ImageService(IRestApiClient restApiClient)
        {
            _restApiClient = restApiClient;
        }

        public async Task<SaveImageResponseDTO> SaveImage(ImageDTO image)
        {
            var response = await _restApiClient.PostAsync<SaveImageResponseDTO, ImageDTO>(
                "Image",
                image);

            // PostAsync returns a wrapper; only its Result payload is handed back, so callers
            // never see the HTTP status.
            return response.Result;
        }
    }
}
