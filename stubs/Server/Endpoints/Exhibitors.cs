// Stands in for the event platform's exhibitor calls: the list, products, favourites, ratings, content collect, offer scans and my journey's scans.
using System.Text.Json.Nodes;

namespace RenreLia.Server.Endpoints
{
    public static class Exhibitors
    {
        public static void Map(WebApplication app, Store store)
        {
            app.Get(store, "Exhibitor/GetAll", (context, body) => Api.List(store, context, "Exhibitors"));
            app.Get(store, "Exhibitor/GetAllExhibitorProducts", (context, body) => Api.List(store, context, "Products"));
            app.Get(store, "Exhibitor/GetAllExhibitorSelections", (context, body) => Api.List(store, context, "Selections"));
            app.Get(store, "Exhibitor/GetExhibitor", (context, body) =>
            {
                var exhibitor = store.Find("Exhibitors", "GroupCode", Api.Query(context, "groupCode"));
                return exhibitor == null ? Results.NotFound() : Api.Json(exhibitor.DeepClone());
            });
            app.Get(store, "Exhibitor/GetFavouriteExhibitorsForRegistration/{registrationId}", (context, body) =>
                Api.Json(store.Rows("Favourites", "RegistrationId", context.Request.RouteValues["registrationId"]).Select(row => row["ExhibitorId"].DeepClone())));
            app.Post(store, "Exhibitor/SaveFavouriteExhibitorsForRegistration", (context, body) =>
            {
                var registrationId = body["RegistrationId"]?.ToString();
                store.Remove("Favourites", row => Api.Eq(row["RegistrationId"], registrationId));
                foreach (var id in body["Exhibitors"]?.AsArray() ?? new JsonArray())
                {
                    store["Favourites"].Add(new JsonObject { ["RegistrationId"] = registrationId, ["ExhibitorId"] = id.ToString() });
                }
                return Results.NoContent();
            });
            app.Post(store, "Rating/Exhibitor", (context, body) => Rate(store, body, "ExhibitorId"));
            app.Get(store, "ContentCollect/GetAll", (context, body) => Api.Json(store.Rows("ContentCollects", "RegistrationId", Api.Query(context, "registrationId"))
                .Select(row => store.Find("Exhibitors", "Id", row["ExhibitorId"])).Where(exhibitor => exhibitor != null).Distinct()
                .Select(exhibitor => new JsonObject
                {
                    ["RegistrationId"] = Api.Query(context, "registrationId"),
                    ["ExhibitorId"] = exhibitor["Id"].DeepClone(),
                    ["ExhibitorName"] = exhibitor["Name"]?.DeepClone(),
                    ["LogoId"] = exhibitor["LogoId"]?.DeepClone(),
                    ["StandNumber"] = exhibitor["StandNumber"]?.DeepClone()
                })));
            app.Post(store, "ContentCollect/Post", (context, body) =>
            {
                var exhibitor = store.Find("Exhibitors", "GroupCode", body["Barcode"]);
                if (exhibitor == null)
                {
                    return Results.NotFound();
                }
                var registrationId = body["RegistrationId"]?.ToString();
                store["ContentCollects"].Add(new JsonObject { ["RegistrationId"] = registrationId, ["ExhibitorId"] = exhibitor["Id"].ToString(), ["ScanDate"] = body["ScanDate"]?.DeepClone() });
                AddScan(store, registrationId, exhibitor["Id"].ToString(), body["ScanDate"]);
                return Results.NoContent();
            });
            app.Post(store, "Scanner/SaveScan", (context, body) =>
            {
                store["Leads"].Add(body.DeepClone());
                AddScan(store, store.Find("Registrations", "BadgeId", body["BadgeId"])?["RegistrationId"]?.ToString(), body["ExhibitorId"]?.ToString(), body["ScanDate"]);
                return Results.NoContent();
            });
            app.Get(store, "Scan", (context, body) => Api.Json(store.Rows("Scans", "RegistrationId", Api.Query(context, "registrationId")).Select(scan => new JsonObject
            {
                ["ScanType"] = scan["ScanType"].DeepClone(),
                ["ScanDate"] = scan["ScanDate"].DeepClone(),
                ["ExhibitorId"] = scan["ExhibitorId"]?.DeepClone(),
                ["ExhibitorName"] = (store.Find("Exhibitors", "Id", scan["ExhibitorId"])?["Name"] ?? scan["ExhibitorName"])?.DeepClone(),
                ["SeminarId"] = scan["SeminarId"]?.DeepClone(),
                ["SeminarName"] = (store.Find("Seminars", "Id", scan["SeminarId"])?["Name"] ?? scan["SeminarName"])?.DeepClone()
            })));
        }

        /// <summary>
        /// An exhibitor scan (type 1) for my journey.
        /// </summary>
        private static void AddScan(Store store, string registrationId, string exhibitorId, JsonNode date)
        {
            if (registrationId != null)
            {
                store["Scans"].Add(new JsonObject { ["RegistrationId"] = registrationId, ["ScanType"] = 1, ["ScanDate"] = date?.DeepClone() ?? store.Now(), ["ExhibitorId"] = exhibitorId });
            }
        }

        /// <summary>
        /// One rating per registration and rated entity: a new one replaces the old.
        /// </summary>
        public static IResult Rate(Store store, JsonObject body, string entity)
        {
            store.Remove("Ratings", row => Api.Eq(row["RegistrationId"], body["RegistrationId"]) && Api.Eq(row[entity], body[entity]));
            store["Ratings"].Add(body.DeepClone());
            return Results.NoContent();
        }
    }
}
