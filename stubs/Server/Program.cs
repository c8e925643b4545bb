// Stands in for the event platform's REST API server: start-up, the in-memory event store loaded from event.json, shared helpers.
using System.Globalization;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using RenreLia.Server.Endpoints;

namespace RenreLia.Server
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Create(args).Run();
        }

        /// <summary>
        /// Builds the server on RENRELIA_SERVICE_URL (default http://localhost:5080/) with a fresh store read from event.json.
        /// </summary>
        public static WebApplication Create(string[] args)
        {
            var url = new Uri(Environment.GetEnvironmentVariable("RENRELIA_SERVICE_URL") ?? "http://localhost:5080/");
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.WebHost.UseUrls(url.GetLeftPart(UriPartial.Authority));
            var app = builder.Build();
            if (url.AbsolutePath != "/")
            {
                app.UsePathBase(url.AbsolutePath.TrimEnd('/'));
            }
            app.UseRouting();

            var path = new[] { app.Environment.ContentRootPath, AppContext.BaseDirectory }
                .Select(folder => Path.Combine(folder, "event.json")).First(File.Exists);
            var store = new Store(path);
            Login.Map(app, store);
            Exhibitors.Map(app, store);
            Seminars.Map(app, store);
            Meetups.Map(app, store);
            Community.Map(app, store);
            Poll.Map(app, store);
            Profile.Map(app, store);
            Misc.Map(app, store);
            return app;
        }
    }

    /// <summary>
    /// The event's data: one JSON array per kind of row, changed in place. Handlers run under a lock on the store.
    /// </summary>
    public class Store
    {
        public JsonObject Root { get; }

        public Store(string path)
        {
            Root = JsonNode.Parse(File.ReadAllText(path)).AsObject();
        }

        public JsonArray this[string name] => Root[name] as JsonArray ?? (JsonArray)(Root[name] = new JsonArray());

        public JsonObject Event => Root["Event"].AsObject();

        public int VenueId => (int)Root["Venue"]["Id"];

        public IEnumerable<JsonObject> Rows(string name) => this[name].Select(row => row.AsObject());

        public IEnumerable<JsonObject> Rows(string name, string property, object value) => Rows(name).Where(row => Api.Eq(row[property], value));

        public JsonObject Find(string name, string property, object value) => Rows(name, property, value).FirstOrDefault();

        public int NextId(string name, string property) => Rows(name).Select(row => (int)row[property]).DefaultIfEmpty(0).Max() + 1;

        public void Remove(string name, Func<JsonObject, bool> match)
        {
            foreach (var row in Rows(name).Where(match).ToList())
            {
                this[name].Remove(row);
            }
        }

        /// <summary>
        /// The registration named by the RegistrationId header.
        /// </summary>
        public JsonObject Caller(HttpContext context) => Find("Registrations", "RegistrationId", context.Request.Headers["RegistrationId"].ToString());

        public JsonObject BadgeType(JsonObject registration) => Find("BadgeTypes", "Id", registration?["BadgeTypeId"]);

        /// <summary>
        /// The current date: RENRELIA_TODAY, else "Today" of event.json, else the machine's date.
        /// </summary>
        public DateTime Today => Api.Date(Environment.GetEnvironmentVariable("RENRELIA_TODAY") ?? Root["Today"]?.ToString() ?? DateTime.Today.ToString("s")).Date;

        /// <summary>
        /// The time of a change made now: the current date with the machine's time of day.
        /// </summary>
        public string Now() => (Today + DateTime.Now.TimeOfDay).ToString("yyyy-MM-ddTHH:mm:ss.fffffff", CultureInfo.InvariantCulture);

        public DateTime FirstDay => Api.Date(Event["Date"]).Date;

        public DateTime LastDay => FirstDay.AddDays((int)Event["Days"] - 1);

        public string Name(JsonObject registration) => $"{registration?["Forename"]} {registration?["Surname"]}";

        /// <summary>
        /// A registration as the app's RegistrationDTO: with its badge type's name and the card question with its answers marked.
        /// </summary>
        public JsonObject Registration(JsonObject registration)
        {
            var result = registration.DeepClone().AsObject();
            var answers = registration["CardAnswers"]?.AsArray() ?? new JsonArray();
            result.Remove("CardAnswers");
            result["BadgeTypeName"] = BadgeType(registration)?["Name"]?.DeepClone();
            var question = Root["CardQuestion"]?.DeepClone().AsObject();
            foreach (var answer in question?["Answers"]?.AsArray() ?? new JsonArray())
            {
                answer["IsPositiveAnswer"] = answers.Any(id => Api.Eq(id, answer["Id"]));
            }
            result["CardQuestion"] = question;
            return result;
        }

        /// <summary>
        /// Keeps an uploaded ImageDTO (base64 Content) so image/get/{id} serves it; returns its new id.
        /// </summary>
        public string SaveImage(JsonObject image)
        {
            var id = Guid.NewGuid().ToString();
            var fileName = image["OriginalFilename"]?.ToString() ?? "";
            var mimeType = image["MimeType"]?.ToString() ?? (fileName.EndsWith(".png", StringComparison.OrdinalIgnoreCase) ? "image/png" : "image/jpeg");
            this["Images"].Add(new JsonObject { ["Id"] = id, ["MimeType"] = mimeType, ["Content"] = image["Content"]?.DeepClone() });
            return id;
        }
    }

    /// <summary>
    /// Helpers the endpoint files share: mapping under the store's lock, query values, JSON answers.
    /// </summary>
    public static class Api
    {
        public static void Get(this WebApplication app, Store store, string path, Func<HttpContext, JsonObject, IResult> handler) => app.On("GET", path, store, handler);

        public static void Post(this WebApplication app, Store store, string path, Func<HttpContext, JsonObject, IResult> handler) => app.On("POST", path, store, handler);

        public static void Put(this WebApplication app, Store store, string path, Func<HttpContext, JsonObject, IResult> handler) => app.On("PUT", path, store, handler);

        private static void On(this WebApplication app, string method, string path, Store store, Func<HttpContext, JsonObject, IResult> handler)
        {
            app.MapMethods(path, new[] { method }, async (HttpContext context) =>
            {
                JsonObject body = null;
                try
                {
                    body = await JsonNode.ParseAsync(context.Request.Body) as JsonObject;
                }
                catch (JsonException)
                {
                    // No body, or not a JSON object: the handler gets an empty one.
                }
                lock (store)
                {
                    return handler(context, body ?? new JsonObject());
                }
            });
        }

        public static string Query(HttpContext context, string key) => context.Request.Query[key].ToString();

        public static bool Eq(JsonNode node, object value) => node != null && value != null && string.Equals(node.ToString(), value.ToString(), StringComparison.OrdinalIgnoreCase);

        public static DateTime Date(object value) => DateTime.Parse(value.ToString(), CultureInfo.InvariantCulture);

        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public static IResult Json(JsonNode node) => Results.Text(node?.ToJsonString(Options) ?? "null", "application/json");

        public static IResult Json(IEnumerable<JsonNode> nodes) => Json((JsonNode)new JsonArray(nodes.ToArray()));

        public static IResult Json(string text) => Results.Text(JsonSerializer.Serialize(text, Options), "application/json");

        public static IResult Json(bool value) => Json(JsonValue.Create(value));

        /// <summary>
        /// The rows of a synced list: of the venueId asked for, and with lastSyncDate only those changed since (hidden or inactive included).
        /// </summary>
        public static IResult List(Store store, HttpContext context, string name, Func<JsonObject, JsonNode> map = null)
        {
            var venueId = Query(context, "venueId");
            var since = Query(context, "lastSyncDate");
            var rows = store.Rows(name)
                .Where(row => venueId == "" || row["VenueId"] == null || Eq(row["VenueId"], venueId))
                .Where(row => since == "" || row["LastModifiedDate"] == null || Date(row["LastModifiedDate"]) > Date(since));
            return Json(rows.Select(row => map == null ? row.DeepClone() : map(row)));
        }
    }
}
