/*
 * Link row in Exhibitor_Selection pairing an exhibitor with one selected answer id.
 */
using System;
using MvvmHelpers;
using SQLite;

namespace RenreLia.Model.Exhibitor
{
	[Table("Exhibitor_Selection")]
    public class ExhibitorSelectionDTO
	{
        public Guid ExhibitorId { get; set; }

        public int AnswerId { get; set; }
    }
}
