/*
 * Pairs one registration with a list of exhibitor Guids, sent together.
 */
using System;
using System.Collections.Generic;
using RenreLia.Model.Exhibitor;

namespace RenreLia.Model.Exhibitor
{
    public class ExhibitorRegistrationModel
    {
        public Guid RegistrationId { get; set; }
        public List<Guid> Exhibitors { get; set; }
    }
}
