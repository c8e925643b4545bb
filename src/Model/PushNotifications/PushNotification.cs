/*
 * One push notification row in SQLite with an auto-assigned id, full and truncated text, event
 * name, elapsed-time text, redirect details and display state flags.
 */
using PCLStorage;
using SQLite;
using System;

namespace RenreLia.Model.PushNotifications
{
    [Table("PushNotification")]
    public class PushNotification
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string Message { get; set; }

        public string MessageTruncated { get; set; }

        public DateTime Date { get; set; }

        public int ClickActionId { get; set; }

        public string RedirectUrl { get; set; }

        public string TimeElapsed { get; set; }

        public string EventName { get; set; }

        public bool IsClickable { get; set; }

        public bool IsExpandable { get; set; }

        public bool IsExpanded { get; set; }

        /// <summary>
        /// True only when both IsExpandable and IsExpanded are set; IsExpanded alone is not enough.
        /// </summary>
        public bool ShowLongNotification
        {
            get
            {
                return this.IsExpandable && this.IsExpanded;
            }
        }
    }
}
