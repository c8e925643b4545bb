// Stands in for the event platform's community wall calls: topics, their comments (text or photo) and who may open a topic.
using System.Text.Json.Nodes;

namespace RenreLia.Server.Endpoints
{
    public static class Community
    {
        public static void Map(WebApplication app, Store store)
        {
            app.Get(store, "CommunityWall/GetCommunityTopics", (context, body) =>
            {
                var callerId = context.Request.Headers["RegistrationId"].ToString();
                return Api.Json(store.Rows("Topics", "VenueId", Api.Query(context, "venueId")).Select(topic =>
                {
                    var comments = store.Rows("Comments", "CommunityWallTopicId", topic["CommunityWallTopicId"]).OrderBy(c => Api.Date(c["CreatedDate"])).ToList();
                    var author = store.Find("Registrations", "RegistrationId", topic["CreatedBy"]);
                    return new JsonObject
                    {
                        ["CommunityWallTopicId"] = topic["CommunityWallTopicId"].DeepClone(),
                        ["Topic"] = topic["Topic"]?.DeepClone(),
                        ["Description"] = topic["Description"]?.DeepClone(),
                        ["CreatedDate"] = topic["CreatedDate"].DeepClone(),
                        ["IsOwner"] = Api.Eq(topic["CreatedBy"], callerId),
                        ["CreatedByRegistrationId"] = topic["CreatedBy"]?.DeepClone(),
                        ["CreatedByName"] = store.Name(author),
                        ["RegistrationPhotoId"] = author?["PhotoId"]?.DeepClone(),
                        ["NoOfComments"] = comments.Count,
                        ["LastCommentCreatedDate"] = comments.LastOrDefault()?["CreatedDate"]?.DeepClone(),
                        ["LastCommentDescription"] = comments.LastOrDefault()?["Comment"]?.DeepClone()
                    };
                }).OrderByDescending(topic => Api.Date(topic["LastCommentCreatedDate"] ?? topic["CreatedDate"])));
            });
            app.Get(store, "CommunityWall/GetCommunityTopicComments", (context, body) =>
            {
                var callerId = context.Request.Headers["RegistrationId"].ToString();
                return Api.Json(store.Rows("Comments", "CommunityWallTopicId", Api.Query(context, "topicId")).OrderBy(c => Api.Date(c["CreatedDate"])).Select(comment =>
                {
                    var author = store.Find("Registrations", "RegistrationId", comment["CreatedBy"]);
                    return new JsonObject
                    {
                        ["Comment"] = comment["Comment"]?.DeepClone(),
                        ["CreatedByName"] = store.Name(author),
                        ["CreatedByRegistrationId"] = comment["CreatedBy"]?.DeepClone(),
                        ["IsOwner"] = Api.Eq(comment["CreatedBy"], callerId),
                        ["CreatedDate"] = comment["CreatedDate"].DeepClone(),
                        ["ImageId"] = comment["ImageId"]?.DeepClone(),
                        ["RegistrationPhotoId"] = author?["PhotoId"]?.DeepClone()
                    };
                }));
            });
            app.Get(store, "CommunityWall/CanCreateCommunityWallTopic", (context, body) =>
                Api.Json(store.Find("BadgeTypes", "Id", Api.Query(context, "badgeTypeId"))?["CanCreateTopics"]?.GetValue<bool>() == true));
            app.Post(store, "CommunityWall/CreateCommunityTopic", (context, body) =>
            {
                store["Topics"].Add(new JsonObject
                {
                    ["CommunityWallTopicId"] = store.NextId("Topics", "CommunityWallTopicId"),
                    ["VenueId"] = body["VenueId"]?.DeepClone() ?? store.VenueId,
                    ["Topic"] = body["Topic"]?.DeepClone(),
                    ["Description"] = body["Description"]?.DeepClone(),
                    ["CreatedBy"] = Author(context, body),
                    ["CreatedDate"] = store.Now()
                });
                return Results.NoContent();
            });
            app.Post(store, "CommunityWall/CreateCommunityTopicComment", (context, body) =>
            {
                if (store.Find("Topics", "CommunityWallTopicId", body["CommunityTopicId"]) == null)
                {
                    return Results.NotFound();
                }
                store["Comments"].Add(new JsonObject
                {
                    ["Id"] = store.NextId("Comments", "Id"),
                    ["CommunityWallTopicId"] = body["CommunityTopicId"].DeepClone(),
                    ["Comment"] = body["Comment"]?.DeepClone(),
                    ["CreatedBy"] = Author(context, body),
                    ["CreatedDate"] = store.Now(),
                    ["ImageId"] = body["Image"] is JsonObject image ? store.SaveImage(image) : null
                });
                return Results.NoContent();
            });
        }

        private static string Author(HttpContext context, JsonObject body)
        {
            var createdBy = body["CreatedBy"]?.ToString();
            return string.IsNullOrEmpty(createdBy) || createdBy == Guid.Empty.ToString() ? context.Request.Headers["RegistrationId"].ToString() : createdBy;
        }
    }
}
