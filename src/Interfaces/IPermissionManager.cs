/*
 * Checks permissions and asks for the missing ones, showing the given rationale and refusal
 * messages.
 */
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;

namespace RenreLia.Interfaces
{
    public interface IPermissionManager
    {
        Task<bool> CheckAndAskIfNeeded(string rationaleMessage, string notGrantedMessage, params Permission[] permissions);
    }
}
