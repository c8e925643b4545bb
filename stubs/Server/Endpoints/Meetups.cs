// Stands in for the event platform's meetup calls: meetings between registrations and with exhibitors, their locations and time slots, and the attendees.
using System.Text.Json.Nodes;

namespace RenreLia.Server.Endpoints
{
    public static class Meetups
    {
        private const int Pending = 1, Accepted = 2, Declined = 3, Cancelled = 4, Owner = 1, Participant = 2;

        public static void Map(WebApplication app, Store store)
        {
            app.Get(store, "Meetup/GetAll", (context, body) =>
            {
                var recipientId = Api.Query(context, "recipientId");
                return Api.Json(store.Rows("Meetings").Where(meeting => Of(meeting, recipientId) != null).Select(meeting => Meeting(store, meeting, recipientId)));
            });
            app.Get(store, "Meetup/GetNumberOfPendingMeetings", (context, body) =>
            {
                // Invitations that wait for the recipient's answer.
                var recipientId = Api.Query(context, "recipientId");
                return Api.Json(JsonValue.Create(store.Rows("Meetings").Select(meeting => Of(meeting, recipientId))
                    .Count(me => me != null && (int)me["Type"] == Participant && (int)me["Status"] == Pending)));
            });
            app.Get(store, "Meetup/GetAvailableMeetingLocations", (context, body) =>
            {
                // The venue's locations not taken by another accepted meeting at an overlapping time.
                var meeting = store.Find("Meetings", "MeetingId", Api.Query(context, "meetingId"));
                if (meeting == null)
                {
                    return Results.NotFound();
                }
                var taken = store.Rows("Meetings").Where(other => other != meeting && other["LocationId"] != null
                        && Api.Date(other["StartTime"]) < Api.Date(meeting["EndTime"]) && Api.Date(meeting["StartTime"]) < Api.Date(other["EndTime"])
                        && other["Participants"].AsArray().All(p => (int)p["Status"] == Accepted))
                    .Select(other => (int)other["LocationId"]).ToList();
                return Api.Json(store.Rows("MeetingLocations").Where(location => location["Custom"] == null && !taken.Contains((int)location["Id"])).Select(location => location.DeepClone()));
            });
            app.Get(store, "Meetup/EventRegistrationExceededMeetingsLimit", (context, body) =>
            {
                var registrationId = Api.Query(context, "eventRegistrationId");
                var limit = store.BadgeType(store.Find("Registrations", "RegistrationId", registrationId))?["MeetingsLimit"];
                var count = store.Rows("Meetings").Select(meeting => Of(meeting, registrationId))
                    .Count(me => me != null && (int)me["Type"] == Owner && (int)me["Status"] != Declined && (int)me["Status"] != Cancelled);
                return Api.Json(new JsonObject { ["IsLimitExceeded"] = limit != null && count >= (int)limit, ["MeetingsLimit"] = limit?.DeepClone() });
            });
            app.Get(store, "Meetup/GetExhibitorTimeSlots", (context, body) => Api.Json(store.Rows("TimeSlots", "ExhibitorId", Api.Query(context, "exhibitorId")).Select(slot =>
            {
                var result = slot.DeepClone().AsObject();
                result.Remove("Places");
                result["NoOfAvailableSlots"] = FreePlaces(store, slot);
                return result;
            })));
            app.Get(store, "Meetup/CheckIfRegistrationWithBadgeTypeCanInviteExhibitor", (context, body) =>
                Api.Json(store.BadgeType(store.Caller(context))?["CanInviteExhibitors"]?.GetValue<bool>() == true && store.Find("Exhibitors", "Id", Api.Query(context, "exhibitorId")) != null));
            app.Get(store, "Meetup/GetEventCompaniesForTargetedMeetup", (context, body) =>
            {
                var badgeType = store.BadgeType(store.Find("Registrations", "RegistrationId", Api.Query(context, "eventRegistrationId")));
                var type = (int?)badgeType?["MeetupType"] ?? 0;
                var ids = type == 1 ? store.Rows("Exhibitors").Where(e => e["IsVisible"]?.GetValue<bool>() == true).Select(e => e["Id"]) : badgeType?["MeetupExhibitorIds"]?.AsArray() ?? new JsonArray();
                return Api.Json(new JsonObject { ["Type"] = type, ["EventCompanyIds"] = new JsonArray(ids.Select(id => id.DeepClone()).ToArray()) });
            });
            app.Post(store, "Meetup/Post", (context, body) =>
            {
                store["Meetings"].Add(NewMeeting(body, new JsonObject { ["RegistrationId"] = body["ParticipantRegistrationId"]?.DeepClone(), ["Type"] = Participant, ["Status"] = Pending }));
                return Results.NoContent();
            });
            app.Post(store, "Meetup/CreateExhibitorMeeting", (context, body) =>
            {
                var slot = store.Find("TimeSlots", "TimeSlotId", body["TimeSlotId"]);
                if (slot == null || !Api.Eq(slot["ExhibitorId"], body["ExhibitorId"]) || FreePlaces(store, slot) <= 0)
                {
                    return Results.Conflict();
                }
                var meeting = NewMeeting(body);
                meeting["ExhibitorId"] = body["ExhibitorId"]?.DeepClone();
                meeting["TimeSlotId"] = body["TimeSlotId"]?.DeepClone();
                store["Meetings"].Add(meeting);
                return Results.NoContent();
            });
            app.Put(store, "Meetup/ChangeParticipantStatus", (context, body) => ChangeStatus(store, body));
            app.Put(store, "Meetup/ChangeParticipantStatusAndMeetingLocation", (context, body) => ChangeStatus(store, body));
            app.Get(store, "Attendee/GetAllAttendees", (context, body) =>
            {
                // The registrations whose badge type the caller's badge type may invite, the caller left out.
                var invitable = store.Find("BadgeTypes", "Id", Api.Query(context, "registrationBadgeTypeId"))?["InviteBadgeTypeIds"]?.AsArray() ?? new JsonArray();
                var callerId = context.Request.Headers["RegistrationId"].ToString();
                return Api.Json(store.Rows("Registrations")
                    .Where(r => !Api.Eq(r["RegistrationId"], callerId) && invitable.Any(id => Api.Eq(id, r["BadgeTypeId"])))
                    .Select(r => new JsonObject
                    {
                        ["RegistrationId"] = r["RegistrationId"].DeepClone(),
                        ["Forename"] = r["Forename"]?.DeepClone(),
                        ["Surname"] = r["Surname"]?.DeepClone(),
                        ["Company"] = r["Company"]?.DeepClone(),
                        ["JobTitle"] = r["JobTitle"]?.DeepClone(),
                        ["BadgeType"] = store.BadgeType(r)?["Name"]?.DeepClone()
                    }));
            });
        }

        private static JsonObject Of(JsonObject meeting, object registrationId) =>
            meeting["Participants"].AsArray().Select(p => p.AsObject()).FirstOrDefault(p => Api.Eq(p["RegistrationId"], registrationId));

        /// <summary>
        /// A pending meeting owned by its creator, with the other participants given.
        /// </summary>
        private static JsonObject NewMeeting(JsonObject body, params JsonObject[] others)
        {
            var participants = new JsonArray(new JsonObject { ["RegistrationId"] = body["CreatedBy"]?.DeepClone(), ["Type"] = Owner, ["Status"] = Pending });
            foreach (var other in others)
            {
                participants.Add(other);
            }
            return new JsonObject
            {
                ["MeetingId"] = Guid.NewGuid().ToString(),
                ["Description"] = body["Description"]?.DeepClone(),
                ["Location"] = body["Location"]?.DeepClone(),
                ["StartTime"] = body["StartTime"]?.DeepClone(),
                ["EndTime"] = body["EndTime"]?.DeepClone(),
                ["Participants"] = participants
            };
        }

        private static int FreePlaces(Store store, JsonObject slot) => (int)slot["Places"] - store.Rows("Meetings", "TimeSlotId", slot["TimeSlotId"])
            .Count(meeting => meeting["Participants"].AsArray().All(p => (int)p["Status"] != Declined && (int)p["Status"] != Cancelled));

        /// <summary>
        /// The invitee's answer; the owner's status follows it. A location id picks a location, a typed name creates one.
        /// </summary>
        private static IResult ChangeStatus(Store store, JsonObject body)
        {
            var meeting = store.Find("Meetings", "MeetingId", body["MeetingId"]);
            var me = meeting == null ? null : Of(meeting, body["ParticipantRegistrationId"]);
            if (me == null)
            {
                return Results.NotFound();
            }
            var status = (int)body["MeetingParticipantStatus"];
            me["Status"] = status;
            me["Message"] = body["Message"]?.DeepClone();
            if ((int)me["Type"] == Participant && (status == Accepted || status == Declined))
            {
                foreach (var owner in meeting["Participants"].AsArray().Where(p => (int)p["Type"] == Owner))
                {
                    owner["Status"] = status;
                }
            }
            var location = body["MeetingLocationId"] != null ? store.Find("MeetingLocations", "Id", body["MeetingLocationId"]) : null;
            if (location == null && !string.IsNullOrWhiteSpace(body["MeetingLocation"]?.ToString()))
            {
                location = new JsonObject { ["Id"] = store.NextId("MeetingLocations", "Id"), ["Name"] = body["MeetingLocation"].ToString(), ["Custom"] = true };
                store["MeetingLocations"].Add(location);
            }
            if (location != null)
            {
                meeting["LocationId"] = location["Id"].DeepClone();
                meeting["Location"] = location["Name"].DeepClone();
            }
            return Results.NoContent();
        }

        /// <summary>
        /// A meeting from the recipient's side: the recipient's own status and type, the other party as Participant*.
        /// </summary>
        private static JsonObject Meeting(Store store, JsonObject meeting, string recipientId)
        {
            var me = Of(meeting, recipientId);
            var other = meeting["Participants"].AsArray().FirstOrDefault(p => p != me);
            var person = store.Find("Registrations", "RegistrationId", other?["RegistrationId"]);
            var exhibitor = store.Find("Exhibitors", "Id", meeting["ExhibitorId"]);
            return new JsonObject
            {
                ["MeetingId"] = meeting["MeetingId"].DeepClone(),
                ["RecipientId"] = recipientId,
                ["RecipientType"] = me["Type"].DeepClone(),
                ["ParticipantForename"] = person?["Forename"]?.DeepClone(),
                ["ParticipantSurname"] = person?["Surname"]?.DeepClone(),
                ["ParticipantJobTitle"] = person?["JobTitle"]?.DeepClone(),
                ["ParticipantCompany"] = (person?["Company"] ?? exhibitor?["Name"])?.DeepClone(),
                ["ParticipantMessage"] = other?["Message"]?.DeepClone(),
                ["Description"] = meeting["Description"]?.DeepClone(),
                ["Location"] = meeting["Location"]?.DeepClone(),
                ["StartTime"] = meeting["StartTime"].DeepClone(),
                ["EndTime"] = meeting["EndTime"].DeepClone(),
                ["Status"] = me["Status"].DeepClone(),
                ["ExhibitorId"] = meeting["ExhibitorId"]?.DeepClone()
            };
        }
    }
}
