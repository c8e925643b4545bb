/*
 * Shows one speaker and the seminars they give. The caller sets Speaker before InitCommand runs.
 * The base class then calls InitViewModel, which reads the speaker's linked seminars from the
 * repository and publishes them through Seminars, whose setter raises the change for binding.
 */
using RenreLia.Infrastructure.DataAccess;
using RenreLia.Interfaces;
using RenreLia.Model.Seminar;
using RenreLia.Model.Speaker;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;


namespace RenreLia.ViewModel.Speaker
{
    public class SpeakerDetailsViewModel : BaseViewModel
    {
        private readonly IRepository<SeminarDTO> _seminarRepository;
        private readonly ISeminarService _seminarService;

        private SpeakerDTO _speaker;
        private List<SeminarDTO> _seminars;

        public SpeakerDetailsViewModel(
            IConfigurationService configurationService,
            IRepository<SeminarDTO> seminarRepository,
            ISessionManager sessionManager)
            : base(configurationService, sessionManager)
        {
            _seminarRepository = seminarRepository;

        }

        protected override async Task InitViewModel()
        {
            // The speaker's seminar links hold only ids, so the seminars are read from the store; as in
            // the programme, only visible ones are listed.
            var seminarIds = Speaker.Seminars.Select(s => s.SeminarId).ToList();
            // Speaker and its Seminars must be set before this runs. The filter runs over stored
            // seminars, so an id linked twice still yields one entry. Results are sorted by start
            // date, earliest first.
            Seminars = (await _seminarRepository.WhereAsync(s => s.IsVisible && seminarIds.Contains(s.Id))).OrderBy(s => s.StartDate).ToList();
        }

        #region Bindeable Properties

        public List<SeminarDTO> Seminars
        {
            get { return _seminars; }
            set
            {
                _seminars = value;
                OnPropertyChanged("Seminars");
            }
        }

        public SpeakerDTO Speaker
        {
            get { return _speaker; }
            set
            {
                _speaker = value;
                OnPropertyChanged("Speaker");
            }
        }

        #endregion
    }
}
