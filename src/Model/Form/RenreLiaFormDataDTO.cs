/*
 * Form payload holding the form status plus its card questions, each with answers.
 */
using System.Collections.Generic;
using RenreLia.Model.Registrations;

namespace RenreLia.Model.Form
{
    public class RenreLiaFormDataDTO
    {
        public ERenreLiaFormStatus Status { get; set; }

        public List<CardQuestionDTO> Questions { get; set; }
    }
}
