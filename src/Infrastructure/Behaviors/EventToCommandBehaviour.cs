using Xamarin.Forms;

namespace RenreLia.Infrastructure.Behaviors
{
    /// <summary>
    /// Runs a command on an event of a view, e.g. InitCommand on a control's PropertyChanged.
    /// </summary>
    public class EventToCommandBehaviour : EventToCommandBehaviorBase<View>
    {
    }
}
