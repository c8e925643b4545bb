/*
 * Lets a user choose interest tags for an event through a multi-select child control. One
 * OnTagCompletion overload fills the selector's options from a TagDTO list, the other marks a
 * UserTagDTO list as selected; both marshal onto the UI thread. The button handler collects the
 * ids of selected wrapped items, and OnCompletion closes this modal page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenreLia.Infrastructure;
using RenreLia.Interfaces;
using RenreLia.Model;
using RenreLia.Model.Tag;
using RenreLia.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Views.Profile
{
    public partial class UserInterestsPage : ContentPage
    {
        private readonly ISessionManager _sessionManager;
        private readonly int _eventId;

        public UserInterestsPage()
        {                       
            // Fixed at 1 here and sent as the string "1" under the "eventId" key.
            _eventId = 1;            
            _sessionManager = new SessionManager();

            InitializeComponent();

            var details = new Dictionary<string, string>();
            details.Add("eventId", _eventId.ToString());

            var tagValues = new Dictionary<string, string>();
            tagValues.Add("eventId", _eventId.ToString());
        }

        /// <summary>
        /// The two OnTagCompletion overloads differ only by list element type, so the compiler
        /// picks one from the argument's static type.
        /// </summary>
        private void OnTagCompletion(List<UserTagDTO> userTags) 
        {
            Device.BeginInvokeOnMainThread(() => 
            {
                selectMultipleBasePage.SetSelected(userTags);
            });
        }

        private void OnTagCompletion(List<TagDTO> tags)
        {
            Device.BeginInvokeOnMainThread(() => 
            {
                this.selectMultipleBasePage.Initialize(tags);
            });
        }

        private void OnTagError(Task task)
        {
        
        }

        private void Button_OnClicked(object sender, EventArgs e)
        {
            try
            {
                var data = new Dictionary<string, string>();
                data.Add("eventId", _eventId.ToString());

                // Where/Select is deferred LINQ: IsSelected is read only when the sequence is
                // enumerated, not at this line.
                var selected = selectMultipleBasePage.WrappedItems.Where(wrappedTag => wrappedTag.IsSelected).Select(wrappedTag => wrappedTag.Item.Id);
            }
            catch (Exception ex)
            {
                var error = ex.Message;
            }
        }

        private void OnCompletion(Guid userId)
        {            
            Device.BeginInvokeOnMainThread(() =>
            {                
                // PopModalAsync's task is not awaited, so the lambda returns before the pop
                // finishes; this page must be on the modal stack.
                Navigation.PopModalAsync();
            });
        }

        private void OnError(Task task)
        {
        }
    }
}
