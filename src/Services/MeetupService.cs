/*
 * Turns meetup actions into REST calls. Each method builds either a request object or a query
 * string, hands it to the injected REST client, and awaits that single call. The current
 * registration id, and for exhibitor meetings the event date, are read from the session manager at
 * call time, so a registration must already be set there. Reads are GET calls against either the
 * query or the default service type, and writes are POST or PUT calls.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RenreLia.Infrastructure.RestApi;
using RenreLia.Interfaces;
using RenreLia.Model.Exhibitor;
using RenreLia.Model.Meetup;

namespace RenreLia.Services
{
    public class MeetupService : IMeetupService
    {
        private readonly IRestApiClient _restApiClient;
        /// <summary>
        /// The session is read on every call rather than copied here, so each request follows
        /// whichever registration is current.
        /// </summary>
        private readonly ISessionManager _sessionManager;

        public MeetupService(IRestApiClient restApiClient, ISessionManager sessionManager)
        {
            this._restApiClient = restApiClient;
            _sessionManager = sessionManager;
        }

        /// <summary>
        /// The current session's registration is recorded as the creator and the given registration
        /// as the invitee. The typed response from PostAsync is awaited but not returned.
        /// </summary>
        public async Task CreateMeeting(string description, DateTime startDate, DateTime endDate, string location, Guid participantRegistrationId)
        {
            CreateMeetingRequest request = new CreateMeetingRequest()
            {
                Description = description,
                EndTime = endDate,
                StartTime = startDate,
                Location = location,
                ParticipantRegistrationId = participantRegistrationId,
                CreatedBy = _sessionManager.Registration.RegistrationId
            };

            await _restApiClient.PostAsync<RenreLia.Model.Authentication.AuthenticationResponseDTO, CreateMeetingRequest>("Meetup/Post", request, false);
        }
        
        /// <summary>
        /// The current registration is sent as the recipient, so only meetings addressed to this
        /// user are fetched.
        /// </summary>
        public async Task<List<MeetingDTO>> GetAllMeetings()
        {
            return await _restApiClient.GetAsync<List<MeetingDTO>>(string.Format("Meetup/GetAll?recipientId={0}", _sessionManager.Registration.RegistrationId), ERestServiceType.QueryService);
        }

        /// <summary>
        /// The participant is the current registration, so this changes the caller's own status in
        /// the meeting.
        /// </summary>
        public async Task ChangeParticipantStatus(Guid meetingId, string message, EMeetingParticipantStatus meetingParticipantStatus)
        {
            await _restApiClient.PutAsync<string, ChangeParticipantStatusRequest>("Meetup/ChangeParticipantStatus", new ChangeParticipantStatusRequest()
            {
                MeetingId = meetingId,
                MeetingParticipantStatus = meetingParticipantStatus,
                Message = message,
                ParticipantRegistrationId = _sessionManager.Registration.RegistrationId
            }, false);
        }

        /// <summary>
        /// Only the meeting id and status are set, and the message and participant fields keep
        /// their defaults. This acts on the meeting as a whole rather than on one participant.
        /// </summary>
        public async Task ChangeMeetingStatus(Guid meetingId, EMeetingParticipantStatus meetingParticipantStatus)
        {
            await _restApiClient.PutAsync<string, ChangeParticipantStatusRequest>("Meetup/ChangeMeetingStatus", new ChangeParticipantStatusRequest()
            {
                MeetingId = meetingId,
                MeetingParticipantStatus = meetingParticipantStatus
            }, false);
        }
        
        /// <summary>
        /// The location name and id both default to null and are passed through unchanged, so a
        /// caller can change the status without choosing a location.
        /// </summary>
        public async Task ChangeParticipantStatusAndMeetingLocation(Guid meetingId, string message, EMeetingParticipantStatus meetingParticipantStatus, string meetingLocationName = null, int? meetingLocationId = null)
        {
            await _restApiClient.PutAsync<string, ChangeParticipantStatusRequest>("Meetup/ChangeParticipantStatusAndMeetingLocation", new ChangeParticipantStatusRequest()
            {
                MeetingId = meetingId,
                MeetingParticipantStatus = meetingParticipantStatus,
                Message = message,
                ParticipantRegistrationId = _sessionManager.Registration.RegistrationId,
                MeetingLocation = meetingLocationName,
                MeetingLocationId = meetingLocationId
            }, false);
        }

        /// <summary>
        /// The current registration id is sent under the eventRegistrationId parameter, and the
        /// call goes to the default service, not the query service.
        /// </summary>
        public async Task<RegistrationLimitStatusResponse> IsMeetingsLimitExceeded()
        {
            return await _restApiClient.GetAsync<RegistrationLimitStatusResponse>(
                string.Format("Meetup/EventRegistrationExceededMeetingsLimit?eventRegistrationId={0}", _sessionManager.Registration.RegistrationId), ERestServiceType.DefaultService);
        }

        public async Task<List<ExhibitorTimeSlotDTO>> GetExhibitorTimeSlots(Guid exhibitorId)
        {
            return await _restApiClient.GetAsync<List<ExhibitorTimeSlotDTO>>(string.Format("Meetup/GetExhibitorTimeSlots?exhibitorId={0}", exhibitorId), ERestServiceType.QueryService);
        }

        public async Task CreateExhibitorMeeting(ExhibitorDTO exhibitorDto, ExhibitorTimeSlotDTO exhibitorTimeSlotDto, string description)
        {
            // The slot's hours and minutes are placed on the event's calendar date, and seconds
            // are set to zero. The time of day in Event.Date is dropped.
            DateTime startTime = new DateTime(_sessionManager.Event.Date.Year, _sessionManager.Event.Date.Month, _sessionManager.Event.Date.Day, exhibitorTimeSlotDto.StartTime.Hours, exhibitorTimeSlotDto.StartTime.Minutes, 0);
            // Slot days count from 1. If the event starts on day D, a slot with Day 1 lands on D
            // and a slot with Day 3 lands on D+2, so a 14:30–15:00 slot on Day 3 yields 14:30 and
            // 15:00 on D+2.
            startTime = startTime.AddDays(exhibitorTimeSlotDto.Day - 1);

            DateTime endTime = new DateTime(_sessionManager.Event.Date.Year, _sessionManager.Event.Date.Month, _sessionManager.Event.Date.Day, exhibitorTimeSlotDto.EndTime.Hours, exhibitorTimeSlotDto.EndTime.Minutes, 0);
            // The end time is shifted by the same number of days as the start time, so both stay
            // on the same day.
            endTime = endTime.AddDays(exhibitorTimeSlotDto.Day - 1);
            
            CreateExhibitorMeetingRequest request = new CreateExhibitorMeetingRequest()
            {
                CreatedBy = _sessionManager.Registration.RegistrationId,
                StartTime = startTime,
                EndTime = endTime,
                Description = description,
                ExhibitorId = exhibitorDto.Id,
                TimeSlotId = exhibitorTimeSlotDto.TimeSlotId
            };

            await _restApiClient.PostAsync<RenreLia.Model.Authentication.AuthenticationResponseDTO, CreateExhibitorMeetingRequest>("Meetup/CreateExhibitorMeeting", request, false);
        }

        public async Task<List<MeetingLocationDTO>> GetAvailableMeetingLocations(Guid meetingId)
        {
            return await _restApiClient.GetAsync<List<MeetingLocationDTO>>(
                string.Format("Meetup/GetAvailableMeetingLocations?meetingId={0}", meetingId), ERestServiceType.DefaultService);
        }

        public async Task<int> GetNoOfPendingMeetings()
        {
            // The pending count for the current registration comes back as a bare integer.
            return await _restApiClient.GetAsync<int> (string.Format("Meetup/GetNumberOfPendingMeetings?recipientId={0}", _sessionManager.Registration.RegistrationId), ERestServiceType.QueryService);
        }

        public async Task<bool> CheckIfRegistrationWithBadgeTypeCanInviteExhibitor(Guid exhibitorId)
        {
            // Only the exhibitor id is put in the query string.
            return await _restApiClient.GetAsync<bool>(string.Format("Meetup/CheckIfRegistrationWithBadgeTypeCanInviteExhibitor?exhibitorId={0}", exhibitorId), ERestServiceType.DefaultService);
        }

        public async Task<TargetedMeetupResult> GetEventCompaniesForTargetedMeetup()
        {
            return await _restApiClient.GetAsync<TargetedMeetupResult>(
                string.Format("Meetup/GetEventCompaniesForTargetedMeetup?eventRegistrationId={0}",
                    _sessionManager.Registration.RegistrationId), ERestServiceType.QueryService);
        }
    }
}
