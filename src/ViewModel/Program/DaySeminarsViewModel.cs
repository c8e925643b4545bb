/*
 * Holds one day's seminars for the program view, with the day number, a label with its date, and
 * flags for previous and next navigation.
 */
using RenreLia.Model.Seminar;
using MvvmHelpers;
using System.Collections.ObjectModel;

namespace RenreLia.ViewModel.Program
{
	public class DaySeminarsViewModel : ObservableObject
	{
		public int Day { get; set; }
		public ObservableCollection<SeminarDTO> Seminars { get; set; }
		public string DayWithDate { get; set; }
		public bool IsPreviousVisible { get; set; }
		public bool IsNextVisible { get; set; }
	}
}
