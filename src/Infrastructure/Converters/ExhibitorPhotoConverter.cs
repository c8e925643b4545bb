namespace RenreLia.Infrastructure.Converters
{
    /// <summary>
    /// An exhibitor's logo or offer photo by its image id.
    /// </summary>
    public class ExhibitorPhotoConverter : ImageConverter
    {
    }
}
