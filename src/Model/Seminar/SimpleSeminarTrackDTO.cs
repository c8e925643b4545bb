/*
 * Lightweight track with an optional minimum number of bookings per registration.
 */
using System;
using Xamarin.Forms;

namespace RenreLia.Model.Seminar
{
    public class SimpleSeminarTrackDTO
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public int? MinBookingsForRegistration { get; set; }

    }
}
