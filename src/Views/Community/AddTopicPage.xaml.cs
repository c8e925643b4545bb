/*
 * Caps the topic text in a custom editor at a fixed length and shows the characters left in a
 * label.
 */
using RenreLia.Infrastructure.CustomRenderers;
using RenreLia.ViewModel.Community;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Views.Community
{
    /// <summary>
    /// This page allows the user to add a new topic.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddTopicPage
    {
        private const int MaxLength = 100;

        public AddTopicPage()
        {
            InitializeComponent();

            CharactersLeft.Text = MaxLength.ToString();
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var editor = (CustomEditor)sender;
            var length = editor.Text.Length;
            if (length > MaxLength)
            {
                // Detaching the handler before restoring the old text keeps that restore from
                // re-entering this method.
                editor.TextChanged -= OnTextChanged;
                editor.Text = e.OldTextValue;
                editor.TextChanged += OnTextChanged;
                return;
            }
            // For example, 40 typed characters leave 60.
            CharactersLeft.Text = (MaxLength - length).ToString();
        }
    }
}
