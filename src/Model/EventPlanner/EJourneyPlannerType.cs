/*
 * Implicitly numbered: Seminar is 0, which is also the default, and Meeting is 1.
 */
namespace RenreLia.Model.EventPlanner
{
    public enum EJourneyPlannerType
    {
        Seminar,
        Meeting
    }
}
