using Xamarin.Forms;

namespace RenreLia.Infrastructure.Behaviors
{
    /// <summary>
    /// Runs a command on a view event, e.g. a validate command on an entry's TextChanged.
    /// </summary>
    public class EventToCommandBehaviorView : EventToCommandBehaviorBase<View>
    {
    }
}
