/*
 * Meetup contract. It creates meetings with a registration or in an exhibitor time slot, and lists
 * meetings and the number pending. It answers invitations, optionally with a new location, and
 * checks the meetings limit and whether the badge type may invite an exhibitor.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RenreLia.Model.Exhibitor;
using RenreLia.Model.Meetup;

namespace RenreLia.Interfaces
{
    public interface IMeetupService
    {
        Task CreateMeeting(string description, DateTime startDate, DateTime endDate, string location, Guid participantRegistrationId);
        Task<List<MeetingDTO>> GetAllMeetings();
        Task ChangeParticipantStatus(Guid meetingId, string message, EMeetingParticipantStatus meetingParticipantStatus);
        /// <summary>
        /// Location name and id both default to null, so a call may change only the status.
        /// </summary>
        Task ChangeParticipantStatusAndMeetingLocation(Guid meetingId, string message, EMeetingParticipantStatus meetingParticipantStatus, string locationName = null, int? locationId = null);
        Task<RegistrationLimitStatusResponse> IsMeetingsLimitExceeded();
        Task<List<ExhibitorTimeSlotDTO>> GetExhibitorTimeSlots(Guid exhibitorId);
        Task CreateExhibitorMeeting(ExhibitorDTO exhibitorDto, ExhibitorTimeSlotDTO exhibitorTimeSlotDto, string description);
        Task<List<MeetingLocationDTO>> GetAvailableMeetingLocations(Guid meetingId);
        Task<int> GetNoOfPendingMeetings();
        Task<bool> CheckIfRegistrationWithBadgeTypeCanInviteExhibitor(Guid exhibitorId);
        Task<TargetedMeetupResult> GetEventCompaniesForTargetedMeetup();
    }
}
