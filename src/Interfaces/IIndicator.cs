/*
 * A progress indicator whose message can be changed while it is shown.
 */
namespace RenreLia.Interfaces
{
    public interface IIndicator
    {
        void SetMessage(string indicatorMessage);
    }
}
