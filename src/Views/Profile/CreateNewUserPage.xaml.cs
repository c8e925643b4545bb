/*
 * Collects an email, a password and its confirmation, and shows a validation label for each as the
 * user types and again when the create button is pressed. Each text-changed handler toggles only
 * its own labels, while OnCreateUser rechecks every field together and stops if any field is empty
 * or the two passwords differ. If all checks pass, it puts the email and password into a
 * dictionary. OnCompletion and OnError both run their work on the main thread: OnCompletion
 * replaces the app's main page with UserDetailsPage for the given user id, and OnError shows an
 * exception message in the error label.
 */
using RenreLia.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RenreLia.Views.Profile
{
    public partial class CreateNewUserPage : ContentPage
    {
        public CreateNewUserPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads the text from the sender rather than the Email field, so the label is hidden as
        /// soon as any character is typed, even whitespace.
        /// </summary>
        private void EmailChanged(object sender, TextChangedEventArgs e)
        {          
            if (string.IsNullOrEmpty(((Entry)sender).Text))
            {
                EmailValidation.IsVisible = true;
            }
            else
            {
                EmailValidation.IsVisible = false;
            }
        }

        private void PasswordChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(((Entry)sender).Text))
            {
                PasswordValidation.IsVisible = true;
            }
            else
            {
                PasswordValidation.IsVisible = false;
            }
        }

        /// <summary>
        /// The match check only runs when the confirmation is non-empty, and the comparison is
        /// exact, so "abc" against "ABC" shows the mismatch label. Editing Password afterwards does
        /// not re-run this check.
        /// </summary>
        private void ConfirmPasswordChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(((Entry)sender).Text))
            {
                ConfirmPasswordValidation.IsVisible = true;
            }
            else
            {
                ConfirmPasswordValidation.IsVisible = false;
                if (ConfirmPassword.Text != Password.Text)
                {
                    PasswordMatchValidation.IsVisible = true;
                }
                else
                {
                    PasswordMatchValidation.IsVisible = false;
                }
            }
        }

        /// <summary>
        /// Every check runs before the early return, so all failing fields show their labels at
        /// once instead of only the first one.
        /// </summary>
        private async void OnCreateUser(object sender, EventArgs e)
        {
            // Hides the error from an earlier attempt before this one is validated.
            CreateUserError.IsVisible = false;

            var allowCreation = true;

            if (string.IsNullOrEmpty(Email.Text))
            {
                EmailValidation.IsVisible = true;
                allowCreation = false;
            }
            else
            {
                EmailValidation.IsVisible = false;
            }

            if (string.IsNullOrEmpty(Password.Text))
            {
                PasswordValidation.IsVisible = true;
                allowCreation = false;
            }
            else
            {
                PasswordValidation.IsVisible = false;
            }

            if (string.IsNullOrEmpty(ConfirmPassword.Text))
            {
                ConfirmPasswordValidation.IsVisible = true;
                allowCreation = false;
            }
            else
            {
                ConfirmPasswordValidation.IsVisible = false;
                if (ConfirmPassword.Text != Password.Text)
                {
                    PasswordMatchValidation.IsVisible = true;
                    allowCreation = false;
                }
                else
                {
                    PasswordMatchValidation.IsVisible = false;
                }
            }

            if (!allowCreation) return;

            try
            {
                var newUser = new Dictionary<string, string>
                {
                    { "email", Email.Text},
                    { "password", Password.Text}
                };
            }
            catch (Exception ex)
            {
                var error = ex.Message;
            }
        }

        /// <summary>
        /// The page swap is posted to the UI thread, so this method can be called from a background
        /// continuation.
        /// </summary>
        private void OnCompletion(Guid userId)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Application.Current.MainPage = new UserDetailsPage(userId);
            });
        }

        /// <summary>
        /// Copies the inner exception's message into the error label on the UI thread and then
        /// makes the label visible.
        /// </summary>
        private void OnError (Task task)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (task.Exception.InnerException != null)
                {
                    CreateUserError.Text = task.Exception.InnerException.Message;
                }

                if (task.Exception != null)
                {
                    CreateUserError.Text = task.Exception.InnerException.Message;
                }

                CreateUserError.IsVisible = true;
            });
        }
    }
}
