/*
 * Meeting as shown to one recipient, with read-only flags that views bind to. The status flags
 * combine Status with RecipientType. Whether the other party is a visitor is inferred from the
 * participant's name and job title.
 */
using System;

namespace RenreLia.Model.Meetup
{
    public class MeetingDTO
    {
        public Guid MeetingId { get; set; }

        public Guid RecipientId { get; set; }

        public EParticipantType RecipientType { get; set; }

        public string ParticipantForename { get; set; }

        public string ParticipantSurname { get; set; }

        public string ParticipantJobTitle { get; set; }

        public string ParticipantCompany { get; set; }

        public string ParticipantMessage { get; set; }

        public string Description { get; set; }

        public string Location { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public EMeetingParticipantStatus Status { get; set; }

        public Guid? ExhibitorId { get; set; }

        /// <summary>
        /// Null parts concatenate as empty, so a surname of Smith with no forename gives " Smith".
        /// </summary>
        public string ParticipantFullName { get { return ParticipantForename + " " + ParticipantSurname; } }
        
        /// <summary>
        /// Job title T and company C give "T, C"; with no job title the result is just the company,
        /// or empty when that is null too.
        /// </summary>
        public string ParticipantCompanyDetailsWithComma { get
            {
                if(!string.IsNullOrEmpty(ParticipantJobTitle))
                {
                    return ParticipantJobTitle + ", " + ParticipantCompany;
                }
                else
                {
                    return ParticipantCompany ?? "";
                }
            }
        }

        /// <summary>
        /// True for a pending meeting only when the recipient is a normal participant; the owner's
        /// pending case is IsPendingOwner.
        /// </summary>
        public bool IsPendingParticipant { get { return Status == EMeetingParticipantStatus.PENDING && RecipientType == EParticipantType.NORMAL_PARTICIPANT; } }

        public bool IsAccepted { get { return Status == EMeetingParticipantStatus.ACCEPTED; } }

        public bool IsDeclined { get { return Status == EMeetingParticipantStatus.DECLINED; } }

        public bool IsCancelled { get { return Status == EMeetingParticipantStatus.CANCELLED; } }

        public bool IsPendingOwner { get { return Status == EMeetingParticipantStatus.PENDING && RecipientType == EParticipantType.MEETING_OWNER; } }

        /// <summary>
        /// Exact negation of IsVisitorMeeting, so a participant with only a company set counts as
        /// an exhibitor meeting.
        /// </summary>
        public bool IsExhibitorMeeting { get { return !IsVisitorMeeting; } }

        /// <summary>
        /// True when any one of forename, surname or job title is non-empty; company alone does not
        /// count.
        /// </summary>
        public bool IsVisitorMeeting { get { return !string.IsNullOrEmpty(ParticipantForename) || !string.IsNullOrEmpty(ParticipantSurname) || !string.IsNullOrEmpty(ParticipantJobTitle); } }
    }
}
