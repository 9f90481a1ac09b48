/*
 * Holds one shared flag telling whether the client list has changed; it starts out true.
 */
using Microsoft.Practices.Composite.Presentation.Commands;

namespace CFP.Data
{
    public class DataFlag
    {
        private bool _clientListChanged = true;
        public bool ClientListChanged {
            get { return _clientListChanged; }
            set { _clientListChanged = value; }
        }

    }
}
