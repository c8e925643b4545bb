namespace RenreLia.Infrastructure.CustomControls.SwipeCards.Arguments
{
    /// <summary>
    /// Sent with the swiping command while a card is dragged: the card's item and how far it
    /// is off centre (positive to the right).
    /// </summary>
    public class SwipingCommandArgs
    {
        public object Item { get; }

        public double CardDistance { get; }

        public SwipingCommandArgs(object item, double cardDistance)
        {
            Item = item;
            CardDistance = cardDistance;
        }
    }
}
