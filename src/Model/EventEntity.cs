/*
 * Base type giving its subclasses an integer EventId property.
 */
namespace RenreLia.Model
{
    public abstract class EventEntity
    {
        public int EventId { get; set; }
    }
}
