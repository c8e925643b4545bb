// Stands in for the event platform's remaining calls: event info, push notifications, activity tracking and the app's error log.
using System.Text.Json.Nodes;

namespace RenreLia.Server.Endpoints
{
    public static class Misc
    {
        public static void Map(WebApplication app, Store store)
        {
            app.Get(store, "EventInfo/GetAll", (context, body) => Api.List(store, context, "EventInfos"));
            app.Get(store, "PushNotification/GetAll", (context, body) => Api.List(store, context, "Notifications", notification =>
            {
                var result = notification.DeepClone().AsObject();
                result["EventName"] = store.Event["Name"].DeepClone();
                return result;
            }));
            app.Post(store, "Tracking/SaveUserActivity", (context, body) =>
            {
                body["RegistrationId"] = context.Request.Headers["RegistrationId"].ToString();
                store["Activities"].Add(body);
                return Results.NoContent();
            });
            app.Post(store, "Logger/SaveLog", (context, body) =>
            {
                body["Date"] = store.Now();
                store["Logs"].Add(body);
                return Results.NoContent();
            });
        }
    }
}
