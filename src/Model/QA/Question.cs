/*
 * Q&A question on a seminar, with the sender's names, a reaction count and a Reacted flag.
 */
using System;
using Xamarin.Forms;

namespace RenreLia.Model.QA
{
    public class Question
    {
        public int Id { get; set; }

        public Guid SeminarId { get; set; }

        public string Message { get; set; }

        public string SenderForename { get; set; }

        public string SenderSurname { get; set; }

        public int Reactions { get; set; }

        public bool Reacted { get; set; }

        /// <summary>
        /// Red when Reacted is set, otherwise black, for binding.
        /// </summary>
        public Color ReactedColor
        {
            get
            {
                return Reacted ? Color.Red : Color.Black;
            }
        }

        /// <summary>
        /// Forename and surname joined by one space.
        /// </summary>
        public string Name { get { return SenderForename + " " + SenderSurname; } }
    }
}
