namespace RenreLia.Interfaces
{
    /// <summary>
    /// Implemented by the platform: registers the device with the push platform.
    /// </summary>
    public interface IPushNotificationProvider
    {
        void RegisterForPushNotification();
    }
}
