/*
 * Uploads an image and returns the service's save response.
 */
using RenreLia.Model.ContactBlock;
using RenreLia.Model.Images;
using RenreLia.Model.Registrations;
using System.Threading.Tasks;

namespace RenreLia.Interfaces
{
    public interface IImageService
    {
        Task<SaveImageResponseDTO> SaveImage(ImageDTO image);
    }
}
