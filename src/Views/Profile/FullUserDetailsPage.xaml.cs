/*
 * Builds the user profile details page entirely in code and binds every control to the view model
 * taken from ViewModelLocator. The page is a grid with a photo header holding choose and take
 * photo buttons, a scrolling list of captioned entries with validation labels, and a row holding a
 * "saved" notice and a save button. Each validated entry raises its own validate command on every
 * text change. Its label shows the first error while the field's IsValid is false. The page's
 * Appearing event runs InitCommand, and the saved label fades in and out each time the view model
 * makes it visible.
 */
using RenreLia.Infrastructure.Behaviors;
using RenreLia.Infrastructure.ViewModelLocator;
using RenreLia.Resources;
using RenreLia.ViewModel.Profile;
using ImageCircle.Forms.Plugin.Abstractions;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FullUserDetailsPage : ContentPage
    {
        /// <summary>
        /// References to the controls created in CreatePhotoGrid and CreateDetailsScrollView; they
        /// stay null until InitializeComponent has run.
        /// </summary>
        private CircleImage userPhoto;
        private Entry Forename;
        private Label ForenameValidation;
        private Entry Surname;
        private Label SurnameValidation;
        private Entry JobTitle;
        private Label JobTitleValidation;
        private Entry Company;
        private Label CompanyValidation;
        private Entry Mobile;
        private Entry Email;
        private Label EmailValidation;

        public FullUserDetailsPage()
        {
            InitializeComponent();
            
            // Assigned after the controls exist; bindings created in InitializeComponent resolve
            // against whatever context is set here.
            BindingContext = ViewModelLocator.FullUserDetailsViewModel;

        }

        /// <summary>
        /// A cast on each access; a binding context of any other type throws InvalidCastException.
        /// </summary>
        private FullUserDetailsViewModel _viewModel => (FullUserDetailsViewModel)BindingContext;

        /// <summary>
        /// Builds the page in code rather than loading XAML. The two star columns split the width
        /// evenly, so the saved label takes the left half of the 68-high row and the save button
        /// the right half. All FindStaticResource keys must exist in the application resources, or
        /// the lookup fails.
        /// </summary>
        private void InitializeComponent()
        {
            Title = AppResource.FullUserDetails_Title;
            BindingContext = ViewModelLocator.FullUserDetailsViewModel;
            BackgroundColor = (Color)FindStaticResource("AppBackgroundColor");
            ControlTemplate = (ControlTemplate)FindStaticResource("NoInternetPageTemplate");

            var appearingBehavior = new EventToCommandBehaviorContentPage();
            appearingBehavior.SetValue(EventToCommandBehaviorContentPage.EventNameProperty, "Appearing");
            appearingBehavior.SetBinding(EventToCommandBehaviorContentPage.CommandProperty, new Binding("InitCommand"));
            Behaviors.Add(appearingBehavior);

            var mainGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(130) },
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = new GridLength(68) },
                    new RowDefinition { Height = GridLength.Auto }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };

            mainGrid.Children.Add(CreatePhotoGrid());
            mainGrid.Children.Add(CreateDetailsScrollView());

            var savedLabel = new Label
            {
                Text = AppResource.Global_Saved,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                TextColor = (Color)FindStaticResource("NotificationColor"),
                FontSize = 18,
                FontAttributes = FontAttributes.Bold
            };
            Grid.SetRow(savedLabel, 2);
            Grid.SetColumn(savedLabel, 0);
            savedLabel.SetBinding(VisualElement.IsVisibleProperty, "SavedVisible");
            savedLabel.PropertyChanged += SavedLabel_OnPropertyChanged;
            mainGrid.Children.Add(savedLabel);

            var saveButton = new Button
            {
                FontSize = 18,
                Style = (Style)FindStaticResource("ButtonStyleBase"),
                Text = AppResource.Global_Save,
                TextColor = Color.White,
                Margin = new Thickness(0, 10, 10, 10),
                WidthRequest = 140,
                HeightRequest = 48,
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.End
            };
            Grid.SetRow(saveButton, 2);
            Grid.SetColumn(saveButton, 1);
            saveButton.SetBinding(Button.CommandProperty, "SaveUserCommand");
            mainGrid.Children.Add(saveButton);

            var root = new StackLayout();
            root.Children.Add(mainGrid);
            Content = root;
        }

        /// <summary>
        /// The header spans both columns. A 120-wide column holds the round photo across both
        /// 50-high rows, and the star column stacks the two photo buttons, one per row.
        /// </summary>
        private Grid CreatePhotoGrid()
        {
            var photoGrid = new Grid
            {
                Margin = new Thickness(0, 15, 0, 15),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(120) },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(50) },
                    new RowDefinition { Height = new GridLength(50) }
                }
            };
            Grid.SetRow(photoGrid, 0);
            Grid.SetColumnSpan(photoGrid, 2);

            userPhoto = new CircleImage
            {
                StyleId = "userPhoto",
                Margin = new Thickness(10, 0, 0, 0),
                WidthRequest = 80,
                HeightRequest = 80,
                Aspect = Aspect.AspectFill
            };
            // The image follows the view model's UserPhoto property, so a picked or captured photo
            // appears when that property changes.
            userPhoto.SetBinding(Image.SourceProperty, "UserPhoto");
            Grid.SetRow(userPhoto, 0);
            Grid.SetColumn(userPhoto, 0);
            Grid.SetRowSpan(userPhoto, 2);
            photoGrid.Children.Add(userPhoto);

            // Android gets a 12-point label on the choose button; every other platform gets 15.
            double choosePhotoFontSize = Device.RuntimePlatform == Device.Android ? 12d : 15d;
            photoGrid.Children.Add(CreatePhotoButton(AppResource.FullUserDetails_ChoosePhoto, "ExistingPhotoCommand", 0, choosePhotoFontSize));

            // The take button uses 15 on iOS and 12 on Android.
            double takePhotoFontSize = Device.RuntimePlatform == Device.iOS
                ? 15d
                : Device.RuntimePlatform == Device.Android ? 12d : 0d;
            photoGrid.Children.Add(CreatePhotoButton(AppResource.FullUserDetails_TakePhoto, "NewPhotoCommand", 1, takePhotoFontSize));

            return photoGrid;
        }

        /// <summary>
        /// Shared builder for both photo buttons; it always places the button in column 1. For
        /// example, row 0 with "ExistingPhotoCommand" gives the choose button.
        /// </summary>
        private Button CreatePhotoButton(string text, string commandPath, int row, double fontSize)
        {
            var button = new Button
            {
                Margin = new Thickness(10, 0),
                Text = text,
                BackgroundColor = (Color)FindStaticResource("SecondaryBackgroundColor"),
                TextColor = Color.White,
                FontSize = fontSize
            };
            button.SetBinding(Button.CommandProperty, commandPath);
            Grid.SetColumn(button, 1);
            Grid.SetRow(button, row);
            return button;
        }

        /// <summary>
        /// Builds the star-height middle row. It holds the optional card question, then a caption,
        /// entry and validation label per field in the order Forename, Surname, JobTitle, Company,
        /// Mobile, Email. The ScrollView fills the leftover height, so only the fields scroll while
        /// the header and save row stay put.
        /// </summary>
        private ScrollView CreateDetailsScrollView()
        {
            var fields = new StackLayout();
            fields.Children.Add(CreateCardQuestionGrid());

            Forename = CreateValidatedEntry("Forename", "ValidateForenameCommand");
            ForenameValidation = CreateValidationLabel("Forename");
            fields.Children.Add(CreateCaption(AppResource.Global_Forename));
            fields.Children.Add(Forename);
            fields.Children.Add(ForenameValidation);

            Surname = CreateValidatedEntry("Surname", "ValidateSurnameCommand");
            SurnameValidation = CreateValidationLabel("Surname");
            fields.Children.Add(CreateCaption(AppResource.Global_Surname));
            fields.Children.Add(Surname);
            fields.Children.Add(SurnameValidation);

            JobTitle = CreateValidatedEntry("JobTitle", "ValidateJobTitleCommand");
            JobTitleValidation = CreateValidationLabel("JobTitle");
            fields.Children.Add(CreateCaption(AppResource.Global_JobTitle));
            fields.Children.Add(JobTitle);
            fields.Children.Add(JobTitleValidation);

            Company = CreateValidatedEntry("Company", "ValidateCompanyCommand");
            CompanyValidation = CreateValidationLabel("Company");
            fields.Children.Add(CreateCaption(AppResource.Global_Company));
            fields.Children.Add(Company);
            fields.Children.Add(CompanyValidation);

            // Mobile binds straight to the Mobile property, not to a Value subproperty, and has no
            // validate behavior or error label; it asks for a telephone keyboard.
            Mobile = new Entry
            {
                StyleId = "Mobile",
                Margin = new Thickness(10, -5, 10, 0),
                FontSize = 16,
                Keyboard = Keyboard.Telephone
            };
            Mobile.SetBinding(Entry.TextProperty, "Mobile");
            fields.Children.Add(CreateCaption(AppResource.Global_Mobile));
            fields.Children.Add(Mobile);

            Email = CreateValidatedEntry("Email", "ValidateEmailCommand");
            EmailValidation = CreateValidationLabel("Email");
            fields.Children.Add(CreateCaption(AppResource.Global_Email));
            fields.Children.Add(Email);
            fields.Children.Add(EmailValidation);

            var scrollView = new ScrollView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                IsClippedToBounds = true,
                Content = fields
            };
            // Row 1 spanning both columns, between the photo header and the save row.
            Grid.SetRow(scrollView, 1);
            Grid.SetColumn(scrollView, 0);
            Grid.SetColumnSpan(scrollView, 2);
            return scrollView;
        }

        /// <summary>
        /// Shown only while CardQuestion is non-null, via IsNotNullConverter.
        /// </summary>
        private Grid CreateCardQuestionGrid()
        {
            var questionGrid = new Grid
            {
                Margin = new Thickness(5, 5, 10, 10),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            questionGrid.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("CardQuestion", converter: (IValueConverter)FindStaticResource("IsNotNullConverter")));

            var answerCheckBox = new CheckBox();
            Grid.SetColumn(answerCheckBox, 0);
            answerCheckBox.SetDynamicResource(CheckBox.ColorProperty, "SecondaryBackgroundColor");
            // The checkbox reflects and sets IsPositiveAnswer of the first answer only.
            answerCheckBox.SetBinding(CheckBox.IsCheckedProperty, "CardQuestion.Answers[0].IsPositiveAnswer");
            questionGrid.Children.Add(answerCheckBox);

            var questionLabel = new Label { VerticalTextAlignment = TextAlignment.Center };
            questionLabel.SetBinding(Label.TextProperty, "CardQuestion.Text");
            Grid.SetColumn(questionLabel, 1);
            var questionTap = new TapGestureRecognizer();
            // Tapping the question text runs CardQuestionLabelTapCommand, separate from ticking
            // the box.
            questionTap.SetBinding(TapGestureRecognizer.CommandProperty, "CardQuestionLabelTapCommand");
            questionLabel.GestureRecognizers.Add(questionTap);
            questionGrid.Children.Add(questionLabel);

            return questionGrid;
        }

        /// <summary>
        /// Caption placed above each entry, with the same 10-unit side margin as the entries.
        /// </summary>
        private static Label CreateCaption(string text)
        {
            return new Label
            {
                Text = text,
                VerticalTextAlignment = TextAlignment.Start,
                HorizontalTextAlignment = TextAlignment.Start,
                Margin = new Thickness(10, 0)
            };
        }

        /// <summary>
        /// field names a view model property that exposes Value, IsValid and Errors.
        /// </summary>
        private static Entry CreateValidatedEntry(string field, string validateCommandPath)
        {
            var entry = new Entry
            {
                StyleId = field,
                Margin = new Thickness(10, -5, 10, 0),
                FontSize = 16
            };
            // For example, "Email" binds the text to Email.Value.
            entry.SetBinding(Entry.TextProperty, field + ".Value");

            var validateBehavior = new EventToCommandBehaviorView();
            // TextChanged fires on every keystroke, so the validate command runs on each edit, not
            // only when focus is lost.
            validateBehavior.SetValue(EventToCommandBehaviorView.EventNameProperty, "TextChanged");
            validateBehavior.SetBinding(EventToCommandBehaviorView.CommandProperty, new Binding(validateCommandPath));
            entry.Behaviors.Add(validateBehavior);

            return entry;
        }

        /// <summary>
        /// Takes the same field name as CreateValidatedEntry; "Surname" gives StyleId
        /// "SurnameValidation" and bindings on Surname.IsValid and Surname.Errors.
        /// </summary>
        private static Label CreateValidationLabel(string field)
        {
            var label = new Label
            {
                StyleId = field + "Validation",
                Margin = new Thickness(10, -7, 10, 0),
                TextColor = (Color)FindStaticResource("ErrorColor"),
                FontSize = 10,
                VerticalTextAlignment = TextAlignment.Start,
                HorizontalTextAlignment = TextAlignment.Start
            };
            // InvertBoolConverter shows the label only while the field is invalid.
            label.SetBinding(VisualElement.IsVisibleProperty,
                new Binding(field + ".IsValid", converter: (IValueConverter)FindStaticResource("InvertBoolConverter")));
            // Only the first error of the collection is displayed.
            label.SetBinding(Label.TextProperty,
                new Binding(field + ".Errors", converter: (IValueConverter)FindStaticResource("FirstValidationErrorConverter")));
            return label;
        }

        /// <summary>
        /// Reads only the application-level dictionary, so resources defined on the page itself are
        /// never consulted.
        /// </summary>
        private static object FindStaticResource(string key)
        {
            return Application.Current.Resources[key];
        }

        /// <summary>
        /// Fades a label in and then out again when it becomes visible
        /// </summary>
        private async void SavedLabel_OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reacts only when IsVisible becomes true; other property changes and hiding are
            // ignored.
            if (sender is Label success && e.PropertyName == IsVisibleProperty.PropertyName && success.IsVisible)
            {
                // Resets to transparent first, so each showing starts from zero opacity even after
                // an earlier fade.
                success.Opacity = 0;
                // Fades in over 500 ms, then out over 4500 ms. Afterwards IsVisible stays true and
                // only the opacity is zero, so the label goes on taking up its space.
                await success.FadeTo(1, 500, Easing.Linear);
                await success.FadeTo(0, 4500, Easing.Linear);
            }
        }
    }
}
