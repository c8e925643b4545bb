// Stands in for Plugin.Connectivity: the network state, connected unless a run or test sets IsConnected to false.
namespace Plugin.Connectivity
{
    using Plugin.Connectivity.Abstractions;

    public static class CrossConnectivity
    {
        public static IConnectivity Current { get; } = new ConnectivityImplementation();
    }

    internal class ConnectivityImplementation : IConnectivity
    {
        public bool IsConnected { get; set; } = true;
    }
}

namespace Plugin.Connectivity.Abstractions
{
    public interface IConnectivity
    {
        bool IsConnected { get; set; }
    }
}
