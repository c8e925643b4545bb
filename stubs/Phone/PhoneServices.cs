// Phone platform stand-in: what the phone registers with DependencyService for Xamarin.Forms and for the app.
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RenreLia.Infrastructure.Helpers;
using RenreLia.Interfaces;
using RenreLia.Model.PhoneContacts;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace RenreLia.PhonePlatform
{
    /// <summary>
    /// Backs the services registered in Phone.Start with JSON files in the local data folder;
    /// system resources come back empty, whereas a real platform supplies its built-in styles.
    /// </summary>
    internal sealed class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>
    /// Keeps Application.Properties (the session) in properties.json in the local data folder;
    /// strings, whole numbers and booleans come back as they were stored.
    /// </summary>
    internal sealed class PropertiesFile : IDeserializer
    {
        private static readonly object FileLock = new object();

        private static string FilePath => Path.Combine(Phone.LocalFolder, "properties.json");

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            var properties = new Dictionary<string, object>();
            lock (FileLock)
            {
                if (File.Exists(FilePath))
                {
                    foreach (var property in JObject.Parse(File.ReadAllText(FilePath)).Properties())
                    {
                        var value = ((JValue)property.Value).Value;
                        // Json.NET reads every whole number as long, so one within int range turns
                        // back into int: 42 returns as int 42, while 3000000000 stays long.
                        properties[property.Name] = value is long number && number >= int.MinValue && number <= int.MaxValue ? (int)number : value;
                    }
                }
            }
            return Task.FromResult<IDictionary<string, object>>(properties);
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            lock (FileLock)
            {
                File.WriteAllText(FilePath + ".new", JsonConvert.SerializeObject(properties));
                File.Move(FilePath + ".new", FilePath, true);
            }
            return Task.CompletedTask;
        }
    }

    internal sealed class FileHelper : IFileHelper
    {
        public string BaseUrl => new System.Uri(Phone.LocalFolder + Path.DirectorySeparatorChar).AbsoluteUri;
    }

    /// <summary>
    /// The address book: contacts.json in the local data folder, one contact a line.
    /// </summary>
    internal sealed class PhoneContactsService : IPhoneContactsService
    {
        public void SaveToPhoneContacts(Contact contact)
        {
            lock (Phone.Contacts)
            {
                File.AppendAllText(Path.Combine(Phone.LocalFolder, "contacts.json"), JsonConvert.SerializeObject(contact) + "\n");
                Phone.Contacts.Add(contact);
            }
        }
    }

    internal sealed class PushNotificationProvider : IPushNotificationProvider
    {
        public void RegisterForPushNotification() => Interlocked.Increment(ref Phone.PushRegistrationCount);
    }
}
