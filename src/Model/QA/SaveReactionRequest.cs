/*
 * Request body recording a reaction to a discussion message, with an optional registration id.
 */
using System;

namespace RenreLia.Model.QA
{
    public class SaveReactionRequest
    {
        public int DiscussionMessageId { get; set; }

        public Guid? RegistrationId { get; set; }
    }
}
