/*
 * Request body posting a question message to a seminar.
 */
using System;

namespace RenreLia.Model.QA
{
    public class QuestionRequest
    {
        public Guid SeminarId { get; set; }

        public string Message { get; set; }
    }
}
