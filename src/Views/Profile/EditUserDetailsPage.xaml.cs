/*
 * Edits four text fields of a user's details (forename, surname, job title, company) for the user
 * whose Guid is passed to the constructor. Saving checks each field for null or empty text and
 * shows or hides that field's validation label, then stops if any check failed; otherwise it packs
 * the user id and the field texts into a string dictionary keyed by field name. The four
 * TextChanged handlers toggle the same labels as the user types, so a label shown by a failed save
 * clears once its field gets text. OnCompletion replaces the app's main page on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Views.Profile
{
    public partial class EditUserDetailsPage : ContentPage
    {
        /// <summary>
        /// Set once in the constructor and sent as the "userId" entry, formatted by Guid.ToString
        /// (e.g. "d3b0…-…" in the default hyphenated form).
        /// </summary>
        private readonly Guid _userId;

        public EditUserDetailsPage(Guid userId)
        {
            _userId = userId;
            InitializeComponent();
        }

        /// <summary>
        /// Validation and the dictionary build happen synchronously on the UI thread in the click
        /// handler.
        /// </summary>
        private void OnSaveUser(object sender, EventArgs e)
        {
            // Starts true and only ever flips to false, and all four checks run regardless, so
            // every empty field shows its label in one save attempt instead of stopping at the
            // first.
            bool isValid = true;
            // IsNullOrEmpty accepts whitespace, so a forename of " " passes validation.
            if (string.IsNullOrEmpty(Forename.Text))
            {
                this.ForenameValidation.IsVisible = true;
                isValid = false;
            }
            else
            {                
                this.ForenameValidation.IsVisible = false;
            }

            if (string.IsNullOrEmpty(Surname.Text))
            {
                this.SurnameValidation.IsVisible = true;
                isValid = false;
            }
            else
            {                
                this.SurnameValidation.IsVisible = false;
            }

            if (string.IsNullOrEmpty(JobTitle.Text))
            {
                this.JobTitleValidation.IsVisible = true;
                isValid = false;
            }
            else
            {                
                this.JobTitleValidation.IsVisible = false;
            }

            if (string.IsNullOrEmpty(Company.Text))
            {
                this.CompanyValidation.IsVisible = true;
                isValid = false;
            }
            else
            {
                this.CompanyValidation.IsVisible = false;
            }


            // For example, with Forename filled and Surname empty, SurnameValidation is shown,
            // ForenameValidation hidden, and the method returns before any values are gathered.
            if (!isValid)
            {
                return;
            }

            try
            {
                Dictionary<string, string> values = new Dictionary<string, string>();
                values.Add("userId", _userId.ToString());
                values.Add("forename", this.Forename.Text);
                values.Add("surname", this.Surname.Text);
                values.Add("jobTitle", this.JobTitle.Text);
                values.Add("Company", this.Company.Text);
            }
            catch (Exception ex)
            {
                var error = ex.Message;
            }
        }

        private void OnCompletion(Guid userId)
        {            
            // MainPage must be set on the UI thread; BeginInvokeOnMainThread only queues the swap,
            // so this method returns before the page changes. Replacing MainPage drops this page
            // and its navigation stack.
            Device.BeginInvokeOnMainThread(() => 
            {
                App.Current.MainPage = new MasterPage();
            });
        }

        private void OnError(Task task)
        {
        }

        /// <summary>
        /// Each TextChanged handler casts sender to Entry, so it must only be wired to Entry
        /// controls; any other sender throws InvalidCastException.
        /// </summary>
        private void ForenameChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(((Entry) sender).Text))
            {
                this.ForenameValidation.IsVisible = true;
            }
            else
            {                
                this.ForenameValidation.IsVisible = false;
            }
        }

        private void SurnameChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(((Entry)sender).Text))
            {
                this.SurnameValidation.IsVisible = true;
            }
            else
            {                
                this.SurnameValidation.IsVisible = false;
            }
        }

        private void JobTitleChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(((Entry)sender).Text))
            {
                this.JobTitleValidation.IsVisible = true;
            }
            else
            {                
                this.JobTitleValidation.IsVisible = false;
            }
        }

        private void CompanyChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(((Entry)sender).Text))
            {
                this.CompanyValidation.IsVisible = true;
            }
            else
            {                
                this.CompanyValidation.IsVisible = false;
            }
        }
    }
}
