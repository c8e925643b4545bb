/*
 * Logs in either with username and password or with a badge id; both return the same login result
 * type.
 */
using System.Threading.Tasks;
using RenreLia.Model;
using RenreLia.Model.Authentication;
using RenreLia.Model.Registrations;

namespace RenreLia.Interfaces
{
    public interface IAuthenticationService
    {
        Task<LoginResultDTO> Login(string username, string password);
        Task<LoginResultDTO> Login(string badgeId);
    }
}
