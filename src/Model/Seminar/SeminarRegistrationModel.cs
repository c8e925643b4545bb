/*
 * Pairs one registration with a list of seminar Guids, sent together.
 */
using System;
using System.Collections.Generic;

namespace RenreLia.Model.Seminar
{
    public class SeminarRegistrationModel
    {
        public Guid RegistrationId { get; set; }
        public List<Guid> Seminars { get; set; }
    }
}
