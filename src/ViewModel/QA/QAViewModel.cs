/*
 * Keeps a seminar's Q&A question list in step with a backend service and sorts it by reactions.
 * LoadAndFilter fetches the questions for SeminarId, merges them by Id into the bound Questions
 * collection and re-sorts it. The page, RefreshAndLoad and the Ticker's five-second poll all go
 * through LoadAndFilter. SaveMessage and SaveOrRemoveReaction send the user's changes and patch
 * the same collection, so SeminarId must be set before any of these run.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using RenreLia.Infrastructure.CustomPages;
using RenreLia.Interfaces;
using RenreLia.Model.QA;
using Plugin.Connectivity;
using Xamarin.Forms;

namespace RenreLia.ViewModel.QA
{
    public class QAViewModel : BaseViewModel
    {
        private readonly IQAService _qaService;

        private INavigationManager _navigationManager;
        private ISessionManager _sessionManager;

        private ObservableCollection<Question> _questions;
        private Guid _seminarId;
        private int _rating;
        private bool _goToMapVisible;

        public Ticker Ticker { get; set; }
        
        public QAViewModel(IQAService qaService,
                           IOfflineSyncManager offlineSyncManager,
                           IConfigurationService configurationService,
                           ITrackingService trackingService,
                           ISessionManager sessionManager,
                           INavigationManager navigationManager)
            : base(configurationService, sessionManager, true, true)
        {
            _qaService = qaService;
            Questions = new ObservableCollection<Question>();
            _navigationManager = navigationManager;
            _sessionManager = sessionManager;

            // Polls every five seconds once the page has set SeminarId and started it.
            Ticker = new Ticker(this);
        }

        public ObservableCollection<Question> Questions { get; set; }

        protected override async Task InitViewModel()
        {
            // Without a connection no load is tried, and NoWifiPage is pushed instead.
            if (!CrossConnectivity.Current.IsConnected)
            {
                await _navigationManager.Navigation.PushAsync(new NoWifiPage());
                _navigationManager.RemovePreviousPageFromNavigationStack();
            }
            else
            {
                await LoadAndFilter();
            }
        }

        public Guid SeminarId
        {
            get => _seminarId;
            set
            {
                _seminarId = value;
                OnPropertyChanged();
            }
        }

        protected override async Task AfterInitViewModel()
        {
            if (CrossConnectivity.Current.IsConnected)
            {

            }
        }

        public async Task RefreshAndLoad(string searchText = null)
        {
            await LoadAndFilter();
        }

        public async Task LoadAndFilter()
        {
            var allQuestions = await _qaService.GetDiscussionForSeminarId(SeminarId);
            // Offline or on a failed call there is no list, and the questions shown stay.
            if (allQuestions == null)
                return;

            // Merges by Id instead of replacing the collection, so bound views keep their items.
            // For example, server {1:4 reactions, 3:0} over local {1:2, 2:1} gives 1 with 4, 2
            // unchanged and 3 added. Questions missing from the server list are not removed.
            foreach (var question in allQuestions)
            {
                if (Questions.Any(z => z.Id == question.Id))
                {
                    // Only the count is copied; the local Message and Reacted flag stay as they
                    // were.
                    Questions.First(z => z.Id == question.Id).Reactions = question.Reactions;
                }
                else
                {
                    Questions.Add(question);
                }
            }

            Questions.Sort();
        }

        public async Task SaveMessage(string message)
        {
            var questionId = await _qaService.SendQuestion(SeminarId, message);
            // A question the server did not take is not listed.
            if (questionId == null)
                return;

            // The new question is appended unsorted; the next LoadAndFilter, such as a poll, finds
            // it by Id and sorts it into place.
            Questions.Add(new Question()
            {
                Id = questionId.Value,
                Message = message,
                SeminarId = _seminarId,
                SenderForename = _sessionManager.Registration.Forename,
                SenderSurname = _sessionManager.Registration.Surname
            });

            OnPropertyChanged(nameof(Questions));
        }

        public async Task<Question> SaveOrRemoveReaction(int questionId)
        {
            var reactions = await _qaService.SaveOrRemoveReaction(questionId);

            // First throws InvalidOperationException when no listed question has this id, whether
            // or not the server call succeeded.
            var question = Questions.First(z => z.Id == questionId);
            // A reaction the server did not take leaves the question as it was.
            if (reactions == null)
                return question;

            question.Reactions = reactions.Value;
            // The call toggles the user's reaction, so the local flag is flipped to match, while
            // the count comes from the server.
            question.Reacted = !question.Reacted;

            Questions.Sort();

            return question;
        }
    }

    //Sorts the collection in place so that bound views are notified
    public static class ObservableCollection
    {
        /// <summary>
        /// Rebuilds the collection in place with the highest Reactions first and ties ordered by
        /// Message ascending. For example, (3,"b"),(5,"a"),(3,"a") becomes (5,"a"),(3,"a"),(3,"b").
        /// The collection instance and its item objects stay the same, so bindings see the clear
        /// and the adds.
        /// </summary>
        public static void Sort(this ObservableCollection<Question> source)
        {
            // ToList fixes the order before Clear, since the lazy query would otherwise read the
            // emptied collection.
            var sortedList = source.OrderByDescending(a => a.Reactions)
                .ThenBy(a => a.Message).ToList();

            source.Clear();

            foreach (var s in sortedList)
            {
                source.Add(s);
            }
        }
    }

    //Timer that polls the backend for updates to the list of questions
    public class Ticker
    {
        public readonly Timer _dispatcherTimer;
        private readonly QAViewModel _viewModel;

        public Ticker(QAViewModel viewModel)
        {
            _viewModel = viewModel;

            // The action returns at its first await, so the timer does not wait for LoadAndFilter
            // to finish.
            Action callback = async () => await _viewModel.LoadAndFilter();

            _dispatcherTimer = new Timer(new TimeSpan(0, 0, 5), callback);
        }
    }
    public class Timer
    {
        private readonly TimeSpan _timespan;
        private readonly Action _callback;
        /// <summary>
        /// Each timer has its own source, so Stop cancels only the loops this timer started.
        /// Loops started afterwards use the fresh source.
        /// </summary>
        private System.Threading.CancellationTokenSource _cancellationTokenSource;

        public Timer(TimeSpan timeSpan, Action callback)
        {
            _timespan = timeSpan;
            _callback = callback;
            _cancellationTokenSource = new System.Threading.CancellationTokenSource();
        }

        public void Start()
        {
            // The current source is captured, so a later Stop, which swaps in a new source, ends
            // this loop on its next tick while loops started afterwards keep running.
            var cts = _cancellationTokenSource;
            Device.StartTimer(_timespan, () =>
            {
                if (cts.IsCancellationRequested) return false;
                _callback.Invoke();
                return true;
            });
        }

        public void Stop()
        {
            // The swap is atomic, and each loop holding the old source returns false and stops on
            // its next tick, up to one interval later.
            var cts = System.Threading.Interlocked.Exchange(ref _cancellationTokenSource, new System.Threading.CancellationTokenSource());
            cts.Cancel();
        }
    }

}
