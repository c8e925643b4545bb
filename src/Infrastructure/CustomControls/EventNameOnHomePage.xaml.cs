/*
 * Builds a welcome line once, at construction: a fixed welcome text followed by the session
 * event's name in bold.
 */
using System;
using RenreLia.Interfaces;
using RenreLia.Resources;
using RenreLia.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Infrastructure.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventNameOnHomePage : ContentView
    {
        private readonly ISessionManager _sessionManager;
        public Label EventNameLabel => eventName;

        public EventNameOnHomePage()
        {
            _sessionManager = new SessionManager();
            InitializeComponent();
            var welcomeTextFormattedString = new FormattedString();
            welcomeTextFormattedString.Spans.Add(new Span { Text = AppResource.MenuPage_Welcome });
            // A null event name gives an empty bold span, so only the welcome text shows.
            welcomeTextFormattedString.Spans.Add(new Span { Text = _sessionManager.Event.Name ?? "", FontAttributes = FontAttributes.Bold });

            eventName.FormattedText = welcomeTextFormattedString;
        }
    }
}
