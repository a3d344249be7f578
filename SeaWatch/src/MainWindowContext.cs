using SOLLATRA.Util;
using System;

namespace SeaWatch
{
    /// <summary>
    /// What MainWindow shows besides the controls: the time of the last hourly update.
    /// </summary>
    public class MainWindowContext : BindableObject
    {
        private DateTime _lastUpdate;

        public DateTime LastUpdate
        {
            get { return _lastUpdate; }
            set
            {
                _lastUpdate = value;
                onPropertyChanged("LastUpdate");
            }
        }
    }
}
