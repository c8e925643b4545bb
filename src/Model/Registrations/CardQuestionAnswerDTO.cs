/*
 * One answer option of a card question with a bindable IsPositiveAnswer; it implements
 * INotifyPropertyChanged itself instead of using a base class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace RenreLia.Model.Registrations
{
    public class CardQuestionAnswerDTO : INotifyPropertyChanged
    {
        public int Id { get; set; }

        public string Text { get; set; }

        public bool HasTextSpecification { get; set; }

        public string TextSpecification { get; set; }

        public int DisplayOrderNumber { get; set; }


        private bool _isPositiveAnswer;
        public bool IsPositiveAnswer
        {
            get { return this._isPositiveAnswer; }
            set
            {
                // SetField raises IsPositiveAnswer only when the value actually changes.
                this.SetField(ref this._isPositiveAnswer, value, "IsPositiveAnswer");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the handler first means that a listener removed between the null check and
            // the call cannot cause a null reference.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected bool SetField<T>(ref T field, T value, string propertyName)
        {
            // Uses default equality: setting true over true returns false and raises nothing,
            // while a change stores the value, notifies and returns true.
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }
    }
}
