/*
 * Contract for storing an incoming push notification message, reading stored notifications back,
 * and handling an opened notification from its click action and link.
 */
using RenreLia.Model.PushNotifications;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RenreLia.Interfaces
{
    public interface IPushNotificationService : IOfflineService
    {
        Task SavePushNotification(string message);

        Task<List<PushNotification>> GetDbPushNotifications();
        Task HandlePushNotificationOpened(string clickAction, string link);
    }
}
