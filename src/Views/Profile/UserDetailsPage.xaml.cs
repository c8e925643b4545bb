/*
 * Collects forename, surname, job title and company for the user id given to the constructor. It
 * uses the same pattern as account creation: a live empty-field check on each entry, then a full
 * recheck on save. OnSaveUser shows a label for every empty field and returns if any is missing.
 * Otherwise it builds a dictionary that holds the id as text and the four values.
 */
using RenreLia.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RenreLia.Views.Profile
{
    public partial class UserDetailsPage : ContentPage
    {
        /// <summary>
        /// Set once in the constructor and fixed for the life of the page; it is the only data
        /// carried over from the previous page.
        /// </summary>
        private readonly Guid _userId;

        public UserDetailsPage(Guid userId)
        {
            _userId = userId;
            InitializeComponent();
        }

        /// <summary>
        /// All four fields are checked before returning, so the user sees every missing field at
        /// once; null and "" both count as missing.
        /// </summary>
        private void OnSaveUser(object sender, EventArgs e)
        {
            var allowCreation = true;

            if (string.IsNullOrEmpty(Forename.Text))
            {
                ForenameValidation.IsVisible = true;
                allowCreation = false;
            }
            else
            {
                ForenameValidation.IsVisible = false;
            }

            if (string.IsNullOrEmpty(Surname.Text))
            {
                SurnameValidation.IsVisible = true;
                allowCreation = false;
            }
            else
            {
                SurnameValidation.IsVisible = false;
            }

            if (string.IsNullOrEmpty(JobTitle.Text))
            {
                JobTitleValidation.IsVisible = true;
                allowCreation = false;
            }
            else
            {
                JobTitleValidation.IsVisible = false;
            }

            if (string.IsNullOrEmpty(Company.Text))
            {
                CompanyValidation.IsVisible = true;
                allowCreation = false;
            }
            else
            {
                CompanyValidation.IsVisible = false;
            }

            if (!allowCreation) return;

            try
            {
                // Guid.ToString uses the default hyphenated form, 32 hex digits in groups of
                // 8-4-4-4-12. The keys are kept exactly as written, including the capitalised
                // "Company".
                var userUpdate = new Dictionary<string, string>
                {
                    { "userId", _userId.ToString()},
                    { "forename", Forename.Text},
                    { "surname", Surname.Text},
                    { "jobTitle", JobTitle.Text},
                    { "Company", Company.Text}
                };
            }
            catch (Exception ex)
            {
                var error = ex.Message;
            }
        }

        private void OnError(Task task)
        {
        }

        /// <summary>
        /// Each of these four change handlers mirrors one check in OnSaveUser, so a label appears
        /// as soon as its field is cleared and disappears once text is entered.
        /// </summary>
        private void ForenameChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(((Entry)sender).Text))
            {
                ForenameValidation.IsVisible = true;
            }
            else
            {
                ForenameValidation.IsVisible = false;
            }
        }

        private void SurnameChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(((Entry)sender).Text))
            {
                SurnameValidation.IsVisible = true;
            }
            else
            {
                SurnameValidation.IsVisible = false;
            }
        }

        private void JobTitleChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(((Entry)sender).Text))
            {
                JobTitleValidation.IsVisible = true;
            }
            else
            {
                JobTitleValidation.IsVisible = false;
            }
        }

        private void CompanyChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(((Entry)sender).Text))
            {
                CompanyValidation.IsVisible = true;
            }
            else
            {
                CompanyValidation.IsVisible = false;
            }
        }
    }
}
