/*
 * Passes any non-null, non-empty string, including whitespace-only text, and keeps an optional
 * message to report on failure.
 */
namespace RenreLia.Infrastructure.Validation
{
    public class RequiredValidationRule : IValidationRule<string>
    {
        public string ValidationMessage { get; private set; }
        public bool Check(string value)
        {
            return !string.IsNullOrEmpty(value);
        }

        public RequiredValidationRule(string validationMessage = null)
        {
            ValidationMessage = validationMessage;
        }
    }
}
