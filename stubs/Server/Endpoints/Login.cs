// Stands in for the event platform's login calls and the venue set-up downloaded with them (settings, menu, data groups).
using System.Text.Json.Nodes;

namespace RenreLia.Server.Endpoints
{
    public static class Login
    {
        public static void Map(WebApplication app, Store store)
        {
            app.Post(store, "Authentication/Post", (context, body) => Answer(store,
                store.Rows("Registrations").FirstOrDefault(registration => Api.Eq(registration["Surname"], body["Username"]?.ToString().Trim())
                    && Api.Eq(registration["RegCode"], body["Password"]?.ToString().Trim())),
                "The surname or the registration code is wrong."));
            app.Post(store, "Authentication/BadgeAuthentication", (context, body) => Answer(store,
                store.Find("Registrations", "BadgeId", body["BadgeId"]?.ToString().Trim()),
                "This badge is not registered for the event."));
            app.Get(store, "Configuration/GetAllSettings", (context, body) => Api.List(store, context, "Settings"));
            app.Get(store, "Menu/GetAll", (context, body) => Api.List(store, context, "Menu"));
            app.Get(store, "VenueDataGroup/GetAll", (context, body) => Api.List(store, context, "VenueDataGroups"));
        }

        /// <summary>
        /// Success carries the registration, the event and the venue; a failure only the message.
        /// </summary>
        private static IResult Answer(Store store, JsonObject registration, string failure)
        {
            if (registration == null)
            {
                return Api.Json(new JsonObject { ["Message"] = failure });
            }
            var ev = store.Event;
            return Api.Json(new JsonObject
            {
                ["Registration"] = store.Registration(registration),
                ["Event"] = new JsonObject { ["Id"] = ev["Id"].DeepClone(), ["Date"] = ev["Date"].DeepClone(), ["Days"] = ev["Days"].DeepClone(), ["Name"] = ev["Name"].DeepClone() },
                ["VenueId"] = store.VenueId
            });
        }
    }
}
