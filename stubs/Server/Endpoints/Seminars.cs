// Stands in for the event platform's programme calls: seminars, speakers, tags, tracks, theatres, bookings, ratings and Q&A.
using System.Text.Json.Nodes;

namespace RenreLia.Server.Endpoints
{
    public static class Seminars
    {
        public static void Map(WebApplication app, Store store)
        {
            app.Get(store, "Seminar/GetAll", (context, body) => Api.List(store, context, "Seminars", seminar => Seminar(store, seminar)));
            app.Get(store, "Speaker/GetAll", (context, body) => Api.List(store, context, "Speakers"));
            app.Get(store, "Tag/GetAll", (context, body) => Api.List(store, context, "Tags"));
            app.Get(store, "SeminarTrack/GetAll", (context, body) => Api.List(store, context, "Tracks"));
            app.Get(store, "SeminarTheatre/GetAll", (context, body) => Api.List(store, context, "Theatres"));
            app.Post(store, "Seminar/AddSeminarBooking", (context, body) =>
            {
                var seminarId = body["SeminarId"]?.ToString();
                var registrationId = body["EventRegistrationId"]?.ToString();
                if (store.Find("Seminars", "Id", seminarId) == null)
                {
                    return Results.NotFound();
                }
                if (Booked(store, registrationId).Any(booking => Api.Eq(booking["SeminarId"], seminarId)))
                {
                    return Results.NoContent();
                }
                if (FullyBooked(store, seminarId) || LimitExceeded(store, registrationId))
                {
                    return Results.Conflict();
                }
                store["Bookings"].Add(new JsonObject { ["RegistrationId"] = registrationId, ["SeminarId"] = seminarId });
                return Results.NoContent();
            });
            app.Post(store, "Seminar/RemoveSeminarBooking", (context, body) =>
            {
                store.Remove("Bookings", booking => Api.Eq(booking["RegistrationId"], body["EventRegistrationId"]) && Api.Eq(booking["SeminarId"], body["SeminarId"]));
                return Results.NoContent();
            });
            app.Get(store, "Seminar/CheckIfSeminarBookingExistForEventRegistrationAndIfSeminarIsFullyBooked", (context, body) => Api.Json(new JsonObject
            {
                ["SeminarBookingExistForRegistration"] = Booked(store, Api.Query(context, "eventRegistrationId")).Any(booking => Api.Eq(booking["SeminarId"], Api.Query(context, "seminarId"))),
                ["SeminarFullyBooked"] = FullyBooked(store, Api.Query(context, "seminarId"))
            }));
            app.Get(store, "Seminar/CheckIfRegistrationBookingsLimitExceeded", (context, body) => Api.Json(LimitExceeded(store, Api.Query(context, "eventRegistrationId"))));
            app.Get(store, "Seminar/GetAllSeminarBookings", (context, body) => Api.Json(Booked(store, Api.Query(context, "eventRegistrationId"))
                .Select(booking => store.Find("Seminars", "Id", booking["SeminarId"])).Where(seminar => seminar != null)
                .Select(seminar => new JsonObject
                {
                    ["Id"] = seminar["Id"].DeepClone(),
                    ["Name"] = seminar["Name"].DeepClone(),
                    ["TrackName"] = store.Find("Tracks", "Id", seminar["TrackId"])?["Name"]?.DeepClone(),
                    ["StartDate"] = seminar["StartDate"].DeepClone(),
                    ["EndDate"] = seminar["EndDate"].DeepClone()
                })));
            app.Get(store, "Seminar/GetSeminarTracksToBookBeforeBookingSeminar", (context, body) =>
            {
                // Tracks with a minimum of bookings that the caller has not reached yet, other than the seminar's own track.
                var seminar = store.Find("Seminars", "Id", Api.Query(context, "seminarId"));
                var bookedTracks = Booked(store, store.Caller(context)?["RegistrationId"]).Select(booking => store.Find("Seminars", "Id", booking["SeminarId"])?["TrackId"]).ToList();
                return Api.Json(store.Rows("Tracks")
                    .Where(track => track["MinBookingsForRegistration"] != null && !Api.Eq(track["Id"], seminar?["TrackId"]))
                    .Where(track => bookedTracks.Count(id => Api.Eq(id, track["Id"])) < (int)track["MinBookingsForRegistration"])
                    .Select(track => new JsonObject { ["Id"] = track["Id"].DeepClone(), ["Name"] = track["Name"].DeepClone(), ["MinBookingsForRegistration"] = track["MinBookingsForRegistration"].DeepClone() }));
            });
            app.Post(store, "Rating/Seminar", (context, body) => Exhibitors.Rate(store, body, "SeminarId"));
            app.Get(store, "QA/GetQuestions", (context, body) =>
            {
                var callerId = context.Request.Headers["RegistrationId"].ToString();
                return Api.Json(store.Rows("Questions", "SeminarId", Api.Query(context, "seminarId")).Select(question =>
                {
                    var sender = store.Find("Registrations", "RegistrationId", question["RegistrationId"]);
                    var reactedBy = question["ReactedBy"].AsArray();
                    return new JsonObject
                    {
                        ["Id"] = question["Id"].DeepClone(),
                        ["SeminarId"] = question["SeminarId"].DeepClone(),
                        ["Message"] = question["Message"].DeepClone(),
                        ["SenderForename"] = sender?["Forename"]?.DeepClone(),
                        ["SenderSurname"] = sender?["Surname"]?.DeepClone(),
                        ["Reactions"] = reactedBy.Count,
                        ["Reacted"] = reactedBy.Any(id => Api.Eq(id, callerId))
                    };
                }));
            });
            app.Post(store, "QA/SendQuestion", (context, body) =>
            {
                var id = store.NextId("Questions", "Id");
                store["Questions"].Add(new JsonObject
                {
                    ["Id"] = id,
                    ["SeminarId"] = body["SeminarId"]?.ToString() ?? Api.Query(context, "seminarId"),
                    ["RegistrationId"] = context.Request.Headers["RegistrationId"].ToString(),
                    ["Message"] = body["Message"]?.DeepClone(),
                    ["ReactedBy"] = new JsonArray()
                });
                return Api.Json(id.ToString());
            });
            app.Post(store, "QA/SaveOrRemoveReaction", (context, body) =>
            {
                var question = store.Find("Questions", "Id", body["DiscussionMessageId"]);
                if (question == null)
                {
                    return Results.NotFound();
                }
                var reactedBy = question["ReactedBy"].AsArray();
                var registrationId = body["RegistrationId"]?.ToString() ?? context.Request.Headers["RegistrationId"].ToString();
                var reaction = reactedBy.FirstOrDefault(id => Api.Eq(id, registrationId));
                if (reaction != null)
                {
                    reactedBy.Remove(reaction);
                }
                else
                {
                    reactedBy.Add(registrationId);
                }
                return Api.Json(reactedBy.Count.ToString());
            });
        }

        /// <summary>
        /// A seminar as the app's SeminarDTO: track and theatre names, the event id, and its speakers and tags as relation rows.
        /// </summary>
        private static JsonNode Seminar(Store store, JsonObject seminar)
        {
            var result = seminar.DeepClone().AsObject();
            result.Remove("SpeakerIds");
            result.Remove("TagIds");
            result["EventId"] = store.Event["Id"].DeepClone();
            result["TrackName"] = store.Find("Tracks", "Id", seminar["TrackId"])?["Name"]?.DeepClone();
            result["TheatreName"] = store.Find("Theatres", "Id", seminar["TheatreId"])?["Name"]?.DeepClone();
            result["Speakers"] = new JsonArray((seminar["SpeakerIds"]?.AsArray() ?? new JsonArray())
                .Select(id => (JsonNode)new JsonObject { ["SeminarId"] = seminar["Id"].DeepClone(), ["SpeakerId"] = id.DeepClone() }).ToArray());
            result["Tags"] = new JsonArray((seminar["TagIds"]?.AsArray() ?? new JsonArray())
                .Select(id => (JsonNode)new JsonObject { ["SeminarId"] = seminar["Id"].DeepClone(), ["TagId"] = id.DeepClone() }).ToArray());
            return result;
        }

        private static IEnumerable<JsonObject> Booked(Store store, object registrationId) => store.Rows("Bookings", "RegistrationId", registrationId);

        private static bool FullyBooked(Store store, string seminarId)
        {
            var capacity = store.Find("Seminars", "Id", seminarId)?["Capacity"];
            return capacity != null && store.Rows("Bookings", "SeminarId", seminarId).Count() >= (int)capacity;
        }

        private static bool LimitExceeded(Store store, object registrationId)
        {
            var limit = store.Event["BookingsLimit"];
            return limit != null && Booked(store, registrationId).Count() >= (int)limit;
        }
    }
}
