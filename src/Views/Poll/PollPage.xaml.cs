/*
 * Loads the page from XAML, then hands its QuestionsLayout to the binding context if that is a
 * PollViewModel.
 */
using RenreLia.ViewModel.Poll;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Views.Poll
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PollPage : ContentPage
    {
        public PollPage()
        {
            // Must run first, since it creates QuestionsLayout; any other binding context skips
            // the handoff.
            InitializeComponent();

            (BindingContext as PollViewModel)?.SetQuestionsContainer(QuestionsLayout);
        }
    }
}
