// Stands in for the event platform's profile calls: the caller's registration and its edit, images, invoices and their documents.
using System.Net;
using System.Text.Json.Nodes;

namespace RenreLia.Server.Endpoints
{
    public static class Profile
    {
        public static void Map(WebApplication app, Store store)
        {
            app.Get(store, "EventRegistration/GetCurrentEventRegistraiton", (context, body) =>
            {
                var caller = store.Caller(context);
                return caller == null ? Results.NotFound() : Api.Json(store.Registration(caller));
            });
            app.Put(store, "EventRegistration/EditEventRegistration", (context, body) =>
            {
                var registration = store.Find("Registrations", "RegistrationId", body["Id"]);
                if (registration == null)
                {
                    return Results.NotFound();
                }
                // Contact fields come keyed by EContactFieldTypeDTO names; Job_Title is JobTitle.
                foreach (var field in body["ContactDetails"]?.AsObject() ?? new JsonObject())
                {
                    registration[field.Key.Replace("_", "")] = field.Value?.DeepClone();
                }
                registration["PhotoId"] = body["RecipientPhotoId"]?.DeepClone();
                if (body["CardQuestion"] is JsonObject question)
                {
                    registration["CardAnswers"] = new JsonArray((question["Answers"]?.AsArray() ?? new JsonArray())
                        .Where(a => a["IsPositiveAnswer"]?.GetValue<bool>() == true).Select(a => a["Id"].DeepClone()).ToArray());
                }
                return Api.Json(store.Registration(registration));
            });
            app.Post(store, "Image", (context, body) => Api.Json(new JsonObject { ["Id"] = store.SaveImage(body) }));
            app.Get(store, "image/get/{id}", (context, body) =>
            {
                var image = store.Find("Images", "Id", context.Request.RouteValues["id"]);
                return image?["Content"] == null ? Results.NotFound() : Results.File(Convert.FromBase64String(image["Content"].ToString()), image["MimeType"]?.ToString() ?? "image/png");
            });
            app.Get(store, "Invoice/GetAll", (context, body) => Api.Json(store.Rows("Invoices", "RegistrationId", Api.Query(context, "registrationId"))
                .Select(invoice => new JsonObject { ["Id"] = invoice["Id"].DeepClone(), ["Date"] = invoice["Date"].DeepClone(), ["InvoiceNo"] = invoice["InvoiceNo"].DeepClone() })));
            app.Get(store, "invoice/get/{id}", (context, body) =>
            {
                var invoice = store.Find("Invoices", "Id", context.Request.RouteValues["id"]);
                if (invoice == null)
                {
                    return Results.NotFound();
                }
                var registration = store.Find("Registrations", "RegistrationId", invoice["RegistrationId"]);
                string Text(object value) => WebUtility.HtmlEncode(value?.ToString());
                return Results.Content($"<html><head><title>Invoice {invoice["InvoiceNo"]}</title></head><body><h1>{Text(store.Event["Name"])}</h1>"
                    + $"<h2>Invoice {invoice["InvoiceNo"]}</h2><p>Date: {Api.Date(invoice["Date"]):dd MMMM yyyy}</p>"
                    + $"<p>To: {Text(store.Name(registration))}, {Text(registration?["Company"])}</p>"
                    + $"<table><tr><td>{Text(invoice["Description"])}</td><td>{Text(invoice["Amount"])}</td></tr></table></body></html>", "text/html");
            });
        }
    }
}
