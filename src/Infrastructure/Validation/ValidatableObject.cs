/*
 * Holds a value and a list of rules, and raises change notifications for the value, the error
 * messages and the validity flag. Validate runs every rule on the current value and stores the
 * messages of the rules that fail. Setting Value alone never validates.
 */
using MvvmHelpers;
using System.Collections.Generic;
using System.Linq;

namespace RenreLia.Infrastructure.Validation
{
    public class ValidatableObject<T> : ObservableObject
    {
        private readonly List<IValidationRule<T>> _validations;
        private List<string> _errors;
        private T _value;
        private bool _isValid;

        public List<IValidationRule<T>> Validations => _validations;

        public List<string> Errors
        {
            get { return _errors; }
            set
            {
                _errors = value;
                OnPropertyChanged();
            }
        }

        public T Value
        {
            get { return _value; }
            set
            {
                _value = value;
                OnPropertyChanged();
            }
        }

        public bool IsValid
        {
            get { return _isValid; }
            set
            {
                _isValid = value;
                OnPropertyChanged();
            }
        }

        public ValidatableObject(params IValidationRule<T>[] rules)
        {
            // Starts valid with an empty error list, so nothing shows as invalid before the first
            // Validate call.
            _isValid = true;
            _errors = new List<string>();
            _validations = rules.ToList();
        }
        public bool Validate()
        {
            // Empties the old list in place before replacing it, so any code still holding the
            // previous list sees it empty.
            this.Errors.Clear();
            var errors = _validations.Where(v => !v.Check(Value))
                .Select(v => v.ValidationMessage);

            Errors = errors.ToList();
            IsValid = !this.Errors.Any();

            return this.IsValid;
        }
    }
}
