/*
 * Request body carrying answered card questions to be saved.
 */
using System.Collections.Generic;
using RenreLia.Model.Registrations;

namespace RenreLia.Model.Form
{
    public class SaveAnswersRequest
    {
        public List<CardQuestionDTO> Questions { get; set; }
    }
}
