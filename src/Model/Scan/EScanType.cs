/*
 * Scan target kinds are exhibitor (1), seminar (2) or door (3).
 */
namespace RenreLia.Model.Scan
{
    public enum EScanType
    {
        Exhibitor = 1,
        Seminar = 2,
        Door = 3
    }
}
