// Stands in for the event platform's poll calls and its current event date, both following the settable current date.
using System.Text.Json.Nodes;

namespace RenreLia.Server.Endpoints
{
    public static class Poll
    {
        private const int Success = 1, Answered = 2, NotFound = 3, EventEnded = 4;

        public static void Map(WebApplication app, Store store)
        {
            app.Get(store, "Form/GetRenreLiaFormQuestions", (context, body) =>
            {
                var callerId = context.Request.Headers["RegistrationId"].ToString();
                var questions = store.Rows("PollQuestions").Where(q => q["VenueId"] == null || Api.Eq(q["VenueId"], context.Request.Headers["VenueId"].ToString())).ToList();
                var status = questions.Count == 0 || store.Today < store.FirstDay ? NotFound
                    : store.Today > store.LastDay ? EventEnded
                    : store.Find("PollAnswers", "RegistrationId", callerId) != null ? Answered
                    : Success;
                return Api.Json(new JsonObject
                {
                    ["Status"] = status,
                    ["Questions"] = status == Success ? new JsonArray(questions.Select(q => q.DeepClone()).ToArray()) : null
                });
            });
            app.Post(store, "Form/SaveAnswers", (context, body) =>
            {
                var callerId = context.Request.Headers["RegistrationId"].ToString();
                var answerIds = (body["Questions"]?.AsArray() ?? new JsonArray())
                    .SelectMany(q => q["Answers"]?.AsArray() ?? new JsonArray())
                    .Where(a => a["IsPositiveAnswer"]?.GetValue<bool>() == true)
                    .Select(a => a["Id"].DeepClone());
                store.Remove("PollAnswers", row => Api.Eq(row["RegistrationId"], callerId));
                store["PollAnswers"].Add(new JsonObject { ["RegistrationId"] = callerId, ["AnswerIds"] = new JsonArray(answerIds.ToArray()), ["Date"] = store.Now() });
                return Results.NoContent();
            });
            app.Get(store, "Event/GetCurrentEventDate", (context, body) =>
            {
                // The event's first day as the phone's own clock must see it for the current date to be that day of the event:
                // the first day moved by the gap between the machine's date and the current date.
                var date = store.FirstDay + (DateTime.Today - store.Today);
                return Api.Json(date.ToString("s"));
            });
        }
    }
}
