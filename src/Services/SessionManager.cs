/*
 * Keeps the signed-in session in the application's Properties dictionary: event, registration and
 * current venue data group as JSON strings, venue id and a refresh flag as raw values. Each setter
 * removes any old key before adding, since Add rejects an existing key. Changing the venue data
 * group also sets the refresh flag and broadcasts a VenueDataGroupChanged message. Logout empties
 * the whole dictionary, so every getter falls back to its missing-value case afterwards.
 */
using RenreLia.Interfaces;
using RenreLia.Model.Events;
using RenreLia.Model.Registrations;
using RenreLia.Model.VenueDataGroup;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace RenreLia.Services
{
    public class SessionManager : ISessionManager
    {
        /// <summary>
        /// Deserialized anew on each read, so changes to a returned object are not saved; with no
        /// stored event it throws instead of returning null.
        /// </summary>
        public EventDTO Event
        {
            get
            {
                object eventValue;
                if (Application.Current.Properties.TryGetValue("Event", out eventValue))
                {
                    return JsonConvert.DeserializeObject<EventDTO>(eventValue as string);
                }
                throw new Exception("No Event.");
            }
        }

        public void SetEventDetails(EventDTO @event)
        {
            string jsonModel = JsonConvert.SerializeObject(@event);
            if (Application.Current.Properties.ContainsKey("Event"))
            {
                Application.Current.Properties.Remove("Event");
            }

            Application.Current.Properties.Add("Event", jsonModel);
        }

        public int? VenueId
        {
            get
            {
                object venueIdValue;
                if (Application.Current.Properties.TryGetValue("VenueId", out venueIdValue))
                {
                    // A stored null or a non-int value both come back as null.
                    return venueIdValue as int?;
                }
                return null;
            }
        }

        public void SetVenueDetails(int? venueId)
        {
            if (Application.Current.Properties.ContainsKey("VenueId"))
            {
                Application.Current.Properties.Remove("VenueId");
            }

            Application.Current.Properties.Add("VenueId", venueId);
        }

        /// <summary>
        /// Unlike Event, a missing registration returns null rather than throwing.
        /// </summary>
        public RegistrationDTO Registration
        {
            get
            {
                RegistrationDTO registrationDTO = null;
                object registrationValue;
                if (Application.Current.Properties.TryGetValue("Registration", out registrationValue))
                {
                    registrationDTO = JsonConvert.DeserializeObject<RegistrationDTO>(registrationValue as string);
                    return registrationDTO;
                }
                return registrationDTO;
            }
        }

        public void SetRegistrationDetails(RegistrationDTO registration)
        {
            string jsonModel = JsonConvert.SerializeObject(registration);
            if (Application.Current.Properties.ContainsKey("Registration"))
            {
                Application.Current.Properties.Remove("Registration");
            }

            Application.Current.Properties.Add("Registration", jsonModel);
        }

        public void SetCurrentVenueDataGroup(VenueDataGroupDTO venueDataGroup)
        {
            // Set before storing and messaging, so a page reacting to the message already sees the
            // flag true.
            RefreshCurrentPage = true;

            var serializedObject = JsonConvert.SerializeObject(venueDataGroup);
            if (Application.Current.Properties.ContainsKey("CurrentVenueDataGroup"))
            {
                Application.Current.Properties.Remove("CurrentVenueDataGroup");
            }
            Application.Current.Properties.Add("CurrentVenueDataGroup", serializedObject);
            // Sent after the new group is stored, so subscribers reading CurrentVenueDataGroup get
            // the new value; the message carries the object passed in, not a deserialized copy.
            MessagingCenter.Send<SessionManager, VenueDataGroupDTO>(this, "VenueDataGroupChanged", venueDataGroup);
        }

        public bool RefreshCurrentPage
        {
            get
            {
                object refreshCurrentPage;
                if (Application.Current.Properties.TryGetValue("RefreshCurrentPage", out refreshCurrentPage))
                {
                    // The cast assumes a bool was stored; in this class only the setter writes
                    // this key.
                    return (bool)refreshCurrentPage;
                }
                return false;
            }
            set
            {
                if (Application.Current.Properties.ContainsKey("RefreshCurrentPage"))
                {
                    Application.Current.Properties.Remove("RefreshCurrentPage");
                }
                Application.Current.Properties.Add("RefreshCurrentPage", value);
            }
        }

        private bool _refreshCurrentPage;

        /// <summary>
        /// Returns null when no group has been chosen; each read builds a new object from the
        /// stored JSON.
        /// </summary>
        public VenueDataGroupDTO CurrentVenueDataGroup
        {
            get
            {
                VenueDataGroupDTO venueDataGroup = null;
                object venueDataGroupValue;
                if (Application.Current.Properties.TryGetValue("CurrentVenueDataGroup", out venueDataGroupValue))
                {
                    venueDataGroup = JsonConvert.DeserializeObject<VenueDataGroupDTO>(venueDataGroupValue as string);
                    return venueDataGroup;
                }
                return venueDataGroup;
            }
        }

        public void Logout()
        {
            // Removes every key, including the refresh flag, so Event throws until SetEventDetails
            // runs again.
            Application.Current.Properties.Clear();
        }
    }
}
