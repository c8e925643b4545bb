namespace RenreLia.Infrastructure.Helpers
{
    /// <summary>
    /// Implemented by the platform: the base URL of the app's local files for a WebView.
    /// </summary>
    public interface IFileHelper
    {
        string BaseUrl { get; }
    }
}
