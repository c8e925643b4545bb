/*
 * Links a registration to an exhibitor, with the exhibitor's name, stand number and an optional
 * logo id.
 */
using System;

namespace RenreLia.Model.ContentCollect
{
    public class ContentCollectExhibitorDTO
    {
        public Guid RegistrationId { get; set; }
        public Guid ExhibitorId { get; set; }
        public string ExhibitorName { get; set; }
        public Guid? LogoId { get; set; }
        public string StandNumber { get; set; }
    }
}
