/*
 * A service contract that declares no members.
 */
namespace RenreLia.Interfaces
{
    public interface IBusinessCardService
    {
    }
}
