/*
 * Observable list labelled by a first letter; a null letter leaves FirstLetter null.
 */
using System.Collections.ObjectModel;

namespace RenreLia.Model
{
    public class Group<T> : ObservableCollection<T>
    {
        public Group(char? firstLetter)
        {
            FirstLetter = firstLetter?.ToString();
        }

        public string FirstLetter { get; private set; }
    }
}
