/*
 * A menu entry naming a target type with optional parameters, a title, an icon and a side-menu
 * switch; of its properties only Label raises PropertyChanged, so bindings learn of Label changes
 * alone.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;

namespace RenreLia.Model
{
    public class MasterPageItem : INotifyPropertyChanged
    {
        private string _label;

        public string Title { get; set; }

        public Type TargetType { get; set; }

        public object[] Params { get; set; }

        public ImageSource ImageSource { get; set; }

        public bool DisableSideMenu { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Label
        {
            get
            {
                return _label;
            }
            set
            {
                this._label = value;
                this.OnPropertyChanged("Label");
            }
        }

        /// <summary>
        /// Raises PropertyChanged for the given name; with no subscribers it does nothing.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
