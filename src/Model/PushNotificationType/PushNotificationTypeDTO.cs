namespace RenreLia.Model.PushNotificationType
{
    /// <summary>
    /// The click action a notification carries; 0 is none. Poll is the "1" that
    /// PushNotificationService.HandlePushNotificationOpened takes for a poll.
    /// </summary>
    public enum PushNotificationTypeDTO
    {
        Poll = 1
    }
}
