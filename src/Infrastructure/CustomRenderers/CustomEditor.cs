using Xamarin.Forms;

namespace RenreLia.Infrastructure.CustomRenderers
{
    /// <summary>
    /// The editor of the community pages; a phone renderer may draw it without the native border.
    /// </summary>
    public class CustomEditor : Editor
    {
    }
}
