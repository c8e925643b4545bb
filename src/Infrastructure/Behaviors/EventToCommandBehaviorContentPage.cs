using Xamarin.Forms;

namespace RenreLia.Infrastructure.Behaviors
{
    /// <summary>
    /// Runs a command on a page event, e.g. the view model's InitCommand on Appearing. Takes any
    /// Page, so tabbed and popup pages can use it as well.
    /// </summary>
    public class EventToCommandBehaviorContentPage : EventToCommandBehaviorBase<Page>
    {
    }
}
