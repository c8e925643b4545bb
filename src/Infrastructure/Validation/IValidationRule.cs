/*
 * One check on a value and the message to show when it fails.
 */
namespace RenreLia.Infrastructure.Validation
{
    public interface IValidationRule<T>
    {
        string ValidationMessage { get; }

        bool Check(T value);
    }
}
