/*
 * Card question with a render type, an answer list and a bindable IsValid flag, using the same
 * change-notification helper as its answers.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace RenreLia.Model.Registrations
{
    public class CardQuestionDTO : INotifyPropertyChanged
    {
        public int Id { get; set; }

        public string Text { get; set; }

        public ERenderTypeDTO RenderType { get; set; }

        /// <summary>
        /// Each answer raises its own change notices; replacing the list itself raises none.
        /// </summary>
        public List<CardQuestionAnswerDTO> Answers { get; set; }

        private bool _isValid;

        public bool IsValid
        {
            get { return this._isValid; }
            set
            {
                // Notifies only when IsValid actually flips.
                this.SetField(ref this._isValid, value, "IsValid");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected bool SetField<T>(ref T field, T value, string propertyName)
        {
            // Returns false without notifying when the new value equals the stored one; otherwise
            // it stores the value, notifies and returns true.
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }
    }
}
