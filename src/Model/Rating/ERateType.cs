/*
 * What a rating targets, either an exhibitor (1) or a seminar (2).
 */
namespace RenreLia.Model.Rating
{
    public enum ERateType
    {
        Exhibitor = 1,
        Seminar = 2,
    }
}
