/*
 * Checks a string against a fixed e-mail pattern, ignoring case, with a 250 ms match timeout, and
 * keeps an optional failure message.
 */
using System;
using System.Text.RegularExpressions;

namespace RenreLia.Infrastructure.Validation
{
    public class EmailValidationRule : IValidationRule<string>
    {
        private const string EmailRegex = @"^(?("")("".+?(?<!\\)""@)"
                                          + @"|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))"
                                          + @"(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9][\-"
                                          + @"a-z0-9]{0,22}[a-z0-9]))$";
        
        public string ValidationMessage { get; private set; }

        public bool Check(string value)
        {
            // Null is checked as an empty string and so fails. A match that exceeds 250 ms throws
            // RegexMatchTimeoutException to the caller instead of returning false.
            return Regex.IsMatch(value ?? string.Empty, EmailRegex, RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
        }

        /// <summary>
        /// A null message is kept as is, so ValidatableObject would collect a null entry when this
        /// rule fails.
        /// </summary>
        public EmailValidationRule(string validationMessage = null)
        {
            ValidationMessage = validationMessage;
        }
    }
}
