/*
 * Result of a targeted meetup lookup: a badge type and a list of event company Guids.
 */
using System;
using System.Collections.Generic;

namespace RenreLia.Model.Meetup
{
    public class TargetedMeetupResult
    {
        public EMeetingBadgeTypeType Type { get; set; }

        public List<Guid> EventCompanyIds { get; set; }
    }
}
