/*
 * Shows one community topic: the constructor builds the page from XAML, hands the topic to the
 * TopicViewModel used as BindingContext, then fills two labels, each with a bold localized caption
 * followed by the topic's own text.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenreLia.Model.Community;
using RenreLia.Infrastructure.ViewModelLocator;
using RenreLia.Resources;

namespace RenreLia.Views.Community
{
    /// <summary>
    /// Topic page.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TopicPage : ContentPage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:RenreLia.Views.Community.TopicPage"/> class.
        /// </summary>
        public TopicPage(TopicDTO topic)
        {                       
            // Must run first, because it creates the named labels and whatever BindingContext the
            // XAML sets; the cast below throws unless that context is a TopicViewModel.
            InitializeComponent ();

            // Initialize topic
            ((RenreLia.ViewModel.Community.TopicViewModel)BindingContext).Topic = topic;

            // Topic label
            var topicText = new FormattedString();
            // The appended space keeps the bold caption apart from the plain text span that
            // follows it in the same label.
            topicText.Spans.Add(new Span { Text = AppResource.Topic_ICreatedTopic + " ", FontAttributes = FontAttributes.Bold });
            topicText.Spans.Add(new Span { Text = topic.Topic });
            topicLabel.FormattedText = topicText;

            // Description label
            var descriptionText = new FormattedString();
            descriptionText.Spans.Add(new Span { Text = AppResource.Topic_Description + " ", FontAttributes = FontAttributes.Bold });
            descriptionText.Spans.Add(new Span { Text = topic.Description });
            descriptionLabel.FormattedText = descriptionText;
        }
    }
}
