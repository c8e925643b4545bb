/*
 * Holds a track's id, display name and selection state.
 */
using System;
namespace RenreLia.ViewModel.Programme
{
    public class SeminarTrackViewModel
    {
        public Guid TrackId { get; set; }
        public string Name { get; set; }
        public bool Selected { get; set; }

        public SeminarTrackViewModel()
        {
        }
    }
}
