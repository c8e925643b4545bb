/*
 * An observable list of planner records for one day; the constructor sets DayNumber, while
 * FullDate stays null until assigned.
 */
using System.Collections.ObjectModel;

namespace RenreLia.Model.EventPlanner
{
    public class JourneyPlannerRecordsGroupedByDay : ObservableCollection<JourneyPlannerRecord>
    {
        public int DayNumber { get; set; }

        public string FullDate { get; set; }

        public JourneyPlannerRecordsGroupedByDay(int dayNumber)
        {
            this.DayNumber = dayNumber;
        }

    }
}
