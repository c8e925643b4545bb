// Stands in for Version.Plugin: the running app's version, from the app assembly.
using System.Reflection;
using Xamarin.Forms;

namespace Version.Plugin
{
    public static class CrossVersion
    {
        public static VersionImplementation Current { get; } = new VersionImplementation();
    }

    public class VersionImplementation
    {
        public string Version => (Application.Current?.GetType().Assembly ?? Assembly.GetEntryAssembly()).GetName().Version.ToString();
    }
}
