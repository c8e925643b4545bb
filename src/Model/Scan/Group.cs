/*
 * Observable list headed by a date, shown as weekday, two-digit day, full month name and year.
 */
using System;
using System.Collections.ObjectModel;

namespace RenreLia.Model.Scan
{
    public class Group<T> : ObservableCollection<T>
    {
        public Group(DateTime date)
        {
            Date = date.ToString("dddd, dd MMMM yyyy");
        }

        public string Date { get; private set; }
    }
}
