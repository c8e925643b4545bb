using Xamarin.Forms;

namespace RenreLia.Infrastructure
{
    /// <summary>
    /// Hands the container the platform's implementations registered with DependencyService.
    /// </summary>
    public class DependencyServiceWrapper
    {
        public T Get<T>() where T : class => DependencyService.Get<T>();
    }
}
