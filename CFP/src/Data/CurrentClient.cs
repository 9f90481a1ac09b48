/*
 * Holds the name and age of the client currently being served, both as strings, and raises
 * PropertyChanged when either setter receives a different value so that bound views refresh. Reset
 * writes the fields directly, so it changes both values without notifying anyone.
 */
using System.ComponentModel;

namespace CFP.Data
{
    public class CurrentClient : INotifyPropertyChanged
    {

        // 当前客户姓名
        private string _clientName = "";
        public string ClientName
        {
            get { return _clientName; }
            set
            {
                // Comparing first means that assigning an equal value raises no event.
                if (_clientName != value)
                {
                    _clientName = value;
                    OnPropertyChanged("ClientName");
                }
            }
        }

        // 当前客户年龄
        private string _clientAge = "";
        public string ClientAge
        {
            get { return _clientAge; }
            set
            {
                if (_clientAge != value)
                {
                    _clientAge = value;
                    OnPropertyChanged("ClientAge");
                }
            }
        }
        /// <summary>
        /// This bypasses the setters, so no PropertyChanged event fires for either property, and
        /// bindings keep their old values.
        /// </summary>
        public void Reset()
        {
            _clientName = "新用户";
            _clientAge = "";
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
       public event PropertyChangedEventHandler PropertyChanged;
    }
}
