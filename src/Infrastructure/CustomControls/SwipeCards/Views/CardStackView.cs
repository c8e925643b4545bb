/*
 * Turns a bound sequence into a stack showing one card at a time. OnItemsChanged copies the items
 * into an array and restarts at the first; ShowCurrentCard builds the card for _currentIndex and
 * attaches a pan recognizer; OnPanUpdated moves the card, reports progress through the commands
 * and, on a swipe, advances the index and calls ShowCurrentCard again. Execute runs every command
 * only when it is set and CanExecute allows it.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Input;
using RenreLia.Infrastructure.CustomControls.SwipeCards.Arguments;
using Xamarin.Forms;

namespace RenreLia.Infrastructure.CustomControls.SwipeCards.Views
{
    /// <summary>
    /// Shows the items of ItemsSource one at a time as cards made from ItemTemplate. A card is
    /// dragged sideways with a pan: while it moves, SwipingCommand gets a SwipingCommandArgs; when
    /// it is let go, FinishedDraggingCommand gets the item, and a card dragged further than
    /// SwipeThreshold is swiped: SwipedRightCommand or SwipedLeftCommand gets the item and the
    /// next item's card is shown. A shorter drag puts the card back.
    /// </summary>
    public class CardStackView : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(CardStackView), null, propertyChanged: OnItemsChanged);

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(CardStackView), null, propertyChanged: OnItemsChanged);

        public static readonly BindableProperty SwipingCommandProperty =
            BindableProperty.Create(nameof(SwipingCommand), typeof(ICommand), typeof(CardStackView));

        public static readonly BindableProperty SwipedLeftCommandProperty =
            BindableProperty.Create(nameof(SwipedLeftCommand), typeof(ICommand), typeof(CardStackView));

        public static readonly BindableProperty SwipedRightCommandProperty =
            BindableProperty.Create(nameof(SwipedRightCommand), typeof(ICommand), typeof(CardStackView));

        public static readonly BindableProperty FinishedDraggingCommandProperty =
            BindableProperty.Create(nameof(FinishedDraggingCommand), typeof(ICommand), typeof(CardStackView));

        /// <summary>
        /// Snapshot of ItemsSource taken when it or ItemTemplate is set; items added later to the
        /// same collection appear only after ItemsSource is set again.
        /// </summary>
        private object[] _items = new object[0];
        /// <summary>
        /// Index of the card on top; it equals _items.Length once every card is swiped.
        /// </summary>
        private int _currentIndex;
        /// <summary>
        /// Horizontal offset of the current drag, from the last Running update; 0 between drags.
        /// </summary>
        private double _cardDistance;

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }

        public ICommand SwipingCommand
        {
            get { return (ICommand)GetValue(SwipingCommandProperty); }
            set { SetValue(SwipingCommandProperty, value); }
        }

        public ICommand SwipedLeftCommand
        {
            get { return (ICommand)GetValue(SwipedLeftCommandProperty); }
            set { SetValue(SwipedLeftCommandProperty, value); }
        }

        public ICommand SwipedRightCommand
        {
            get { return (ICommand)GetValue(SwipedRightCommandProperty); }
            set { SetValue(SwipedRightCommandProperty, value); }
        }

        public ICommand FinishedDraggingCommand
        {
            get { return (ICommand)GetValue(FinishedDraggingCommandProperty); }
            set { SetValue(FinishedDraggingCommandProperty, value); }
        }

        /// <summary>
        /// How far a card must be dragged to count as swiped.
        /// </summary>
        public double SwipeThreshold { get; set; } = 100;

        /// <summary>
        /// The item of the card on top, or null when every card has been swiped.
        /// </summary>
        public object CurrentItem => _currentIndex < _items.Length ? _items[_currentIndex] : null;

        private static void OnItemsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (CardStackView)bindable;
            view._items = view.ItemsSource?.Cast<object>().ToArray() ?? new object[0];
            // Setting either ItemTemplate or ItemsSource restarts the stack at its first item.
            view._currentIndex = 0;
            view.ShowCurrentCard();
        }

        private void ShowCurrentCard()
        {
            var item = CurrentItem;
            // A null item also lands here, so a null entry in the source shows no card at that
            // point, as if the stack were finished.
            if (item == null || ItemTemplate == null)
            {
                Content = null;
                return;
            }

            // A fresh card is built from the template for each item; the template's root must be a
            // View.
            var card = (View)ItemTemplate.CreateContent();
            card.BindingContext = item;
            var pan = new PanGestureRecognizer();
            // The lambda captures this card and item, so each update refers to the card it came
            // from.
            pan.PanUpdated += (sender, e) => OnPanUpdated(card, item, e);
            card.GestureRecognizers.Add(pan);
            Content = card;
        }

        private void OnPanUpdated(View card, object item, PanUpdatedEventArgs e)
        {
            switch (e.StatusType)
            {
                case GestureStatus.Started:
                    _cardDistance = 0;
                    break;
                case GestureStatus.Running:
                    // TotalX is measured from the start of the gesture, so it is the card's full
                    // offset.
                    _cardDistance = e.TotalX;
                    card.TranslationX = _cardDistance;
                    Execute(SwipingCommand, new SwipingCommandArgs(item, _cardDistance));
                    break;
                case GestureStatus.Completed:
                case GestureStatus.Canceled:
                    // Runs on every release, swipe or not, before any swipe command.
                    Execute(FinishedDraggingCommand, item);
                    // Only the last Running distance decides, and a cancelled gesture never
                    // swipes. With SwipeThreshold 100, a release at 150 swipes right, at -120
                    // swipes left, and at 60 snaps back.
                    if (e.StatusType == GestureStatus.Completed && Math.Abs(_cardDistance) > SwipeThreshold)
                    {
                        Execute(_cardDistance > 0 ? SwipedRightCommand : SwipedLeftCommand, item);
                        // The index advances even when the swipe command is unset or refuses to
                        // run.
                        _currentIndex++;
                        ShowCurrentCard();
                    }
                    else
                    {
                        card.TranslationX = 0;
                    }
                    _cardDistance = 0;
                    break;
            }
        }

        /// <summary>
        /// Shared guard: a null command or a false CanExecute skips the call silently.
        /// </summary>
        private static void Execute(ICommand command, object parameter)
        {
            if (command != null && command.CanExecute(parameter))
            {
                command.Execute(parameter);
            }
        }
    }
}
