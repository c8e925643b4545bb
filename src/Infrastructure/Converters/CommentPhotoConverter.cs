namespace RenreLia.Infrastructure.Converters
{
    /// <summary>
    /// The photo attached to a community comment by its image id.
    /// </summary>
    public class CommentPhotoConverter : ImageConverter
    {
    }
}
